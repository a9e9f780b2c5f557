/*
 * Lets a signed-in user create a magazine or edit one of their own, with a background picked from
 * the files in /ClientBin/mediaBG/. Page_Load fills the background list and, when an id is in the
 * request, loads that record into the form. butEnter_Click then either updates the record after
 * checking the caller owns it, or creates a folder for the new magazine under ClientBin\Magazine.
 * It inserts the record with that folder as its Url and writes an empty picture index there
 * through CreateXML. The value saved as the background is whatever bgImg currently shows, so the
 * preview and the list have to stay in step.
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
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.BLL.User;
using EvreTix.Model.User;
using EvreTix.Model;

public partial class User_Magazine_AddMagazPic : System.Web.UI.Page
{
    /// <summary>
    /// Business objects for login and magazine records; magaz is the model that butEnter_Click
    /// fills and then passes to GetUpdata or GetInsert.
    /// </summary>
    B_User ull = new B_User();
    M_UserInfo uinfo;
    B_UserMagazine umaga = new B_UserMagazine();
    M_Usermagazine magaz = new M_Usermagazine();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            // GetLogin(true) supplies the current user before anything else runs; butEnter_Click
            // fetches it again on postback because uinfo is not carried across requests.
            this.uinfo = this.ull.GetLogin(true);
            //判断背景音乐文件夹是否存在
            try
            {

                // Lists the files in the background folder as a table with a "name" column; if
                // this throws, the catch hides the preview and shows a tip instead.
                System.Data.DataTable bgTb = FileSystemObject.GetDirectoryInfos(HttpContext.Current.Server.MapPath("/ClientBin/mediaBG/"), FsoMethod.File);
                foreach (System.Data.DataRow dr in bgTb.Rows)
                {
                    // The item text is the bare file name and the value is its site-relative URL,
                    // e.g. "x.jpg" gives "/ClientBin/mediaBG/x.jpg". That URL is the form the
                    // stored Backgroud is compared against.
                    DrpItemIcon.Items.Add(new ListItem(dr["name"].ToString(), "/ClientBin/mediaBG/" + dr["name"].ToString()));
                }
            }
            catch
            {
                bgTip.Visible = true;
                bgImg.Visible = false;

            }
           
            // An id in the request means edit mode; without one the form stays empty for a new
            // magazine.
            string id = Request["id"];
            if (!string.IsNullOrEmpty(id))
            {
                // Copies the stored fields into the form; IsOpen and IsRepeat are matched to their
                // radio or list items by their string form.
                M_Usermagazine mgz = umaga.GetSelectById(DataConverter.CLng(id));
                txtCategName.Text = mgz.MagName;
                TB_Introduction.Text = mgz.Synopsis;
                musicurl.Text = mgz.MusicUrl;
                isOpen.SelectedValue = mgz.IsOpen.ToString();
                bgImg.Src = mgz.Backgroud;
                isRepeat.SelectedValue = mgz.IsRepeat.ToString();
                magazineclass.Text = mgz.Magclass.ToString();
                // Selects the background item whose URL equals the stored one, so the preview set
                // below shows the saved background rather than the first file.
                foreach (ListItem li in DrpItemIcon.Items)
                {
                    if (li.Value == mgz.Backgroud)
                        li.Selected = true;
                }
            }
            // The preview always follows the selected list item, overriding the Src assigned
            // above. When the list has no items SelectedItem is null, and the resulting exception
            // is caught to show the tip.
            try
            {
                bgImg.Src = DrpItemIcon.SelectedItem.Value;
            }
            catch
            {
                this.bgTip.Visible = true;
                this.bgImg.Visible = false;
            }
            

            
        }
    }

    /// <summary>
    /// Saves the form, either updating the magazine named by id or creating a new one with its
    /// folder and picture index. Each successful path ends with an alert and a redirect to
    /// AddMagazine.aspx.
    /// </summary>
    protected void butEnter_Click(object sender, EventArgs e)
    {
        uinfo = this.ull.GetLogin(true);

        // An empty name stops both modes before any folder or record work.
        if (txtCategName.Text == "")
        {
            Response.Write("<script>alert('杂志名不能为空！');</script>");
            return;
        }

            string id = Request["id"];
            string url = string.Empty;
            // Builds the physical ClientBin path from the application root;
            // PhysicalApplicationPath ends with a separator, so plain concatenation works.
            string path1 =Request.PhysicalApplicationPath+ "ClientBin\\";
            string[] dir = Directory.GetDirectories(path1);           //获取路径下所有文件夹名
            int index = Array.IndexOf(dir,"Magazine");         //获取出现某个文件夹的位置，没有出现返回“-1”
            magaz.IsOpen = DataConverter.CLng(Request["isOpen"]);
            // The background comes from the preview control, which Page_Load or
            // DrpItemIcon_SelectedIndexChanged set from the chosen list item.
            magaz.Backgroud = bgImg.Src;
            magaz.IsRepeat = DataConverter.CLng(Request["isRepeat"]);
            if (!string.IsNullOrEmpty(id))//更新
            {
                // Only the owner may update: for anyone else the method returns without saving or
                // showing a message.
                M_Usermagazine mgz = umaga.GetSelectById(DataConverter.CLng(id));
                if (mgz.UserID != uinfo.UserID) return;
                magaz.UserID = mgz.UserID;
                // Name and synopsis are read from the posted form values by control name. MagPic
                // and Url are kept from the stored record, so editing never moves the magazine's
                // folder.
                magaz.MagName = Request["txtCategName"];
                magaz.MagPic = mgz.MagPic;
                magaz.CreatTime = System.DateTime.Now;
                magaz.Synopsis = Request["TB_Introduction"];
                magaz.Url = mgz.Url;
                magaz.MusicUrl = Request.Form["musicurl"];
                magaz.ID = DataConverter.CLng(id);
                magaz.IsOpen = DataConverter.CLng(Request["isOpen"]);
                magaz.Magclass = magazineclass.Text;
                // Nothing is shown when the update reports failure; the page simply re-renders.
                bool state = umaga.GetUpdata(magaz);
                if (state)
                {
                    Response.Write("<script>alert('修改成功！');location.href='AddMagazine.aspx';</script>");
                    return;
                }
                
            }
            else//添加
            {
                // The name becomes a folder name, so names that are empty after trimming dots
                // (such as "." or "..") or that contain a slash or backslash are refused.
                if (txtCategName.Text.Trim('.') == "" || txtCategName.Text.IndexOfAny(new char[] { '/', '\\' }) >= 0)
                {
                    Response.Write("<script>alert('杂志名不能含有路径！');</script>");
                    return;
                }

                // A new magazine starts with no cover picture (MagPic is empty) and the current
                // time as its creation time.
                magaz.UserID = uinfo.UserID;
                magaz.MagName = txtCategName.Text;
                magaz.MagPic = "";
                magaz.Synopsis = TB_Introduction.Text;
                magaz.CreatTime = System.DateTime.Now;
                magaz.MusicUrl = musicurl.Text;
                magaz.Magclass = magazineclass.Text;
                string path;
                // In this branch the Magazine, user and magazine folders are created in turn.
                // CreateDirectory does nothing for a folder that already exists, so repeating this
                // on an existing tree is harmless.
                if (index == -1)                //如果不存在，创建一个
                {
                    path = path1 + "Magazine";
                    Directory.CreateDirectory(path);
                    string userpath1 = path + "\\" + uinfo.UserID;
                    Directory.CreateDirectory(userpath1);
                    path = userpath1 + "\\" + txtCategName.Text;
                    Directory.CreateDirectory(path);
                    // Stores the folder relative to the site with forward slashes, e.g. root +
                    // "ClientBin\Magazine\12\Spring" becomes "ClientBin/Magazine/12/Spring". The
                    // other pages prepend the root again to reach the files.
                    path = path.Replace(Request.PhysicalApplicationPath, "");
                    path = path.Replace("\\", "/");
                    magaz.Url = path;
                    umaga.GetInsert(magaz);
                    // The picture index is written only after the insert, into the magazine folder
                    // just created.
                    CreateXML(Request.PhysicalApplicationPath + path);
                    Response.Write("<script>alert('创建成功！');location.href='AddMagazine.aspx';</script>");
                    return;
                }
                //存在文件夹，则判断用户文件夹是否建立
                else
                {
                    // Looks for the user's own folder under Magazine; index1 decides whether it
                    // must be created first.
                    string path2 = path1 + "Magazine\\";
                    string userqx = System.Convert.ToString(uinfo.UserID);
                    string[] dir1 = Directory.GetDirectories(path2);        //获取用户文件夹
                    int index1 = Array.IndexOf(dir1, userqx);      //判断用户文件夹是否存在，不存在则返回“-1”

                    if (index1 == -1)
                    {
                        path = path2 + "\\" + uinfo.UserID;
                        Directory.CreateDirectory(path);
                        string userpath = path + "\\" + txtCategName.Text;
                        Directory.CreateDirectory(userpath);
                        userpath = userpath.Replace(Request.PhysicalApplicationPath, "");
                        userpath = userpath.Replace("\\", "/");
                        magaz.Url = path;
                        umaga.GetInsert(magaz);
                        CreateXML(path);
                        Response.Write("<script>alert('创建成功！');location.href='AddMagazine.aspx';</script>");
                        return;
                    }
                    else
                    {

                        // With the user folder present, only the magazine folder is created. Its
                        // path is then made relative the same way as in the first branch before
                        // being stored as Url.
                        string path3 = path2 + "\\" + uinfo.UserID + "\\" + txtCategName.Text;
                        Directory.CreateDirectory(path3);
                        path3 = path3.Replace(Request.PhysicalApplicationPath, "");
                        path3 = path3.Replace("\\", "/");
                        magaz.Url = path3;
                        magaz.MusicUrl = musicurl.Text;
                        umaga.GetInsert(magaz);
                        CreateXML(path3);
                        Response.Write("<script>alert('创建成功！');location.href='AddMagazine.aspx';</script>");
                        
                    }

                }
            }
    }
    /// <summary>
    /// Writes FileName.xml into the given folder as a UTF-8 file holding only the declaration and
    /// an empty projects root, replacing any existing file. UpPic.WriteToXML later appends project
    /// elements to that root.
    /// </summary>
    protected void CreateXML(string magname)
    {
        XmlDocument doc = new XmlDocument();
        // The declaration is the document's first child, which is why WriteToXML finds the root at
        // ChildNodes index 1.
        XmlNode node = doc.CreateXmlDeclaration("1.0", "utf-8", null);
        doc.AppendChild(node);
        XmlElement root = doc.CreateElement("", "projects", "");

        XmlText text = doc.CreateTextNode("");
        root.AppendChild(text);

        doc.AppendChild(root);
        doc.Save(magname + "\\FileName.xml");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("AddMagazine.aspx");
    }
    /// <summary>
    /// Runs on postback when the background choice changes, keeping the preview and therefore the
    /// value butEnter_Click saves in step with the list.
    /// </summary>
    protected void DrpItemIcon_SelectedIndexChanged(object sender, EventArgs e)
    {
        bgImg.Src = DrpItemIcon.SelectedItem.Value;
        
    }
}
