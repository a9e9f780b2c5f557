public partial class User_UserFunc_UnitList : System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.UI.WebControls.Label Group_L;
    protected global::Controls.ExGridView EGV;
}
