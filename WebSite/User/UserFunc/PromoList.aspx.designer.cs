public partial class User_UserFunc_PromoList : System.Web.SessionState.IRequiresSessionState
{
    protected global::Controls.ExGridView EGV;
}
