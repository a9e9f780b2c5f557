namespace EvreTix.Model
{
    /// <summary>A chart: a row of zl_chart.</summary>
    public class ChartCall
    {
        public int ChartID { get; set; }
        public string ChartTitle { get; set; }
        /// <summary>饼状图, 线状图 or another kind (柱状图).</summary>
        public string ChartType { get; set; }
        public string ChartUnit { get; set; }
        public int ChartWidth { get; set; }
        public int ChartHeight { get; set; }
        public string CharData { get; set; }

        public ChartCall()
        {
            ChartTitle = "";
            ChartType = "";
            ChartUnit = "";
            CharData = "";
        }
    }
}
