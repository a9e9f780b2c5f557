using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>Members (ZL_User) and their sign-in, kept in the session.</summary>
    public partial class B_User
    {
        public const string LoginUrl = "/user/login.aspx";

        /// <summary>Lower-case hex MD5 of the UTF-8 text: how ZL_User and ZL_Manager keep passwords.</summary>
        public static string HashPassword(string password)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(password ?? "")))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        private static M_UserInfo SelOne(string where, params SqlParameter[] sp)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT TOP 1 * FROM ZL_User WHERE " + where, sp);
            return dt.Rows.Count > 0 ? M_UserInfo.FromRow(dt.Rows[0]) : new M_UserInfo();
        }

        public M_UserInfo GetSelect(int userID)
        {
            return SelOne("UserID=@id", new SqlParameter("@id", userID));
        }

        public M_UserInfo GetUserByUserID(int userID)
        {
            return GetSelect(userID);
        }

        public M_UserInfo GetSelectByEmail(string email)
        {
            return SelOne("Email=@email", new SqlParameter("@email", email));
        }

        /// <summary>The member with this name and password, or null.</summary>
        public M_UserInfo CheckLogin(string userName, string password)
        {
            M_UserInfo mu = SelOne("UserName=@name AND UserPwd=@pwd", new SqlParameter("@name", userName), new SqlParameter("@pwd", HashPassword(password)));
            return mu.UserID > 0 ? mu : null;
        }

        public void SetLogin(M_UserInfo mu)
        {
            HttpContext.Current.Session["UserID"] = mu.UserID;
        }

        private static int LoginID
        {
            get
            {
                HttpContext ctx = HttpContext.Current;
                return ctx == null || ctx.Session == null || ctx.Session["UserID"] == null ? 0 : (int)ctx.Session["UserID"];
            }
        }

        /// <summary>The signed-in member, read anew; an empty model (UserID 0) when nobody is signed in.</summary>
        public M_UserInfo GetLogin()
        {
            return LoginID > 0 ? GetSelect(LoginID) : new M_UserInfo();
        }

        public M_UserInfo GetLogin(bool flag)
        {
            return GetLogin();
        }

        /// <summary>Sends a visitor who is not signed in to the sign-in page, which brings him back to returnUrl (or to this page).</summary>
        public void CheckIsLogin(string returnUrl)
        {
            if (LoginID > 0 && GetLogin().UserID > 0)
                return;
            HttpContext ctx = HttpContext.Current;
            string back = string.IsNullOrEmpty(returnUrl) ? ctx.Request.RawUrl : returnUrl;
            ctx.Response.Redirect(LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(back), true);
        }

        public bool UpDateUser(M_UserInfo mu)
        {
            return SqlHelper.ExecuteSql("UPDATE ZL_User SET UserName=@UserName,UserPwd=@UserPwd,Email=@Email,GroupID=@GroupID,Purse=@Purse,SilverCoin=@SilverCoin,"
                + "UserExp=@UserExp,UserPoint=@UserPoint,BonusLine=@BonusLine,ParentUserID=@ParentUserID WHERE UserID=@UserID",
                new SqlParameter("@UserName", mu.UserName), new SqlParameter("@UserPwd", mu.UserPwd), new SqlParameter("@Email", mu.Email),
                new SqlParameter("@GroupID", mu.GroupID), new SqlParameter("@Purse", mu.Purse), new SqlParameter("@SilverCoin", mu.SilverCoin),
                new SqlParameter("@UserExp", mu.UserExp), new SqlParameter("@UserPoint", mu.UserPoint), new SqlParameter("@BonusLine", mu.BonusLine),
                new SqlParameter("@ParentUserID", mu.ParentUserID ?? "0"), new SqlParameter("@UserID", mu.UserID)) > 0;
        }
    }
}
