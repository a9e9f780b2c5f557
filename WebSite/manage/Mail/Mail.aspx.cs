using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using EvreTix.Common;
using EvreTix.BLL;
using EvreTix.Model;

public class manage_Mail : CustomerPageAction
{
    protected ScriptManager ScriptManager1;
    protected Label lblLabel;
    protected UpdatePanel UpdatePanel1;
    protected Controls.FileUpload fileImps;
    protected Button btnImport;
    protected LinkButton LinkButton1;
    protected Label lblKai;
    protected Repeater Repeater1;
    protected Label Allnum;
    protected Label Toppage;
    protected Label Nextpage;
    protected Label Downpage;
    protected Label Endpage;
    protected Label Nowpage;
    protected Label PageSize;
    protected Label pagess;
    protected TextBox txtPage;
    protected DropDownList DropDownList1;
    protected RangeValidator RangeValidator1;
    protected Button Button2;
    protected DropDownList drtype;
    protected Button Button1;

    DataTable dt = new DataTable();
    B_Admin badmin = new B_Admin();
    EvreTix.Model.M_MailType mmt = new EvreTix.Model.M_MailType();
    EvreTix.BLL.B_MailType bmt = new EvreTix.BLL.B_MailType();

    EvreTix.Model.M_MailReceive mmr = new EvreTix.Model.M_MailReceive();
    EvreTix.BLL.B_MailReceive bmr = new EvreTix.BLL.B_MailReceive();
    protected void Page_Load(object sender, EventArgs e)
    {
        badmin.CheckIsLogin("");
        if (!Page.IsPostBack)
        {
            DataTable dt = bmt.Sel();
            string c = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (!string.IsNullOrEmpty(dt.Rows[i]["TypeName"].ToString()))
                    {
                        c += "<a href=\"Mail.aspx?TypeName=" + Server.UrlEncode(dt.Rows[i]["TypeName"].ToString()) + "\">" + dt.Rows[i]["TypeName"] + "</a> | ";

                    }
                }
                lblLabel.Text = c;

            }

            bind();
            bindtype();
            Call.SetBreadCrumb(Master, "<li><a href='" + customPath2 + "Main.aspx'>工作台</a></li>" + "<li><a href='" + customPath2 + "User/UserManage.aspx'>用户管理</a>" + "<li><a href='SendMailList.aspx'>发送邮件列表</a></li>" + "<li class='active'>邮箱列表" + "<a href='MailSet.aspx'>[添加邮箱]</a>" + "<a href='MailType.aspx'>[添加类别]</a>" + "<a href='TypeSet.aspx'>[类别列表]</a>" + "<a href='javascript:void(0)' onclick='dialogOpen()'>[导入邮址]</a></li>");

        }
    }
    protected void bind()
    {
        string TypeName = string.IsNullOrEmpty(Request.QueryString["TypeName"]) ? "" : Request.QueryString["TypeName"].ToString();
        if (!string.IsNullOrEmpty(TypeName))
        {
            dt = bmr.SelType(TypeName);
            Bind(dt);
        }
        else
        {
            dt = bmr.SelAll();
            if (dt != null && dt.Rows.Count > 0)
            {
                mmr.ID = System.Convert.ToInt32(dt.Rows[0]["ID"]);
                mmr.Remail = dt.Rows[0]["ReEmail"].ToString();
                mmr.Type = System.Convert.ToInt32(dt.Rows[0]["Type"]);
                mmr.FromName = dt.Rows[0]["FromName"].ToString();
                mmt.TypeName = dt.Rows[0]["TypeName"].ToString();
                Bind(dt);
            }
        }

    }
    protected void bindtype()
    {
        DataTable dt = bmt.Sel();
        drtype.DataSource = dt;
        drtype.DataValueField = "ID";
        drtype.DataTextField = "TypeName";
        drtype.DataBind();
    }
    protected void Bind(DataTable dt)
    {
        int iCurrPage, iTotPage;
        int CurrentPage = 0;
        if (Request.Form[DropDownList1.UniqueID] != null)
        {
            CurrentPage = System.Convert.ToInt32(Request.Form[DropDownList1.UniqueID]);
        }
        else
        {
            CurrentPage = System.Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        iCurrPage = CurrentPage;
        if (iCurrPage <= 0)
            iCurrPage = 1;


        DataTable dtTemp = new DataTable();
        dtTemp = dt;

        PagedDataSource pgcs = new PagedDataSource();
        pgcs.DataSource = dtTemp.DefaultView;
        pgcs.AllowPaging = true;
        pgcs.PageSize = 20;
        if (Request.QueryString["txtPage"] != null && Request.QueryString["txtPage"] != "")
        {
            pgcs.PageSize = System.Convert.ToInt32(Request.QueryString["txtPage"]);
        }
        if (Request.Form[txtPage.UniqueID] != null && Request.Form[txtPage.UniqueID] != "")
        {
            pgcs.PageSize = System.Convert.ToInt32(Request.Form[txtPage.UniqueID]);
        }
        pgcs.CurrentPageIndex = (iCurrPage - 1);//设置页面数 
        if (dtTemp != null)
        {
            if (pgcs.PageSize >= dtTemp.Rows.Count)
            {
                pgcs.CurrentPageIndex = 0;
                iCurrPage = 1;
            }
        }

        Repeater1.DataSource = pgcs;//指定报表控件的数据源为PagedDataSource对象实例pg 
        Repeater1.DataBind();
        Allnum.Text = dtTemp.Rows.Count.ToString();

        iTotPage = pgcs.PageCount;
        int Pages;
        int iNextPage;
        int eEndPage;
        Pages = iCurrPage - 1;
        iNextPage = iCurrPage + 1;
        eEndPage = iTotPage;
        if (iTotPage <= iCurrPage)
        {
            iNextPage = iTotPage;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        //如果去前一页小于等于0，
        //当前页为第1页，不激活前一页连接
        if (Pages <= 0)
        {
            Pages = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }
        string TypeName = string.IsNullOrEmpty(Request.QueryString["TypeName"]) ? "" : Request.QueryString["TypeName"];
        Toppage.Text = "<a href=?Currentpage=0&TypeName=" + TypeName + "&txtPage=" + pgcs.PageSize + "&type=" + Request["type"] + ">首页</a>";
        if (Nextpage.Enabled)
            Nextpage.Text = "<a href=?Currentpage=" + Pages.ToString() + "&TypeName=" + TypeName + "&txtPage=" + pgcs.PageSize + "&type=" + Request["type"] + ">上一页</a>";
        else
            Nextpage.Text = "上一页";
        if (Downpage.Enabled)
            Downpage.Text = "<a href=?Currentpage=" + iNextPage.ToString() + "&TypeName=" + TypeName + "&txtPage=" + pgcs.PageSize + "&type=" + Request["type"] + ">下一页</a>";
        else
            Downpage.Text = "下一页";
        Endpage.Text = "<a href=?Currentpage=" + eEndPage.ToString() + "&TypeName=" + TypeName + "&txtPage=" + pgcs.PageSize + "&type=" + Request["type"] + ">尾页</a>";

        Nowpage.Text = iCurrPage.ToString();
        PageSize.Text = iTotPage.ToString();
        txtPage.Text = pgcs.PageSize.ToString();

        DropDownList1.Items.Clear();
        for (int nPage = 1; nPage <= iTotPage; nPage++)
        {
            DropDownList1.Items.Add(nPage.ToString());
        }
        for (int i = 0; i < DropDownList1.Items.Count; i++)
        {
            if (DropDownList1.Items[i].Value == Nowpage.Text)
            {
                DropDownList1.SelectedValue = Nowpage.Text;
                break;
            }
        }
    }
    protected void txtPage_TextChanged(object sender, EventArgs e)
    {
        ViewState["page"] = "1";
        bind();
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        bind();
    }
    protected void Lnk_Click(object sender, RepeaterCommandEventArgs e)
    {
        //删除
        if (e.CommandName == "DeleteAdmin")
        {

            if (bmr.DelAdminById(System.Convert.ToInt32(e.CommandArgument)))
            {

                bind();
                Response.Redirect("Mail.aspx");
            }
        }
    }
    protected void btnImport_Click(object sender, EventArgs e)
    {
        Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>dialogOpen()</script>");
        beginProgress();

        string FileName = fileImps.FileName;
        string ExName = System.IO.Path.GetExtension(FileName).ToLower();
        if (ExName.Length < 4 || ExName.Substring(0, 4).ToLower() != ".csv")
        {
            function.WriteErrMsg("上传的文件不是符合扩展名csv,请重新选择!");

        }
        string filepath = Server.MapPath("~/xls/");   //上传的文件路径 
        if (!FileSystemObject.IsExist(filepath, FsoMethod.Folder))
        {
            FileSystemObject.CreateFileFolder(filepath);
        }
        try
        {
            if (fileImps.SaveAs(filepath + FileName) == false)
            {
                function.WriteErrMsg(fileImps.ErrorMsg);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }

        DataTable dttabel = new DataTable();
        FileStream fileStream = new FileStream(filepath + FileName, FileMode.Open, FileAccess.Read);


        StreamReader reader = new StreamReader(fileStream, Encoding.GetEncoding("GB2312"));

        try
        {
            string mystring = "";
            int colCount = 0;
            bool IsFirstRow = true;
            while ((mystring = reader.ReadLine()) != null)
            {
                string[] arrCol = mystring.Split(',');
                if (IsFirstRow)
                {
                    IsFirstRow = false;
                    colCount = arrCol.Length;
                    //创建列
                    for (int i = 0; i < colCount; i++)
                    {
                        DataColumn col = new DataColumn(arrCol[i]);
                        dttabel.Columns.Add(col);
                    }
                }

                else
                {
                    DataRow dr = dttabel.NewRow();
                    for (int i = 0; i < colCount; i++)
                    {
                        dr[i] = arrCol[i];
                    }
                    dttabel.Rows.Add(dr);
                }
            }
            reader.Close();
            fileStream.Close();
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {

            reader.Close();
            fileStream.Close();
            if (File.Exists(filepath + FileName))
            {
                File.Delete(filepath + FileName);
            }
        }



        int imported = 0; int rejected = 0;
        int topsize = dttabel.Rows.Count;
        for (int i = 0; i < dttabel.Rows.Count; i++)
        {
            //模拟进度条
            double a = (i + 1);
            int percent = Convert.ToInt32(a / topsize * 100);
            setProgress(percent);
            M_MailReceive model = new M_MailReceive();
            model.FromName = dttabel.Rows[i]["别名"].ToString();
            model.Remail = dttabel.Rows[i]["邮箱"].ToString();
            model.Type = 2;
            model.CreateTime = System.DateTime.Now;

            if (Filtered(dttabel.Rows[i]["邮箱"].ToString()) && RegexMailValid(dttabel.Rows[i]["邮箱"].ToString()))
            {
                if (bmr.insertEmail(model) == 1)
                { imported++; }
            }
            else
            { rejected++; }
        }
        finishProgress();
        function.WriteErrMsg("导入" + imported + "封邮箱！" + rejected + "封邮箱重复或不符合邮箱地址规则！！");

    }
    private bool RegexMailValid(string str)
    {
        string pattern = @"^[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+$";
        Regex reg = new Regex(pattern);
        if (reg.IsMatch(str))
        { return true; }
        else
        { return false; }
    }
    protected bool Filtered(string mail)
    {
        DataTable dtval = new DataTable();
        dtval = bmr.Sel();
        for (int i = 0; i < dtval.Rows.Count; i++)
        {
            if (dtval.Rows[i]["ReEmail"].ToString().Equals(mail))
            { return false; }
        }
        return true;
    }
    protected void lbtnSaveTempter_Click(object sender, EventArgs e)
    {
        Educe();
    }
    private void Educe()
    {
        string mycolumn = "别名,";
        mycolumn += "邮箱,";
        string eduname = System.DateTime.Now.ToString("yyyyMMdd") + "邮箱列表导入模板";

        Encoding rghtenn = Encoding.GetEncoding("GB2312");
        StringWriter stemplate = new StringWriter();
        stemplate.WriteLine(mycolumn);

        Response.AddHeader("Content-Disposition",
        "attachment; filename=" + Server.UrlEncode(eduname) + ".csv");

        Response.ContentEncoding = Encoding.GetEncoding("GB2312");
        Response.Write(stemplate.ToString());
        Response.End();
    }
    protected void btnDeleteAll_Click(object sender, EventArgs e)
    {
        if (Request.Form["Item"] == null)
            return;
        String Item = Request.Form["Item"].ToString();
        string[] Itemp;
        Itemp = Item.Split(','); //分割用户ID存放数组中 
        try
        {
            if (Itemp.Length > 0)
            {
                foreach (string itemstr in Itemp)
                {
                    bmr.Del(DataConverter.CLng(itemstr));
                }
            }
        }
        catch (Exception ex)
        {
            function.WriteErrMsg(ex.ToString());
        }
        bind();
        Response.Redirect("Mail.aspx");
    }
    protected void btnMove_Click(object sender, EventArgs e)
    {
        string Item = Request.Form["Item"];
        string mtype = drtype.SelectedValue;
        if (!string.IsNullOrEmpty(Item) && bmr.UpdateByField("type", mtype, Item))
        {
            bind();
        }
        Response.Redirect("Mail.aspx");
    }


    private void beginProgress()
    {
        string sFile = System.IO.Path.Combine(Server.MapPath("."), "ProgressBar.html");
        StreamReader oStreamReader = new StreamReader(sFile, System.Text.Encoding.GetEncoding("GB2312"));
        string strHTML = oStreamReader.ReadToEnd();
        oStreamReader.Close();
        Response.Write(strHTML);
        Response.Flush();
    }

    private void setProgress(int percent)
    {
        string strScript = "<script>SetPorgressBar('" + percent.ToString() + "'); </script>";
        Response.Write(strScript);
        Response.Flush();
    }

    private void finishProgress()
    {
        string strScript = "<script>SetCompleted();</script>";
        Response.Write(strScript);
        Response.Flush();
    }
}
