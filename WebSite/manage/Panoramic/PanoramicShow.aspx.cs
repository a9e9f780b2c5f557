/*
 * Shows a preview of one panorama. It puts the site URL into Literal1 and writes embedded SWF
 * player markup into show3d. The player loads Panoramic3D/Flex3d.swf from three folders up and
 * passes the record id in the query string. The markup is written only when the id in the query
 * string loads a record whose id is positive. Otherwise show3d is left as it is.
 */
using System;
using System.Web;
using System.Web.UI;
using EvreTix.Common;
using EvreTix.BLL;
using EvreTix.Model;
using System.Text;
using EvreTix.Components;

public partial class manage_Panoramic_PanoramicShow : System.Web.UI.Page
{
    //全景Show页
    protected B_DPanoramic dpll = new B_DPanoramic();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The site URL is set before the record check, so it appears even when no player is shown.
        this.Literal1.Text = SiteConfig.SiteInfo.SiteUrl + "";
        StringBuilder sb = new StringBuilder();
        int id = DataConverter.CLng(this.Request.QueryString["id"]);
        M_DPanoramic model = dpll.GetSelect(id);
        if (model.id > 0)//防止id不正确而加载
        {
            sb.AppendLine("<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" id=\"Show3Dmodel\" width=\"600px\" height=\"400px\" codebase=\"http://fpdownload.macromedia.com/get/flashplayer/current/swflash.cab\">");
            // The same id is passed to the player in the object param here and in the embed
            // element below.
            sb.AppendLine("<param name=\"movie\" value=\"../../../Panoramic3D/Flex3d.swf?id=" + id + "\" />");
            sb.AppendLine("<param name=\"quality\" value=\"high\" />");
            sb.AppendLine("<param name=\"bgcolor\" value=\"#869ca7\" />");
            sb.AppendLine("<param name=\"allowScriptAccess\" value=\"sameDomain\" />");
            sb.AppendLine("<param name=\"allowFullScreen\" value=\"true\" />");
            sb.AppendLine("<embed src=\"../../../Panoramic3D/Flex3d.swf?id=" + id + "\" quality=\"high\" bgcolor=\"#869ca7\"");
        sb.AppendLine("\twidth=\"600px\" height=\"400px\" name=\"Show3Dmodel\" align=\"middle\"");
        sb.AppendLine("\tplay=\"true\"");
        sb.AppendLine("\tloop=\"false\"");
        sb.AppendLine("\tquality=\"high\"");
        sb.AppendLine("\tallowScriptAccess=\"sameDomain\"");
        sb.AppendLine("\tallowFullScreen=\"true\"");
        sb.AppendLine("\ttype=\"application/x-shockwave-flash\"");
        sb.AppendLine("\tpluginspage=\"http://www.adobe.com/go/getflashplayer\"");
        sb.AppendLine("</embed>");
        sb.AppendLine("</object>");
        sb.AppendLine("");
        this.show3d.Text = sb.ToString();
        }
        
    }
}
