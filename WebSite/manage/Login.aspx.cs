using System;
using System.Web.UI.WebControls;
using EvreTix.BLL;
using EvreTix.Model;

/// <summary>Administrator sign-in: checks name and password, then returns to the page that asked.</summary>
public partial class manage_Login : System.Web.UI.Page
{
    protected TextBox TxtUserName;
    protected TextBox TxtPassword;
    protected Button BtnLogin;
    protected Label LblMessage;

    protected void BtnLogin_Click(object sender, EventArgs e)
    {
        B_Admin badmin = new B_Admin();
        M_AdminInfo admin = string.IsNullOrEmpty(TxtUserName.Text.Trim()) ? null : badmin.CheckLogin(TxtUserName.Text.Trim(), TxtPassword.Text);
        if (admin == null)
        {
            LblMessage.Text = "用户名或密码错误!";
            return;
        }
        badmin.SetLogin(admin);
        Response.Redirect(User_Login.LocalUrl(Request.QueryString["ReturnUrl"], CustomerPageAction.customPath2 + "Animation/Default.aspx"));
    }
}
