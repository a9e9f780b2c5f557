namespace EvreTix.WebSite.User.UserZone.Pic
{
    public partial class UpPic
    {
        protected global::System.Web.UI.WebControls.FileUpload UpPic1;
        protected global::System.Web.UI.WebControls.FileUpload UpPic2;
        protected global::System.Web.UI.WebControls.FileUpload UpPic3;
        protected global::System.Web.UI.WebControls.FileUpload UpPic4;
        protected global::System.Web.UI.WebControls.FileUpload UpPic5;
    }
}
