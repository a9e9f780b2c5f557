/*
 * Lists gift templates from B_MuTemp in the Egv grid, with single delete, bulk delete, paging and
 * page-size handling that follow the same steps as the class list. GetClass and GetPClass turn a
 * template's class and product IDs into names. Getaction decides from the template's product
 * whether to offer a link to AddItempage.aspx. Each helper does its own lookups through B_MuTemp,
 * B_MuClass or B_MuProduct.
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
using EvreTix.Model;


public partial class manage_Flex_FlexTemplate : CustomerPageAction
{
    protected B_MuTemp tll = new B_MuTemp();
    protected B_MuClass cll = new B_MuClass();
    protected B_MuProduct pll = new B_MuProduct();
    protected DefaultProfile Profile
    {
        get { return ((DefaultProfile)Context.Profile); }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(Context.ApplicationInstance)); }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request so the grid can call txtPageFunc when its page-size box changes,
        // postbacks included.
        Egv.txtFunc = new Controls.ExGridView.TxtPageSizeChange(txtPageFunc);
        if (!IsPostBack)
        {
            DataBind();
        }
        Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "Main.aspx'>工作台</a></li><li><a href='" + CustomerPageAction.customPath2 + "Flex/FlexTemplate.aspx'>Flex管理</a></li><li class='active'>Flex礼品管理<a href='AddTemplate.aspx'>[添加礼品]</a></li>");
    }
    public void DataBind(string key = "")
    {
        Egv.DataSource = tll.Sel();
        Egv.DataBind();
    }
    protected void txtPageFunc(string size)
    {
        // A size that is not a number or is below 1 keeps the current size; for example "0" keeps
        // it and "15" sets 15. Resetting to the first page keeps the index within the new page
        // count.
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
        string command = e.CommandName.ToLower();
        switch (command)
        {
            // The row's CommandArgument is the template ID; the registered alert runs once the
            // rebound page reaches the browser.
            case "del1":
                int id = Convert.ToInt32(e.CommandArgument.ToString());
                tll.GetDelete(id);
                Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('删除成功！');", true);
                //调用提示框
                break;
        }
        DataBind();
    }
    protected string GetClass(object Mu_Class)
    {
        int gid = DataConverter.CLng(Mu_Class);
        return cll.GetSelect(gid).cl_Name;
    }
    protected string GetPClass(object Mu_PClass)
    {
        int gid = DataConverter.CLng(Mu_PClass);
        return pll.GetSelect(gid).p_Name;
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Checked boxes named chkSel arrive comma-joined; for example "4,9" deletes templates 4
        // and 9 before the list reloads.
        string chkids = Request.Form["chkSel"];
        if (!string.IsNullOrEmpty(chkids))
        {
            string[] words;
            words = chkids.Split(new string[] {","},StringSplitOptions.None);
            int id;
            foreach (string s in words)
            {
                id = DataConverter.CLng(s);
                tll.GetDelete(id);
            }
            Response.Redirect("FlexTemplate.aspx");
        }
    }
    /// <summary>
    /// Returns the add-page link when the product's p_Type is 1, or otherwise when its p_DoublePage
    /// is 3. For example, type 2 with p_DoublePage 3 gets the link, while type 2 with p_DoublePage
    /// 2 gets an empty string. The product is fetched once for each of the two fields.
    /// </summary>
    protected string Getaction(object id)
    {
        int Pid = tll.GetSelect(DataConverter.CLng(id)).Mu_PClass;
        int P_Num = pll.GetSelect(Pid).p_DoublePage;
        int P_yp = pll.GetSelect(Pid).p_Type;
        if (P_yp == 1)
        {
            return "<a href=\"AddItempage.aspx?id="+ id.ToString()+"\">添加页面</a>";
        }
        else if (P_Num == 3)
        {
            return "<a href=\"AddItempage.aspx?id=" + id.ToString() + "\">添加页面</a>";
        }
        return "";
    }
}
