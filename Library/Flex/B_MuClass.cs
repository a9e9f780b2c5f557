using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.Model
{
    /// <summary>A class of Flex templates within a product: a row of ZL_MuClass.</summary>
    public class M_MuClass
    {
        public int cl_ID { get; set; }
        public string cl_Name { get; set; }
        public int cl_Num { get; set; }
        /// <summary>The product (p_ID).</summary>
        public int cl_PClass { get; set; }
        /// <summary>The size, "G1|G2".</summary>
        public string cl_GuiGe { get; set; }
        public int cl_Paiban { get; set; }
        public string cl_Class { get; set; }

        public M_MuClass()
        {
            cl_Name = "";
            cl_GuiGe = "";
            cl_Class = "";
        }
    }
}

namespace EvreTix.BLL
{
    /// <summary>Classes of Flex templates (ZL_MuClass).</summary>
    public class B_MuClass
    {
        /// <summary>The classes for their list, the newest first.</summary>
        public DataTable Sel()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_MuClass ORDER BY cl_ID DESC");
        }

        public DataTable Select_All()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_MuClass ORDER BY cl_ID");
        }

        /// <summary>The class, or an empty model (cl_ID 0).</summary>
        public M_MuClass GetSelect(int id)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM ZL_MuClass WHERE cl_ID=@id", new SqlParameter("@id", id));
            M_MuClass model = new M_MuClass();
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                model.cl_ID = DataConverter.CLng(dr["cl_ID"]);
                model.cl_Name = dr["cl_Name"].ToString();
                model.cl_Num = DataConverter.CLng(dr["cl_Num"]);
                model.cl_PClass = DataConverter.CLng(dr["cl_PClass"]);
                model.cl_GuiGe = dr["cl_GuiGe"].ToString();
                model.cl_Paiban = DataConverter.CLng(dr["cl_Paiban"]);
                model.cl_Class = dr["cl_Class"].ToString();
            }
            return model;
        }

        private static SqlParameter[] Params(M_MuClass model)
        {
            return new SqlParameter[] { new SqlParameter("@cl_ID", model.cl_ID), new SqlParameter("@cl_Name", model.cl_Name ?? ""), new SqlParameter("@cl_Num", model.cl_Num),
                new SqlParameter("@cl_PClass", model.cl_PClass), new SqlParameter("@cl_GuiGe", model.cl_GuiGe ?? ""), new SqlParameter("@cl_Paiban", model.cl_Paiban),
                new SqlParameter("@cl_Class", model.cl_Class ?? "") };
        }

        public bool GetInsert(M_MuClass model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_MuClass (cl_Name,cl_Num,cl_PClass,cl_GuiGe,cl_Paiban,cl_Class) "
                + "VALUES (@cl_Name,@cl_Num,@cl_PClass,@cl_GuiGe,@cl_Paiban,@cl_Class)", Params(model)) > 0;
        }

        public bool GetUpdate(M_MuClass model)
        {
            return SqlHelper.ExecuteSql("UPDATE ZL_MuClass SET cl_Name=@cl_Name,cl_Num=@cl_Num,cl_PClass=@cl_PClass,cl_GuiGe=@cl_GuiGe,"
                + "cl_Paiban=@cl_Paiban,cl_Class=@cl_Class WHERE cl_ID=@cl_ID", Params(model)) > 0;
        }

        public bool GetDelete(int id)
        {
            return SqlHelper.ExecuteSql("DELETE FROM ZL_MuClass WHERE cl_ID=@id", new SqlParameter("@id", id)) > 0;
        }
    }
}
