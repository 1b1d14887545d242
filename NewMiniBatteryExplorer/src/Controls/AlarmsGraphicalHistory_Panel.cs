using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BLayer.VOW.Entities;
using Dundas.Charting.WinControl;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.User_Interface;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// The graphical alarm history of a string (IAlarms_GraphHistory): for each alarm type a
    /// series of columns, one per day, as high as the number of alarms of that type that started
    /// that day.
    /// </summary>
    public class AlarmsGraphicalHistory_Panel : UserControl, IAlarms_GraphHistory
    {
        private const string ChartAreaName = "Chart Area 1";

        private Label lblChartTitle;
        private Chart chart1;
        private List<CAlarmInfo> m_alarmsInfo = new List<CAlarmInfo>();
        private string m_chartTitle = string.Empty;
        private bool m_isDirty;

        public AlarmsGraphicalHistory_Panel()
        {
            InitializeComponent();
            CustomizeChartsTheme.SetChartBackgroundTheme(chart1);
            this.chart1.ChartAreas[0].AxisY.Title = "Number of Alarms";
            this.Load += new EventHandler(AlarmsGraphicalHistory_Panel_Load);
            this.Leave += new EventHandler(AlarmsGraphicalHistory_Panel_Leave);
        }

        #region IAlarms_GraphHistory
        public event EventHandler LoadEvent;
        public event EventHandler UnloadEvent;
        public event EventHandler DataChangedEvent;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CAlarmInfo> AlarmsInfo
        {
            get { return m_alarmsInfo; }
            set { m_alarmsInfo = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ChartTitle
        {
            get { return m_chartTitle; }
            set { m_chartTitle = value; }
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

        public void UpdateView()
        {
            lblChartTitle.Text = m_chartTitle;
            chart1.Series.Clear();
            chart1.Titles.Clear();

            // Alarm type -> day -> number of alarms, the days in time order.
            SortedDictionary<Enum_EventIdentifier, SortedDictionary<DateTime, int>> counts = new SortedDictionary<Enum_EventIdentifier, SortedDictionary<DateTime, int>>();
            foreach (CAlarmInfo info in m_alarmsInfo)
            {
                SortedDictionary<DateTime, int> days;
                if (!counts.TryGetValue(info.alarmType, out days))
                {
                    days = new SortedDictionary<DateTime, int>();
                    counts[info.alarmType] = days;
                }
                DateTime day = info.startTime.ToLocalTime().Date;
                int count;
                days.TryGetValue(day, out count);
                days[day] = count + 1;
            }

            foreach (KeyValuePair<Enum_EventIdentifier, SortedDictionary<DateTime, int>> type in counts)
            {
                Series series = new Series(CAlarmInfo.GetAlarmTypeText(type.Key));
                series.Type = SeriesChartType.Column;
                series.ChartArea = ChartAreaName;
                series.XValueType = ChartValueTypes.DateTime;
                CustomizeChartsTheme.SetSeriesColorForAlarm(series, type.Key);
                foreach (KeyValuePair<DateTime, int> day in type.Value)
                {
                    int index = series.Points.AddXY(day.Key, day.Value);
                    series.Points[index].ToolTip = string.Format("{0}: {1} {2} alarm(s)", day.Key.ToShortDateString(), day.Value, series.Name);
                }
                chart1.Series.Add(series);
            }

            if (chart1.Series.Count < 1)
                chart1.Titles.Add("NO Alarms");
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
        }
        #endregion

        private void AlarmsGraphicalHistory_Panel_Load(object sender, EventArgs e)
        {
            if (null != LoadEvent)
                LoadEvent(this, EventArgs.Empty);
        }

        private void AlarmsGraphicalHistory_Panel_Leave(object sender, EventArgs e)
        {
            if (null != UnloadEvent)
                UnloadEvent(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            this.lblChartTitle = new Label();
            this.chart1 = new Chart();
            ((ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblChartTitle
            // 
            this.lblChartTitle.Dock = DockStyle.Top;
            this.lblChartTitle.Height = 30;
            this.lblChartTitle.Font = new Font("Microsoft Sans Serif", 10F);
            this.lblChartTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // chart1
            // 
            chartArea1.Name = ChartAreaName;
            chartArea1.AxisX.LabelStyle.Format = "d";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = DockStyle.Fill;
            this.chart1.ForeColor = Color.White;
            this.chart1.Name = "chart1";
            // 
            // AlarmsGraphicalHistory_Panel
            // 
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.lblChartTitle);
            this.Name = "AlarmsGraphicalHistory_Panel";
            this.Size = new Size(1048, 544);
            ((ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
