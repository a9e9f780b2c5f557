/// <summary>
/// On page load, redirects to the Gallery edit page, appending this request's query string after
/// "?".
/// </summary>
public class Design_Diag_GalleryGrid_edit : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected void Page_Load(object sender, System.EventArgs e) {
		Response.Redirect("../Gallery/Edit.aspx?" + Request.QueryString);
    }
}
