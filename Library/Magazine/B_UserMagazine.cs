using System;
using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model.User;
using EvreTix.SQLDAL;

namespace EvreTix.BLL.User
{
    /// <summary>Members' e-magazines (ZL_UserMagazine); each keeps its pictures and FileName.xml in the folder Url.</summary>
    public class B_UserMagazine
    {
        public DataTable Sel(int id)
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_UserMagazine WHERE ID=@ID", new SqlParameter("@ID", id));
        }

        public DataTable Sel(string where)
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_UserMagazine WHERE " + where + " ORDER BY ID");
        }

        /// <summary>The magazine, or an empty model (ID 0) when there is none.</summary>
        public M_Usermagazine GetSelectById(int id)
        {
            M_Usermagazine m = new M_Usermagazine();
            DataTable dt = Sel(id);
            if (dt.Rows.Count == 0)
                return m;
            DataRow dr = dt.Rows[0];
            m.ID = DataConverter.CLng(dr["ID"]);
            m.UserID = DataConverter.CLng(dr["UserID"]);
            m.MagName = dr["MagName"].ToString();
            m.MagPic = dr["MagPic"].ToString();
            m.Synopsis = dr["Synopsis"].ToString();
            m.CreatTime = dr["CreatTime"] == DBNull.Value ? DateTime.Now : Convert.ToDateTime(dr["CreatTime"]);
            m.Url = dr["Url"].ToString();
            m.MusicUrl = dr["MusicUrl"].ToString();
            m.IsOpen = DataConverter.CLng(dr["IsOpen"]);
            m.Backgroud = dr["Backgroud"].ToString();
            m.IsRepeat = DataConverter.CLng(dr["IsRepeat"]);
            m.Magclass = dr["Magclass"].ToString();
            return m;
        }

        private static SqlParameter[] Params(M_Usermagazine m)
        {
            return new SqlParameter[]
            {
                new SqlParameter("@ID", m.ID), new SqlParameter("@UserID", m.UserID), new SqlParameter("@MagName", m.MagName),
                new SqlParameter("@MagPic", m.MagPic ?? ""), new SqlParameter("@Synopsis", m.Synopsis ?? ""), new SqlParameter("@CreatTime", m.CreatTime),
                new SqlParameter("@Url", m.Url ?? ""), new SqlParameter("@MusicUrl", m.MusicUrl ?? ""), new SqlParameter("@IsOpen", m.IsOpen),
                new SqlParameter("@Backgroud", m.Backgroud ?? ""), new SqlParameter("@IsRepeat", m.IsRepeat), new SqlParameter("@Magclass", m.Magclass ?? "")
            };
        }

        public bool GetInsert(M_Usermagazine m)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_UserMagazine (UserID,MagName,MagPic,Synopsis,CreatTime,Url,MusicUrl,IsOpen,Backgroud,IsRepeat,Magclass) "
                + "VALUES (@UserID,@MagName,@MagPic,@Synopsis,@CreatTime,@Url,@MusicUrl,@IsOpen,@Backgroud,@IsRepeat,@Magclass)", Params(m)) > 0;
        }

        public bool GetUpdata(M_Usermagazine m)
        {
            return SqlHelper.ExecuteSql("UPDATE ZL_UserMagazine SET UserID=@UserID,MagName=@MagName,MagPic=@MagPic,Synopsis=@Synopsis,CreatTime=@CreatTime,Url=@Url,"
                + "MusicUrl=@MusicUrl,IsOpen=@IsOpen,Backgroud=@Backgroud,IsRepeat=@IsRepeat,Magclass=@Magclass WHERE ID=@ID", Params(m)) > 0;
        }

        public bool Del(string where)
        {
            return SqlHelper.ExecuteSql("DELETE FROM ZL_UserMagazine WHERE " + where) > 0;
        }
    }
}

namespace EvreTix.Model.User
{
    public class M_Usermagazine
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string MagName { get; set; }
        public string MagPic { get; set; }
        public string Synopsis { get; set; }
        public DateTime CreatTime { get; set; }
        public string Url { get; set; }
        public string MusicUrl { get; set; }
        public int IsOpen { get; set; }
        public string Backgroud { get; set; }
        public int IsRepeat { get; set; }
        public string Magclass { get; set; }
    }
}
