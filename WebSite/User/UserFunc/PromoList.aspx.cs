/*
 * Lists the logged-in user's rows from the promotion bonus table in a paged grid, reloading them
 * from the database on first load and on each page change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;
using EvreTix.BLL;
using EvreTix.BLL.CreateJS;

public partial class User_UserFunc_PromoList : System.Web.UI.Page
{
    B_CodeModel promoBll = new B_CodeModel("ZL_User_PromoBonus");
    B_User buser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack) { MyBind(); }
    }
    private void MyBind()
    {
        M_UserInfo mu = buser.GetLogin(true);
        DataTable dt = promoBll.SelByUid(mu.UserID);
        EGV.DataSource = dt;
        EGV.DataBind();
    }
    protected void EGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new index is set before rebinding so that the grid shows the requested page of the
        // freshly loaded rows.
        EGV.PageIndex = e.NewPageIndex;
        MyBind();
    }
}
