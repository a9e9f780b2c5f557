using System;
using System.Data;

namespace EvreTix.Model
{
    /// <summary>Background music of the panoramas: a row of ZL_DMusic.</summary>
    public class M_DMusic
    {
        public int id { get; set; }
        public string MusicName { get; set; }
        public string MusicUrl { get; set; }
        public int IsTrue { get; set; }
        public DateTime AddTime { get; set; }

        public M_DMusic()
        {
            MusicName = "";
            MusicUrl = "";
            AddTime = DateTime.Now;
        }

        public static M_DMusic FromRow(DataRow dr)
        {
            M_DMusic model = new M_DMusic();
            model.id = Convert.ToInt32(dr["id"]);
            model.MusicName = dr["MusicName"].ToString();
            model.MusicUrl = dr["MusicUrl"].ToString();
            model.IsTrue = Convert.ToInt32(dr["IsTrue"]);
            model.AddTime = Convert.ToDateTime(dr["AddTime"]);
            return model;
        }
    }

    /// <summary>A panorama: a row of ZL_DPanoramic; PanoramicViewList holds its music, views and autoplay as xml.</summary>
    public class M_DPanoramic
    {
        public int id { get; set; }
        public string PanoramicName { get; set; }
        public string PanoramicViewList { get; set; }
        public DateTime Addtime { get; set; }
        public int Istrue { get; set; }
        public int OrderBy { get; set; }

        public M_DPanoramic()
        {
            PanoramicName = "";
            PanoramicViewList = "";
            Addtime = DateTime.Now;
        }

        public static M_DPanoramic FromRow(DataRow dr)
        {
            M_DPanoramic model = new M_DPanoramic();
            model.id = Convert.ToInt32(dr["id"]);
            model.PanoramicName = dr["PanoramicName"].ToString();
            model.PanoramicViewList = dr["PanoramicViewList"].ToString();
            model.Addtime = Convert.ToDateTime(dr["Addtime"]);
            model.Istrue = Convert.ToInt32(dr["Istrue"]);
            model.OrderBy = Convert.ToInt32(dr["OrderBy"]);
            return model;
        }
    }
}
