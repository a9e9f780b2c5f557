public partial class manage_Flex_AddChart
{
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.TextBox TxtChartTitle;
    protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton Bzhuang;
    protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton Xzhuang;
    protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton Zzhuang;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden zhuhid;
    protected global::System.Web.UI.WebControls.TextBox TxtChartUnit;
    protected global::System.Web.UI.WebControls.TextBox TxtChartWidth;
    protected global::System.Web.UI.WebControls.TextBox TxtChartHeight;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea TbBase;
    protected global::System.Web.UI.WebControls.Button Get;
    protected global::System.Web.UI.WebControls.HiddenField HdnChartId;
}
