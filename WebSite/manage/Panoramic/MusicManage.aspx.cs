/*
 * Lists every music entry in the RPT repeater and handles delete links. A delete runs only when
 * the link's token matches a per-session value, and the list is rebound afterwards. The page-size
 * handler resets the page number and rebinds the same full list.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvreTix.BLL;
using EvreTix.Common;
using Controls;


//音乐库管理
public partial class manage_Panoramic_MusicManage : CustomerPageAction
{
    protected B_Admin admin = new B_Admin();
	private B_DMusic music = new B_DMusic();
	protected void Page_Load(object sender, EventArgs e)
	{
		// The delete runs before the list is loaded, so the list shown already leaves the removed
		// entry out.
		if (Request.QueryString["menu"] != null) {
			string menu = Request.QueryString["menu"];
			switch (menu) {
				case "delete":
					// If the token is wrong or missing, the deletion is skipped and the page still
					// lists normally.
					if (Request.QueryString["token"] != DelToken) break;
					int id = DataConverter.CLng(Request.QueryString["id"]);
					music.DeleteByGroupID(id);
					break;
				
			}
		}
		DataTable dt1 = music.Select_All();
        if (dt1 != null)
        {
           Page_list(dt1, "");
        }

        Master.SetBreadCrumb("<li><a href='" + customPath2 + "Main.aspx'>工作台</a></li>"
            + "<li><a href='"+customPath2+"Plus/ADManage.aspx'>广告管理</a></li>"
            + "<li><a href='MusicManage.aspx'>音乐库管理</a>   <a href='AddMusic.aspx'>[添加音乐]</a></li>" + 
            Call.GetHelp(34));
	}

    //删除链接所带的令牌,只有本页列出的链接才能删除
    protected string DelToken
    {
        // The ?? operator stores a new 32-hex-digit value on the first read, so every later read
        // in the same session returns that value.
        get { return (string)(Session["MusicDelToken"] ?? (Session["MusicDelToken"] = Guid.NewGuid().ToString("N"))); }
    }

    public void Page_list(DataTable Cll, string order)
    {
        this.RPT.DataSource = Cll;
        this.RPT.DataBind();
    }

    protected void txtPage_TextChanged(object sender, EventArgs e)
    {
        // The page number is reset to "1" before the list is rebound.
        this.ViewState["page"] = "1";
        DataTable dt1 = music.Select_All();
        if (dt1 != null)
        {
           Page_list(dt1, "");
        }
    }
}
