using System.Drawing;
using Dundas.Charting.WinControl;

namespace BDSUReportGenerator
{
    /// <summary>
    /// The charts of the cell detail reports, one per reading (voltage, resistance, temperature,
    /// intercell resistance). Each is bound to the rows of one detail date: series 0 is the low
    /// threshold, series 1 the cell readings and series 2 the high threshold, over the cell number.
    /// </summary>
    public class Charts_CellDetail : System.ComponentModel.Component
    {
        private static readonly Color LowColor = Color.Goldenrod, HighColor = Color.Red;
        private Chart chartCellVoltage;
        private Chart chartCellResistance;
        private Chart chartCellTemperature;
        private Chart chartCellICITResistance;
        private ChartMakerFactory m_factory;
        private bool m_globalLowThreshold = true;
        private bool m_globalHighThreshold = true;

        public Charts_CellDetail()
        {
            chartCellVoltage = NewChart("Cell Voltage", "LowVoltageThreshold", "CellVoltage", "HighVoltageThreshold");
            chartCellResistance = NewChart("Cell Resistance", "LowResistancethreshold", "InternalResistance", "HighResistanceThreshold");
            chartCellTemperature = NewChart("Cell Temperature", "LowTemperatureThreshold", "CellTemp", "HighTemperatureThreshold");
            // Intercell resistance has no low threshold, so series 0 stays empty.
            chartCellICITResistance = NewChart("Intercell Resistance", "", "IntercellResistance", "HighInterCellResistance");

            m_factory = new ChartMakerFactory();
            m_factory.Register(new CellReadingsChartMaker("CellVoltage"), chartCellVoltage);
            m_factory.Register(new CellReadingsChartMaker("CellResistance"), chartCellResistance);
            m_factory.Register(new CellReadingsChartMaker("CellTemperature"), chartCellTemperature);
            m_factory.Register(new CellReadingsChartMaker("CellICITResistance"), chartCellICITResistance);
        }

        /// <summary>The thresholds are the global values the user gave, not the cells' own.</summary>
        public bool OverRideThresholds { get; set; }

        /// <summary>Whether the low threshold line is drawn.</summary>
        public bool GlobalLowThreshold
        {
            get { return m_globalLowThreshold; }
            set { m_globalLowThreshold = value; SetSeriesColor(0, value ? LowColor : Color.Transparent); }
        }

        /// <summary>Whether the high threshold line is drawn.</summary>
        public bool GlobalHighThreshold
        {
            get { return m_globalHighThreshold; }
            set { m_globalHighThreshold = value; SetSeriesColor(2, value ? HighColor : Color.Transparent); }
        }

        public Chart GetCellVoltageChart() { return chartCellVoltage; }
        public Chart GetCellResistanceChart() { return chartCellResistance; }
        public Chart GetCellTemperatureChart() { return chartCellTemperature; }
        public Chart GetInterCellresistanceChart() { return chartCellICITResistance; }

        public T LoadChartMaker<T>(string strChartName) where T : ChartMakerBase
        {
            return m_factory.GetChartMakerRef<T>(strChartName);
        }

        private void SetSeriesColor(int index, Color color)
        {
            foreach (Chart chart in new[] { chartCellVoltage, chartCellResistance, chartCellTemperature, chartCellICITResistance })
                chart.Series[index].Color = color;
        }

        /// <summary>A chart of one reading per cell between its two threshold lines.</summary>
        internal static Chart NewChart(string title, string low, string value, string high)
        {
            Chart chart = new Chart();
            ChartArea area = new ChartArea();
            area.Name = "Default";
            area.AxisX.Title = "Cell #";
            area.AxisX.LabelStyle.Format = "N0";
            area.AxisX.MajorGrid.Enabled = false;
            area.AxisX.StartFromZero = false;
            area.AxisY.Title = title;
            area.AxisY.StartFromZero = false;
            chart.ChartAreas.Add(area);
            Legend legend = new Legend();
            legend.Enabled = false;
            legend.Name = "Default";
            chart.Legends.Add(legend);
            chart.Series.Add(NewSeries(SeriesChartType.Line, LowColor, "Cell_Number", low));
            chart.Series.Add(NewSeries(SeriesChartType.Column, Color.SteelBlue, "Cell_Number", value));
            chart.Series.Add(NewSeries(SeriesChartType.Line, HighColor, "Cell_Number", high));
            chart.Size = new Size(800, 450);
            return chart;
        }

        internal static Series NewSeries(SeriesChartType type, Color color, string x, string y)
        {
            Series series = new Series();
            series.Type = type;
            series.Color = color;
            series.BorderColor = Color.FromArgb(64, 64, 64);
            series.BorderWidth = type == SeriesChartType.Line ? 2 : 1;
            series.ValueMemberX = x;
            series.ValueMembersY = y;
            return series;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                chartCellVoltage.Dispose();
                chartCellResistance.Dispose();
                chartCellTemperature.Dispose();
                chartCellICITResistance.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
