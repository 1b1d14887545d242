/*
 * Abstract base for chart builders, which are called in order Initialize, ResetChart,
 * AddChartDataPoint and GetImage. CellReadingsChartMaker needs Initialize first because it stores
 * the chart control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BDSUReportGenerator
{
    public abstract class ChartMakerBase
    {
        public abstract void Initialize(Control chartControl);
        public abstract void ResetChart();
        public abstract void AddChartDataPoint<X, Y>(string seriesName, X x_val, Y y_val);
        public abstract Bitmap GetImage();

        /// <summary>
        /// Only set and read here. It is a label for the builder and has no effect on drawing.
        /// </summary>
        private string m_chartName = string.Empty;

        public ChartMakerBase(string strChartName)
        {
            m_chartName = strChartName;
        }

        public string ChartName
        {
            get
            {
                return m_chartName;
            }
            set
            {
                m_chartName = value;
            }
        }
    }
}
