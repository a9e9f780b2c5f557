using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>Member groups (ZL_Group) and their upgrade prices in each currency.</summary>
    public class B_Group
    {
        /// <summary>The group, or null.</summary>
        public M_Group GetByID(int groupID)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM ZL_Group WHERE GroupID=@id", new SqlParameter("@id", groupID));
            if (dt.Rows.Count < 1) { return null; }
            DataRow dr = dt.Rows[0];
            return new M_Group
            {
                GroupID = DataConvert.CLng(dr["GroupID"]),
                GroupName = dr["GroupName"].ToString(),
                UpSIcon = DataConvert.CDouble(dr["UpSIcon"]),
                UpGradeMoney = DataConvert.CDouble(dr["UpGradeMoney"]),
                UpPoint = DataConvert.CDouble(dr["UpPoint"])
            };
        }

        public DataTable Select_All()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_Group ORDER BY GroupID");
        }
    }
}

namespace EvreTix.Model
{
    public class M_Group
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        /// <summary>Upgrade price in SilverCoin (购物币)</summary>
        public double UpSIcon { get; set; }
        /// <summary>Upgrade price in Purse (资金)</summary>
        public double UpGradeMoney { get; set; }
        /// <summary>Upgrade price in UserExp (文币)</summary>
        public double UpPoint { get; set; }
    }
}
