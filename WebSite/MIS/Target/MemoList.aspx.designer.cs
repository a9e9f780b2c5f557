public partial class MIS_Target_memoList
{
    protected global::System.Web.UI.WebControls.Repeater Repeater3;
}
