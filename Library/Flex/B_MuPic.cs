using System;
using System.Data.SqlClient;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.Model
{
    /// <summary>The two pictures of one element of a template page: a row of ZL_MuPic.</summary>
    public class M_MuPic
    {
        public string p_pic1 { get; set; }
        public string p_pic2 { get; set; }
        /// <summary>The element's id in the page editor.</summary>
        public string p_picid { get; set; }
        /// <summary>The template (Mu_ID).</summary>
        public int p_tempid { get; set; }
        public DateTime p_addtime { get; set; }
    }
}

namespace EvreTix.BLL
{
    /// <summary>Pictures of template page elements (ZL_MuPic).</summary>
    public class B_MuPic
    {
        public bool GetInsert(M_MuPic model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_MuPic (p_pic1,p_pic2,p_picid,p_tempid,p_addtime) VALUES (@p_pic1,@p_pic2,@p_picid,@p_tempid,@p_addtime)",
                new SqlParameter("@p_pic1", model.p_pic1 ?? ""), new SqlParameter("@p_pic2", model.p_pic2 ?? ""), new SqlParameter("@p_picid", model.p_picid ?? ""),
                new SqlParameter("@p_tempid", model.p_tempid), new SqlParameter("@p_addtime", model.p_addtime)) > 0;
        }
    }
}
