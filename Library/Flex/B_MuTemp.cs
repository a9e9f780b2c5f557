using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.Model
{
    /// <summary>A gift template: a row of ZL_MuTemp.</summary>
    public class M_MuTemp
    {
        public int Mu_ID { get; set; }
        public string Mu_Title { get; set; }
        public int Mu_Num { get; set; }
        /// <summary>The class (cl_ID).</summary>
        public int Mu_Class { get; set; }
        /// <summary>The product (p_ID).</summary>
        public int Mu_PClass { get; set; }
        /// <summary>The size, "height|width".</summary>
        public string Mu_Guige { get; set; }

        public M_MuTemp()
        {
            Mu_Title = "";
            Mu_Guige = "";
        }
    }
}

namespace EvreTix.BLL
{
    /// <summary>Gift templates (ZL_MuTemp).</summary>
    public class B_MuTemp
    {
        /// <summary>The templates for their list, the newest first.</summary>
        public DataTable Sel()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_MuTemp ORDER BY Mu_ID DESC");
        }

        /// <summary>The templates that belong to an existing class.</summary>
        public DataTable SelInClass()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_MuTemp WHERE Mu_Class IN (SELECT cl_ID FROM ZL_MuClass) ORDER BY Mu_ID");
        }

        /// <summary>The template, or an empty model (Mu_ID 0).</summary>
        public M_MuTemp GetSelect(int id)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM ZL_MuTemp WHERE Mu_ID=@id", new SqlParameter("@id", id));
            M_MuTemp model = new M_MuTemp();
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                model.Mu_ID = DataConverter.CLng(dr["Mu_ID"]);
                model.Mu_Title = dr["Mu_Title"].ToString();
                model.Mu_Num = DataConverter.CLng(dr["Mu_Num"]);
                model.Mu_Class = DataConverter.CLng(dr["Mu_Class"]);
                model.Mu_PClass = DataConverter.CLng(dr["Mu_PClass"]);
                model.Mu_Guige = dr["Mu_Guige"].ToString();
            }
            return model;
        }

        public bool GetDelete(int id)
        {
            return SqlHelper.ExecuteSql("DELETE FROM ZL_MuTemp WHERE Mu_ID=@id", new SqlParameter("@id", id)) > 0;
        }
    }
}
