public partial class User_UserFunc_WithDraw : System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.UI.WebControls.Label Money_L;
    protected global::System.Web.UI.WebControls.Label CDate_L;
    protected global::System.Web.UI.WebControls.TextBox Bank_T;
    protected global::System.Web.UI.WebControls.TextBox Account_T;
    protected global::System.Web.UI.WebControls.TextBox PName_T;
    protected global::System.Web.UI.WebControls.Button Sure_Btn;
}
