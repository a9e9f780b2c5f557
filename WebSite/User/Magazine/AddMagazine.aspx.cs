/*
 * Lists the signed-in user's magazines in a DataList and supplies the helpers its template binds
 * to. BindMaga loads every magazine row for the user and recreates any missing folder together
 * with an empty picture index. For each magazine, GetScan and GetScans count the image files in
 * its folder and return the browse label or a warning depending on that count.
 * DL_MagaPic_ItemCommand opens the viewer page in a new window for the chosen magazine, passing
 * its user, escaped name, id and picture count.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Xml;
using System.Data;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.BLL.User;
using EvreTix.Model.User;
using EvreTix.Model;

public partial class User_Magazine_AddMagazine : System.Web.UI.Page
{
    B_User ull = new B_User();
    M_UserInfo uinfo = new M_UserInfo();
    B_UserMagazine umaga = new B_UserMagazine();
    M_Usermagazine maga = new M_Usermagazine();

    /// <summary>
    /// con holds the text shown when the user has no magazines; userid and Num are public so the
    /// page markup can read them.
    /// </summary>
    public string con = "";
    public string userid = string.Empty;
    public string Num = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Loads the user only on first render, since BindMaga needs uinfo.UserID and the list
            // keeps its items across postbacks.
            this.uinfo = this.ull.GetLogin(true);
            this.userid = this.uinfo.UserID.ToString();
            BindMaga();
        }
    }
    protected void BindMaga()
    {
        int uid = this.uinfo.UserID;
        // Selects this user's magazines with a filter string built from the numeric user id.
        DataTable dt = umaga.Sel("UserID=" + uid);
        if (dt == null || dt.Rows.Count < 1)
        {
            con = "你还没有电子杂志";
        }
        else
        {
            // Any magazine whose folder is missing on disk gets the folder and an empty
            // FileName.xml back, so later image searches and index edits find them.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string magpath = dt.Rows[i]["Url"].ToString();
                magpath = Request.PhysicalApplicationPath + magpath;
                if (!Directory.Exists(magpath))
                {
                    Directory.CreateDirectory(magpath);
                    CreateXML(magpath);
                }
            }
            umaga.Sel(uid);
            // Num counts the images (jpg, png, gif, bmp) in the first magazine's folder only.
            string p = dt.Rows[0]["Url"].ToString();
            p = Request.PhysicalApplicationPath + p;
            DataTable uphirb = FileSystemObject.SearchFiles2(p, "*.jpg|*.png|*.gif|*.bmp");       
            Num = uphirb.Rows.Count.ToString();
        }
        DL_MagaPic.DataSource = dt;
        DL_MagaPic.DataBind();

    }

    /// <summary>
    /// A magazine without a cover path shows the placeholder image; otherwise the stored relative
    /// path is made site-rooted, e.g. "ClientBin/x.jpg" becomes "/ClientBin/x.jpg".
    /// </summary>
    public string GetPic(string path)
    {
        if (path == "")
        {
            string path1 = "/UploadFiles/nopic.gif";
            return path1;
        }
        else
        {
            path = "/" + path;
            return path;
        }
    }

    protected void DL_MagaPic_ItemCommand(object sender, DataListCommandEventArgs e)
    {

        // The command argument carries the magazine id; its image count is worked out before the
        // command name is checked.
        int id = DataConverter.CLng(e.CommandArgument);
        DataTable dt = umaga.Sel(id);
        string picpath = dt.Rows[0]["Url"].ToString();
        picpath = Request.PhysicalApplicationPath + picpath;
        DataTable uphirb = FileSystemObject.SearchFiles2(picpath, "*.jpg|*.png|*.gif|*.bmp");
        Num = uphirb.Rows.Count.ToString();
        if (e.CommandName == "Scan")
        {
            this.userid = ull.GetLogin(true).UserID.ToString();
            // The magazine name passes through Uri.EscapeDataString so spaces and other characters
            // cannot break the query string written into the script.
            Response.Write("<script>window.open('/SlPage.aspx?Content=UserID="+userid+"|MagazineName="+Uri.EscapeDataString(dt.Rows[0]["MagName"].ToString())+"&id="+id+"&Num=" + Num + "');</script>");
        }
    }
    /// <summary>
    /// Returns the browse label only for an odd, non-zero image count: 3 images gives the label,
    /// while 0 or 4 give an empty string.
    /// </summary>
    protected string GetScan(string ids)
    {
        int id =DataConverter.CLng(ids);
        DataTable dt = umaga.Sel(id);
        string picpath = dt.Rows[0]["Url"].ToString();
        picpath = Request.PhysicalApplicationPath + picpath;
        DataTable uphirb = FileSystemObject.SearchFiles2(picpath, "*.jpg|*.png|*.gif|*.bmp");
        Num = uphirb.Rows.Count.ToString();
        if (Num == "0")
            return "";
        if (DataConverter.CLng(Num) % 2 != 0)
        {
            return "浏览";
        }
        else return "";
    }
    /// <summary>
    /// Works as the complement of GetScan: 0 images gives the "no pictures uploaded" text, 4 gives
    /// the "cannot be viewed normally" text, and 3 gives an empty string.
    /// </summary>
    protected string GetScans(string ids)
    {
        int id = DataConverter.CLng(ids);
        DataTable dt = umaga.Sel(id);
        string picpath = dt.Rows[0]["Url"].ToString();
        picpath = Request.PhysicalApplicationPath + picpath;
        DataTable uphirb = FileSystemObject.SearchFiles2(picpath, "*.jpg|*.png|*.gif|*.bmp");
        Num = uphirb.Rows.Count.ToString();
        if(Num=="0") return "未上传图片" ;
        if (DataConverter.CLng(Num) % 2 != 0)
        {
            return "";
        }
        else return "不能正常浏览"; 
    }
    /// <summary>
    /// Same layout as CreateXML in AddMagazPic: a UTF-8 declaration followed by an empty projects
    /// root, saved as FileName.xml in the folder.
    /// </summary>
    protected void CreateXML(string magname)
    {
        XmlDocument doc = new XmlDocument();
        XmlNode node = doc.CreateXmlDeclaration("1.0", "utf-8", null);
        doc.AppendChild(node);
        XmlElement root = doc.CreateElement("", "projects", "");

        XmlText text = doc.CreateTextNode("");
        root.AppendChild(text);

        doc.AppendChild(root);
        doc.Save(magname+"\\FileName.xml");
    }
}
