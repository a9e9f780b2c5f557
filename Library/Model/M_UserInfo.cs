using System.Data;

namespace EvreTix.Model
{
    /// <summary>A member: a row of ZL_User.</summary>
    public partial class M_UserInfo
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string UserPwd { get; set; }
        public string Email { get; set; }
        public int GroupID { get; set; }
        public double Purse { get; set; }
        public double SilverCoin { get; set; }
        public double UserExp { get; set; }
        public double UserPoint { get; set; }
        public int BonusLine { get; set; }
        public string ParentUserID { get; set; }

        public M_UserInfo()
        {
            UserName = "";
            UserPwd = "";
            Email = "";
            ParentUserID = "0";
        }

        public static M_UserInfo FromRow(DataRow dr)
        {
            M_UserInfo mu = new M_UserInfo();
            mu.UserID = System.Convert.ToInt32(dr["UserID"]);
            mu.UserName = dr["UserName"].ToString();
            mu.UserPwd = dr["UserPwd"].ToString();
            mu.Email = dr["Email"].ToString();
            mu.GroupID = EvreTix.Common.DataConverter.CLng(dr["GroupID"]);
            mu.Purse = EvreTix.Common.DataConverter.CDouble(dr["Purse"]);
            mu.SilverCoin = EvreTix.Common.DataConverter.CDouble(dr["SilverCoin"]);
            mu.UserExp = EvreTix.Common.DataConverter.CDouble(dr["UserExp"]);
            mu.UserPoint = EvreTix.Common.DataConverter.CDouble(dr["UserPoint"]);
            mu.BonusLine = EvreTix.Common.DataConverter.CLng(dr["BonusLine"]);
            mu.ParentUserID = dr["ParentUserID"].ToString();
            return mu;
        }
    }

    /// <summary>An administrator: a row of ZL_Manager.</summary>
    public class M_AdminInfo
    {
        public int AdminID { get; set; }
        public string UserName { get; set; }
        public int RoleID { get; set; }
    }
}
