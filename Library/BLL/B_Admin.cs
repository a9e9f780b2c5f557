using System.Data;
using System.Data.SqlClient;
using System.Web;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>Administrators (ZL_Manager) and their sign-in, kept in the session.</summary>
    public class B_Admin
    {
        public const string LoginUrl = "/manage/Login.aspx";

        private static M_AdminInfo SelOne(string where, params SqlParameter[] sp)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT TOP 1 * FROM ZL_Manager WHERE " + where, sp);
            if (dt.Rows.Count == 0)
                return null;
            M_AdminInfo info = new M_AdminInfo();
            info.AdminID = System.Convert.ToInt32(dt.Rows[0]["AdminID"]);
            info.UserName = dt.Rows[0]["AdminName"].ToString();
            info.RoleID = DataConverter.CLng(dt.Rows[0]["AdminRole"]);
            return info;
        }

        /// <summary>The administrator with this name and password, or null.</summary>
        public M_AdminInfo CheckLogin(string adminName, string password)
        {
            return SelOne("AdminName=@name AND AdminPassword=@pwd", new SqlParameter("@name", adminName), new SqlParameter("@pwd", B_User.HashPassword(password)));
        }

        public void SetLogin(M_AdminInfo info)
        {
            HttpContext.Current.Session["AdminID"] = info.AdminID;
        }

        /// <summary>The signed-in administrator, or null.</summary>
        public M_AdminInfo GetAdminLogin()
        {
            HttpContext ctx = HttpContext.Current;
            if (ctx == null || ctx.Session == null || ctx.Session["AdminID"] == null)
                return null;
            return SelOne("AdminID=@id", new SqlParameter("@id", (int)ctx.Session["AdminID"]));
        }

        /// <summary>Sends a visitor who is not a signed-in administrator to the admin sign-in, which brings him back to returnUrl (or to this page).</summary>
        public void CheckIsLogin(string returnUrl)
        {
            if (GetAdminLogin() != null)
                return;
            HttpContext ctx = HttpContext.Current;
            string back = string.IsNullOrEmpty(returnUrl) ? ctx.Request.RawUrl : returnUrl;
            ctx.Response.Redirect(LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(back), true);
        }
    }

    /// <summary>Rights of the administrators' roles: ZL_Role holds, for each ZLEnum.Auth, the comma-separated names of the rights it grants.</summary>
    public class B_ARoleAuth
    {
        public static bool Check(ZLEnum.Auth auth, string name)
        {
            M_AdminInfo admin = new B_Admin().GetAdminLogin();
            if (admin == null)
                return false;
            DataTable dt = SqlHelper.ExecuteTable("SELECT [" + auth + "] FROM ZL_Role WHERE RoleID=@rid", new SqlParameter("@rid", admin.RoleID));
            if (dt.Rows.Count == 0)
                return false;
            foreach (string right in dt.Rows[0][0].ToString().Split(','))
            {
                if (right.Trim().Equals(name, System.StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
