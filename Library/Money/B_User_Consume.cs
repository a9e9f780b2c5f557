using System.Data;
using System.Data.SqlClient;
using EvreTix.Model;
using EvreTix.Model.User;
using EvreTix.SQLDAL;

namespace EvreTix.BLL.User
{
    /// <summary>Consume rows (ZL_User_Consume): what a member put in, with his promoter.</summary>
    public class B_User_Consume
    {
        public int Insert(M_User_Consume model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_User_Consume (UserID,PUserID,AMount,Detail,BindID,MType) VALUES (@UserID,@PUserID,@AMount,@Detail,@BindID,@MType)",
                new SqlParameter("@UserID", model.UserID), new SqlParameter("@PUserID", model.PUserID), new SqlParameter("@AMount", model.AMount),
                new SqlParameter("@Detail", model.Detail ?? ""), new SqlParameter("@BindID", model.BindID), new SqlParameter("@MType", model.MType));
        }
    }

    /// <summary>The members' weekly unit rows.</summary>
    public class B_User_UnitWeek
    {
        public string TbName { get { return "ZL_User_UnitWeek"; } }
    }
}

namespace EvreTix.BLL
{
    /// <summary>Requests kept for the administrators (ZL_Temp), UseType telling their kind.</summary>
    public class B_Temp
    {
        public int Insert(M_Temp model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_Temp (UserID,UseType,Str1,Str2,Str3,Describe) VALUES (@UserID,@UseType,@Str1,@Str2,@Str3,@Describe)",
                new SqlParameter("@UserID", model.UserID), new SqlParameter("@UseType", model.UseType), new SqlParameter("@Str1", model.Str1 ?? ""),
                new SqlParameter("@Str2", model.Str2 ?? ""), new SqlParameter("@Str3", model.Str3 ?? ""), new SqlParameter("@Describe", model.Describe ?? ""));
        }
    }
}

namespace EvreTix.BLL.CreateJS
{
    /// <summary>The rows of one member-owned table (with UserID and ID columns).</summary>
    public class B_CodeModel
    {
        public string TbName { get; private set; }

        public B_CodeModel(string table)
        {
            TbName = table;
        }

        public DataTable SelByUid(int userID)
        {
            return SqlHelper.ExecuteTable("SELECT * FROM " + TbName + " WHERE UserID=@uid ORDER BY ID DESC", new SqlParameter("@uid", userID));
        }
    }
}

namespace EvreTix.Model
{
    public class M_Temp
    {
        public int UserID { get; set; }
        /// <summary>5: a withdraw request (Str1 amount, Str2 purse before, Str3 state)</summary>
        public int UseType { get; set; }
        public string Str1 { get; set; }
        public string Str2 { get; set; }
        public string Str3 { get; set; }
        public string Describe { get; set; }
    }
}

namespace EvreTix.Model.User
{
    public class M_User_Consume
    {
        public double AMount { get; set; }
        public int UserID { get; set; }
        /// <summary>The promoter (parent)</summary>
        public int PUserID { get; set; }
        public string Detail { get; set; }
        public int BindID { get; set; }
        /// <summary>0 managed funds, 1 group upgrade</summary>
        public int MType { get; set; }
    }
}
