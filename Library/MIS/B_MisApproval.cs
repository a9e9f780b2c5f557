using System.Data;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>Approvals of goals (ZL_MisApproval), each entered by a member (Inputer).</summary>
    public class B_MisApproval
    {
        public DataTable Sel(string where, string order)
        {
            string sql = "SELECT * FROM ZL_MisApproval";
            if (!string.IsNullOrEmpty(where))
                sql += " WHERE " + where;
            if (!string.IsNullOrEmpty(order))
                sql += " ORDER BY " + order;
            return SqlHelper.ExecuteTable(sql);
        }
    }
}

namespace EvreTix.Model
{
    /// <summary>A row of the table; the pages read the rows through DataTables.</summary>
    public class M_MisApproval
    {
    }
}
