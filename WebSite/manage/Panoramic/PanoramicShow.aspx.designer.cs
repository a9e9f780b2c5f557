public partial class manage_Panoramic_PanoramicShow
{
    protected global::System.Web.UI.WebControls.Literal Literal1;
    protected global::System.Web.UI.WebControls.Literal show3d;
}
