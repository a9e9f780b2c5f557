/*
 * Manages the panorama list in the Egv grid. Page_Load binds the grid on the first request. The
 * page-size, paging and row-command handlers each change the grid state and then call DataBind,
 * which reloads every record from B_DPanoramic. Rows open the edit dialog on double-click.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvreTix.Common;
using EvreTix.BLL;
using EvreTix.Model;
using System.Data;
using Controls;

//全景VR 管理
public partial class manage_Panoramic_PanoramicManage : CustomerPageAction
{
    protected B_Admin admin = new B_Admin();
    protected B_DPanoramic pll = new B_DPanoramic();
	protected void Page_Load(object sender, EventArgs e)
	{
        // The page-size callback is hooked up on every request, postbacks included, so the grid
        // can raise it when the size box changes.
        Egv.txtFunc = new Controls.ExGridView.TxtPageSizeChange(txtPageFunc);
        if (!IsPostBack)
        {
            DataBind();
        }
        Master.SetBreadCrumb("<li><a href='" + customPath2 + "Main.aspx'>工作台</a></li>"
            + "<li><a href='" + customPath2 + "Plus/ADManage.aspx'>广告管理</a></li>"
            + "<li class='active'><a href='PanoramicManage.aspx'>全景管理</a>   <a href='AddPanoramic.aspx'>[添加全景]</a></li>" + 
            Call.GetHelp(33));
	}
    public void DataBind(string key = "")
    {
        Egv.DataSource = pll.Select_All();
        Egv.DataBind();
	}
    protected void txtPageFunc(string size)
    {
        int psize;
        // Non-numeric or non-positive input keeps the current size. For example, "abc" or "0"
        // leaves it unchanged, and "20" sets 20.
        if (!int.TryParse(size, out psize)) { psize = Egv.PageSize; }
        else if (psize < 1) { psize = Egv.PageSize; }
        Egv.PageSize = psize;
        // The grid returns to the first page so the index cannot point past the last page of the
        // new size.
        Egv.PageIndex = 0;
        size = psize.ToString();
        DataBind();
    }
    protected void Egv_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        Egv.PageIndex = e.NewPageIndex;
        DataBind();
    }
    protected void Egv_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null && e.Row.RowType == DataControlRowType.DataRow)
        {
            // The row's data key is passed to the client-side Open_Select function, so a
            // double-click opens that record.
            e.Row.Attributes["ondblclick"] = "javascript:Open_Select('" + Egv.DataKeys[e.Row.RowIndex].Value + "');";
            e.Row.Attributes["style"] = "cursor:pointer;";
            e.Row.Attributes["title"] = "双击修改";
        }
    }
    protected void Egv_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The command name is lower-cased first, so "Del" and "DEL" also delete.
        string CommandName = e.CommandName.ToLower();
        switch (CommandName)
        {
            case "del":
                int id = Convert.ToInt32(e.CommandArgument.ToString());
                pll.DeleteByGroupID(id);
                break;
        }
        // The grid is rebound after any command, so a deleted row disappears at once.
        DataBind();
    }
}
