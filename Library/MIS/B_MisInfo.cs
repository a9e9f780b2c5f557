using System.Data;
using System.Data.SqlClient;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>A goal's entries (ZL_MisInfo): memos (Type 4), plans (5) and the like, attached to a goal by MID.</summary>
    public class B_MisInfo
    {
        public DataTable Sel(string where, string order, SqlParameter[] sp)
        {
            return SqlHelper.SelectTable("*", "ZL_MisInfo", where, order, sp);
        }

        /// <summary>UPDATE ZL_MisInfo SET set WHERE where, with the parameters both name.</summary>
        public bool Update(string set, string where, SqlParameter[] sp)
        {
            return SqlHelper.ExecuteSql("UPDATE ZL_MisInfo SET " + set + " WHERE " + where, sp) > 0;
        }
    }
}

namespace EvreTix.Model
{
    /// <summary>A row of the table; the pages read the rows through DataTables.</summary>
    public class M_MisInfo
    {
    }
}
