using System.Data;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>Mails a member wrote about a goal (ZL_MisMail, by MID and UserID).</summary>
    public class B_MailInfo
    {
        public DataTable Sel(string where, string order)
        {
            string sql = "SELECT * FROM ZL_MisMail";
            if (!string.IsNullOrEmpty(where))
                sql += " WHERE " + where;
            if (!string.IsNullOrEmpty(order))
                sql += " ORDER BY " + order;
            return SqlHelper.ExecuteTable(sql);
        }
    }
}
