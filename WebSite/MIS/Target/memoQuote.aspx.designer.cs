public partial class MIS_Target_memoQuote
{
    protected global::System.Web.UI.WebControls.Label QTitle;
    protected global::System.Web.UI.WebControls.Repeater RPT;
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    protected global::System.Web.UI.WebControls.HiddenField ProID;
}
