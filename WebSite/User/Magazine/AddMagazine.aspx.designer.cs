public partial class User_Magazine_AddMagazine
{
    protected global::System.Web.UI.WebControls.DataList DL_MagaPic;
}
