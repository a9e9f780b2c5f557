public partial class manage_Flex_FlexTemplate
{
    protected global::Controls.ExGridView Egv;
    protected global::System.Web.UI.WebControls.Button Button3;
}
