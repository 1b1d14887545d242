using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using BLayer.Misc;
using BLayer.VOW.Entities;
using CustomUIControls1;
using DLHelper;
using Dundas.Charting.WinControl;
using NewMiniBatteryExplorer.User_Interface;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// The trend of one of the string's overall readings (overall voltage, string, float or ripple
    /// current, ambient temperature 1 or 2) over the downloaded string history, drawn as a line
    /// over time under the title.
    /// </summary>
    public class OverallParametersTrendPanel : UserControl
    {
        public enum EnumDateTimeFormat
        {
            ShortDatePattern,
            CustomDateTimePattern
        }

        public enum EnumSplineType
        {
            LineGraph,
            SplineGraph
        }

        private const string ChartAreaName = "Chart Area 1";

        private Label lblTitle;
        private Chart chart1;

        private StringBO _currentString;
        private EnumDateTimeFormat _dateTimeFormat = EnumDateTimeFormat.CustomDateTimePattern;
        private EnumSplineType _seriesType = EnumSplineType.LineGraph;
        private EnumDataViewType _viewType = EnumDataViewType.Voltage;

        public OverallParametersTrendPanel()
        {
            InitializeComponent();
            CustomizeChartsTheme.SetChartBackgroundTheme(chart1);
        }

        #region properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StringBO CurrentString
        {
            get { return _currentString; }
            set { _currentString = value; }
        }

        /// <summary>
        /// The custom pattern labels the time axis with date and time, the short one with the date.
        /// </summary>
        public EnumDateTimeFormat DateTimeFormat
        {
            get { return _dateTimeFormat; }
            set
            {
                _dateTimeFormat = value;
                chart1.ChartAreas[0].AxisX.LabelStyle.Format = (value == EnumDateTimeFormat.CustomDateTimePattern) ? "g" : "d";
            }
        }

        /// <summary>
        /// Both kinds are drawn as straight lines between the readings; the spline kind marks no
        /// points.
        /// </summary>
        public EnumSplineType SeriesType
        {
            get { return _seriesType; }
            set { _seriesType = value; }
        }

        public string TitleChartArea
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Gives the unit of the values on the Y axis.
        /// </summary>
        public EnumDataViewType ViewType
        {
            get { return _viewType; }
            set
            {
                _viewType = value;
                chart1.ChartAreas[0].AxisY.Title = UserPreferences.Instance.GetTempUnitsString(value);
            }
        }
        #endregion

        #region methods
        public void SetTitleStyle()
        {
            lblTitle.Font = new Font("Verdana", 11F, FontStyle.Bold);
            lblTitle.ForeColor = Color.White;
        }

        /// <summary>
        /// Reads the current string's history records and draws the chosen reading over time;
        /// temperatures in the user's unit. Records without the reading are left out.
        /// </summary>
        public void PopulateParameterTrendOnLoad(EnumSelectSystemParameter parameter)
        {
            Series series = CustomizeChartsTheme.CreateLineSeries(chart1, parameter.ToString(), (int)CustomTheme.SeriesColors.Orange);
            series.ChartArea = ChartAreaName;
            if (_seriesType == EnumSplineType.SplineGraph)
                series.MarkerStyle = MarkerStyle.None;
            if (null == _currentString)
                return;

            DataSet ds;
            if (!HistoryStringClass.ReadStringHistoryRecords(_currentString.Data.BatteryID, _currentString.Data.ID, out ds) || null == ds || ds.Tables.Count == 0)
                return;

            string column;
            bool temperature = false;
            switch (parameter)
            {
                case EnumSelectSystemParameter.SummaryCurrent: column = "StringCurrent"; break;
                case EnumSelectSystemParameter.FloatCurrent: column = "FloatCurrent"; break;
                case EnumSelectSystemParameter.RippleCurrent: column = "RippleCurrent"; break;
                case EnumSelectSystemParameter.AmbientTemp1: column = "AmbientTemperature1"; temperature = true; break;
                case EnumSelectSystemParameter.AmbientTemp2: column = "AmbientTemperature2"; temperature = true; break;
                default: column = "OverallVoltage"; break;
            }

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row[column] is DBNull)
                    continue;
                double value = Convert.ToDouble(row[column]);
                // 32767 is the monitor's "no reading".
                if (double.IsNaN(value) || value == 32767)
                    continue;
                if (temperature)
                    value = UserPreferences.Instance.GetConvertedTemperature(value, false);
                DateTime time = ((DateTime)row["RecordTime"]).ToLocalTime();
                int index = series.Points.AddXY(time, value);
                series.Points[index].ToolTip = string.Format("{0}: {1:0.00}", time, value);
            }
            chart1.Invalidate();
        }
        #endregion

        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            this.lblTitle = new Label();
            this.chart1 = new Chart();
            ((ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.Height = 24;
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // chart1
            // 
            chartArea1.Name = ChartAreaName;
            chartArea1.AxisX.LabelStyle.Format = "g";
            chartArea1.AxisY.StartFromZero = false;
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = DockStyle.Fill;
            this.chart1.ForeColor = Color.White;
            this.chart1.Name = "chart1";
            // 
            // OverallParametersTrendPanel
            // 
            this.BackColor = Color.FromArgb(77, 77, 77);
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.lblTitle);
            this.Name = "OverallParametersTrendPanel";
            this.Size = new Size(819, 430);
            ((ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
