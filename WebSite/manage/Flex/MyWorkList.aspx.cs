/*
 * Lists the files in the logged-in admin's own work folder and shows them a page at a time in
 * Repeater1, with page links in Page_Lit. bindData builds the folder path from the admin user
 * name, reads the files through GetFiles, and puts each file's name and site URL into a two-column
 * table that is paged by pageSize and CPage. Page_Load binds only on the first request, and the
 * two change handlers bind again on postback.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.BLL;
using EvreTix.Common;
using System.IO;
using System.Drawing;
public partial class manage_Flex_MyWorkList : CustomerPageAction
{
    DataTableHelper dtHelper = new DataTableHelper();
    protected string myName = "";
    protected string myWork = "Work";
    protected string userUrl = "UploadFiles/ADImageCenter";
    /// <summary>
    /// Rows per page, used both to slice the table and to count pages, so the repeater and the page
    /// links stay in step.
    /// </summary>
    int pageSize = 4;
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!Page.IsPostBack)
        {
            bindData();
        }
    }
    /// <summary>
    /// 创建存储目录
    /// </summary>
    /// <param name="paramName"></param>
    /// <returns></returns>
    public DirectoryInfo CreateInfo(string paramName)
    {
        string strPath = Server.MapPath(paramName);
        return Directory.CreateDirectory(strPath);

    }
    /// <returns>0宽1高</returns>
    public int[] GetImageWH(FileInfo info)
    {
        // Index 0 holds the width and index 1 the height; if the file cannot be opened or read as
        // an image, 200 by 120 is returned instead of an error.
        int[] wh = new int[2];
        FileStream stream = null;
        try
        {
            stream = info.OpenRead();
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
            {
                wh[0] = image.Width;
                wh[1] = image.Height;
            }

        }
        catch
        {
            wh[0] = 200;
            wh[1] = 120;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
            }
        }
        return wh;
    }
    /// <summary>
    /// 目录中所有文件
    /// </summary>
    /// <param name="paramName"></param>
    /// <returns></returns>
    public FileInfo[] GetFiles(string paramName)
    {
        string str = Server.MapPath(paramName);
        // A missing folder is created and an empty array is returned, so a new user gets an empty
        // list rather than an exception.
        if (!Directory.Exists(str))
        {
            CreateInfo(paramName);
            return new FileInfo[] { };
        }
        DirectoryInfo info = new DirectoryInfo(str);
        return info.GetFiles();
    }
    public int CPage
    {
        get { return PageCommon.GetCPage(); }
    }
    public void bindData()
    {
        B_Admin badmin = new B_Admin();
        string Name = badmin.GetAdminLogin().UserName;
        myName = Name;
        // For user name admin, this reads ~/UploadFiles/ADImageCenter/adminWork.
        FileInfo[] files = GetFiles("~/" + userUrl + "/" + Name + myWork);
        DataTable dt = new DataTable();
        dt.Columns.Add(new DataColumn("Name", typeof(string)));
        dt.Columns.Add(new DataColumn("VPath", typeof(string)));

        foreach (FileInfo info in files)
        {
            DataRow dr = dt.NewRow();
            dr["Name"] = info.Name;
            // Built from the same pieces as the folder path above, so the two must change
            // together.
            dr["VPath"] = "/" + userUrl + "/" + myName + myWork + "/" + info.Name;
            dt.Rows.Add(dr);
        }
        // Only the rows of the current page reach the repeater, while the page count is taken from
        // the full row count.
        Repeater1.DataSource = dtHelper.PageDT(dt, pageSize, CPage);
        Repeater1.DataBind();
        Page_Lit.Text = PageCommon.CreatePageHtml(PageCommon.GetPageCount(pageSize, dt.Rows.Count), CPage, 10, "");
    }
    protected void DropDownList1_TextChanged(object sender, EventArgs e)
    {
        // Both handlers rebind with the page number CPage reads on this request.
        bindData();
    }
    protected void txtPage_TextChanged(object sender, EventArgs e)
    {
        bindData();
    }
}
