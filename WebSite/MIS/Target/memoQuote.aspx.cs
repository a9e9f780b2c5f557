/*
 * Lets the logged-in user attach one of their own records to a target. The first request lists the
 * user's records of the type in the types query value, using parameterized SQL. Every request
 * copies the target ID from the query string into HiddenField1. Button1_Click, for types 4 only,
 * passes the selected record's ID and that target ID to Update, then sends the browser back to
 * Default.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.BLL;
using EvreTix.Model;
using EvreTix.Common;
using System.Data.SqlClient;

public partial class MIS_Target_memoQuote : System.Web.UI.Page
{
    B_MisInfo bll = new B_MisInfo();
    M_MisInfo model = new M_MisInfo();
    DataTable dt = new DataTable();
    B_User buser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        //登录判断
        buser.CheckIsLogin("/MIS/AddMemo.aspx");
        M_UserInfo mu = buser.GetLogin(true);
        QTitle.Text = "备忘";
        if (!IsPostBack)
        {
            //绑定
            SqlParameter[] sql = { new SqlParameter("Inputer", mu.UserName), new SqlParameter("Type", Request["types"]) };
            dt = bll.Sel("Inputer=@Inputer And Type=@Type", "", sql);

            Page_list(dt);
        }
        // This runs on postbacks too, so the value is present when Button1_Click runs; it is
        // HTML-encoded before it is stored.
        if (!string.IsNullOrEmpty(Request["ID"]))
        {
            //隐藏栏位传输子目标ID,新增更新：MID
            HiddenField1.Value = Server.HtmlEncode(Request["ID"]);
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string id = ProID.Value; //本页面的
        if ((!string.IsNullOrEmpty(Request["types"])) && (Request["types"] == "4"))  //备忘引用的进度值为4
        {
            string pid = Request["id"];   //项目传来的
            // An empty ProID, or any types value other than 4, makes the click do nothing.
            if (!string.IsNullOrEmpty(id))
            {
                SqlParameter[] sql ={ new SqlParameter("MID", HiddenField1.Value),new SqlParameter("ID",DataConverter.CLng(id)) };
                bll.Update("MID=@MID", "ID=@ID", sql);
                // The redirect goes to ParentID when one is supplied, otherwise to the id query
                // value, so Default.aspx reopens on that target.
                if (!string.IsNullOrEmpty(Request["ParentID"]))
                {
                    Response.Write("<script> location.href='Default.aspx?ID=" + Server.HtmlEncode(Request["ParentID"]) + "';</script>");
                }
                else
                {
                    Response.Write("<script> location.href='Default.aspx?ID=" + Server.HtmlEncode(pid) + "';</script>");
                }
                
            }
            
        }
    }
    public void Page_list(DataTable Cll)
    {
        RPT.DataSource = Cll;
        RPT.DataBind();
    }
}
