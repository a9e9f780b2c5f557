/*
 * Lists, newest first, the mail records attached to the target given by the id query value that
 * belong to the logged-in user's UserID, and binds them to Repeater3 on the first request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;

public partial class MIS_Target_mailList : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_MailInfo bll = new B_MailInfo();
    DataTable dt = new DataTable();
    private int id;
    protected void Page_Load(object sender, EventArgs e)
    {
        //判断是否登录

        buser.CheckIsLogin("");

        
        if (!IsPostBack)
        {
            //绑定数据
            if (!String.IsNullOrEmpty(Request["id"]))
            {
                // The query value is converted to a number before it is concatenated into the MID
                // filter; UserID is numeric, so it needs no quoting.
                id = DataConverter.CLng(Request["id"]);
                //绑定当前MID项目目标数据
                dt = bll.Sel("MID =" + id + " And UserID=" +buser.GetLogin(true).UserID+ "", "ID desc");
                if (dt != null && dt.Rows.Count > 0)
                {
                    Repeater3.DataSource = dt;
                    Repeater3.DataBind();
                }
            }
        }
    }
}
