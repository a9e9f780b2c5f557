/*
 * Runs function.AccessRule, the no-cache setting and the admin login check on each load.
 * Button2_Click saves both entered image paths, the query-string id and editid, and the current
 * time, then points the opener's mapIframe entry at the first image and closes the popup.
 * EBtnSubmit_Click only closes it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Model;
using EvreTix.Common;

public partial class manage_Flex_editpic : CustomerPageAction
{
    protected new global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected new global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
        function.SetPageNoCache();
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin("");
    }
    protected void EBtnSubmit_Click(object sender,EventArgs e)
    {
        Response.Write("<script>window.close();</script>");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        int id = DataConverter.CLng(Request.QueryString["id"]);
        string editid = Request.QueryString["editid"];
        B_MuPic bll = new B_MuPic();
        M_MuPic mumodel = new M_MuPic();
        mumodel.p_pic1 = Mu_BackImg1.Text;
        mumodel.p_pic2 = Mu_BackImg2.Text;
        mumodel.p_picid = editid;
        mumodel.p_tempid = id;
        mumodel.p_addtime = System.DateTime.Now;
        bll.GetInsert(mumodel);
        // Both values are escaped for a single-quoted JavaScript string, so quotes or backslashes
        // in them cannot end the literal early.
        Response.Write("<script>opener.mapIframe['" + HttpUtility.JavaScriptStringEncode(editid) + "'].src='../../" + HttpUtility.JavaScriptStringEncode(Mu_BackImg1.Text) + "';window.close();</script>");
    }
}
