using System;
using System.Web.UI.WebControls;
using EvreTix.BLL;
using EvreTix.Model;

/// <summary>Member sign-in: checks name and password, then returns to the page that asked.</summary>
public partial class User_Login : System.Web.UI.Page
{
    protected TextBox TxtUserName;
    protected TextBox TxtPassword;
    protected Button BtnLogin;
    protected Label LblMessage;

    protected void BtnLogin_Click(object sender, EventArgs e)
    {
        B_User buser = new B_User();
        M_UserInfo mu = string.IsNullOrEmpty(TxtUserName.Text.Trim()) ? null : buser.CheckLogin(TxtUserName.Text.Trim(), TxtPassword.Text);
        if (mu == null)
        {
            LblMessage.Text = "用户名或密码错误!";
            return;
        }
        buser.SetLogin(mu);
        Response.Redirect(LocalUrl(Request.QueryString["ReturnUrl"], "/User/Magazine/AddMagazine.aspx"));
    }

    /// <summary>The return address when it stays on this site, else the default.</summary>
    public static string LocalUrl(string url, string defaultUrl)
    {
        return !string.IsNullOrEmpty(url) && url.StartsWith("/") && !url.StartsWith("//") ? url : defaultUrl;
    }
}
