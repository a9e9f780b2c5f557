public partial class manage_Panoramic_SetPanoramic
{
    protected global::System.Web.UI.WebControls.HiddenField xmlcontent;
}
