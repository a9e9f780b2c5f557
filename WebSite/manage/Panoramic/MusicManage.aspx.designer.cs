public partial class manage_Panoramic_MusicManage
{
    protected global::System.Web.UI.WebControls.Repeater RPT;
    protected global::System.Web.UI.WebControls.TextBox txtPage;
    public new Common_Commenu Master { get { return (Common_Commenu)base.Master; } }
}
