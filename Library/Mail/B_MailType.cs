using System.Data;
using System.Data.SqlClient;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>Types of the mailing list's addresses (ZL_MailType).</summary>
    public class B_MailType
    {
        public DataTable Sel()
        {
            return Sel("", "ID");
        }

        public DataTable Sel(string where, string order)
        {
            return SqlHelper.SelectTable("ID,TypeName", "ZL_MailType", where, order);
        }

        /// <summary>1 when the type was added.</summary>
        public int insertType(M_MailType model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_MailType (TypeName) VALUES (@TypeName)", new SqlParameter("@TypeName", model.TypeName));
        }

        public bool UpdateReceive(M_MailType model)
        {
            return SqlHelper.ExecuteSql("UPDATE ZL_MailType SET TypeName=@TypeName WHERE ID=@ID",
                new SqlParameter("@TypeName", model.TypeName), new SqlParameter("@ID", model.ID)) > 0;
        }

        public bool DelType(int id)
        {
            return SqlHelper.ExecuteSql("DELETE FROM ZL_MailType WHERE ID=@ID", new SqlParameter("@ID", id)) > 0;
        }
    }

    /// <summary>Mail templates (ZL_MailTemp).</summary>
    public class B_MailTemp
    {
        public DataTable Sel(string where, string order)
        {
            return SqlHelper.SelectTable("ID,TempName,Content", "ZL_MailTemp", where, order);
        }
    }

    public class B_MailSet
    {
    }

    public class B_CreateHtml
    {
    }
}
