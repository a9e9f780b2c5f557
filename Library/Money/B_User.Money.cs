using System;
using System.Data.SqlClient;
using EvreTix.BLL.Helper;
using EvreTix.Model.User;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    public partial class B_User
    {
        /// <summary>Changes one balance of the member by model.score and records the history row.
        /// ScoreType: 1 Purse (资金/奖金), 2 SilverCoin (购物币), 3 UserExp (文币), 4 UserPoint (学分/理财账户).</summary>
        public void ChangeVirtualMoney(int userID, M_UserExpHis model)
        {
            string field;
            switch (model.ScoreType)
            {
                case 1: field = "Purse"; break;
                case 2: field = "SilverCoin"; break;
                case 3: field = "UserExp"; break;
                case 4: field = "UserPoint"; break;
                default: throw new ArgumentException("ScoreType " + model.ScoreType);
            }
            SqlHelper.ExecuteSql("UPDATE ZL_User SET " + field + "=" + field + "+@score WHERE UserID=@uid",
                new SqlParameter("@score", model.score), new SqlParameter("@uid", userID));
            model.UserID = userID;
            B_History.Insert(model);
        }
    }
}

namespace EvreTix.BLL.Helper
{
    /// <summary>The members' money history (ZL_User_ExpHis).</summary>
    public class B_History
    {
        public static int Insert(M_UserExpHis model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_User_ExpHis (UserID,score,detail,ScoreType,Operator) VALUES (@UserID,@score,@detail,@ScoreType,@Operator)",
                new SqlParameter("@UserID", model.UserID), new SqlParameter("@score", model.score), new SqlParameter("@detail", model.detail ?? ""),
                new SqlParameter("@ScoreType", model.ScoreType), new SqlParameter("@Operator", model.Operator));
        }
    }
}

namespace EvreTix.Model.User
{
    public class M_UserExpHis
    {
        public int UserID { get; set; }
        public int score { get; set; }
        public string detail { get; set; }
        /// <summary>1 Purse, 2 SilverCoin, 3 UserExp, 4 UserPoint</summary>
        public int ScoreType { get; set; }
        /// <summary>The administrator who made the change; 0 for the member himself.</summary>
        public int Operator { get; set; }
    }
}
