using System.Data;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>Approvals of goals (ZL_MisApproval), each entered by a member (Inputer).</summary>
    public class B_MisApproval
    {
        public DataTable Sel(string where, string order)
        {
            return SqlHelper.SelectTable("*", "ZL_MisApproval", where, order);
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
