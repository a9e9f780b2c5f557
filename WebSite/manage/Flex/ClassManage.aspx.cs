/*
 * Lists Flex template classes in the Egv grid and deletes them one at a time or in bulk. Page_Load
 * hooks the grid's page-size box to txtPageFunc and binds only on first load. Paging, page-size
 * changes and row commands each rebind through DataBind, which ignores its key argument and shows
 * everything B_MuClass.Sel returns. GetPname turns a product ID into that product's name for
 * display.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.Common;
using EvreTix.BLL;

public partial class manage_Flex_ClassManage : CustomerPageAction
{
    protected DefaultProfile Profile
    {
        get { return ((DefaultProfile)Context.Profile); }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(Context.ApplicationInstance)); }
    }
    protected B_MuClass muclass = new B_MuClass();
    protected B_MuProduct pll = new B_MuProduct();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The delegate is assigned on every request, postbacks included, because it is not kept
        // between requests and the grid needs it to report page-size changes.
        Egv.txtFunc = new Controls.ExGridView.TxtPageSizeChange(txtPageFunc);
        if (!IsPostBack)
        {
            DataBind();
        }
        Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "I/Main.aspx'>工作台</a></li><li><a href='" + CustomerPageAction.customPath2 + "Flex/FlexTemplate.aspx'>Flex管理</a></li><li class='active'>Flex模板分类列表<a href='Addclass.aspx'>[添加分类]</a></li>");
    }
    public void DataBind(string key = "")
    {
        Egv.DataSource = muclass.Sel();
        Egv.DataBind();
    }
    protected void txtPageFunc(string size)
    {
        // A size that is not a number or is below 1 keeps the current page size; for example "abc"
        // or "0" change nothing, while "20" sets 20. PageIndex returns to 0 so the current page
        // cannot fall outside the new page count.
        int nowsize = 0;
        if (!int.TryParse(size, out nowsize))
            nowsize = Egv.PageSize;
        else if (nowsize < 1)
            nowsize = Egv.PageSize;
        Egv.PageSize = nowsize;
        Egv.PageIndex = 0;
        size = nowsize.ToString();
        DataBind();
    }
    protected void Egv_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        Egv.PageIndex = e.NewPageIndex;
        DataBind();
    }
    protected void Egv_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Command names are compared in lower case, so "Del1" and "del1" both delete. The grid is
        // rebound after every command so a deleted row disappears.
        string command = e.CommandName.ToLower();
        switch (command)
        {
            case "del1":
                int id = Convert.ToInt32(e.CommandArgument.ToString());
                muclass.GetDelete(id);
                Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('删除成功！');", true);
                break;
        }
        DataBind();
    }
    public string GetPname(object pclass)
    {
        int gid = DataConverter.CLng(pclass);
        return pll.GetSelect(gid).p_Name;
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Checked boxes sharing the name chkSel arrive comma-joined; for example "3,7" deletes
        // classes 3 and 7, and the redirect then reloads the list.
        string chkids = Request.Form["chkSel"];
        if (!string.IsNullOrEmpty(chkids))
        {
            string[] words;
            words = chkids.Split(new string[] { "," }, StringSplitOptions.None);
            int id;
            foreach (string s in words)
            {
                id = DataConverter.CLng(s);
                muclass.GetDelete(id);
            }
            Response.Redirect("ClassManage.aspx");
        }
    }
}
