using System;
using EvreTix.BLL;

/// <summary>Base of every admin page: an administrator must be signed in.</summary>
public class CustomerPageAction : System.Web.UI.Page
{
    /// <summary>The admin area's root.</summary>
    public static string customPath2 = "/manage/";

    protected override void OnInit(EventArgs e)
    {
        new B_Admin().CheckIsLogin("");
        base.OnInit(e);
    }
}

namespace ASP
{
    /// <summary>The application class (the site has no Global.asax).</summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}
