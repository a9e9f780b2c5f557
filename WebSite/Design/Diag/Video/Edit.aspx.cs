/*
 * Code-behind class for an ASP.NET page; it adds no behaviour beyond the base Page class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class Design_Diag_Video_Edit : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, postbacks included, but does no work here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }

}
