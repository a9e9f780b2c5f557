/*
 * Shows the logged-in user's records from the ZL_C_fhmx model table that have MyStatus 1 and are
 * dated within the last 31 days, newest first, in the EGV grid. MyBind runs on first load and
 * again after paging or any row command, so the grid always reflects a fresh query.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.SQLDAL;
using EvreTix.BLL;
using EvreTix.Model;
using EvreTix.BLL.CreateJS;

public partial class User_UserFunc_BonusList : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_CodeModel modelBll = new B_CodeModel("ZL_C_fhmx");
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            MyBind();
        }
    }
    private void MyBind()
    {
        M_UserInfo mu = buser.GetLogin();
        // datediff(day, CDate, today) <= 31 keeps a row dated 31 days ago (value 31) and drops one
        // dated 32 days ago.
        string sql = "SELECT * FROM " + modelBll.TbName + " WHERE UserID=" + mu.UserID + " AND [MyStatus]=1 AND datediff(day,[CDate],'" + DateTime.Now.ToString("yyyy/MM/dd") + "')<=31 ORDER BY CDATE DESC";
        EGV.DataSource = SqlHelper.ExecuteTable(sql);
        EGV.DataBind();
    }
    protected void EGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        EGV.PageIndex = e.NewPageIndex;
        MyBind();
    }
    protected void EGV_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        MyBind();
    }
}
