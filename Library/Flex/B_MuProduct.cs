using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.Model
{
    /// <summary>A Flex product: a row of ZL_MuProduct.</summary>
    public class M_MuProduct
    {
        public int p_ID { get; set; }
        public string p_Name { get; set; }
        /// <summary>Sort number: the higher, the earlier.</summary>
        public int p_num { get; set; }
        /// <summary>1 像册类, 2 礼品类, 3 其他类.</summary>
        public int p_Type { get; set; }
        public int p_IspageTemplate { get; set; }
        public string p_info { get; set; }
        public int p_DoublePage { get; set; }

        public M_MuProduct()
        {
            p_Name = "";
            p_info = "";
        }
    }
}

namespace EvreTix.BLL
{
    /// <summary>Flex products (ZL_MuProduct).</summary>
    public class B_MuProduct
    {
        public DataTable Select_All()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_MuProduct ORDER BY p_ID DESC");
        }

        /// <summary>The product, or an empty model (p_ID 0).</summary>
        public M_MuProduct GetSelect(int id)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM ZL_MuProduct WHERE p_ID=@id", new SqlParameter("@id", id));
            M_MuProduct model = new M_MuProduct();
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                model.p_ID = DataConverter.CLng(dr["p_ID"]);
                model.p_Name = dr["p_Name"].ToString();
                model.p_num = DataConverter.CLng(dr["p_num"]);
                model.p_Type = DataConverter.CLng(dr["p_Type"]);
                model.p_IspageTemplate = DataConverter.CLng(dr["p_IspageTemplate"]);
                model.p_info = dr["p_info"].ToString();
                model.p_DoublePage = DataConverter.CLng(dr["p_DoublePage"]);
            }
            return model;
        }

        private static SqlParameter[] Params(M_MuProduct model)
        {
            return new SqlParameter[] { new SqlParameter("@p_ID", model.p_ID), new SqlParameter("@p_Name", model.p_Name ?? ""), new SqlParameter("@p_num", model.p_num),
                new SqlParameter("@p_Type", model.p_Type), new SqlParameter("@p_IspageTemplate", model.p_IspageTemplate), new SqlParameter("@p_info", model.p_info ?? ""),
                new SqlParameter("@p_DoublePage", model.p_DoublePage) };
        }

        public bool GetInsert(M_MuProduct model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_MuProduct (p_Name,p_num,p_Type,p_IspageTemplate,p_info,p_DoublePage) "
                + "VALUES (@p_Name,@p_num,@p_Type,@p_IspageTemplate,@p_info,@p_DoublePage)", Params(model)) > 0;
        }

        public bool GetUpdate(M_MuProduct model)
        {
            return SqlHelper.ExecuteSql("UPDATE ZL_MuProduct SET p_Name=@p_Name,p_num=@p_num,p_Type=@p_Type,p_IspageTemplate=@p_IspageTemplate,"
                + "p_info=@p_info,p_DoublePage=@p_DoublePage WHERE p_ID=@p_ID", Params(model)) > 0;
        }

        public bool GetDelete(int id)
        {
            return SqlHelper.ExecuteSql("DELETE FROM ZL_MuProduct WHERE p_ID=@id", new SqlParameter("@id", id)) > 0;
        }
    }
}
