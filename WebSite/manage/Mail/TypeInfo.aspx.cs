/*
 * Shows the mail-receive records whose Type field equals the Type request value in Repeater1, then
 * sets the breadcrumb; it runs on every request, postbacks included.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EvreTix.Model;
using EvreTix.BLL;
using EvreTix.Common;
using System.Data.SqlClient;

public class manage_Mail_TypeInfo : CustomerPageAction
{
    protected Repeater Repeater1;

    M_MailType mm = new M_MailType();
    M_MailReceive mo = new M_MailReceive();
    B_MailReceive bmr = new B_MailReceive();

    private DataTable dt = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Request["Type"] also finds the value in form, cookie or server variables, not just the
        // query string.
        if (!string.IsNullOrEmpty(Request["Type"]))
        {
            dt = bmr.SelByField("Type", Request["Type"]);
            // When nothing matches, the repeater is never bound and so renders no rows.
            if (dt!=null&&dt.Rows.Count>0)
            {
                Repeater1.DataSource = dt;
                Repeater1.DataBind();
            }
        }
        Call.SetBreadCrumb(Master, "<li>用户管理</li><li>邮箱管理</li><li>邮箱类型</li>");
    }
}
