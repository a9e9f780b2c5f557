public partial class MIS_Target
{
    protected global::System.Web.UI.WebControls.Label TxtTitle;
    protected global::System.Web.UI.WebControls.Label TxtTitleEdt;
    protected global::System.Web.UI.WebControls.Label TxtInputer;
    protected global::System.Web.UI.WebControls.Label TxtJoiner;
    protected global::System.Web.UI.WebControls.Image TxtPic;
    protected global::System.Web.UI.WebControls.Label lblStartTime;
    protected global::System.Web.UI.WebControls.Label lblEndTime;
    protected global::System.Web.UI.WebControls.Label TxtCotent;
    protected global::System.Web.UI.WebControls.Label Schedule;
    protected global::System.Web.UI.WebControls.Label NewBar;
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    protected global::System.Web.UI.WebControls.Repeater Repeater2;
    protected global::System.Web.UI.WebControls.DropDownList drType;
    protected global::System.Web.UI.WebControls.TextBox TxtKey;
}
