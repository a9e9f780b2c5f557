/*
 * Page class whose load handler calls CheckIsLogin on a new B_Admin, and which exposes the
 * context's profile and application instance as typed properties.
 */
using System;
using EvreTix.BLL;

public class manage_Animation_Default : CustomerPageAction, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Cast on every access; a profile of another type throws InvalidCastException.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        B_Admin badmin = new B_Admin();
        // Runs before any other page work on each load.
        badmin.CheckIsLogin("");
    }
}
