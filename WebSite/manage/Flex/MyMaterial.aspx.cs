/*
 * Manages an image library for the logged-in admin, kept in a subfolder named after the login name
 * under the upload directory's ADImageCenter folder. Page_Load calls bindData on every request.
 * bindData checks the login, lists the user's files, pages them through a PagedDataSource into
 * Repeater1, and builds first, previous, next and last links plus a page dropdown. Deleting
 * checked images, changing the page and changing the page size each rebind and then call getxml.
 * getxml rewrites Plugins/Flex/GetADImageCenter.xml with one Tree element per file in that user's
 * folder.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using EvreTix.Model;

public partial class manage_Flex_MyMaterial : CustomerPageAction
{
    protected DefaultProfile Profile
    {
        get { return ((DefaultProfile)Context.Profile); }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(Context.ApplicationInstance)); }
    }
    protected string myName = "";
    /// <summary>
    /// A folder path relative to the site, prefixed with "~/" or "/" where it is used; each admin's
    /// images sit in a subfolder named after their login name.
    /// </summary>
    protected string userUrl = SiteConfig.SiteOption.UploadDir + "ADImageCenter";
    protected void Page_Load(object sender, EventArgs e)
    {
        bindData();
        Call.SetBreadCrumb(this.Master, "<li><a href='" + CustomerPageAction.customPath2 + "I/Main.aspx'>工作台</a></li><li><a href='ADManage.aspx'>广告管理</a></li><li class='active'><a href='MyMaterial.aspx'>素材中心</a><a onclick='openUpload();'>[上传图片]</a></li>");
    }

    public void CreateInfo(string paramName)
    {
        SafeSC.CreateDir(paramName);
    }
    /// <summary>
    /// Isdel is passed as Directory.Delete's recursive flag: true removes the contents too, false
    /// fails unless the folder is empty.
    /// </summary>
    public void DeleteInfo(string paramName, bool Isdel)  //删除目录
    {
        string fullPath = Server.MapPath(paramName);
        Directory.Delete(fullPath, Isdel);
    }
    /// <summary>
    /// A missing folder is created and an empty array returned, so this overload hands back an
    /// empty array rather than null in that case.
    /// </summary>
    public FileInfo[] GetFiles(string paramName)  //得到附件
    {
        FileInfo[] FileList = null;

        // 获取文件的完整路径
        String FullPath = Server.MapPath(paramName);

        // 文件夹是否存在
        if (!System.IO.Directory.Exists(FullPath))
        {
            CreateInfo(paramName);
            return new FileInfo[0];
        }

        // 返回文件列表
        DirectoryInfo Directory = new DirectoryInfo(FullPath);
        FileList = Directory.GetFiles();

        return FileList;
    }
    /// <summary>
    /// Runs one search pattern per entry of paramArray and joins the matches; for example {"*.jpg",
    /// "*.png"} gives all jpg files followed by all png files. While the collected list is still
    /// empty, a later pattern replaces it instead of appending to it. An empty paramArray on an
    /// existing folder returns null.
    /// </summary>
    public FileInfo[] GetFiles(string paramName, string[] paramArray)  //得到筛选后的附件
    {
        FileInfo[] FileList = null;

        // 获取文件的完整路径
        String FullPath = Server.MapPath(paramName);

        // 文件夹是否存在
        if (!System.IO.Directory.Exists(FullPath))
        {
            CreateInfo(paramName);
            return new FileInfo[0];
        }

        // 返回文件列表
        DirectoryInfo Directory = new DirectoryInfo(FullPath);
        foreach (string filter in paramArray)
        {
            if (FileList == null)
            {
                FileList = Directory.GetFiles(filter);
            }
            else if (FileList.Length > 0)
            {
                try
                {
                    FileInfo[] moreFiles = Directory.GetFiles(filter);
                    int oldLength = FileList.Length;
                    // Array.Resize replaces FileList by reference with a longer array, and CopyTo
                    // then fills the new tail starting at oldLength.
                    Array.Resize(ref FileList, oldLength + moreFiles.Length);
                    moreFiles.CopyTo(FileList, oldLength);
                }
                catch (Exception ex)
                {

                    throw new Exception("length:" + FileList.Length + " :" + ex.Message + "length:" + Directory.GetFiles(filter).Length);
                }
            }
            else
            {
                FileList = Directory.GetFiles(filter);
            }
        }

        return FileList;
    }

    public void DeleteFile(string paramName) //删除文件
    {
        // The XML list is rebuilt only when SafeSC.DelFile reports success.
        if (SafeSC.DelFile(paramName))
        {
            getxml();
        }
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {
        if (Request.Form["chkImg"] != null && Request.Form["chkImg"] != "")
        {
            B_Admin badmin = new B_Admin();
            string[] words;
            string chkImg = Request.Form["chkImg"];
            words = chkImg.Split(',');
            foreach (string s in words)
            {
                // Entries that are empty, "." or "..", or that hold characters invalid in a file
                // name or a backslash are skipped, so each deletion names a single file directly
                // inside the user's folder.
                if (s.Length == 0 || s == "." || s == ".." || s.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || s.IndexOf('\\') >= 0)
                {
                    continue;
                }
                DeleteFile("/" + userUrl + "/" + badmin.GetAdminLogin().UserName + "/" + s);
            }
        }
        bindData();
        getxml();
    }
    public void bindData()
    {
        B_Admin badmin = new B_Admin();
        // The login check comes before the user name is read, because the folder path is built
        // from that name.
        badmin.CheckIsLogin("");
        string loginname = badmin.GetAdminLogin().UserName;
        this.myName = loginname;
        FileInfo[] fileList = GetFiles("~/" + userUrl + "/" + loginname);
        int pageindex;
        int iCurrentPage = 0;
        // The dropdown's value takes precedence over the CurrentPage query value. On first load
        // the dropdown is empty, so the query value is used, and a missing one converts to 0.
        if (DropDownList1 != null && DropDownList1.Text != "")
        {
            iCurrentPage = int.Parse(this.DropDownList1.Text);
        }
        else
        {
            iCurrentPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        pageindex = iCurrentPage;
        // Page numbers here start at 1; 0 or a negative value becomes 1.
        if (pageindex <= 0)
        {
            pageindex = 1;
        }
        PagedDataSource pds = new PagedDataSource();
        // With no files the repeater is bound empty and the method stops, leaving the paging links
        // and labels unchanged.
        if (fileList == null || fileList.Length == 0)
        {
            Repeater1.DataSource = new FileInfo[0];
            Repeater1.DataBind();
            return;//没有图片的情况下禁止后续操作
        }
        else
        {
            pds.DataSource = fileList;
        }
        // The page size defaults to 40 and is overridden by the txtPage query value, then by a
        // positive number in the txtPage box, which is checked last and so takes precedence.
        pds.PageSize = 40;
        if (Request.QueryString["txtPage"] != null && Request.QueryString["txtPage"] != "")
        {
            pds.PageSize = Convert.ToInt32(Request.QueryString["txtPage"]);
        }
        if (DataConverter.CLng(this.txtPage.Text) > 0)
        {
            pds.PageSize = DataConverter.CLng(this.txtPage.Text);
        }

        pds.AllowPaging = true;
        // Clamps to the last page; for example 95 files at 40 per page give PageCount 3, so a
        // request for page 5 shows page 3. CurrentPageIndex counts from 0, hence the minus one.
        if (pageindex > pds.PageCount)
        {
            pageindex = pds.PageCount;
        }
        pds.CurrentPageIndex = pageindex - 1;
        Repeater1.DataSource = pds;
        Repeater1.DataBind();
        this.Allnum.Text = fileList.Length.ToString();
        int count = pds.PageCount; //总页数
        int upindex = pageindex - 1; //上一页
        int downindex = pageindex + 1;  //下一页
        int countindex = count;  //尾页
        // Downpage holds the next-page link and Nextpage the previous-page link; on the last page
        // the next link is disabled and points at that last page.
        if (count <= pageindex)
        {
            downindex = count;
            this.Downpage.Enabled = false;
        }
        else
        {
            this.Downpage.Enabled = true;
        }
        // On page 1 upindex becomes 0 and the previous link is disabled.
        if (upindex <= 0)
        {
            upindex = 0;
            this.Nextpage.Enabled = false;
        }
        else
        {
            this.Nextpage.Enabled = true;
        }
        this.txtPage.Text = pds.PageSize.ToString();
        // Each link carries the page size forward so following it keeps the chosen size;
        // Currentpage=0 for the first page is raised to 1 by the check above.
        this.Toppage.Text = "<a href=?txtPage=" + this.txtPage.Text + "&Currentpage=0" + ">首页</a>";
        this.Nextpage.Text = "<a href=?txtPage=" + this.txtPage.Text + "&Currentpage=" + upindex.ToString() + ">上一页</a>";
        this.Downpage.Text = "<a href=?txtPage=" + this.txtPage.Text + "&Currentpage=" + downindex.ToString() + ">下一页</a>";
        this.Endpage.Text = "<a href=?txtPage=" + this.txtPage.Text + "&Currentpage=" + countindex.ToString() + ">尾页</a>";
        this.Nowpage.Text = pageindex.ToString();
        this.PageSize.Text = count.ToString();
        // The dropdown is refilled with 1 through count on each bind and set to the current page;
        // for example count 3 on page 2 selects index 1.
        this.DropDownList1.Items.Clear();
        for (int j = 1; j <= count; j++)
        {
            this.DropDownList1.Items.Add(j.ToString());
        }
        if (pageindex <= count)
        {
            this.DropDownList1.SelectedIndex = pageindex - 1;
        }
    }
    protected void DropDownList1_TextChanged(object sender, EventArgs e)
    {
        bindData();
        getxml();
    }
    protected void txtPage_TextChanged(object sender, EventArgs e)
    {

        bindData();
        getxml();
    }
    public string getString(string paramName)
    {
        if (Request.Form[paramName] != null && Request.Form[paramName].Length > 0)
        {
            return Request.Form[paramName];
        }
        else
        {
            return "";
        }

    }
    /// <summary>
    /// An absent or empty form value gives 0; any other value goes through Convert.ToInt32.
    /// </summary>
    public int getInt(string paramName)
    {
        if (Request.Form[paramName] != null && Request.Form[paramName].Length > 0)
        {
            return Convert.ToInt32(Request.Form[paramName]);
        }
        else
        {
            return 0;
        }
    }
    /*------------更新Xml-----------------*/
    protected void getxml()
    {
        // The document is built fresh on each call: a GBK declaration, an item root, and one Tree
        // element per file whose img attribute is the site-rooted path to that file. If the user's
        // folder does not exist, the saved file holds only the empty root.
        System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
        System.Xml.XmlDeclaration xmldecl;
        xmldecl = xmldoc.CreateXmlDeclaration("1.0", "GBK", null);
        xmldoc.AppendChild(xmldecl);
        System.Xml.XmlElement xmlbody;
        xmlbody = xmldoc.CreateElement("item");
        xmldoc.AppendChild(xmlbody);
        System.Xml.XmlNode Node = xmldoc.SelectSingleNode("item");
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin("");
        string loginname = badmin.GetAdminLogin().UserName;
        DirectoryInfo Directory = new DirectoryInfo(Server.MapPath("/" + SiteConfig.SiteOption.UploadDir + "/ADImageCenter/" + loginname));
        if (System.IO.Directory.Exists(Server.MapPath("/" + SiteConfig.SiteOption.UploadDir + "/ADImageCenter/" + loginname)))
        {
            FileInfo[] Filelist = Directory.GetFiles();
            foreach (FileInfo file in Filelist)
            {

                System.Xml.XmlElement tree;
                tree = xmldoc.CreateElement("Tree");
                tree.SetAttribute("img", "/" + SiteConfig.SiteOption.UploadDir + "/ADImageCenter/" + loginname + "/" + file.Name);
                Node.AppendChild(tree);
            }
        }
        // Saving overwrites the single file under the site root, so it reflects the folder of
        // whichever admin most recently triggered a rebuild.
        xmldoc.Save(Server.MapPath("/") + "Plugins/Flex/GetADImageCenter.xml");
    }
}
