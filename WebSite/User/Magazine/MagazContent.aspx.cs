/*
 * Shows the pictures in one magazine, 20 to a page, and lets the owner delete single pictures,
 * delete the whole magazine, or go to the upload page. The id from the request is read on every
 * load, and each handler looks the record up again with umaga.Sel(id) to find its folder through
 * the stored Url. The view button is rebuilt on every request from the current image count, and is
 * enabled only when that count is odd. Deleting a picture removes the file and its project entry
 * from FileName.xml, so the folder and the index stay in step.
 */
using System;
using System.Data;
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

public partial class User_Magazine_MagazContent : System.Web.UI.Page
{
    B_User ull = new B_User();
    M_UserInfo uinfo = new M_UserInfo();
    B_UserMagazine umaga = new B_UserMagazine();
    M_Usermagazine maga = new M_Usermagazine();

    /// <summary>
    /// Public fields are read by the page markup; path, type and picpath are set here for the
    /// templates to use.
    /// </summary>
    public int id;
    public int userid;
    public string path = string.Empty;
    public string name="";
    public string url = string.Empty;
    public string type = string.Empty;
    public string picpath = string.Empty;
    public string Num = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        // id comes from the request on every load, including postbacks, because every handler
        // looks the magazine up by it.
        this.id = Convert.ToInt32(Request["id"]);
        if (IsPostBack == false)
        {
            this.userid = ull.GetLogin(true).UserID;
            this.BindMaga();
            // pi is the picture path carried by the links that ShowDivStr builds; here its
            // presence only triggers a confirmation alert.
            if (Request.QueryString["pi"] != null)
            {
                Response.Write("<script>alert('设置成功！');</script>");
            }
        }
        // The background music label and the view button are refreshed on every load, postbacks
        // included.
        DataTable  dt = umaga.Sel(id);
        if (dt.Rows[0]["MusicUrl"].ToString() == "")
        {

            L_Name.Text = "无背景音乐";
          
        }
        else
        {

            string url = dt.Rows[0]["MusicUrl"].ToString();
            L_Name.Text = "当前背景音乐：" + url;
        }    
        string picpath = dt.Rows[0]["Url"].ToString();
        picpath = Request.PhysicalApplicationPath + picpath;
        DataTable uphirb = FileSystemObject.SearchFiles2(picpath, "*.jpg|*.png|*.gif|*.bmp");
        // An even count, zero included, renders the view button disabled. An odd count gets an
        // onclick that opens SlPage.aspx with the owner id, escaped name, id and picture count.
        if (uphirb.Rows.Count % 2 == 0)
        {
            ViewLab.InnerHtml = " <input type='button' name='View_btn' value='浏览杂志' id='View_btn' class='btn btn-primary' disabled='true' />";
        }
        else
        {
            ViewLab.InnerHtml = " <input type='button' name='View_btn' value='浏览杂志' id='View_btn' class='btn btn-primary' onclick=" + "window.open('/SlPage.aspx?Content=UserID=" + dt.Rows[0]["UserID"].ToString() + "|MagazineName=" + Uri.EscapeDataString(dt.Rows[0]["MagName"].ToString()) + "&id=" + dt.Rows[0]["ID"].ToString() + "&Num=" + uphirb.Rows.Count + "') />";
        }

    }
    /// <summary>
    /// Binds the current page of the magazine's image files to DL_ShowMaga and fills the paging
    /// links and labels.
    /// </summary>
    protected void BindMaga()
    {
        DataTable dt = umaga.Sel(id);
        this.name = dt.Rows[0]["MagName"].ToString();
        this.url = dt.Rows[0]["Url"].ToString();
        string picpath = dt.Rows[0]["Url"].ToString();
        picpath = Request.PhysicalApplicationPath + picpath;
        type = "jpg|gif|bmp|png";
        DataTable uphirb = FileSystemObject.SearchFiles2(picpath, "*.jpg|*.png|*.gif|*.bmp");

        int page;
        // A posted DropDownList1 value takes precedence; otherwise CurrentPage comes from the
        // query string. Page 0, a missing value or a negative value all fall back to page 1.
        if (Request.Form["DropDownList1"] != null)
        {
            page = Convert.ToInt32(Request.Form["DropDownList1"]);
        }
        else
        {
            page = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        if (page <= 0)
        {
            page = 1;
        }

        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = uphirb.DefaultView;
        pds.AllowPaging = true;
        // With 45 images and page 3, PageCount is 3 and pds.Count is 5, the number of items on the
        // current page, which is what Num and Allnum show.
        pds.PageSize = 20;
        pds.CurrentPageIndex = page - 1;
        DL_ShowMaga.DataSource = pds;
        DL_ShowMaga.DataBind();
        this.Num = pds.Count.ToString();

        Allnum.Text = pds.Count.ToString();
        int totalPage = pds.PageCount;
        int up = page - 1;
        int down = page + 1;
        int lastpage = totalPage;
        // On the last page the next link points at that same page and is disabled; on page 1 "up"
        // is clamped to 0 and the previous link is disabled.
        if (totalPage <= page)
        {
            down = totalPage;
            Downpage.Enabled = false;
        }
        else Downpage.Enabled = true;
        if (up <= 0)
        {
            up = 0;
            Nextpage.Enabled = false;
        }
        else Nextpage.Enabled = true;

        // The first-page link sends CurrentPage=0, which the fallback above turns into page 1. The
        // "Currentpage" spelling elsewhere still matches because query string lookups ignore case.
        Toppage.Text = "<a href=?CurrentPage=0&id=" + id + ">首页</a>";
        Nextpage.Text = "<a href=?Currentpage=" + up.ToString() + "&id=" + id + ">上一页</a>";
        Downpage.Text = "<a href=?Currentpage=" + down.ToString() + "&id=" + id + ">下一页</a>";
        Endpage.Text = "<a href=?Currentpage=" + lastpage.ToString() + "&id=" + id + ">尾页</a>";
        Nowpage.Text = page.ToString();
        PageSize.Text = totalPage.ToString();
        pagess.Text = pds.PageSize.ToString();

        // Page numbers are appended on each bind; BindMaga runs only on the first render, so the
        // list is not duplicated on postback.
        for (int i = 1; i <= totalPage; i++)
        {
            DropDownList1.Items.Add(i.ToString());
        }
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        Response.Redirect("MagazContent.aspx?Currentpage=" + DropDownList1.Text + "&id=" + id);
    }
 
    /// <summary>
    /// Template helper that prefixes a picture file name with the magazine's folder, e.g. "a.jpg"
    /// becomes "/ClientBin/Magazine/12/Spring/a.jpg".
    /// </summary>
    public string GetPic(string path)
    {
        DataTable dt = umaga.Sel(id);
        path = "/" + dt.Rows[0]["Url"].ToString() + "/" + path;
        return path;

    }
    protected void delet_Click(object sender, EventArgs e)
    {
        DataTable dt = umaga.Sel(id);
        // Only the owner may delete; for anyone else the handler returns silently.
        if (DataConverter.CLng(dt.Rows[0]["UserID"]) != ull.GetLogin(true).UserID) return;
        this.url = dt.Rows[0]["Url"].ToString();
        string magpath = Request.PhysicalApplicationPath + url;
        // Files are removed first because Directory.Delete without the recursive flag fails on a
        // folder that still has contents.
        string[] uphirb = Directory.GetFiles(magpath);     //删除文件夹里图片功能
        foreach (string fil in uphirb)
        {
            File.Delete(fil);
        }
        Directory.Delete(magpath);

        // The record is deleted only after its folder is gone.
        umaga.Del("ID=" + this.id);
        Response.Write("<script>alert('删除成功！');location.href='AddMagazine.aspx';</script>");
    }
    protected void BT_Upload_Click(object sender, EventArgs e)
    {
        Response.Redirect("UpPic.aspx?id=" + this.id);
    }
    /// <summary>
    /// Records the picture path and returns menu markup with a "set as cover" link. The link
    /// carries the path made site-relative with forward slashes as the pi value.
    /// </summary>
    protected string ShowDivStr(string pa)
    {
        this.picpath = pa;
        pa = pa.Replace(Request.PhysicalApplicationPath, "");
        pa = pa.Replace("\\", "/");
        string s;
        s = "<div class=menuitems><a href=MagazContent.aspx?id="+id+"&pi=" + pa + " >设为封面</a></div>";
        return s;
    }

    protected void DL_ShowMaga_ItemCommand(object sender, DataListCommandEventArgs e)
    {

        // The argument is the picture's path under the magazine folder; backslashes become slashes
        // so it can be appended to Url.
        string ss = e.CommandArgument.ToString().Replace("\\","/");
        DataTable dt = umaga.Sel(id);
        if (DataConverter.CLng(dt.Rows[0]["UserID"]) != ull.GetLogin(true).UserID) return;
        this.url = dt.Rows[0]["Url"].ToString();
        if (e.CommandName == "Del")
        {
            FileSystemObject.Delete(Request.PhysicalApplicationPath + url + ss, FsoMethod.File);
            //指定相应字段清空
            DelToXML(ss.Replace("/", ""));
            // Redirecting reloads the page so the list and the image count reflect the deletion.
            Response.Redirect("/User/Magazine/MagazContent.aspx?id=" + Request["id"]);
        }
    }
    /// <summary>
    /// Removes from FileName.xml each project element whose name attribute equals picname, then
    /// saves the file in place.
    /// </summary>
    protected void DelToXML(string picname)
    {
        this.id = Convert.ToInt32(Request["id"]);
        DataTable dt = umaga.Sel(id);
        XmlDocument doc = new XmlDocument();
        // With no resolver, loading the index does not fetch external DTDs or entities.
        doc.XmlResolver = null;
        string path = Request.PhysicalApplicationPath + dt.Rows[0]["Url"]+"\\FileName.xml";
        doc.Load(path);
        XmlElement root = doc.DocumentElement;
        XmlNodeList nodeList = doc.GetElementsByTagName("project");
        for (int i = 0; i < nodeList.Count; i++)
        {
            if (nodeList.Item(i).Attributes.GetNamedItem("name").Value == picname)
            {
                // RemoveChild works because WriteToXML places each project element directly under
                // the root.
                root.RemoveChild(nodeList.Item(i));
            }
        }
        doc.Save(path);
    }
}
