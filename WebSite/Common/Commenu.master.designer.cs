public partial class Common_Commenu
{
    protected global::System.Web.UI.WebControls.Literal BreadCrumb;
}
