public partial class manage_Flex_AddModelxml
{
    protected global::System.Web.UI.WebControls.Image Image1;
    protected global::System.Web.UI.WebControls.Label Label1;
}
