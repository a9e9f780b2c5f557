/*
 * Master page with an empty load handler; content pages set breadcrumb HTML through it by a public
 * method.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Common_Commenu : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    public void SetBreadCrumb(string html)
    {
        // Passes this master page instance along with the HTML to the shared helper.
        EvreTix.Common.Call.SetBreadCrumb(this, html);
    }
}
