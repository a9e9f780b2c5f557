public partial class manage_Flex_ClassManage
{
    protected global::Controls.ExGridView Egv;
    protected global::System.Web.UI.WebControls.Button Button3;
}
