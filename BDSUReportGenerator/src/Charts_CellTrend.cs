using Dundas.Charting.WinControl;

namespace BDSUReportGenerator
{
    /// <summary>
    /// The chart of the trend reports: the readings of one cell, or of one string parameter, over
    /// the record time. StringGraph binds series 0 to the low threshold, 1 to the reading and 2 to
    /// the high threshold; where a reading has no low threshold (intercell resistance), series 0
    /// stays on the LowDummy column.
    /// </summary>
    public class Charts_CellTrend : System.ComponentModel.Component
    {
        private Chart chartTrend;
        private ChartMakerFactory m_factory;

        public Charts_CellTrend()
        {
            chartTrend = Charts_CellDetail.NewChart("", "LowDummy", "", "");
            ChartArea area = chartTrend.ChartAreas[0];
            area.AxisX.Title = "Date";
            area.AxisX.LabelStyle.Format = "MM/dd/yy";
            area.AxisX.LabelStyle.FontAngle = 90;
            foreach (Series series in chartTrend.Series)
            {
                series.Type = SeriesChartType.Line;
                series.ValueMemberX = "RecordTime";
            }

            m_factory = new ChartMakerFactory();
            m_factory.Register(new CellReadingsChartMaker("chartTrend"), chartTrend);
        }

        public Chart GetTrendChart() { return chartTrend; }

        public T LoadChartMaker<T>(string strChartName) where T : ChartMakerBase
        {
            return m_factory.GetChartMakerRef<T>(strChartName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                chartTrend.Dispose();
            base.Dispose(disposing);
        }
    }
}
