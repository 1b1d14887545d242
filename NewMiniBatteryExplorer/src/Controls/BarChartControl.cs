using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BLayer.Misc;
using CustomUIControls1;
using Dundas.Charting.WinControl;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.User_Interface;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// Bar chart of one reading per cell (IBarChartView): a column per cell, red above its high
    /// threshold, yellow below its low one, green otherwise, with the thresholds drawn as lines.
    /// A click selects a cell (DataChangedEvent); a double click asks for its trend
    /// (OnViewTrendSelected). Used by the discharge playback and the real-time readings.
    /// </summary>
    public class BarChartControl : UserControl, IBarChartView
    {
        private const string ChartAreaName = "Chart Area 1";

        private Chart chart1;
        private Series m_barSeries;
        private Series m_highSeries;
        private Series m_lowSeries;

        private Enum_BarChartViewType m_viewType = Enum_BarChartViewType.Voltage;
        private Enum_BarChartYAxisScaling m_axisYScaling = Enum_BarChartYAxisScaling.Auto;
        private float m_axisYScaleMin;
        private float m_axisYScaleMax;
        private int m_selectedCellIdx = -1;
        private CCellDataPoint[] m_cellData;
        private bool m_globalThresholdHighEnabled;
        private bool m_globalThresholdLowEnabled;
        private bool m_individualThresholdHighEnabled;
        private bool m_individualThresholdLowEnabled;
        private float m_globalThresholdHigh;
        private float m_globalThresholdLow;
        private bool m_isDirty;
        private bool m_eventsEnabled = true;

        public BarChartControl()
        {
            InitializeComponent();

            CustomizeChartsTheme.SetChartBackgroundTheme(chart1);
            CustomizeChartsTheme.SetupXAxisLabels(chart1);

            m_barSeries = CustomizeChartsTheme.CreateSeries("Cells", ChartAreaName, CustomTheme.SeriesColors.Green);
            m_barSeries.Points.Clear();
            m_highSeries = new Series("High");
            m_highSeries.Type = SeriesChartType.Line;
            m_highSeries.ChartArea = ChartAreaName;
            m_highSeries.Color = Color.Red;
            m_lowSeries = new Series("Low");
            m_lowSeries.Type = SeriesChartType.Line;
            m_lowSeries.ChartArea = ChartAreaName;
            m_lowSeries.Color = Color.Yellow;
            chart1.Series.Add(m_barSeries);
            chart1.Series.Add(m_highSeries);
            chart1.Series.Add(m_lowSeries);

            chart1.MouseClick += new MouseEventHandler(chart1_MouseClick);
            chart1.MouseDoubleClick += new MouseEventHandler(chart1_MouseDoubleClick);
            this.Load += new EventHandler(BarChartControl_Load);
            this.Leave += new EventHandler(BarChartControl_Leave);
        }

        #region IBarChartView
        public event EventHandler OnViewTrendSelected;
        public event EventHandler DataChangedEvent;
        public event EventHandler LoadEvent;
        public event EventHandler UnloadEvent;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Enum_BarChartViewType ViewType
        {
            get { return m_viewType; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Enum_BarChartYAxisScaling AxisYScaling
        {
            get { return m_axisYScaling; }
            set { m_axisYScaling = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float AxisYScaleMin
        {
            get { return m_axisYScaleMin; }
            set { m_axisYScaleMin = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float AxisYScaleMax
        {
            get { return m_axisYScaleMax; }
            set { m_axisYScaleMax = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int NumCells
        {
            get { return (null == m_cellData) ? 0 : m_cellData.Length; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedCellIdx
        {
            get { return m_selectedCellIdx; }
            set { m_selectedCellIdx = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CCellDataPoint[] CellData
        {
            get { return m_cellData; }
            set { m_cellData = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool GlobalThresholdHighEnabled
        {
            get { return m_globalThresholdHighEnabled; }
            set { m_globalThresholdHighEnabled = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool GlobalThresholdLowEnabled
        {
            get { return m_globalThresholdLowEnabled; }
            set { m_globalThresholdLowEnabled = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IndividualThresholdHighEnabled
        {
            get { return m_individualThresholdHighEnabled; }
            set { m_individualThresholdHighEnabled = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IndividualThresholdLowEnabled
        {
            get { return m_individualThresholdLowEnabled; }
            set { m_individualThresholdLowEnabled = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float GlobalThresholdHigh
        {
            get { return m_globalThresholdHigh; }
            set { m_globalThresholdHigh = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float GlobalThresholdLow
        {
            get { return m_globalThresholdLow; }
            set { m_globalThresholdLow = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ViewControl
        {
            get { return this; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        /// <summary>
        /// Starts a fresh chart of numCells cells (numbered from 1) with no selection; the Y axis
        /// title gives the view type's unit.
        /// </summary>
        public void InitializeChartSettings(Enum_BarChartViewType viewType, int numCells)
        {
            m_viewType = viewType;
            m_cellData = new CCellDataPoint[Math.Max(0, numCells)];
            for (int i = 0; i < m_cellData.Length; i++)
            {
                m_cellData[i] = new CCellDataPoint();
                m_cellData[i].CellNumber = (ushort)(i + 1);
            }
            m_selectedCellIdx = -1;
            EnumDataViewType dataViewType = (EnumDataViewType)Enum.Parse(typeof(EnumDataViewType), viewType.ToString());
            chart1.ChartAreas[0].AxisY.Title = UserPreferences.Instance.GetTempUnitsString(dataViewType);
            UpdateView();
        }

        /// <summary>
        /// Draws CellData: cells without a reading get no column.
        /// </summary>
        public void UpdateView()
        {
            m_barSeries.Points.Clear();
            m_highSeries.Points.Clear();
            m_lowSeries.Points.Clear();
            ChartArea area = chart1.ChartAreas[0];
            area.AxisY.Minimum = (m_axisYScaling == Enum_BarChartYAxisScaling.Manual) ? m_axisYScaleMin : double.NaN;
            area.AxisY.Maximum = (m_axisYScaling == Enum_BarChartYAxisScaling.Manual) ? m_axisYScaleMax : double.NaN;
            area.AxisY.StartFromZero = false;

            if (null != m_cellData)
            {
                for (int i = 0; i < m_cellData.Length; i++)
                {
                    CCellDataPoint cell = m_cellData[i];
                    float high = HighThreshold(cell);
                    float low = LowThreshold(cell);
                    DataPoint point = new DataPoint(i + 1, cell.IsPointValueInitialized ? cell.Value : double.NaN);
                    point.AxisLabel = cell.CellNumber.ToString();
                    point.ToolTip = string.Format("Cell {0}: {1:0.00}", cell.CellNumber, cell.Value);
                    point.BorderColor = (i == m_selectedCellIdx) ? Color.LightBlue : Color.FromArgb(255, 64, 64, 64);
                    m_barSeries.Points.Add(point);
                    if (cell.IsPointValueInitialized && !float.IsNaN(high) && cell.Value >= high)
                        CustomizeChartsTheme.SetSeriesPointsColor(m_barSeries, i, CustomTheme.SeriesColors.Red);
                    else if (cell.IsPointValueInitialized && !float.IsNaN(low) && cell.Value <= low)
                        CustomizeChartsTheme.SetSeriesPointsColor(m_barSeries, i, CustomTheme.SeriesColors.Yellow);
                    else
                        CustomizeChartsTheme.SetSeriesPointsColor(m_barSeries, i, CustomTheme.SeriesColors.Green);
                    m_highSeries.Points.Add(new DataPoint(i + 1, high));
                    m_lowSeries.Points.Add(new DataPoint(i + 1, low));
                }
            }
            m_isDirty = false;
            chart1.Invalidate();
        }

        public void UpdateData()
        {
        }

        public ViewValidationResult ValidateUserInput()
        {
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
            m_eventsEnabled = b_enabled;
        }
        #endregion

        /// <summary>
        /// The cell's own threshold when individual thresholds are on, else the global one, else
        /// NaN (no line, no colour).
        /// </summary>
        private float HighThreshold(CCellDataPoint cell)
        {
            if (m_individualThresholdHighEnabled)
                return cell.IndividualThresholdHigh;
            return m_globalThresholdHighEnabled ? m_globalThresholdHigh : float.NaN;
        }

        private float LowThreshold(CCellDataPoint cell)
        {
            if (m_individualThresholdLowEnabled)
                return cell.IndividualThresholdLow;
            return m_globalThresholdLowEnabled ? m_globalThresholdLow : float.NaN;
        }

        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            HitTestResult result = chart1.HitTest(e.X, e.Y);
            if (result.ChartElementType != ChartElementType.DataPoint || result.Series != m_barSeries)
                return;
            m_selectedCellIdx = result.PointIndex;
            UpdateView();
            if (m_eventsEnabled)
            {
                m_isDirty = true;
                if (null != DataChangedEvent)
                    DataChangedEvent(this, EventArgs.Empty);
            }
        }

        private void chart1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (m_selectedCellIdx >= 0 && null != OnViewTrendSelected)
                OnViewTrendSelected(this, EventArgs.Empty);
        }

        private void BarChartControl_Load(object sender, EventArgs e)
        {
            if (null != LoadEvent)
                LoadEvent(this, EventArgs.Empty);
        }

        private void BarChartControl_Leave(object sender, EventArgs e)
        {
            if (null != UnloadEvent)
                UnloadEvent(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            this.chart1 = new Chart();
            ((ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // chart1
            // 
            chartArea1.Name = ChartAreaName;
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = DockStyle.Fill;
            this.chart1.ForeColor = Color.White;
            this.chart1.Location = new Point(0, 0);
            this.chart1.Name = "chart1";
            this.chart1.Size = new Size(600, 300);
            this.chart1.TabIndex = 0;
            // 
            // BarChartControl
            // 
            this.BackColor = Color.FromArgb(77, 77, 77);
            this.Controls.Add(this.chart1);
            this.Name = "BarChartControl";
            this.Size = new Size(600, 300);
            ((ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
