/*
 * Looks up a panoramic record by the numeric id in the query string. When the record exists, it
 * writes plugin markup straight into the response, and that markup loads Flex3d.swf with the same
 * id in its query string. An object element carries the settings as params, and a nested embed
 * element repeats them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;



public partial class Panoramic3D_LoadPanoramic : System.Web.UI.Page
{
    /// <summary>
    /// Created along with the page, so each request has its own instance, used only by Page_Load.
    /// </summary>
    protected B_DPanoramic dpll = new B_DPanoramic();

    protected void Page_Load(object sender, EventArgs e)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        // The id is converted to a number first, so only that numeric value is spliced into the
        // markup below.
        int id = DataConverter.CLng(Request.QueryString["id"]);

        M_DPanoramic model = dpll.GetSelect(id);
        // Only a record with a positive id produces output; otherwise this method writes nothing
        // to the response.
        if (model.id > 0)
        {
            strBuilder.AppendLine("<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" id=\"Show3Dmodel\" width=\"600px\" height=\"400px\" codebase=\"http://fpdownload.macromedia.com/get/flashplayer/current/swflash.cab\">");
            // The path climbs three folders up from the request URL, and the id is passed on so
            // the movie can load its own record.
            strBuilder.AppendLine("<param name=\"movie\" value=\"../../../Panoramic3D/Flex3d.swf?id=" + id + "\" />");
            strBuilder.AppendLine("<param name=\"quality\" value=\"high\" />");
            strBuilder.AppendLine("<param name=\"bgcolor\" value=\"#869ca7\" />");
            strBuilder.AppendLine("<param name=\"allowScriptAccess\" value=\"sameDomain\" />");
            strBuilder.AppendLine("<param name=\"allowFullScreen\" value=\"true\" />");
            // The embed element repeats the movie source and the size, colour and access settings
            // of the params above, so change both when editing either.
            strBuilder.AppendLine("<embed src=\"../../../Panoramic3D/Flex3d.swf?id=" + id + "\" quality=\"high\" bgcolor=\"#869ca7\"");
            strBuilder.AppendLine("\twidth=\"600px\" height=\"400px\" name=\"Show3Dmodel\" align=\"middle\"");
            strBuilder.AppendLine("\tplay=\"true\"");
            strBuilder.AppendLine("\tloop=\"false\"");
            strBuilder.AppendLine("\tquality=\"high\"");
            strBuilder.AppendLine("\tallowScriptAccess=\"sameDomain\"");
            strBuilder.AppendLine("\tallowFullScreen=\"true\"");
            strBuilder.AppendLine("\ttype=\"application/x-shockwave-flash\"");
            strBuilder.AppendLine("\tpluginspage=\"http://www.adobe.com/go/getflashplayer\"");
            strBuilder.AppendLine("</embed>");
            strBuilder.AppendLine("</object>");
            strBuilder.AppendLine("");
            Response.Write(strBuilder.ToString());
        }
    }
}
