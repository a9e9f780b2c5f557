public partial class manage_Panoramic_PanoramicManage
{
    protected global::Controls.ExGridView Egv;
    public new Common_Commenu Master { get { return (Common_Commenu)base.Master; } }
}
