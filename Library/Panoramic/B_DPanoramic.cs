using System.Data;
using System.Data.SqlClient;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>The music library of the panoramas (ZL_DMusic).</summary>
    public class B_DMusic
    {
        public DataTable Select_All()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_DMusic ORDER BY id DESC");
        }

        /// <summary>The enabled music only.</summary>
        public DataTable SelectTrueMusic()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_DMusic WHERE IsTrue=1 ORDER BY id DESC");
        }

        /// <summary>The music of this id; an empty model (id 0) when there is none.</summary>
        public M_DMusic GetSelect(int id)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM ZL_DMusic WHERE id=@id", new SqlParameter("@id", id));
            return dt.Rows.Count > 0 ? M_DMusic.FromRow(dt.Rows[0]) : new M_DMusic();
        }

        public bool GetInsert(M_DMusic model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_DMusic (MusicName, MusicUrl, IsTrue, AddTime) VALUES (@name, @url, @istrue, @time)", Params(model)) > 0;
        }

        public bool GetUpdate(M_DMusic model)
        {
            return SqlHelper.ExecuteSql("UPDATE ZL_DMusic SET MusicName=@name, MusicUrl=@url, IsTrue=@istrue, AddTime=@time WHERE id=@id", Params(model)) > 0;
        }

        public bool DeleteByGroupID(int id)
        {
            return SqlHelper.ExecuteSql("DELETE FROM ZL_DMusic WHERE id=@id", new SqlParameter("@id", id)) > 0;
        }

        private static SqlParameter[] Params(M_DMusic model)
        {
            return new SqlParameter[]
            {
                new SqlParameter("@id", model.id),
                new SqlParameter("@name", model.MusicName),
                new SqlParameter("@url", model.MusicUrl),
                new SqlParameter("@istrue", model.IsTrue),
                new SqlParameter("@time", model.AddTime)
            };
        }
    }

    /// <summary>The panoramas (ZL_DPanoramic).</summary>
    public class B_DPanoramic
    {
        public DataTable Select_All()
        {
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_DPanoramic ORDER BY OrderBy, id DESC");
        }

        /// <summary>The panorama of this id; an empty model (id 0) when there is none.</summary>
        public M_DPanoramic GetSelect(int id)
        {
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM ZL_DPanoramic WHERE id=@id", new SqlParameter("@id", id));
            return dt.Rows.Count > 0 ? M_DPanoramic.FromRow(dt.Rows[0]) : new M_DPanoramic();
        }

        public bool GetInsert(M_DPanoramic model)
        {
            return SqlHelper.ExecuteSql("INSERT INTO ZL_DPanoramic (PanoramicName, PanoramicViewList, Addtime, Istrue, OrderBy) VALUES (@name, @list, @time, @istrue, @order)", Params(model)) > 0;
        }

        public bool GetUpdate(M_DPanoramic model)
        {
            return SqlHelper.ExecuteSql("UPDATE ZL_DPanoramic SET PanoramicName=@name, PanoramicViewList=@list, Addtime=@time, Istrue=@istrue, OrderBy=@order WHERE id=@id", Params(model)) > 0;
        }

        public bool DeleteByGroupID(int id)
        {
            return SqlHelper.ExecuteSql("DELETE FROM ZL_DPanoramic WHERE id=@id", new SqlParameter("@id", id)) > 0;
        }

        private static SqlParameter[] Params(M_DPanoramic model)
        {
            return new SqlParameter[]
            {
                new SqlParameter("@id", model.id),
                new SqlParameter("@name", model.PanoramicName),
                new SqlParameter("@list", model.PanoramicViewList),
                new SqlParameter("@time", model.Addtime),
                new SqlParameter("@istrue", model.Istrue),
                new SqlParameter("@order", model.OrderBy)
            };
        }
    }
}
