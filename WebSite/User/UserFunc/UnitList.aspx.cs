/*
 * Lists the logged-in user's records from the unit table, joined with ZL_User for the user name,
 * newest first, and shows the user's group name in Group_L. The public helpers format per-row
 * values for the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.SQLDAL;
using EvreTix.Model;
using EvreTix.BLL.User;
using EvreTix.BLL.CreateJS;
using EvreTix.Common;

public partial class User_UserFunc_UnitList : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_User_UnitWeek unitBll = new B_User_UnitWeek();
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
        Group_L.Text = GetGroupByID(mu.GroupID);
        // The column list "A.*,B.UserName" ties alias A to the unit table and B to ZL_User; rows
        // are filtered to the current user.
        DataTable dt = SqlHelper.JoinQuery("A.*,B.UserName", unitBll.TbName, "ZL_User", "A.UserID=B.UserID", "A.UserID=" + mu.UserID, "CDATE DESC");
        EGV.DataSource = dt;
        EGV.DataBind();
    }
    /// <summary>
    /// Returns value times percent inside a unit span, or an empty string when the value is zero or
    /// negative. For example, o=200 and percent=0.5 give (100).
    /// </summary>
    public string GetUnit(object o, double percent)
    {
        double value = Convert.ToDouble(o);
        if (value > 0) { return "<span class='unit'>(" + value * percent + ")</span>"; }
        else { return ""; }
    }
    protected void EGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        EGV.PageIndex = e.NewPageIndex;
        MyBind();
    }
    /// <summary>
    /// 自身消费与子消费之和
    /// </summary>
    public string GetConsume()
    {
        // Eval reads the current data item, so this only works while a row is being bound. For
        // example, 12.5 and 7.25 give "19.75".
        return (DataConvert.CDouble(Eval("AMount")) + DataConvert.CDouble(Eval("ChildAMount"))).ToString("f2");
    }
    public string GetGroupByID(int gid)
    {
        switch (gid)
        {
            case 1:
                return "客户";
            case 2:
                return "经理";
            case 3:
                return "总监";
            case 4:
                return "总裁";
            case 5:
                return "股东";
            default:
                // Group IDs outside 1 to 5 are shown as the raw number.
                return gid.ToString();
        }
    }
}
