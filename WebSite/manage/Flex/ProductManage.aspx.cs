/*
 * Lists products in an ExGridView with paging, a user-set page size, and single or bulk deletion.
 * Page_Load hands txtPageFunc to the grid as its page-size callback and binds only on the first
 * load. The breadcrumb is set on every request. Each action that changes paging or data calls
 * DataBind again, which reloads the full list from pll.Select_All.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.BLL;
using EvreTix.Common;
public partial class manage_Flex_ProductManage : CustomerPageAction
{
    protected B_MuProduct pll = new B_MuProduct();
    protected void Page_Load(object sender, EventArgs e)
    {
        Egv.txtFunc = txtPageFunc;
        if (!Page.IsPostBack)
            DataBind();
        Call.SetBreadCrumb(Master, "<li><a href='" + customPath2 + "Main.aspx'>工作台</a></li><li><a href='" + customPath2 + "Flex/FlexTemplate.aspx'>Flex管理</a></li><li class='active'>Flex产品管理<a href='Addproduct.aspx'>[添加产品]</a></li>");
    }
    public void DataBind(string key = "")
    {
        Egv.DataSource = pll.Select_All();
        Egv.DataBind();
    }
    /// <summary>
    /// Input that is non-numeric or below 1 keeps the current size. For example, "abc" or "0"
    /// leaves PageSize unchanged, while "20" sets it to 20. The grid always returns to the first
    /// page.
    /// </summary>
    protected void txtPageFunc(string size)
    {
        int pageSize = 0;
        if (!int.TryParse(size, out pageSize))
            pageSize = Egv.PageSize;
        else if (pageSize < 1) { pageSize = Egv.PageSize; }
        Egv.PageSize = pageSize; Egv.PageIndex = 0; size = pageSize.ToString();
        DataBind();
    }
    protected void Egv_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        Egv.PageIndex = e.NewPageIndex;
        DataBind();
    }
    /// <summary>
    /// Maps class IDs 1, 2 and 3 to category names; any other value returns an empty string.
    /// </summary>
    public string Getclass(object classids)
    {
        int classid = DataConverter.CLng(classids);
        string classname = "";
        switch (classid)
        {
            case 1:
                classname = "像册类";
                break;
            case 2:
                classname = "礼品类";
                break;
            case 3:
                classname = "其他类";
                break;
            default:
                break;
        }
        return classname;
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // chkSel holds the checked IDs joined by commas, so "3,7" deletes 3 and then 7 before
        // redirecting. If nothing is checked, the page does nothing.
        string ClassId = Request.Form["chkSel"];
        if (!string.IsNullOrEmpty(ClassId))
        {
            foreach (string id in ClassId.Split(','))
            {
                int superid = DataConverter.CLng(id);
                pll.GetDelete(superid);
            }
            Response.Redirect("productManage.aspx");
        }
    }
    protected void Egv_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Lower-casing lets "Del1" match. Other commands only rebind the grid.
        switch (e.CommandName.ToLower())
        {
            case "del1":
                pll.GetDelete(Convert.ToInt32(e.CommandArgument.ToString()));
                Page.ClientScript.RegisterStartupScript(GetType(), "", "alert('删除成功！');", true);
                break;
        }
        DataBind();
    }
}
