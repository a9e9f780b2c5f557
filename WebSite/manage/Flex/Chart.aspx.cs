/*
 * Adds or edits one chart record and reports the result back to the window that opened this page.
 * Page_Load checks the ad-management permission. With an "addw" query it writes the newest chart
 * row as plain text and ends the response. Otherwise it uses HdnChartId to choose add mode ("0")
 * or edit mode, and in edit mode showChart fills the form. Get_Click copies the posted fields into
 * the chart field, checks width and height, and then calls Chart_Add or Chart_Update. Both go
 * through GetChartParameter, and a startup script then updates the opener and closes the window.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.BLL;
using EvreTix.Common;
using System.Data.SqlClient;
using EvreTix.SQLDAL;
using EvreTix.Model;
public partial class manage_Flex_Chart : CustomerPageAction
{
    /// <summary>
    /// A new page instance is created for each request, so on a postback this starts as a fresh
    /// ChartCall that Get_Click fills; showChart replaces it only for display on the first load.
    /// </summary>
    ChartCall chart = new ChartCall();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!B_ARoleAuth.Check(ZLEnum.Auth.adManage, "ADManage"))
        {
            function.WriteErrMsg("没有权限进行此项操作");
        }
        if (!Page.IsPostBack)
        {
            // The "addw" branch returns a single line such as "12|type|title|400|300" (ID, type,
            // title, width, height). Response.End stops all further processing, so the form setup
            // below never runs for this request.
            if (Request.QueryString["addw"] != null)
            {
                using (SqlDataReader dr = LastData())
                {
                    if (dr.Read())
                        Response.Write(dr["ChartID"] + "|" + dr["ChartType"] + "|" + dr["ChartTitle"] + "|" + dr["ChartWidth"] + "|" + dr["ChartHeight"]);
                }
                Response.End();
            }
            string ChartId = Request.QueryString["ChartID"];
            // The "0" placed in HdnChartId is the value Get_Click tests to choose adding over
            // updating.
            if (string.IsNullOrEmpty(ChartId))
            {
                Label1.Text = "添加图表";
                HdnChartId.Value = "0";
            }
            else
            {
                Label1.Text = "修改图表";
                HdnChartId.Value = ChartId;
                showChart();
            }

        }
    }
    private SqlDataReader LastData()
    {
        // Takes the row with the largest ChartID, which is the one reported to the caller of the
        // "addw" branch.
        string sql = "select top 1 ChartID,ChartWidth,ChartHeight,ChartType,ChartTitle from zl_chart order by chartid desc";
        return SqlHelper.ExecuteReader(CommandType.Text, sql);

    }
    private void showChart()
    {
        string ChartId = Request.QueryString["ChartID"];
        HdnChartId.Value = ChartId;
        chart = B_ADZone.getChartByChartID(DataConverter.CLng(ChartId));
        // Only the two exact type strings select Bzhuang or Xzhuang; any other stored type checks
        // Zzhuang. zhuhid keeps the type string itself, which Get_Click posts back as the chart
        // type.
        if (chart.ChartType == "饼状图")
        {
            Bzhuang.Checked = true;
        }
        else if (chart.ChartType == "线状图")
        {
            Xzhuang.Checked = true;
        }
        else
        {
            Zzhuang.Checked = true;
        }
        zhuhid.Value = chart.ChartType;
        TxtChartTitle.Text = chart.ChartTitle;
        TxtChartUnit.Text = chart.ChartUnit;
        TxtChartWidth.Text = chart.ChartWidth.ToString();
        TxtChartHeight.Text = chart.ChartHeight.ToString();
        TbBase.Value = chart.CharData.ToString();
    }
    protected void Get_Click(object sender, EventArgs e)
    {
        // Values are taken from the posted form by field name, not from the server control
        // properties.
        chart.ChartTitle = Request["TxtChartTitle"];
        chart.ChartType = Request["zhuhid"];
        chart.ChartWidth = DataConverter.CLng(Request["TxtChartWidth"]);
        chart.ChartHeight = DataConverter.CLng(Request["TxtChartHeight"]);
        chart.ChartUnit = Request["TxtChartUnit"];
        chart.ChartID = DataConverter.CLng(HdnChartId.Value);
        chart.CharData = Request["TbBase"];
        // Width and height must both pass DataValidator.IsNumber, otherwise the fields are cleared
        // and nothing is saved.
        if (!DataValidator.IsNumber(TxtChartWidth.Text) || !DataValidator.IsNumber(TxtChartHeight.Text))
        {
            function.WriteErrMsg("长度和宽度只能够由数字组成!");
            TxtChartWidth.Text = "";
            TxtChartHeight.Text = "";
            return;
        }
        // Any non-"0" hidden ID updates the row with that ID.
        if (HdnChartId.Value == "0")
        {
            Chart_Add(chart);
            // JavaScriptStringEncode escapes quotes in the request values so they can sit inside
            // the quoted script literals. The script sets the opener's "va" element to the title
            // and calls the opener's seAd with the CJid query value.
            ClientScript.RegisterStartupScript(GetType(), "", "<script>alert('添加成功');opener.document.getElementById('va').value ='" + HttpUtility.JavaScriptStringEncode(Request["TxtChartTitle"]) + "';window.close();opener.seAd('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["CJid"]) + "');</script>");
        }
        else
        {
            Chart_Update(chart);
            // Passes width, height, title, type and the cdid query value, in that order, to the
            // opener's Uifra.
            ClientScript.RegisterStartupScript(GetType(), "", "<script>alert('修改成功');opener.Uifra('" + HttpUtility.JavaScriptStringEncode(Request["TxtChartWidth"]) + "','" + HttpUtility.JavaScriptStringEncode(Request["TxtChartHeight"]) + "','" + HttpUtility.JavaScriptStringEncode(Request["TxtChartTitle"]) + "','" + HttpUtility.JavaScriptStringEncode(Request["zhuhid"]) + "','" + HttpUtility.JavaScriptStringEncode(Request.QueryString["cdid"]) + "');window.close();</script>");
        }
    }

    private bool Chart_Update(ChartCall chart)
    {
        SqlParameter[] parameter = null;
        GetChartParameter(chart, ref parameter);
        // Returns true when the procedure reports at least one affected row.
        return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "PR_Chart_Upadte", parameter) > 0;
    }
    private bool Chart_Add(ChartCall chart)
    {
        SqlParameter[] parameter = null;
        GetChartParameter(chart, ref parameter);
        return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "PR_Chart_Add", parameter) > 0;
    }
    private void GetChartParameter(ChartCall chart, ref SqlParameter[] parameter)
    {
        parameter = new SqlParameter[]{
                new SqlParameter("@ChartID",SqlDbType.Int,4),
                new SqlParameter("@ChartTitle",SqlDbType.NVarChar,255),
                new SqlParameter("@ChartType",SqlDbType.NVarChar,255),
                new SqlParameter("@ChartUnit",SqlDbType.NVarChar,255),
                new SqlParameter("@ChartWidth",SqlDbType.Int,4),
                new SqlParameter("@ChartHeight",SqlDbType.Int,4),
                new SqlParameter("@CharData",SqlDbType.NText),
            };
        parameter[0].Value = chart.ChartID;
        parameter[1].Value = chart.ChartTitle;
        parameter[2].Value = chart.ChartType;
        parameter[3].Value = chart.ChartUnit;
        parameter[4].Value = chart.ChartWidth;
        parameter[5].Value = chart.ChartHeight;
        parameter[6].Value = chart.CharData;
    }
}
