/*
 * Edits or adds a mail type. The Type query value picks an existing row, and its TypeName fills
 * the textbox on the first load. On click, the button looks that row up again to choose between
 * updating it and inserting a new type. A success message then sends the user to TypeSet.aspx.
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



public class manage_Mail_MailType : CustomerPageAction
{
    protected TextBox tbxTypeName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Button Button1;

    private DataTable dt = new DataTable();
    B_MailType bt = new B_MailType();
    M_MailType mt = new M_MailType();
    protected void Page_Load(object sender, EventArgs e)
    {

        // The textbox is filled only on the first load, so that on postback the user's edited text
        // is not overwritten.
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["Type"]))
            {
                dt = bt.Sel("ID=" + Convert.ToInt32(Request.QueryString["Type"]), "");
                if (dt != null && dt.Rows.Count>0)
                {
                     tbxTypeName.Text = dt.Rows[0]["TypeName"].ToString();
                }
            }
        }
        Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 +  "Main.aspx'>工作台</a></li><li><a href='" + CustomerPageAction.customPath2 + "User/UserManage.aspx'>用户管理</a><li><a href='Mail.aspx'>邮件列表</a></li><li class='active'>类别设置</li>"); 
}

    protected void Button1_Click(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request.QueryString["Type"]))
        {
            // The dt field starts empty on each request and Page_Load fills it only when
            // IsPostBack is false, so the row must be queried again here.
            dt = bt.Sel("ID=" + Convert.ToInt32(Request.QueryString["Type"]), "");
        }
       

        mt.TypeName = tbxTypeName.Text.ToString().Trim();
        // Convert.ToInt32 returns 0 for a null string, so a missing Type gives ID 0 on the insert
        // path.
        mt.ID = Convert.ToInt32(Request.QueryString["Type"]);
        // A Type whose row is not found falls through to insert rather than update.
        if (dt!=null&&dt.Rows.Count>0)
        {
            if (bt.UpdateReceive(mt))
            {
                function.WriteSuccessMsg("修改成功!", "TypeSet.aspx", 3000);
            }
            else
            {
                function.WriteErrMsg("修改失败!", "TypeSet.aspx");
            }
        }
        else
        {
            // Only a return of exactly 1 shows the success message.
            int a = bt.insertType(mt);
            if (a == 1)
                function.WriteSuccessMsg("添加成功!", "TypeSet.aspx", 3000);
            
        }
        
    }
}
