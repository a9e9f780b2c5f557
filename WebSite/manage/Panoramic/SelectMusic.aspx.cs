/*
 * Lists the enabled music entries in the RPT repeater on every load, after the admin login check.
 * Button2_Click shows the posted Item value in a browser alert.
 */
using System;
using System.Web;
using System.Web.UI;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using EvreTix.Model;
using System.Data;
using Controls;

//选择音乐
public partial class manage_Panoramic_SelectMusic :CustomerPageAction
{
    protected B_Admin admin = new B_Admin();
	private B_DMusic music=new B_DMusic();
	protected void Page_Load(object sender, EventArgs e)
	{
		admin.CheckIsLogin("");	
		DataTable dt1 = music.SelectTrueMusic();
        if (dt1 != null)
        {
            Page_list(dt1, "");
        }
	}

    public void Page_list(DataTable Cll, string order)
    {
        this.RPT.DataSource = Cll;
        this.RPT.DataBind();
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        string s = Request.Form["Item"];
        string msg = "";
        // A missing Item field gives null here, and the encoder turns null into an empty string,
        // so the alert is then empty.
        if (s != "")
        {
            msg = s;
        }
        // The value is JavaScript-encoded so its quotes and control characters stay inside the
        // single-quoted literal.
        function.Script(Page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');");
    }

}
