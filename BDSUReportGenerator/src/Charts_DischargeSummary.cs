using System.Drawing;
using Dundas.Charting.WinControl;

namespace BDSUReportGenerator
{
    /// <summary>
    /// The chart of the summary report's discharge section: the share of the string's discharge
    /// time that fell in each discharge-time interval (Reports_DischargeInterval).
    /// </summary>
    public class Charts_DischargeSummary : System.ComponentModel.Component
    {
        private Chart chartDischargeSummary;
        private ChartMakerFactory m_factory;

        public Charts_DischargeSummary()
        {
            chartDischargeSummary = Charts_CellDetail.NewChart("% of Discharge Time", "", "DischargePercent", "");
            chartDischargeSummary.ChartAreas[0].AxisX.Title = "Discharge Time Interval";
            chartDischargeSummary.ChartAreas[0].AxisY.StartFromZero = true;
            chartDischargeSummary.Series[1].ValueMemberX = "DischargeIndex";
            chartDischargeSummary.Series[1].ShowLabelAsValue = true;

            m_factory = new ChartMakerFactory();
            m_factory.Register(new CellReadingsChartMaker("DischargeSummary"), chartDischargeSummary);
        }

        public Chart GetDischargeSummary() { return chartDischargeSummary; }

        public T LoadChartMaker<T>(string strChartName) where T : ChartMakerBase
        {
            return m_factory.GetChartMakerRef<T>(strChartName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                chartDischargeSummary.Dispose();
            base.Dispose(disposing);
        }
    }
}
