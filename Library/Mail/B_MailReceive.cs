using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>The mailing list's addresses (ZL_MailReceive), each of a type (ZL_MailType).</summary>
    public class B_MailReceive
    {
        private const string Tb = "ZL_MailReceive";

        /// <summary>Every address with its type's name, newest first.</summary>
        public DataTable SelAll()
        {
            return SqlHelper.JoinQuery("A.*,B.TypeName", Tb, "ZL_MailType", "A.Type=B.ID", "", "A.ID DESC");
        }

        /// <summary>The addresses of the type of this name, with its name.</summary>
        public DataTable SelType(string typeName)
        {
            return SqlHelper.JoinQuery("A.*,B.TypeName", Tb, "ZL_MailType", "A.Type=B.ID", "B.TypeName=@TypeName", "A.ID DESC", new SqlParameter("@TypeName", typeName));
        }

        public DataTable Sel()
        {
            return Sel("", "");
        }

        public DataTable Sel(string where, string order)
        {
            return SqlHelper.SelectTable("*", Tb, where, order);
        }

        public DataTable SelByField(string field, string value)
        {
            return SqlHelper.ExecuteTable("SELECT * FROM " + Tb + " WHERE [" + field + "]=@value ORDER BY ID DESC", new SqlParameter("@value", value));
        }

        /// <summary>The address of this ID, or null.</summary>
        public M_MailReceive SelReturnModel(int id)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM " + Tb + " WHERE ID=@ID", new SqlParameter("@ID", id));
            if (dt.Rows.Count == 0)
                return null;
            DataRow dr = dt.Rows[0];
            M_MailReceive model = new M_MailReceive();
            model.ID = Convert.ToInt32(dr["ID"]);
            model.Remail = dr["ReEmail"].ToString();
            model.Type = DataConverter.CLng(dr["Type"]);
            model.FromName = dr["FromName"].ToString();
            model.CreateTime = dr["CreateTime"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dr["CreateTime"]);
            return model;
        }

        /// <summary>1 when the address was added.</summary>
        public int insertEmail(M_MailReceive model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO " + Tb + " (ReEmail,[Type],FromName,CreateTime) VALUES (@ReEmail,@Type,@FromName,@CreateTime)",
                new SqlParameter("@ReEmail", model.Remail), new SqlParameter("@Type", model.Type),
                new SqlParameter("@FromName", model.FromName ?? ""), new SqlParameter("@CreateTime", model.CreateTime));
        }

        public bool UpdateReceive(M_MailReceive model)
        {
            return SqlHelper.ExecuteSql("UPDATE " + Tb + " SET ReEmail=@ReEmail,[Type]=@Type,FromName=@FromName WHERE ID=@ID",
                new SqlParameter("@ReEmail", model.Remail), new SqlParameter("@Type", model.Type),
                new SqlParameter("@FromName", model.FromName ?? ""), new SqlParameter("@ID", model.ID)) > 0;
        }

        public bool DelAdminById(int id)
        {
            return Del(id);
        }

        public bool Del(int id)
        {
            return SqlHelper.ExecuteSql("DELETE FROM " + Tb + " WHERE ID=@ID", new SqlParameter("@ID", id)) > 0;
        }

        /// <summary>Sets one column of the addresses whose IDs are listed (comma-separated).</summary>
        public bool UpdateByField(string field, string value, string ids)
        {
            string idList = string.Join(",", ids.Split(',').Select(s => DataConverter.CLng(s)));
            return SqlHelper.ExecuteSql("UPDATE " + Tb + " SET [" + field + "]=@value WHERE ID IN (" + idList + ")", new SqlParameter("@value", value)) > 0;
        }

        /// <summary>Deletes the addresses of a type; true when that ran (a type may have none).</summary>
        public bool DelType(int type)
        {
            SqlHelper.ExecuteSql("DELETE FROM " + Tb + " WHERE [Type]=@Type", new SqlParameter("@Type", type));
            return true;
        }
    }
}
