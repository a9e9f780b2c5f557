public partial class User_Magazine_AddMagazPic
{
    protected global::System.Web.UI.WebControls.TextBox txtCategName;
    protected global::System.Web.UI.WebControls.TextBox TB_Introduction;
    protected global::System.Web.UI.WebControls.TextBox magazineclass;
    protected global::System.Web.UI.WebControls.TextBox musicurl;
    protected global::System.Web.UI.WebControls.RadioButtonList isOpen;
    protected global::System.Web.UI.WebControls.RadioButtonList isRepeat;
    protected global::System.Web.UI.WebControls.DropDownList DrpItemIcon;
    protected global::System.Web.UI.WebControls.Label bgTip;
    protected global::System.Web.UI.HtmlControls.HtmlImage bgImg;
}
