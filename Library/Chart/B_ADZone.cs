using System.Data;
using System.Data.SqlClient;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    public class B_ADZone
    {
        /// <summary>The chart of zl_chart with this ID; an empty one when there is none.</summary>
        public static ChartCall getChartByChartID(int chartID)
        {
            ChartCall chart = new ChartCall();
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM zl_chart WHERE ChartID=@ChartID", new SqlParameter("@ChartID", chartID));
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                chart.ChartID = DataConverter.CLng(dr["ChartID"]);
                chart.ChartTitle = dr["ChartTitle"].ToString();
                chart.ChartType = dr["ChartType"].ToString();
                chart.ChartUnit = dr["ChartUnit"].ToString();
                chart.ChartWidth = DataConverter.CLng(dr["ChartWidth"]);
                chart.ChartHeight = DataConverter.CLng(dr["ChartHeight"]);
                chart.CharData = dr["CharData"].ToString();
            }
            return chart;
        }
    }
}
