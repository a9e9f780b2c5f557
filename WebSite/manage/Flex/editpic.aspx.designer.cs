public partial class manage_Flex_editpic : System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.UI.WebControls.Label LblTitle;
    protected global::System.Web.UI.WebControls.TextBox Mu_BackImg1;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
    protected global::System.Web.UI.WebControls.TextBox Mu_BackImg2;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.Button Button2;
}
