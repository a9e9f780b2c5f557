public partial class MIS_Target_ApprovalList
{
    protected global::System.Web.UI.WebControls.Repeater Repeater3;
}
