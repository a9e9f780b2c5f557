public partial class User_Magazine_MagazContent
{
    protected global::System.Web.UI.WebControls.Label L_Name;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ViewLab;
    protected global::System.Web.UI.WebControls.DataList DL_ShowMaga;
    protected global::System.Web.UI.WebControls.Label Allnum;
    protected global::System.Web.UI.WebControls.Label pagess;
    protected global::System.Web.UI.WebControls.Label Nowpage;
    protected global::System.Web.UI.WebControls.Label PageSize;
    protected global::System.Web.UI.WebControls.Label Toppage;
    protected global::System.Web.UI.WebControls.Label Nextpage;
    protected global::System.Web.UI.WebControls.Label Downpage;
    protected global::System.Web.UI.WebControls.Label Endpage;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
}
