public partial class User_GroupPurchase : System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.UI.WebControls.HiddenField Name_Hid;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl title_h;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl gpname_now;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl emptydiv;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl gpname_now2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl datadiv;
    protected global::System.Web.UI.WebControls.Repeater RPT;
    protected global::System.Web.UI.WebControls.Button Save_Btn;
}
