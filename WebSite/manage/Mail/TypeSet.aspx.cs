using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;

public class manage_Mail_TypeSet : CustomerPageAction
{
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

    EvreTix.Model.M_MailType mm = new EvreTix.Model.M_MailType();
    EvreTix.BLL.B_MailType bm = new EvreTix.BLL.B_MailType();
    EvreTix.BLL.B_MailReceive br = new EvreTix.BLL.B_MailReceive();
    DataTable dt = new DataTable();
    B_Admin badmin = new B_Admin();
    protected void Page_Load(object sender, EventArgs e)
    {
        badmin.CheckIsLogin("");
        if (!Page.IsPostBack)
        { bind(); }
        Call.SetBreadCrumb(Master, "<li><a href='" + customPath2 + "Main.aspx'>工作台</a></li>" + "<li><a href='" + customPath2 + "User/UserManage.aspx'>用户管理</a>" + "<li><a href='Mail.aspx'>邮件列表</a></li>" + "<li class='active'>类别列表<a href='MailSet.aspx'>[添加邮箱]</a> <a href='MailType.aspx'>[添加类别]</a></li>");
    }
    protected void bind()
    {
        dt = bm.Sel();
        if (dt != null && dt.Rows.Count > 0)
        {
            mm.ID = System.Convert.ToInt32(dt.Rows[0]["ID"]);
            mm.TypeName = dt.Rows[0]["TypeName"].ToString();
            Bind(dt);
        }
    }
    protected void Lnk_Click(object sender, RepeaterCommandEventArgs e)
    {
        //删除
        if (e.CommandName == "DeleteAdmin")
        {
            if (br.DelType(System.Convert.ToInt32(e.CommandArgument)))
            {
                if(   bm.DelType(System.Convert.ToInt32(e.CommandArgument)))
               {
                bind();
                Response.Redirect("TypeSet.aspx");
               }
            }
        }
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
        Toppage.Text = "<a href=?Currentpage=0&txtPage=" + pgcs.PageSize + "&type=" + Request["type"] + ">首页</a>";
        if (Nextpage.Enabled)
            Nextpage.Text = "<a href=?Currentpage=" + Pages.ToString() + "&txtPage=" + pgcs.PageSize + "&type=" + Request["type"] + ">上一页</a>";
        else
            Nextpage.Text = "上一页";
        if (Downpage.Enabled)
            Downpage.Text = "<a href=?Currentpage=" + iNextPage.ToString() + "&txtPage=" + pgcs.PageSize + "&type=" + Request["type"] + ">下一页</a>";
        else
            Downpage.Text = "下一页";
        Endpage.Text = "<a href=?Currentpage=" + eEndPage.ToString() + "&txtPage=" + pgcs.PageSize + "&type=" + Request["type"] + ">尾页</a>";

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
        dt = bm.Sel();
        Bind(dt);
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        dt = bm.Sel();
        Bind(dt);
    }
}
