public partial class manage_Panoramic_AddMusic
{
    protected global::System.Web.UI.WebControls.Label TitleLabel;
    protected global::System.Web.UI.WebControls.TextBox musicname;
    protected global::System.Web.UI.WebControls.TextBox musicurl;
    protected global::System.Web.UI.WebControls.CheckBox IsTrue;
    protected global::System.Web.UI.WebControls.HiddenField mid;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
    public new Common_Commenu Master { get { return (Common_Commenu)base.Master; } }
}
