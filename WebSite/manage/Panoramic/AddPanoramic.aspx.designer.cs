public partial class manage_Panoramic_AddPanoramic
{
    protected global::System.Web.UI.WebControls.Label Title_L;
    protected global::System.Web.UI.WebControls.TextBox PanoramicName;
    protected global::System.Web.UI.WebControls.ListBox PanoramicViewList_music;
    protected global::System.Web.UI.WebControls.ListBox PanoramicViewList_View;
    protected global::System.Web.UI.WebControls.CheckBox AutoPlayMusic;
    protected global::System.Web.UI.WebControls.Label calllabel;
    protected global::System.Web.UI.WebControls.HiddenField pid;
    protected global::System.Web.UI.WebControls.Button Button1;
    public new Common_Commenu Master { get { return (Common_Commenu)base.Master; } }
}
