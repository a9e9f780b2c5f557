/*
 * Lists the logged-in admin's work files from a per-user folder, pages them in a repeater and
 * deletes files picked in the form. bindData does the listing. It checks the login, then reads the
 * folder built from userUrl, the user name and myWork, creating the folder if absent. It then
 * works out page number and size from the drop-down, text box and query string, and rebuilds the
 * paging links. btnDel_Click deletes each posted name that IsInFolder places inside that folder,
 * then calls bindData again so the list shows the result.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using EvreTix.Components;
using EvreTix.BLL;
using EvreTix.Common;

public partial class manage_Flex_MyWork : CustomerPageAction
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

    protected string myName = "";
    protected string myWork = "Work";
    /// <summary>
    /// Shared folder prefix; the user name and myWork are appended directly, so user "ab" gets a
    /// folder ending in "ADImageCenter/abWork".
    /// </summary>
    protected string userUrl = SiteConfig.SiteOption.UploadDir + "ADImageCenter";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every load, postbacks included, so the list is bound before any click handler
        // runs.
        bindData();
        Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "I/Main.aspx'>工作台</a></li><li><a href='ADManage.aspx'>广告管理</a></li><li><a href='MyMaterial.aspx'>素材中心</a></li><li class='active'><a href='MyWork.aspx'>我的作品</a></li>");
    }
    #region 文件&文件夹操作函数
    /// <summary>
    /// 创建目录
    /// </summary>
    /// <param name="paramName">目录路径</param>
    /// <returns>新目录</returns>
    public DirectoryInfo CreateInfo(string paramName)
    {
        string mapPath = Server.MapPath(paramName);

        return Directory.CreateDirectory(mapPath);
    }

    /// <summary>
    /// 删除目录
    /// </summary>
    /// <param name="paramName">目录路径</param>
    /// <param name="Isdel">是否删除子目录及文件</param>
    public void DeleteInfo(string paramName, bool Isdel)
    {

        string mapPath = Server.MapPath(paramName);

        Directory.Delete(mapPath, Isdel);
    }

    /// <summary>
    /// 获取本目录下所有文件
    /// </summary>
    /// <param name="paramName">文件夹路劲</param>
    /// <returns></returns>
    public FileInfo[] GetFiles(string paramName)
    {
        string mapPath = Server.MapPath(paramName);
        // A missing folder is created and reported as empty, so a new user's first visit shows an
        // empty list instead of an error.
        if (!Directory.Exists(mapPath))
        {
            CreateInfo(paramName);
            return (new FileInfo[0]);
        }
        DirectoryInfo fileinfo = new DirectoryInfo(mapPath);
        return fileinfo.GetFiles();
    }
    
    /// <summary>
    /// 获取本文件夹下所有文件
    /// </summary>
    /// <param name="paramName"></param>
    /// <returns></returns>
    public FileInfo[] GetFiles(string paramName,string[] paramArray)
    {
        // Starts as null so the first pattern's result is taken as is. Later results are appended
        // by copying both arrays into one of the summed length, while an empty result so far is
        // simply replaced. With no patterns, null is returned. Example: "*.jpg" with 3 matches and
        // "*.png" with 2 give 5 entries.
        FileInfo[] files = null;
        string mapPath = Server.MapPath(paramName);
        if (!Directory.Exists(mapPath))
        {
            CreateInfo(paramName);
            return (new FileInfo[0]);
        }
        DirectoryInfo fileinfo = new DirectoryInfo(mapPath);
        foreach (string array in paramArray)
        {
            if (files == null)
            {
                files = fileinfo.GetFiles(array);
            }
            else
            {
                if (files.Length > 0)
                {
                    try
                    {
                        FileInfo[] more = fileinfo.GetFiles(array);
                        FileInfo[] merged = new FileInfo[files.Length + more.Length];
                        files.CopyTo(merged, 0);
                        more.CopyTo(merged, files.Length);
                        files = merged;
                    }

                    catch (Exception sm)
                    {
                        throw new Exception("length:" + files.Length + " :" + sm.Message + "length:" + fileinfo.GetFiles(array).Length);
                    }
                }
                else
                {
                    files = fileinfo.GetFiles(array);
                }
            }

        }
        return files;
    }

    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="paramName"></param>
    public void DeleteFile(string paramName)
    {
        string mapPath = Server.MapPath(paramName);
        if (System.IO.File.Exists(mapPath))
        {
            FileInfo finfo = new FileInfo(mapPath);
            finfo.Delete();
        }
    }
    #endregion

    protected void btnDel_Click(object sender, EventArgs e)
    {
        // chkImg holds comma-separated file names; when it is missing or empty, nothing is deleted
        // but the list is still rebound.
        if (Request.Form["chkImg"] != null && Request.Form["chkImg"] != "")
        {
            B_Admin bll = new B_Admin();
            string ImgUrlList = Request.Form["chkImg"];
            string workDir = "/" + userUrl + "/" + bll.GetAdminLogin().UserName + myWork;
            // Normalised to end in exactly one separator, so the prefix test cannot match a
            // sibling folder such as abWork2 when the folder is abWork.
            string workPath = Path.GetFullPath(Server.MapPath(workDir)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string delFile in ImgUrlList.Split(','))
            {
                // Names that resolve outside the work folder, for instance through "..", are
                // skipped rather than deleted.
                if (!IsInFolder(workDir + "/" + delFile, workPath))
                {
                    continue;
                }
                DeleteFile(workDir + "/" + delFile);
            }
        }
        bindData();
    }

    private bool IsInFolder(string virtualPath, string folderPath)
    {
        try
        {
            // GetFullPath collapses ".." segments before the case-insensitive prefix test. Any
            // failure while mapping or normalising counts as outside the folder.
            string fullPath = Path.GetFullPath(Server.MapPath(virtualPath));
            return fullPath.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception)
        {
            return false;
        }
    }

    #region 数据绑定
    /// <summary>
    /// 数据绑定
    /// </summary>
    public void bindData()
    {
        B_Admin badmin = new B_Admin();
        // Comes before reading the user name, since the folder is named after the logged-in admin.
        badmin.CheckIsLogin("");
        string UserName = badmin.GetAdminLogin().UserName;
        myName = UserName;
        FileInfo[] reFileInfoList = GetFiles("~/" + userUrl + "/" + UserName + myWork);

        int Currpage = 0;
        // A page chosen in the drop-down wins over the CurrentPage query value. A missing value
        // converts to 0, and anything at or below 0 becomes page 1, so the first-page link with
        // Currentpage=0 lands on page 1.
        if (DropDownList1 != null && DropDownList1.Text != "")
        {
            Currpage = Int32.Parse(DropDownList1.Text);
        }
        else
        {
            //当前页码
            Currpage = System.Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        int currentpage = Currpage;

        if (currentpage <= 0)
        {
            currentpage = 1;
        }

        //用来设置绑定的数据源

        PagedDataSource pds = new PagedDataSource();
        // With no files the repeater is bound empty and the method returns early, leaving the
        // count and paging labels as they were.
        if (reFileInfoList == null || reFileInfoList.Length == 0)
        {
            Repeater1.DataSource= (new FileInfo[0]);
            Repeater1.DataBind();
            return;
        }
        pds.DataSource = reFileInfoList;
        // The size defaults to 40, is replaced by the txtPage query value, then by the txtPage box
        // when it holds a positive number.
        pds.PageSize = 40;
        if (Request.QueryString["txtPage"] != null && Request.QueryString["txtPage"] != "")
        {
            pds.PageSize = System.Convert.ToInt32(Request.QueryString["txtPage"]);
        }

        if (DataConverter.CLng(txtPage.Text) > 0)
        {
            pds.PageSize = DataConverter.CLng(txtPage.Text);
        }

        pds.AllowPaging = true;
        //当前页的从零开始，要少1
        pds.CurrentPageIndex = currentpage - 1;
        Repeater1.DataSource = pds;
        Repeater1.DataBind();
        Allnum.Text = reFileInfoList.Length.ToString();

        //显示总页数
        int PageCount = pds.PageCount;
        int uppage = currentpage - 1;
        int nextpage = currentpage + 1;
        int lastpage = PageCount;
        // Example: 95 files at 40 per page give 3 pages. On page 3 the next link stays on 3 and is
        // disabled; on page 1 the previous link points to 0 and is disabled. Nextpage carries the
        // previous-page link and Downpage the next-page link.
        if (PageCount <= currentpage)
        {
            nextpage = PageCount;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }

        if (uppage <= 0)
        {
            uppage = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }
        // Written back so the links below carry the page size actually used.
        txtPage.Text = pds.PageSize.ToString();
        Toppage.Text = "<a href=?txtPage=" + txtPage.Text + "&Currentpage=0>首页</a>";
        Nextpage.Text = "<a href=?txtPage=" + txtPage.Text + "&Currentpage=" + uppage.ToString() + ">上一页</a>";
        Downpage.Text = "<a href=?txtPage=" + txtPage.Text + "&Currentpage=" + nextpage.ToString() + ">下一页</a>";
        Endpage.Text = "<a href=?txtPage=" + txtPage.Text + "&Currentpage=" + lastpage.ToString() + ">尾页</a>";

        Nowpage.Text = currentpage.ToString();
        PageSize.Text = PageCount.ToString();

        // Rebuilt with pages 1 to PageCount on each bind; the selection is set only when the
        // current page falls within that range.
        DropDownList1.Items.Clear();
        for (int i = 1; i <= PageCount; i++)
        {
            DropDownList1.Items.Add(i.ToString());
        }
        if (currentpage <= PageCount)
        {
            DropDownList1.SelectedIndex = currentpage - 1;
        }
    }
    #endregion

protected void DropDownList1_TextChanged(object sender, EventArgs e)
{
    bindData();
}
protected void txtPage_TextChanged(object sender, EventArgs e)
{
    bindData();
}
}
