public partial class MIS_Target_mailList
{
    protected global::System.Web.UI.WebControls.Repeater Repeater3;
}
