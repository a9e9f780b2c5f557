/*
 * Adds or edits one music-library entry: a name, a URL and an enabled flag. Page_Load fills the
 * form on the first request when the query string has menu=edit. Button1_Click then saves the form
 * through B_DMusic. Whether a save is an update or an insert depends only on whether the query
 * string carries a non-empty id. After saving, the page reports success and sends the user to
 * MusicManage.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvreTix.Common;
using EvreTix.Components;
using EvreTix.Model;
using EvreTix.BLL;

//音乐页
public partial class manage_Panoramic_AddMusic : CustomerPageAction
{
    protected B_Admin admin = new B_Admin();
    protected B_DMusic dll = new B_DMusic();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The form is pre-filled only for menu=edit; any other or missing value leaves the
            // empty add form.
            if (Request.QueryString["menu"]!=null)
            {
                string menu = Request.QueryString["menu"];
                switch (menu)
                {
                    case "edit":
                        int id = DataConverter.CLng(Request.QueryString["id"]);
                        TitleLabel.Text = "修改音乐";
                        Button1.Text = "修改";
                        M_DMusic model = dll.GetSelect(id);
                        this.musicname.Text = model.MusicName;
                        musicurl.Text = model.MusicUrl;
                        // The stored flag is an int: 1 means checked, and any other value shows as
                        // unchecked.
                        IsTrue.Checked = model.IsTrue == 1 ? true : false;
                        mid.Value = model.id.ToString();
                        break;
                }
            }
            Master.SetBreadCrumb("<li>扩展功能</li><li>开发中心</li><li>全景管理</li><li>音乐库管理</li>");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("MusicManage.aspx");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        M_DMusic model = new M_DMusic();

        // An existing record is loaded first, so fields the form does not show, such as AddTime,
        // keep their stored values; only a new record gets the current time.
        if (!string.IsNullOrEmpty(Request.QueryString["id"]))
        {
            int id = DataConverter.CLng(Request.QueryString["id"]);
            model = dll.GetSelect(id);
        }
        else
        {
            model.AddTime = System.DateTime.Now;
        }
        // The checkbox is saved back as 1 or 0, the same encoding Page_Load reads.
        model.IsTrue = IsTrue.Checked ? 1 : 0;
        model.MusicName = musicname.Text;
        model.MusicUrl = musicurl.Text;

        if (!string.IsNullOrEmpty(Request.QueryString["id"]))
        {
            dll.GetUpdate(model);
            function.WriteSuccessMsg("修改成功!", "MusicManage.aspx",3000);
        }
        else
        {
            dll.GetInsert(model);
            function.WriteSuccessMsg("添加成功!", "MusicManage.aspx",3000);
        }
    }
}
