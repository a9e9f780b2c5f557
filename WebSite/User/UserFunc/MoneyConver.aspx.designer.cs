public partial class User_UserFunc_MoneyConver : System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.UI.WebControls.Label Purse_L;
    protected global::System.Web.UI.WebControls.TextBox MoneyNum_T;
    protected global::System.Web.UI.WebControls.Button Money_Btn;
    protected global::System.Web.UI.WebControls.Label Purse_L2;
    protected global::System.Web.UI.WebControls.TextBox PurseNum_T;
    protected global::System.Web.UI.WebControls.LinkButton PurseToPoint_Btn;
    protected global::System.Web.UI.WebControls.LinkButton PurseToSicon_Btn;
    protected global::System.Web.UI.WebControls.Label Point_L;
    protected global::System.Web.UI.WebControls.Label Sicon_L;
    protected global::System.Web.UI.WebControls.TextBox PointNum_T;
    protected global::System.Web.UI.WebControls.Button Point_Btn;
    protected global::System.Web.UI.WebControls.Label UserPoint_L;
    protected global::System.Web.UI.WebControls.TextBox UserPointNum_T;
    protected global::System.Web.UI.WebControls.Button UserPoint_Btn;
}
