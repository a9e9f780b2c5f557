using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>Managed funds (ZL_Deposit): MyType 1 balance, 2 present bound to a balance deposit by BindID; MyState 0 open, -1 withdrawn or void.
    /// Their bonus rows are ZL_C_fhmx (DepID, MyStatus 1 = paid).</summary>
    public class B_Deposit
    {
        private const string BonusCount = "(SELECT COUNT(*) FROM ZL_C_fhmx F WHERE F.DepID=D.ID AND F.MyStatus=1) AS BonusCount";

        private DataTable SelByType(int userID, int myType)
        {
            return SqlHelper.ExecuteTable("SELECT D.*," + BonusCount + " FROM ZL_Deposit D WHERE D.UserID=@uid AND D.MyType=@type AND D.MyState=0 ORDER BY D.ID DESC",
                new SqlParameter("@uid", userID), new SqlParameter("@type", myType));
        }

        public DataTable U_SelBalance(int userID)
        {
            return SelByType(userID, 1);
        }

        public DataTable U_SelPresent(int userID)
        {
            return SelByType(userID, 2);
        }

        /// <summary>The member's deposit, or null.</summary>
        public M_Deposit U_SelModel(int id, int userID)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM ZL_Deposit WHERE ID=@id AND UserID=@uid", new SqlParameter("@id", id), new SqlParameter("@uid", userID));
            if (dt.Rows.Count < 1) { return null; }
            DataRow dr = dt.Rows[0];
            return new M_Deposit
            {
                ID = DataConvert.CLng(dr["ID"]),
                MyType = DataConvert.CLng(dr["MyType"]),
                Money = DataConvert.CDouble(dr["Money"]),
                UserID = DataConvert.CLng(dr["UserID"]),
                UserName = dr["UserName"].ToString(),
                BonusPer = DataConvert.CDouble(dr["BonusPer"]),
                Remark = dr["Remark"].ToString(),
                BindID = DataConvert.CLng(dr["BindID"]),
                MyState = DataConvert.CLng(dr["MyState"])
            };
        }

        private SqlParameter[] Params(M_Deposit model)
        {
            return new SqlParameter[] { new SqlParameter("@MyType", model.MyType), new SqlParameter("@Money", model.Money), new SqlParameter("@UserID", model.UserID),
                new SqlParameter("@UserName", model.UserName ?? ""), new SqlParameter("@BonusPer", model.BonusPer), new SqlParameter("@Remark", model.Remark ?? ""),
                new SqlParameter("@BindID", model.BindID), new SqlParameter("@MyState", model.MyState), new SqlParameter("@ID", model.ID) };
        }

        /// <summary>Returns the new ID.</summary>
        public int Insert(M_Deposit model)
        {
            return DataConvert.CLng(SqlHelper.ExecuteScalar(CommandType.Text, "INSERT INTO ZL_Deposit (MyType,Money,UserID,UserName,BonusPer,Remark,BindID,MyState) "
                + "VALUES (@MyType,@Money,@UserID,@UserName,@BonusPer,@Remark,@BindID,@MyState); SELECT SCOPE_IDENTITY();", Params(model)));
        }

        public bool UpdateByID(M_Deposit model)
        {
            return SqlHelper.ExecuteSql("UPDATE ZL_Deposit SET MyType=@MyType,Money=@Money,UserID=@UserID,UserName=@UserName,BonusPer=@BonusPer,Remark=@Remark,"
                + "BindID=@BindID,MyState=@MyState WHERE ID=@ID", Params(model)) > 0;
        }

        /// <summary>How many bonuses the deposit has been paid.</summary>
        public int SelBonusCount(int depID)
        {
            return DataConvert.CLng(SqlHelper.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM ZL_C_fhmx WHERE DepID=@id AND MyStatus=1", new SqlParameter("@id", depID)));
        }
    }

    /// <summary>Cash requests (ZL_Cash), for the administrators to pay out.</summary>
    public class B_Cash
    {
        public int insert(M_Cash model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_Cash (UserID,Money,YName,Account,Bank,PeopleName,Remark) VALUES (@UserID,@Money,@YName,@Account,@Bank,@PeopleName,@Remark)",
                new SqlParameter("@UserID", model.UserID), new SqlParameter("@Money", model.money), new SqlParameter("@YName", model.YName ?? ""),
                new SqlParameter("@Account", model.Account ?? ""), new SqlParameter("@Bank", model.Bank ?? ""), new SqlParameter("@PeopleName", model.PeopleName ?? ""),
                new SqlParameter("@Remark", model.Remark ?? ""));
        }
    }
}

namespace EvreTix.Model
{
    public class M_Deposit
    {
        public int ID { get; set; }
        /// <summary>1 balance, 2 present</summary>
        public int MyType { get; set; }
        public double Money { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public double BonusPer { get; set; }
        public string Remark { get; set; }
        /// <summary>A present deposit: the balance deposit it came with.</summary>
        public int BindID { get; set; }
        /// <summary>0 open, -1 withdrawn or void</summary>
        public int MyState { get; set; }
    }

    public class M_Cash
    {
        public int UserID { get; set; }
        public double money { get; set; }
        public string YName { get; set; }
        public string Account { get; set; }
        public string Bank { get; set; }
        public string PeopleName { get; set; }
        public string Remark { get; set; }
    }
}
