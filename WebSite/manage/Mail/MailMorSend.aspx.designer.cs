public partial class manage_Mail_MailMorSend
{
    protected global::System.Web.UI.WebControls.TextBox txtSendFrom;
    protected global::System.Web.UI.WebControls.TextBox TxtSenderEmail;
    protected global::System.Web.UI.WebControls.DropDownList Type;
    protected global::System.Web.UI.WebControls.ListBox txtSendTo;
    protected global::System.Web.UI.WebControls.TextBox TxtSubject;
    protected global::System.Web.UI.WebControls.DropDownList MailTemp;
    protected global::System.Web.UI.WebControls.TextBox TxtContent;
    protected global::System.Web.UI.WebControls.RadioButtonList RadlPriority;
    protected global::System.Web.UI.WebControls.Button BtnSend;
    protected global::System.Web.UI.WebControls.Button BtnClear;
}
