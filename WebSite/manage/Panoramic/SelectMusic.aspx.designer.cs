public partial class manage_Panoramic_SelectMusic
{
    protected global::System.Web.UI.WebControls.Repeater RPT;
    protected global::System.Web.UI.WebControls.Button Button2;
}
