public partial class User_UserFunc_BonusList : System.Web.SessionState.IRequiresSessionState
{
    protected global::Controls.ExGridView EGV;
}
