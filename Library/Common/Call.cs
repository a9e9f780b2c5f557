using System.Web.UI;
using System.Web.UI.WebControls;

namespace EvreTix.Common
{
    public static class Call
    {
        /// <summary>Shows the breadcrumb in the master page's literal "BreadCrumb".</summary>
        public static void SetBreadCrumb(MasterPage master, string html)
        {
            Literal lit = master == null ? null : master.FindControl("BreadCrumb") as Literal;
            if (lit != null)
                lit.Text = html;
        }

        public static string GetHelp(int id)
        {
            return "<a href='" + CustomerPageAction.customPath2 + "Help.aspx?ID=" + id + "' title='帮助' target='_blank' class='help_btn'>[?]</a>";
        }
    }

    public class ZLEnum
    {
        /// <summary>The rights columns of an administrator's role.</summary>
        public enum Auth { model, adManage, adzone }
    }
}
