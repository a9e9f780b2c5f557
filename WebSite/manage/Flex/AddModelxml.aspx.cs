/*
 * Edits an item layout for a page record in a browser editor and saves it. On load, it restores
 * the saved editor markup into the `mapIframe` editor, shows the background image and scales the
 * image and the iframe to a height of 580 pixels. On save, it scans the posted markup for `img`
 * tags marked by a blue, red or yellow bottom border. Each marked tag becomes an `img`, `text` or
 * `model` item with its position and size. The stored value is the generated items, then
 * `{xml_content}`, then the raw markup, and `Page_Load` splits on that separator to restore the
 * editor.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.Common;
using EvreTix.BLL;
using EvreTix.Model;
using System.Text.RegularExpressions;
using EvreTix.Components;


public partial class manage_Flex_AddModelxml : CustomerPageAction
{
    /// <summary>
    /// Loads and updates the page record whose id arrives in the query string.
    /// </summary>
    protected B_MuPage Pll = new B_MuPage();
    /// <summary>
    /// Loads the template referenced by the page's `U_Tid`, whose `Mu_Guige` supplies the frame
    /// dimensions.
    /// </summary>
    protected B_MuTemp tll = new B_MuTemp();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Access and login checks run before any record is loaded.
        function.AccessRule();
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin("");

        int pageid = DataConverter.CLng(Request.QueryString["id"]);
        // Kept in ViewState so the button handlers read the same id on postback.
        this.ViewState["id"] = pageid;
        M_MuPage YHmodel = Pll.GetSelect(pageid);
        if (YHmodel.U_Xml != "" && YHmodel.U_Xml.IndexOf("{xml_content}") > -1)
        {
            // `arr[1]` is the markup stored after the first separator; text after any second
            // separator is not restored.
            String[] arr = YHmodel.U_Xml.Split(new String[] { "{xml_content}" }, StringSplitOptions.None);
            string xmlcontent = arr[1];
            // Only on first load, so a postback does not append the same markup to the editor
            // again.
            if (!IsPostBack)
            {
               // Double quotes become single quotes before JavaScript encoding, and the result is
               // appended to the iframe body once the window has loaded.
               Label1.Text = "<script>window.onload=function(){mapIframe.document.body.innerHTML+=\"" + HttpUtility.JavaScriptStringEncode(xmlcontent.Replace("\"", "'")) + "\";}</script>";
            }
        }
        M_MuTemp model = tll.GetSelect(YHmodel.U_Tid);
        string mgg = model.Mu_Guige;
        string yurl = YHmodel.U_PageUrl;
        // The image is shown only when both the page URL and the template spec contain a `|`.
        if (yurl != "" && yurl.IndexOf("|") > -1 && mgg != "" && mgg.IndexOf("|") > -1)
        {
            string[] arr1 = mgg.Split(new String[] { "|" }, StringSplitOptions.None);
            string[] arr2 = yurl.Split(new String[] { "|" }, StringSplitOptions.None);
            // The second `|` part of the page URL is a path under the upload directory.
            Image1.ImageUrl = "/" + SiteConfig.SiteOption.UploadDir + arr2[1];
            // The first spec part is scaled to 580. For example, "800|600" gives a factor of
            // 0.725, a width of 435 and a height of 580.
            float ik = 580f / DataConverter.CLng(arr1[0]);
            float imgwidth = DataConverter.CLng(arr1[1]) * ik;
            float imgheigh = DataConverter.CLng(arr1[0]) * ik;
            Image1.Width = (int)imgwidth;
            Image1.Height = (int)imgheigh;
        }
        // This branch needs only the template spec, so the iframe is sized even when no image is
        // shown.
        if (mgg != "" && mgg.IndexOf("|") > -1)
        {
            string[] arr1 = mgg.Split(new String[] { "|" }, StringSplitOptions.None);
            float k = 580f / DataConverter.CLng(arr1[0]);
            float Maxwidth = DataConverter.CLng(arr1[1]) * k;
            float Maxheight =DataConverter.CLng(arr1[0]) * k;
            // The scaled numbers are written into the style without a unit.
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>var obc = $('mapIframe');obc.style.width=\"" + Maxwidth + "\";obc.style.height=\"" + Maxheight + "\";</script>");
        }
        Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "Main.aspx'>工作台</a></li><li><a href='" + CustomerPageAction.customPath2 + "Flex/FlexTemplate.aspx'>Flex管理</a></li><li><a href='FlexTemplate.aspx'>Flex礼品管理</a></li><li class='active'>编辑模板</a></li>");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Writes the posted `mapIframe` field back to the response, HTML-encoded.
        Response.Write(HttpUtility.HtmlEncode(Request.Form["mapIframe"]));
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        int pageid = DataConverter.CLng(this.ViewState["id"]);
        // Holds the editor markup. A lowercased copy is scanned so the style matches ignore case,
        // while the original text is what gets stored.
        string submitvalue = Request.Form["HiddenField1"].ToString();
        StringBuilder strXml = new StringBuilder();
        string conyuanma = submitvalue.ToLower();
        // Splitting on `<img` gives one segment per tag, covering its attributes plus any text up
        // to the next tag. The first segment is the text before any tag, and segments without a
        // marker colour add nothing.
        foreach (string conimg in conyuanma.Split(new String[] { "<img" }, StringSplitOptions.None))
        {
            string htWidth = "";
            string htHeight = "";
            // Colours are tested in the order blue, red, yellow, so the first match decides the
            // item type.
            if (conimg.IndexOf("border-bottom-color: blue") > -1)
            {
                strXml.Append("<item type=\"img\">");
                string getxy = "";
                try
                {
                    // The greedy `.*` runs to the last `;` in the segment, and `top` must come
                    // before `left`. For example, "top: 10px; left: 20px;" becomes "10;20;", which
                    // splits to 10, 20 and an empty string.
                    Regex r = new Regex(@"(top\:(.*?).*px\;(.*?).*left\:(.*?).*\;)", RegexOptions.IgnoreCase);
                    getxy = r.Match(conimg).Value;
                    string[] arrxy = getxy.Replace("top: ", "").Replace("left: ", "").Replace("px", "").Replace(" ", "").Split(new String[] { ";" }, StringSplitOptions.None);
                    r = new Regex(@"(width\:(.*?).*px\;(.*?).*height\:(.*?).*\;)", RegexOptions.IgnoreCase);
                    getxy = r.Match(conimg).Value;
                    string[] arrhw = getxy.Replace("width: ", "").Replace("height: ", "").Replace("px", "").Replace(" ", "").Split(new String[] { ";" }, StringSplitOptions.None);
                    // `x` takes the `top` value and `y` takes the `left` value.
                    string x = arrxy[0];
                    string y = arrxy[1];
                    // `width` must precede `height` in the style, matched the same way as the
                    // position.
                    htWidth = arrhw[0];
                    htHeight = arrhw[1];
                    // Nothing is appended until all four values are read. If a match is missing,
                    // the index lookup throws first and the catch leaves the item empty.
                    strXml.Append("<x>" + x + "</x>");
                    strXml.Append("<y>" + y + "</y>");
                    strXml.Append("<width>" + htWidth + "</width>");
                    strXml.Append("<height>" + htHeight + "</height>");
                }
                catch (Exception)
                {
                }
                // The closing tag is written even after an exception, so the item tags stay
                // balanced.
                strXml.Append("</item>");
            }
            else if (conimg.IndexOf("border-bottom-color: red") > -1)
            {
                // Red-bordered tags become `text` items, parsed exactly as `img` items are.
                strXml.Append("<item type=\"text\">");
                string getxy = "";
                try
                {
                    Regex r = new Regex(@"(top\:(.*?).*px\;(.*?).*left\:(.*?).*\;)", RegexOptions.IgnoreCase);
                    getxy = r.Match(conimg).Value;
                    string[] arrxy = getxy.Replace("top: ", "").Replace("left: ", "").Replace("px", "").Replace(" ", "").Split(new String[] { ";" }, StringSplitOptions.None);
                    r = new Regex(@"(width\:(.*?).*px\;(.*?).*height\:(.*?).*\;)", RegexOptions.IgnoreCase);
                    getxy = r.Match(conimg).Value;
                    string[] arrhw = getxy.Replace("width: ", "").Replace("height: ", "").Replace("px", "").Replace(" ", "").Split(new String[] { ";" }, StringSplitOptions.None);
                    string x = arrxy[0];
                    string y = arrxy[1];
                    htWidth = arrhw[0];
                    htHeight = arrhw[1];
                    strXml.Append("<x>" + x + "</x>");
                    strXml.Append("<y>" + y + "</y>");
                    strXml.Append("<width>" + htWidth + "</width>");
                    strXml.Append("<height>" + htHeight + "</height>");
                }
                catch (Exception)
                {
                }
                strXml.Append("</item>");
            }
            else if (conimg.IndexOf("border-bottom-color: yellow") > -1)
            {
                // Yellow-bordered tags become `model` items, parsed the same way.
                strXml.Append("<item type=\"model\">");
                string getxy = "";
                try
                {
                    Regex r = new Regex(@"(top\:(.*?).*px\;(.*?).*left\:(.*?).*\;)", RegexOptions.IgnoreCase);
                    getxy = r.Match(conimg).Value;
                    string[] arrxy = getxy.Replace("top: ", "").Replace("left: ", "").Replace("px", "").Replace(" ", "").Split(new String[] { ";" }, StringSplitOptions.None);
                    r = new Regex(@"(width\:(.*?).*px\;(.*?).*height\:(.*?).*\;)", RegexOptions.IgnoreCase);
                    getxy = r.Match(conimg).Value;
                    string[] arrhw = getxy.Replace("width: ", "").Replace("height: ", "").Replace("px", "").Replace(" ", "").Split(new String[] { ";" }, StringSplitOptions.None);
                    string x = arrxy[0];
                    string y = arrxy[1];
                    htWidth = arrhw[0];
                    htHeight = arrhw[1];
                    strXml.Append("<x>" + x + "</x>");
                    strXml.Append("<y>" + y + "</y>");
                    strXml.Append("<width>" + htWidth + "</width>");
                    strXml.Append("<height>" + htHeight + "</height>");
                }
                catch (Exception)
                {
                }
                strXml.Append("</item>");
            }
        }
        M_MuPage GJmodel;
        GJmodel = Pll.GetSelect(pageid);
        // The order of items, separator and unmodified markup must match the split in `Page_Load`.
        GJmodel.U_Xml = strXml.ToString() + "{xml_content}" + submitvalue;
        GJmodel.U_PageID = pageid;
        Pll.GetUpdate(GJmodel);
        // Shows the success message, then moves to the item management page after 3000 ms.
        function.WriteSuccessMsg("操作成功!", "FlexItemManage.aspx", 3000);
    }
    protected void Button5_Click(object sender, EventArgs e)
    {
        int pageid = DataConverter.CLng(this.ViewState["id"]);
        M_MuPage YHmodel = Pll.GetSelect(pageid);
        // Passes the template id (`U_Tid`), not the page id.
        Response.Redirect("AddItempage.aspx?id=" + YHmodel.U_Tid);
    }
    protected void Button2_Click1(object sender, EventArgs e)
    { }
}
