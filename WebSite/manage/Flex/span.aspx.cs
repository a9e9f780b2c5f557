/*
 * Checks access and the admin login, then loads the page record named by the id query value and
 * shows its image in Image1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using EvreTix.Model;
using EvreTix.SQLDAL;

public partial class manage_Flex_span : CustomerPageAction
{
    protected B_MuPage tll = new B_MuPage();
    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin("");
        if (Request.QueryString["id"] != null)
        {
            int id = DataConverter.CLng(Request.QueryString["id"]);

            M_MuPage pageModelC = tll.GetSelect(id);

            string ImageUrl = pageModelC.U_PageUrl;
            // Only the text between the first and second '|' is used, appended to the upload
            // folder: "a|b.jpg" gives "/" + UploadDir + "b.jpg"; a value with no '|' leaves Image1
            // unchanged.
            if (ImageUrl != "" && ImageUrl.IndexOf("|") > -1)
            {
                string[] strtemp = ImageUrl.Split(new char[] { '|' });

                Image1.ImageUrl = "/" + SiteConfig.SiteOption.UploadDir + strtemp[1];
            }
        }
    }
}
