/*
 * Shows the logged-in user's targets: one target's details, its child targets, and a list of the
 * user's top-level targets that a search can replace. Page_Load first requires a login and sends
 * users who have no targets to page.aspx. Otherwise it picks the target given by the ID query
 * value, or else the newest top-level target, fills the detail labels, and keeps that target's ID
 * in ids. ids then selects the children bound to Repeater1, and a startup script expands the first
 * child.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EvreTix.Common;
using EvreTix.Components;
using EvreTix.BLL;
using EvreTix.Model;

public partial class MIS_Target : System.Web.UI.Page
{
    /// <summary>
    /// The target whose details and children are shown; it stays 0 when no ID is passed and no
    /// top-level target is found.
    /// </summary>
    private int ids;
    
        B_Mis bll = new B_Mis();
        DataTable dt = new DataTable();
        B_User buser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
              
        //登录验证
        buser.CheckIsLogin("/Mis/Target/Default.aspx");

          // Used only to test whether the user has entered any target; quotes in the user name are
          // doubled because it is concatenated into the filter text. A null result skips the
          // redirect and falls through to the branches below.
          DataTable zb= bll.Sel("Inputer='"+buser.GetLogin(true).UserName.Replace("'", "''")+"'","");
          if (zb != null && zb.Rows.Count <= 0)
          {
              Response.Redirect("page.aspx");
          }
        //当浏览详细页面传ID值
        else if (!string.IsNullOrEmpty(Request["ID"]))
        {
            //子目标ID
            ids = DataConverter.CLng(Request["ID"]);
            //绑定目标里面的数据标题，描述，类型等等。
            dt = bll.Sel("ID=" + ids + " And Inputer='" + buser.GetLogin(true).UserName.Replace("'", "''") + "'", "ID desc");
            // The filter uses Inputer as well as ID, so an ID belonging to another user returns no
            // row: the labels stay empty, but the new-child link still uses that ID.
            if (dt != null && dt.Rows.Count > 0)
            {
                TxtTitle.Text = dt.Rows[0]["Title"].ToString();    //目标标题名称
                TxtTitleEdt.Text = "<a href='AddTarget.aspx?ParentID=" + dt.Rows[0]["ParentID"].ToString() + "&ID=" + ids + "'>编辑</a>";  //编辑
                TxtInputer.Text = dt.Rows[0]["Inputer"].ToString();   //编辑者
                TxtJoiner.Text = dt.Rows[0]["Joiner"].ToString();     //目标负责人
                TxtPic.ImageUrl = "/UploadFiles/" + dt.Rows[0]["Pic"].ToString();      //目标附件
                lblStartTime.Text = dt.Rows[0]["ComTime"].ToString();     //开始时间
                lblEndTime.Text = dt.Rows[0]["limitTime"].ToString();     //结束时间
                TxtCotent.Text = dt.Rows[0]["Content"].ToString();       //内容

                Schedule.Text = dt.Rows[0]["Rate"].ToString() + "%";     //完成进度 
            }
            NewBar.Text = "<a href='AddTarget.aspx?ParentID=" + ids + "'>新建子目标</a>";   //新建子目标
        }
        else  //当没有传值的时候，默认绑定的第0子目标
        {
            //绑定第0子目标
            dt = bll.Sel("Inputer='" + buser.GetLogin(true).UserName.Replace("'", "''") + "' And ParentID=0", "ID desc");
            // Rows are ordered by ID descending, so row 0 is the most recently added top-level
            // target.
            if (dt != null && dt.Rows.Count > 0)
            {
                ids = DataConverter.CLng(dt.Rows[0]["ID"].ToString());
                TxtTitle.Text = dt.Rows[0]["Title"].ToString();
                TxtTitleEdt.Text = "<a href='AddTarget.aspx?ParentID=0&ID=" + ids + "'>编辑</a>";
                TxtInputer.Text = dt.Rows[0]["Inputer"].ToString();
                TxtJoiner.Text = dt.Rows[0]["Joiner"].ToString();
                TxtPic.ImageUrl = "/UploadFiles/" + dt.Rows[0]["Pic"].ToString();
                lblStartTime.Text = dt.Rows[0]["ComTime"].ToString();
                lblEndTime.Text = dt.Rows[0]["limitTime"].ToString();
                TxtCotent.Text = dt.Rows[0]["Content"].ToString();

                Schedule.Text = dt.Rows[0]["Rate"].ToString() + "%";
            }
            NewBar.Text = "<a href='AddTarget.aspx?ParentID=" + ids + "'>新建子目标</a>";

        }

        
       //绑定子目标列表根据目标ID 也就是说根据父级ID绑定子级内容
        if (!string.IsNullOrEmpty(Request["ID"]))   //如果传了值的话，根据传过来的值绑定
        {
            ids = DataConverter.CLng(Request["ID"]);
        }
        //否则的话根据生成的第0子目标绑定

        if (bll != null)
        {
            // Lists the direct children of ids, newest first; when ids is 0 this lists the user's
            // top-level targets instead.
            dt = bll.Sel("ParentID=" + ids + " And Inputer='" + buser.GetLogin(true).UserName.Replace("'", "''") + "'", "ID desc");
            Repeater1.DataSource = dt;
            Repeater1.DataBind();

            if (dt.Rows.Count > 0 && !string.IsNullOrEmpty(dt.Rows[0]["ID"].ToString()))
            {
                string mailpage = dt.Rows[0]["ID"].ToString();
                // For a first child with ID 15, the script toggles element Z_type015 and loads
                // four lists into ProP15, ProM15, ProC15 and ProE15: ProList.aspx with types=7,
                // MemoList with 4, planList with 5 and mailList with 8.
                string Str = "<script lanaguage='javascript'> if (document.getElementById('Z_type0" + mailpage + "').style.display == 'none') {document.getElementById('Z_type0" + mailpage + "').style.display ='block';} else {document.getElementById('Z_type0" + mailpage + "').style.display = 'none'; } loadPage('ProP" + mailpage + "', 'ProList.aspx?id=" + mailpage + "&types=7');loadPage('ProM" + mailpage + "', 'MemoList.aspx?id=" + mailpage + "&types=4');loadPage('ProC" + mailpage + "', 'planList.aspx?id=" + mailpage + "&types=5'); loadPage('ProE" + mailpage + "', 'mailList.aspx?id=" + mailpage + "&types=8');</script>";
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "height", Str);
            }
        }
            
        
        // Repeater2 is bound only on the first request, so a search result set by Button_Click is
        // not overwritten on postback.
        if (!this.IsPostBack)
        {
            Bind1();
        }
    }
    //综合查询
    protected void Bind1()
    {
        dt = bll.Sel("ParentID=0 And Inputer='" + buser.GetLogin(true).UserName.Replace("'", "''") + "'", "ID desc");
        Repeater2.DataSource = dt;
        Repeater2.DataBind();
    }
    protected void Button_Click(object sender, EventArgs e)
    {
        string type = drType.SelectedValue;
        string key = TxtKey.Text;
        dt = bll.selbytitle(buser.GetLogin(true).UserName, type, key);
        Repeater2.DataSource = dt;
        Repeater2.DataBind();
    }
    /// <summary>
    /// Sums column 2 of the Status=2 children of target id whose column 7 is "2", and caps the
    /// total at 100. For example, values 40 and 70 give "100%", and no rows give "0%".
    /// Convert.ToInt32 throws if id is not numeric.
    /// </summary>
    protected string GetLong(string id)
    {
        int pid = Convert.ToInt32(id);
        DataTable dt = bll.Sel("ParentID=" + pid + " And Status=2", "");
        int rate = 0;
        if (dt != null && dt.Rows.Count > 0) {
            foreach (DataRow row in dt.Rows) {
                if (row[7].ToString() == "2") {
                    rate += DataConverter.CLng(row[2].ToString());
                }
            }
            if (rate > 100) {
                rate = 100;
            }
        }
        string strRate = rate.ToString();
        strRate += "%";   //进度
        return strRate;
    }
    /// <summary>
    /// Removes every slash from the configured upload folder name. An UploadDir of "/UploadFiles/"
    /// with pic "a.jpg" gives "/UploadFiles/a.jpg", and an empty pic gives the nopic.gif
    /// placeholder in that folder.
    /// </summary>
    protected string GetPic(string pic)
    {
        string DirPath = "";
        DirPath = SiteConfig.SiteOption.UploadDir.Replace("/", "");     //上传目录
        if (pic != "")
            DirPath = "/" + DirPath + "/" + pic;    //图片
        else
            DirPath = "/" + DirPath + "/nopic.gif";
        return DirPath;
    }
}
