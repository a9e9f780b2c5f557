using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.Model
{
    /// <summary>A page of a gift template: a row of ZL_MuPage.</summary>
    public class M_MuPage
    {
        public int U_PageID { get; set; }
        /// <summary>The class (cl_ID).</summary>
        public int U_Class { get; set; }
        public int U_Pagenum { get; set; }
        /// <summary>The page's two pictures, "picture1|picture2", under the upload folder.</summary>
        public string U_PageUrl { get; set; }
        /// <summary>The product (p_ID).</summary>
        public int U_PClass { get; set; }
        /// <summary>The template (Mu_ID).</summary>
        public int U_Tid { get; set; }
        /// <summary>The layout: items + "{xml_content}" + the editor's html.</summary>
        public string U_Xml { get; set; }

        public M_MuPage()
        {
            U_PageUrl = "";
            U_Xml = "";
        }
    }
}

namespace EvreTix.BLL
{
    /// <summary>Pages of gift templates (ZL_MuPage).</summary>
    public class B_MuPage
    {
        public DataTable Select_All()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_MuPage ORDER BY U_PageID");
        }

        /// <summary>The page, or an empty model (U_PageID 0).</summary>
        public M_MuPage GetSelect(int id)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM ZL_MuPage WHERE U_PageID=@id", new SqlParameter("@id", id));
            M_MuPage model = new M_MuPage();
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                model.U_PageID = DataConverter.CLng(dr["U_PageID"]);
                model.U_Class = DataConverter.CLng(dr["U_Class"]);
                model.U_Pagenum = DataConverter.CLng(dr["U_Pagenum"]);
                model.U_PageUrl = dr["U_PageUrl"].ToString();
                model.U_PClass = DataConverter.CLng(dr["U_PClass"]);
                model.U_Tid = DataConverter.CLng(dr["U_Tid"]);
                model.U_Xml = dr["U_Xml"].ToString();
            }
            return model;
        }

        private static SqlParameter[] Params(M_MuPage model)
        {
            return new SqlParameter[] { new SqlParameter("@U_PageID", model.U_PageID), new SqlParameter("@U_Class", model.U_Class), new SqlParameter("@U_Pagenum", model.U_Pagenum),
                new SqlParameter("@U_PageUrl", model.U_PageUrl ?? ""), new SqlParameter("@U_PClass", model.U_PClass), new SqlParameter("@U_Tid", model.U_Tid),
                new SqlParameter("@U_Xml", model.U_Xml ?? "") };
        }

        /// <summary>Returns the new page's U_PageID.</summary>
        public int insert(M_MuPage model)
        {
            return DataConverter.CLng(SqlHelper.ExecuteScalar(CommandType.Text, "INSERT INTO ZL_MuPage (U_Class,U_Pagenum,U_PageUrl,U_PClass,U_Tid,U_Xml) "
                + "VALUES (@U_Class,@U_Pagenum,@U_PageUrl,@U_PClass,@U_Tid,@U_Xml); SELECT SCOPE_IDENTITY();", Params(model)));
        }

        public bool UpdateByID(M_MuPage model)
        {
            return SqlHelper.ExecuteSql("UPDATE ZL_MuPage SET U_Class=@U_Class,U_Pagenum=@U_Pagenum,U_PageUrl=@U_PageUrl,U_PClass=@U_PClass,"
                + "U_Tid=@U_Tid,U_Xml=@U_Xml WHERE U_PageID=@U_PageID", Params(model)) > 0;
        }

        public bool GetUpdate(M_MuPage model)
        {
            return UpdateByID(model);
        }
    }
}
