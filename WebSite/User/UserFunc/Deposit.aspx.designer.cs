public partial class User_UserFunc_Deposit : System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.UI.WebControls.Label Purse_L;
    protected global::System.Web.UI.WebControls.Label UserPoint_L;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl upoint_sp;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl balance_total_sp;
    protected global::System.Web.UI.WebControls.Repeater Balance_RPT;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl present_total_sp;
    protected global::System.Web.UI.WebControls.Repeater Present_RPT;
    protected global::System.Web.UI.WebControls.TextBox PurseT2;
    protected global::System.Web.UI.WebControls.Button PurseToPoint_Btn;
    protected global::System.Web.UI.WebControls.TextBox UserEmail_T;
    protected global::System.Web.UI.WebControls.TextBox DepositMoney_T;
    protected global::System.Web.UI.WebControls.Button Deposit_Btn;
    protected global::System.Web.UI.WebControls.TextBox Money_T;
    protected global::System.Web.UI.WebControls.Button Mone_Btn;
}
