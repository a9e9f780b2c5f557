/*
 * Serves a management form that creates or edits one chart record: its title, type, unit, width,
 * height and a data text. On first load the ChartID query value chooses the mode, and in edit mode
 * showChart fills the controls from the stored chart. The hidden fields HdnChartId and zhuhid
 * carry the id and chart type across the postback. There Get_Click copies every control into the
 * chart field, checks the size fields and calls Chart_Add or Chart_Update. Both save paths send
 * the same seven stored procedure parameters, built by GetChartParameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.Common;
using EvreTix.BLL;
using EvreTix.Model;
using EvreTix.SQLDAL;

public partial class manage_Flex_AddChart : CustomerPageAction
{
    /// <summary>
    /// Holds the chart for the current request only; on a postback it starts fresh and Get_Click
    /// fills all its fields from the form, so nothing read in showChart carries over to the save.
    /// </summary>
    ChartCall chart = new ChartCall();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Permission is checked on every request, postbacks included, before any form setup.
        if (!B_ARoleAuth.Check(ZLEnum.Auth.adzone, "ADManage"))
        {
            function.WriteErrMsg("没有权限进行此项操作");
        }
        if (!IsPostBack)
        {
            string ChartID = Request.QueryString["ChartID"];
            // A missing or empty ChartID means add mode and stores "0" in HdnChartId, which
            // Get_Click reads as the signal to insert; for example ?ChartID=5 keeps "5" and leads
            // to an update.
            if (string.IsNullOrEmpty(ChartID))
            {
                Label1.Text = "添加图表";
                HdnChartId.Value = "0";
                Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "Main.aspx'>工作台</a></li><li><a href='" + CustomerPageAction.customPath2 + "Plus/ADManage.aspx'>广告管理</a></li><li><a href='" + CustomerPageAction.customPath2 + "Plus/ChartManage.aspx'>图表管理</a></li><li class='active'><a href='AddChart.aspx'>添加图表</a></li>");
            }
            else
            {
                Label1.Text = "修改图表";
                HdnChartId.Value = ChartID;
                showChart();
                Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "Main.aspx'>工作台</a></li><li><a href='" + CustomerPageAction.customPath2 + "Plus/ADManage.aspx'>广告管理</a></li><li><a href='" + CustomerPageAction.customPath2 + "Plus/ChartManage.aspx'>图表管理</a></li><li class='active'><a href='AddChart.aspx'>修改图表</a></li>");
            }
        }
    }


    /// <summary>
    /// 绑定数据
    /// </summary>
    private void showChart()
    {
        string ChartID = Request.QueryString["ChartID"];
        HdnChartId.Value = ChartID;
        // The query text is converted to a number for the lookup, and the controls below are
        // filled from whatever chart that call returns.
        chart = B_ADZone.getChartByChartID(DataConverter.CLng(ChartID));
        //图表类型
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
            // Any type other than the two named strings, an empty one included, checks Zzhuang.
            Zzhuang.Checked = true;
        }
        // Get_Click saves the type from zhuhid, not from the radio buttons, so this hidden value
        // is what reaches the database.
        zhuhid.Value = chart.ChartType;
        //基本信息
        TxtChartTitle.Text = chart.ChartTitle;
        TxtChartUnit.Text = chart.ChartUnit;
        TxtChartWidth.Text = chart.ChartWidth.ToString();
        TxtChartHeight.Text = chart.ChartHeight.ToString();
        //列表信息
        TbBase.Value = chart.CharData.ToString();

    }

    /// <summary>
    /// 保存图表
    /// </summary>
    protected void Get_Click(object sender, EventArgs e)
    {
        //更改基本信息
        chart.ChartTitle = TxtChartTitle.Text;
        // Every field is copied before the size check below; the ID comes from the hidden field,
        // not the query string.
        chart.ChartType = zhuhid.Value;
        chart.ChartWidth = DataConverter.CLng(TxtChartWidth.Text);
        chart.ChartHeight = DataConverter.CLng(TxtChartHeight.Text);
        chart.ChartUnit = TxtChartUnit.Text;
        chart.ChartID = DataConverter.CLng(HdnChartId.Value);
        chart.CharData = TbBase.InnerText;


        // Both sizes must pass IsNumber; otherwise the error is shown, both boxes are cleared and
        // neither save runs.
        if (!DataValidator.IsNumber(TxtChartWidth.Text) || !DataValidator.IsNumber(TxtChartHeight.Text))
        {
            function.WriteErrMsg("长度和宽度只能够由数字组成!");
            TxtChartWidth.Text = "";
            TxtChartHeight.Text = "";
        }
        else
        {
            // "0" means the page was opened without a ChartID, so the record is inserted; any
            // other id updates that chart.
            if (HdnChartId.Value == "0")
            {
                Chart_Add(chart);
                ClientScript.RegisterStartupScript(this.GetType(), "",
                    "<script>alert('添加成功！');location='../Plus/ChartManage.aspx';</script>");
            }
            else
            {
                Chart_Update(chart);
                ClientScript.RegisterStartupScript(this.GetType(), "",
                    "<script>alert('修改成功！');location='../Plus/ChartManage.aspx';</script>");
            }
        }
    }
    /// <summary>
    /// 修改图表
    /// </summary>
    /// <param name="chart"></param>
    private bool Chart_Update(ChartCall chart)
    {
        SqlParameter[] parameter = null;
        GetChartParameter(chart, ref parameter);
        // Returns true when the procedure reports at least one affected row.
        return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure,
                                                                      "PR_Chart_Upadte",
                                                                      parameter) > 0;
    }
    /// <summary>
    /// 添加图表
    /// </summary>
    /// <param name="chart"></param>
    private bool Chart_Add(ChartCall chart)
    {
        SqlParameter[] parameter = null;
        GetChartParameter(chart, ref parameter);
        return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure,
                                                                      "PR_Chart_Add",
                                                                      parameter) > 0;
    }
    /// <summary>
    /// 获取图表参数
    /// </summary>
    /// <param name="chart"></param>
    /// <param name="parameter"></param>
    private void GetChartParameter(ChartCall chart, ref SqlParameter[] parameter)
    {
        // Positions 0 to 6 are filled by index below, so this order must match those assignments;
        // the procedures receive the values by parameter name, and CharData uses NText so it has
        // no fixed length.
        parameter = new SqlParameter[] 
		{ 
			new SqlParameter("@ChartID", SqlDbType.Int, 4),
            new SqlParameter("@ChartTitle", SqlDbType.NVarChar, 255),
			new SqlParameter("@ChartType", SqlDbType.NVarChar, 255),
			new SqlParameter("@ChartUnit", SqlDbType.NVarChar, 255),
			new SqlParameter("@ChartWidth", SqlDbType.Int, 4),
			new SqlParameter("@ChartHeight", SqlDbType.Int, 4),
			new SqlParameter("@CharData", SqlDbType.NText)
		};
        // The same set, @ChartID included, goes to both procedures; in add mode its value is 0.
        parameter[0].Value = chart.ChartID;
        parameter[1].Value = chart.ChartTitle;
        parameter[2].Value = chart.ChartType;
        parameter[3].Value = chart.ChartUnit;
        parameter[4].Value = chart.ChartWidth;
        parameter[5].Value = chart.ChartHeight;
        parameter[6].Value = chart.CharData;


    }
}
