using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>Goals (ZL_Mis): a top goal has ParentID 0, its children carry its ID.</summary>
    public class B_Mis
    {
        public DataTable Sel(string where, string order)
        {
            return SqlHelper.SelectTable("*", "ZL_Mis", where, order);
        }

        /// <summary>The member's top goals of this type (all types when empty) whose title holds every word of key.</summary>
        public DataTable selbytitle(string userName, string type, string key)
        {
            string where = "ParentID=0 AND Inputer=@Inputer";
            List<SqlParameter> sp = new List<SqlParameter>();
            sp.Add(new SqlParameter("@Inputer", userName));
            if (!string.IsNullOrEmpty(type))
            {
                where += " AND Type=@Type";
                sp.Add(new SqlParameter("@Type", type));
            }
            string[] words = (key ?? "").Split(new[] { ' ', '\u3000' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < words.Length; i++)
            {
                where += " AND Title LIKE @Key" + i;
                sp.Add(new SqlParameter("@Key" + i, "%" + words[i] + "%"));
            }
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_Mis WHERE " + where + " ORDER BY ID desc", sp.ToArray());
        }
    }
}
