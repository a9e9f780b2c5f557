/*
 * Lists the approval records for the target given by the id query value that the logged-in user
 * entered, and binds them to Repeater3 on the first request only.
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

public partial class MIS_Target_ApprovalList : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_MisApproval Bma = new B_MisApproval();
    DataTable dt = new DataTable();
    M_MisApproval Map = new M_MisApproval();
    private int id;
    protected void Page_Load(object sender, EventArgs e)
    {
        //登录验证
        buser.CheckIsLogin("");
       
        if (!IsPostBack)
        {
            //绑定数据
            if (!String.IsNullOrEmpty(Request["id"]))
            {
                // The login is fetched once and reused for the Inputer filter, whose quotes are
                // doubled because the name is concatenated into the filter text.
                M_UserInfo mu = buser.GetLogin(true);
                id = DataConverter.CLng(Request["id"]);
                //绑定当前操作人为登录人的子目标审批记录
                dt = Bma.Sel("MID=" + id + " And Inputer='" + mu.UserName.Replace("'", "''") + "'", "ID");
                // When nothing matches, the repeater is left unbound and renders nothing.
                if (dt != null && dt.Rows.Count > 0)
                {
                    Repeater3.DataSource = dt;
                    Repeater3.DataBind();
                }
            }
        }
    }
}
