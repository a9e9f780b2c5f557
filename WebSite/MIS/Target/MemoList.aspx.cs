/*
 * On the first, non-postback load, reads the id and types request values and fetches rows matching
 * them and the logged-in user's name, newest ID first. Any rows found are bound to Repeater3;
 * postbacks skip the query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.Common;
using EvreTix.BLL;
using EvreTix.Model;
public partial class MIS_Target_memoList : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_MisInfo bll = new B_MisInfo();
    DataTable dt = new DataTable();
    M_MisInfo mps = new M_MisInfo();
    int id;
    protected void Page_Load(object sender, EventArgs e)
    {
        buser.CheckIsLogin("");
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request["types"]) && !string.IsNullOrEmpty(Request["id"]))
            {
                // The request values and user name go in as SQL parameters that the filter text
                // references by name.
                SqlParameter[] sp = { new SqlParameter("MID", Request["id"]), new SqlParameter("type", Request["types"]), new SqlParameter("Inputer", buser.GetLogin(true).UserName) };
                id = DataConverter.CLng(Request["id"]);
                dt = bll.Sel("MID =@MID And type=@type And Inputer=@Inputer", "ID desc", sp);
                // A null or empty result leaves Repeater3 unbound.
                if (dt != null && dt.Rows.Count > 0)
                {
                    Repeater3.DataSource = dt;
                    Repeater3.DataBind();
                }
            }
        }
    }
}
