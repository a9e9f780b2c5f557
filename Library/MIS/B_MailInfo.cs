using System.Data;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>Mails a member wrote about a goal (ZL_MisMail, by MID and UserID).</summary>
    public class B_MailInfo
    {
        public DataTable Sel(string where, string order)
        {
            return SqlHelper.SelectTable("*", "ZL_MisMail", where, order);
        }
    }
}
