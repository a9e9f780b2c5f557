/*
 * Uploads up to five pictures into the folder of the magazine named by id and records each one in
 * that folder's FileName.xml. Page_Load resolves the current user and the magazine name for
 * display. Button1_Click saves each file that was chosen, calling WriteToXML once per saved file,
 * and then returns to MagazContent.aspx. Both the upload and the index update rely on the folder
 * and FileName.xml that AddMagazPic or AddMagazine created.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using EvreTix.BLL;
using EvreTix.BLL.User;
using EvreTix.Model.User;

namespace EvreTix.WebSite.User.UserZone.Pic
{
    public partial class UpPic : System.Web.UI.Page
    {
        protected string name;
        public int id;
        /// <summary>
        /// Set on every request in Page_Load, so Button1_Click can compare it with the magazine's
        /// owner.
        /// </summary>
        int currentUser;
        B_UserMagazine umaga = new B_UserMagazine();
        M_Usermagazine maga = new M_Usermagazine();
        B_User ubll = new B_User();
        protected void Page_Load(object sender, EventArgs e)
        {
            currentUser = ubll.GetLogin(true).UserID;
            id = Convert.ToInt32(Request["id"]);
            DataTable dt = umaga.Sel(id);
            if (IsPostBack == false)
            {
                // A user id of 0 is treated as not logged in and sent to the login page.
                if (currentUser == 0)
                {
                    Page.Response.Redirect("~/user/login.aspx");
                }
                ubll.GetUserByUserID(currentUser);
                // The name is shown only if the id matched a record; otherwise it stays null.
                if (dt.Rows.Count >= 1) 
                {
                    name = dt.Rows[0]["MagName"].ToString();
                }
              
            }
    
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string picpath = string.Empty;
            DataTable dt = umaga.Sel(id);
            // Uploads go only to the owner's magazine; for anyone else nothing is saved and there
            // is no redirect.
            if (Convert.ToInt32(dt.Rows[0]["UserID"]) != currentUser) return;
            picpath = dt.Rows[0]["Url"].ToString();
            picpath = Request.PhysicalApplicationPath + picpath;
          
            if (UpPic1.HasFile)
            {
                string picPath=UpPic1.PostedFile.FileName;            //获取文件路径
                // Some browsers post the full client path, so the name is taken after the last
                // backslash. "C:\pics\a.jpg" gives "a.jpg", and "a.jpg" gives LastIndexOf -1 and
                // therefore the whole string.
                int position = picPath.LastIndexOf("\\");                     //返回“\\”在string中最后出现的位置
                string picName = picPath.Substring(position + 1);   //截取文件名
                string savePath = picpath + "\\" + picName;                                  //存文件的绝对路径名
                // The file keeps its client name, so an upload with the same name lands on the
                // same path in the folder.
                BLL.SafeSC.SaveFile(savePath, UpPic1.PostedFile);
                WriteToXML(picName);
            }
            if (UpPic2.HasFile)
            {
                string picPath = UpPic2.PostedFile.FileName;
                int position = picPath.LastIndexOf("\\");
                string picName = picPath.Substring(position + 1);
                string savePath = picpath + "\\" + picName;
                BLL.SafeSC.SaveFile(savePath,UpPic2.PostedFile);
                WriteToXML(picName);
            }
            if (UpPic3.HasFile)
            {
                string picPath = UpPic3.PostedFile.FileName;
                int position = picPath.LastIndexOf("\\");
                string picName = picPath.Substring(position + 1);
                string savePath = picpath + "\\" + picName;
                BLL.SafeSC.SaveFile(savePath,UpPic3.PostedFile);
                WriteToXML(picName);
            }
            if (UpPic4.HasFile)
            {
                string picPath =UpPic4.PostedFile.FileName;
                int position = picPath.LastIndexOf("\\");
                string picName = picPath.Substring(position + 1);
                string savePath = picpath + "\\" + picName;
                BLL.SafeSC.SaveFile(savePath,UpPic4.PostedFile);
                 WriteToXML(picName);
            }
            if (UpPic5.HasFile)
            {
                string picPath = UpPic5.PostedFile.FileName;
                int position = picPath.LastIndexOf("\\");
                string picName = picPath.Substring(position + 1);
                string savePath = picpath + "\\" + picName;
                BLL.SafeSC.SaveFile(savePath,UpPic5.PostedFile);
                 WriteToXML(picName);
            }
            // Reached whether or not any control held a file.
            Response.Redirect("MagazContent.aspx?id=" + id);
        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect("MagazContent.aspx?id=" + id);
        }
        /// <summary>
        /// Appends an empty project element with a name attribute to the index; uploading the same
        /// name twice adds two entries, and DelToXML removes both.
        /// </summary>
        protected void WriteToXML(string picname)
        {
            id = Convert.ToInt32(Request["id"]);

            DataTable dt = umaga.Sel(id);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Request.PhysicalApplicationPath + dt.Rows[0]["Url"] + "\\FileName.xml");

            XmlElement pic = doc.CreateElement("", "project", "");
            
            XmlText text = doc.CreateTextNode("");
            pic.AppendChild(text);
            pic.SetAttribute("name", "", picname);
            // ChildNodes index 1 is the projects root, because CreateXML writes the XML
            // declaration as the first child.
            doc.ChildNodes.Item(1).AppendChild(pic);
            doc.Save(Request.PhysicalApplicationPath + dt.Rows[0]["Url"] + "\\FileName.xml");

        }
    }
}
