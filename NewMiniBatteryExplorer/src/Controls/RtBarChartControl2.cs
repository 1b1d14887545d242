using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BLayer.Misc;
using BLayer.VOW.Entities;
using DLHelper;
using NewMiniBatteryExplorer.Controls.Views;
using SystemController;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// One string's cells for one view type (cell voltage, temperature, internal, intercell or
    /// intertier resistance): the summary boxes above a bar chart of the cells, coloured by the
    /// string's alarm thresholds. It shows the live readings, or the history record that the date
    /// picker of the main toolbar has chosen; the history dates it gets from RealTimeTabPanel go
    /// to that picker while the chart is shown. A click on a cell asks the host to watch it.
    /// </summary>
    public class RtBarChartControl2 : UserControl
    {
        private const int SummaryHeight = 140;

        private SplitContainer splitContainer1;
        private SummaryInfoPanel summaryInfoPanel1;
        private BarChartControl barChartControl1;
        private Timer _timer;

        private EnumDataViewType _viewType = EnumDataViewType.Voltage;
        private EnumSiblingPanelType _siblingPanelType = EnumSiblingPanelType.RtBarChartControl2;
        private EnumHistoryView _historyView = EnumHistoryView.REALTIME_VIEW;
        private bool _bOpenedFromDialogBox;
        private StringBO _currentString;
        private List<CellBO> _cells;
        private List<DateTime> _historyDates;
        /// <summary>
        /// The readings of the chosen history record, one per cell, NaN where it has none.
        /// </summary>
        private float[] _historyValues;
        private ExpandListViewPanel _expandListViewPanel;

        public RtBarChartControl2()
        {
            InitializeComponent();
            _timer = new Timer();
            _timer.Interval = 1000;
            _timer.Tick += new EventHandler(_timer_Tick);
            barChartControl1.DataChangedEvent += new EventHandler(barChartControl1_DataChangedEvent);
            SummaryInfoPanel.FireExpandEvent += new EventHandler<ExpandEventArgs>(SummaryInfoPanel_FireExpandEvent);
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                App.Instance.OnHistoricalViewChanged += new EventHandler<HistoricalViewChangedArgs>(OnHistoricalViewChanged);
                App.Instance.OnDateToolbarArrowKeysDateChanged += new EventHandler<HistoricalDateChangedArgs>(OnHistoryDateChanged);
            }
            this.VisibleChanged += new EventHandler(RtBarChartControl2_VisibleChanged);
        }

        #region properties
        public EnumDataViewType ViewType
        {
            get { return _viewType; }
            set
            {
                _viewType = value;
                _historyValues = null;
                summaryInfoPanel1.SetParameterType(value);
                barChartControl1.InitializeChartSettings(BarChartViewType, CellCount);
            }
        }

        public EnumSiblingPanelType SiblingPanelType
        {
            get { return _siblingPanelType; }
            set { _siblingPanelType = value; summaryInfoPanel1.SiblingPanelType = value; }
        }

        public bool bShowCellThresholdsBox
        {
            get { return summaryInfoPanel1.bShowCellThresholdsBox; }
            set { summaryInfoPanel1.bShowCellThresholdsBox = value; }
        }

        public bool bShowLegendBox
        {
            get { return summaryInfoPanel1.bShowLegendBox; }
            set { summaryInfoPanel1.bShowLegendBox = value; }
        }

        public bool bShowStringSummaryBox
        {
            get { return summaryInfoPanel1.bShowStringSummaryBox; }
            set { summaryInfoPanel1.bShowStringSummaryBox = value; }
        }

        public bool bShowSystemSummaryBox
        {
            get { return summaryInfoPanel1.bShowSystemSummaryBox; }
            set { summaryInfoPanel1.bShowSystemSummaryBox = value; }
        }

        /// <summary>
        /// HISTORY_VIEW while a history record is shown.
        /// </summary>
        public EnumHistoryView bShowRealTimeView
        {
            get { return _historyView; }
            set { _historyView = value; }
        }

        /// <summary>
        /// Inside a dialog the chart shows only live readings and leaves the main toolbar alone.
        /// </summary>
        public bool bOpenedFromDialogBox
        {
            get { return _bOpenedFromDialogBox; }
            set { _bOpenedFromDialogBox = value; summaryInfoPanel1.bOpenedFromDialogBox = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CellBO> RealTimeCellBOList
        {
            get { return _cells; }
        }

        private int CellCount
        {
            get { return (null == _cells) ? 0 : _cells.Count; }
        }

        private Enum_BarChartViewType BarChartViewType
        {
            get { return (Enum_BarChartViewType)Enum.Parse(typeof(Enum_BarChartViewType), _viewType.ToString()); }
        }

        private bool IsResistanceView
        {
            get { return _viewType != EnumDataViewType.Voltage && _viewType != EnumDataViewType.Temperature; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Shows the given string's first numCells cells; the intertier view shows the string's
        /// intertier cells, however many there are.
        /// </summary>
        public void ChangeCellCount(int numCells, StringBO str)
        {
            _currentString = str;
            _historyValues = null;
            _historyDates = null;
            _historyView = EnumHistoryView.REALTIME_VIEW;
            _cells = null;
            if (null != str)
            {
                if (_viewType == EnumDataViewType.InterTierResistance)
                {
                    _cells = SystemControllerClass.Instance.VOW.FindIntertierCells(str.Data.BatteryID, str.Data.ID);
                }
                else
                {
                    _cells = SystemControllerClass.Instance.VOW.FindCells(str.Data.BatteryID, str.Data.ID);
                    if (null != _cells && _cells.Count > numCells)
                        _cells = _cells.GetRange(0, Math.Max(0, numCells));
                }
            }
            summaryInfoPanel1.PanelTitle = (null == str) ? "String Name:" : "String Name: " + str.Data.Name;
            barChartControl1.InitializeChartSettings(BarChartViewType, CellCount);
            Update_4BarControl();
        }

        public void StartUpdates()
        {
            _timer.Start();
        }

        public void StopUpdates()
        {
            _timer.Stop();
        }

        public void AddListViewEventHandler(ExpandListViewPanel handler)
        {
            _expandListViewPanel -= handler;
            _expandListViewPanel += handler;
        }

        /// <summary>
        /// Redraws the bars from the live cell readings, or from the history record while one is
        /// shown, and reports the selected cell and the string's lowest, highest and average cell
        /// to the summary boxes.
        /// </summary>
        public void Update_4BarControl()
        {
            if (null == _cells || null == _currentString || null == barChartControl1.CellData)
                return;
            bool history = (_historyView != EnumHistoryView.REALTIME_VIEW) && (null != _historyValues);
            CCellDataPoint[] data = barChartControl1.CellData;
            for (int i = 0; i < data.Length && i < _cells.Count; i++)
            {
                ushort cellNumber = _cells[i].Data.CellNumber;
                float value = history ? (i < _historyValues.Length ? _historyValues[i] : float.NaN) : GetCellValue(_cells[i]);
                // 32767 is the monitor's "no reading".
                if (float.IsNaN(value) || value == 32767f)
                {
                    data[i] = new CCellDataPoint();
                    data[i].CellNumber = cellNumber;
                }
                else
                {
                    data[i] = new CCellDataPoint(cellNumber, value);
                }
            }
            SetThresholds(data);
            barChartControl1.UpdateView();
            UpdateSummary(data);
        }

        /// <summary>
        /// History dates for the string, sent by RealTimeTabPanel to all its charts: the dates of
        /// the other kind of history are ignored, and without dates the string's own are taken.
        /// </summary>
        public void OnAllHistoryRecordsLoaded(object sender, RawSqlDataHelperClass.HistoryDatesArgs e)
        {
            // The dates of a finished download come on the controller's thread.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<RawSqlDataHelperClass.HistoryDatesArgs>(OnAllHistoryRecordsLoaded), sender, e);
                return;
            }
            if (_bOpenedFromDialogBox)
                return;
            List<DateTime> dates = e.HistoryDates;
            if (null == dates)
            {
                StringBO str = App.Instance.UserSessions.CurrentString;
                if (null == str)
                    return;
                dates = IsResistanceView ? str.StringResistanceHistoryDates : str.StringHistoryDates;
            }
            else if ((e.HistType != RawSqlDataHelperClass.HistoryType.CellHistory) != IsResistanceView)
            {
                return;
            }
            _historyDates = dates;
            if (Visible)
                LoadToolbarDates(e.BatteryID, e.StringID);
        }
        #endregion

        #region private methods
        private float GetCellValue(CellBO cell)
        {
            switch (_viewType)
            {
                case EnumDataViewType.Voltage:
                    return cell.Data.Voltage;
                case EnumDataViewType.Temperature:
                    return cell.Data.Temperature;
                case EnumDataViewType.CellResistance:
                    return cell.Data.DiagInternalResistance;
                default:
                    return cell.Data.DiagIntercellResistance;
            }
        }

        /// <summary>
        /// The string's global thresholds of this view type, or each cell's own where the string
        /// uses individual ones; a disabled alarm draws no line.
        /// </summary>
        private void SetThresholds(CCellDataPoint[] data)
        {
            StringAlarmData a = _currentString.AlarmData;
            switch (_viewType)
            {
                case EnumDataViewType.Voltage:
                    SetThresholds(data, a.HighCellVoltageAlarmEnable, a.CellVoltageHighGlobalThreshold, a.HighCellVoltageIndividualThresholdEnable, c => c.CellVoltageHighThreshold,
                                        a.LowCellVoltageAlarmEnable, a.CellVoltageLowGlobalThreshold, a.LowCellVoltageIndividualThresholdEnable, c => c.CellVoltageLowThreshold);
                    break;
                case EnumDataViewType.Temperature:
                    SetThresholds(data, a.HighCellTemperatureAlarmEnable, a.CellTemperatureHighGlobalThreshold, a.HighCellTemperatureIndividualThresholdEnable, c => c.CellTemperatureHighThreshold,
                                        a.LowCellTemperatureAlarmEnable, a.CellTemperatureLowGlobalThreshold, a.LowCellTemperatureIndividualThresholdEnable, c => c.CellTemperatureLowThreshold);
                    break;
                case EnumDataViewType.CellResistance:
                    SetThresholds(data, a.HighCellResistanceAlarmEnable, a.InternalResistanceHighGlobalThreshold, a.HighCellResistanceIndividualThresholdEnable, c => c.InternalResistanceHighThreshold,
                                        a.LowCellResistanceAlarmEnable, a.InternalResistanceLowGlobalThreshold, a.LowCellResistanceIndividualThresholdEnable, c => c.InternalResistanceLowThreshold);
                    break;
                case EnumDataViewType.InterCellResistance:
                    SetThresholds(data, a.HighInterCellResistanceAlarmEnable, a.IntercellResistanceHighGlobalThreshold, a.HighInterCellResistanceIndividualThresholdEnable, c => c.InterCellResistanceHighThreshold,
                                        EnumStringAlarmConfigState.Disabled, 0, EnumStringAlarmConfigState.Disabled, c => 0);
                    break;
                default:
                    SetThresholds(data, a.HighInterTierResistanceAlarmEnable, a.IntertierResistanceHighGlobalThreshold, a.HighIntertierResistanceIndividualThresholdEnable, c => c.IntertierResistanceHighThreshold,
                                        EnumStringAlarmConfigState.Disabled, 0, EnumStringAlarmConfigState.Disabled, c => 0);
                    break;
            }
        }

        private void SetThresholds(CCellDataPoint[] data,
            EnumStringAlarmConfigState highEnable, float highGlobal, EnumStringAlarmConfigState highIndividual, Func<CellData, float> highOfCell,
            EnumStringAlarmConfigState lowEnable, float lowGlobal, EnumStringAlarmConfigState lowIndividual, Func<CellData, float> lowOfCell)
        {
            bool high = (highEnable == EnumStringAlarmConfigState.Enabled);
            bool low = (lowEnable == EnumStringAlarmConfigState.Enabled);
            barChartControl1.GlobalThresholdHighEnabled = high;
            barChartControl1.GlobalThresholdHigh = highGlobal;
            barChartControl1.IndividualThresholdHighEnabled = high && (highIndividual == EnumStringAlarmConfigState.Enabled);
            barChartControl1.GlobalThresholdLowEnabled = low;
            barChartControl1.GlobalThresholdLow = lowGlobal;
            barChartControl1.IndividualThresholdLowEnabled = low && (lowIndividual == EnumStringAlarmConfigState.Enabled);
            for (int i = 0; i < data.Length && i < _cells.Count; i++)
            {
                data[i].IndividualThresholdHigh = highOfCell(_cells[i].Data);
                data[i].IndividualThresholdLow = lowOfCell(_cells[i].Data);
            }
        }

        private void UpdateSummary(CCellDataPoint[] data)
        {
            int count = 0;
            uint minCell = 0, maxCell = 0;
            double min = 0, max = 0, total = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (!data[i].IsPointValueInitialized)
                    continue;
                if (count == 0 || data[i].Value < min) { min = data[i].Value; minCell = (uint)i; }
                if (count == 0 || data[i].Value > max) { max = data[i].Value; maxCell = (uint)i; }
                total += data[i].Value;
                count++;
            }
            int selected = barChartControl1.SelectedCellIdx;
            double value = 0, thHigh = 0, thLow = 0;
            if (selected >= 0 && selected < data.Length)
            {
                value = data[selected].Value;
                thHigh = barChartControl1.IndividualThresholdHighEnabled ? data[selected].IndividualThresholdHigh : barChartControl1.GlobalThresholdHigh;
                thLow = barChartControl1.IndividualThresholdLowEnabled ? data[selected].IndividualThresholdLow : barChartControl1.GlobalThresholdLow;
            }
            else
            {
                selected = -1;
                thHigh = barChartControl1.GlobalThresholdHigh;
                thLow = barChartControl1.GlobalThresholdLow;
            }
            SelectedSliceArgs args = new SelectedSliceArgs(_currentString, _currentString.Data.Name, selected, value,
                maxCell, max, minCell, min, (count > 0) ? total / count : 0, thHigh, thLow);
            summaryInfoPanel1.SliceMouseOverHandler(this, args);
        }

        /// <summary>
        /// One history record's readings of this view type, in cell order.
        /// </summary>
        private float[] ReadHistoryRecord(DateTime recordTime)
        {
            float[] values = new float[CellCount];
            for (int i = 0; i < values.Length; i++)
                values[i] = float.NaN;
            RawSqlDataHelperClass helper = new RawSqlDataHelperClass();
            int batteryID = _currentString.Data.BatteryID;
            int stringID = _currentString.Data.ID;
            switch (_viewType)
            {
                case EnumDataViewType.Voltage:
                case EnumDataViewType.Temperature:
                    foreach (HistoryStringClass.CellHistRecords.CellHistRecord r in helper.StringHistory.GetStringHistoryCellRecords(batteryID, stringID, recordTime).CellData)
                    {
                        if (r.CellIndex >= 0 && r.CellIndex < values.Length)
                            values[r.CellIndex] = (_viewType == EnumDataViewType.Voltage) ? (float)r.Voltage
                                : (float)UserPreferences.Instance.GetConvertedTemperature(r.Temperature, false);
                    }
                    break;
                case EnumDataViewType.CellResistance:
                case EnumDataViewType.InterCellResistance:
                    foreach (HistoryCellResistanceClass.CellResHistRecords.CellResHistRecord r in helper.ResistanceHistory.GetStringResHistoryRecord(batteryID, stringID, recordTime).CellData)
                    {
                        int? res = (_viewType == EnumDataViewType.CellResistance) ? r.InternalResistance : r.InterCellResistance;
                        if (r.CellIndex >= 0 && r.CellIndex < values.Length && res.HasValue)
                            values[r.CellIndex] = res.Value;
                    }
                    break;
                default:
                    List<HistoryCellResistanceClass.IntertierResHistRecords.IntertierResHistRecord> links = helper.ResistanceHistory.GetStringIntertierResHistoryRecord(batteryID, stringID, recordTime).CellData;
                    for (int i = 0; i < links.Count && i < values.Length; i++)
                    {
                        if (links[i].IntertierResistance.HasValue)
                            values[i] = links[i].IntertierResistance.Value;
                    }
                    break;
            }
            return values;
        }

        /// <summary>
        /// Hands the history dates to the main toolbar's date picker through the handler that the
        /// main window registers.
        /// </summary>
        private void LoadToolbarDates(uint batteryID, uint stringID)
        {
            EventHandler<DateTimeToolbarPickerLoadArgs> handler = App.Instance.HistoryPlayback.ToolbarDateTimesLoadedHandler;
            if (null != handler && null != _historyDates)
                handler(this, new DateTimeToolbarPickerLoadArgs(batteryID, stringID, _historyDates));
        }
        #endregion

        #region event handlers
        private void _timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (Visible)
                    Update_4BarControl();
            }
            catch (Exception ex)
            {
                Console.WriteLine("RtBarChartControl2::_timer_Tick " + ex.Message);
            }
        }

        private void barChartControl1_DataChangedEvent(object sender, EventArgs e)
        {
            int selected = barChartControl1.SelectedCellIdx;
            if (selected >= 0 && null != _expandListViewPanel)
                _expandListViewPanel(this, new ExpandListViewPanelArgs(selected));
            Update_4BarControl();
        }

        /// <summary>
        /// The chart being shown makes its view type the application's and offers its history
        /// dates to the toolbar.
        /// </summary>
        private void RtBarChartControl2_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible || _bOpenedFromDialogBox || LicenseManager.UsageMode != LicenseUsageMode.Runtime)
                return;
            if (App.Instance.ViewType != _viewType)
                App.Instance.ViewType = _viewType;
            if (null != _currentString)
                LoadToolbarDates(_currentString.Data.BatteryID, _currentString.Data.ID);
        }

        private void OnHistoricalViewChanged(object sender, HistoricalViewChangedArgs e)
        {
            if (_bOpenedFromDialogBox || IsDisposed)
                return;
            _historyView = e.bHistoricalView ? EnumHistoryView.HISTORY_VIEW : EnumHistoryView.REALTIME_VIEW;
            if (!e.bHistoricalView)
                _historyValues = null;
        }

        /// <summary>
        /// The toolbar picked a record: the shown chart reads it; DateTime.MinValue means the live
        /// readings.
        /// </summary>
        private void OnHistoryDateChanged(object sender, HistoricalDateChangedArgs e)
        {
            if (_bOpenedFromDialogBox || IsDisposed || !Visible || null == _currentString)
                return;
            if (e.HistoryDate == DateTime.MinValue)
            {
                _historyView = EnumHistoryView.REALTIME_VIEW;
                _historyValues = null;
            }
            else
            {
                _historyValues = ReadHistoryRecord(e.HistoryDate);
                _historyView = EnumHistoryView.HISTORY_VIEW;
            }
            Update_4BarControl();
        }

        private void SummaryInfoPanel_FireExpandEvent(object sender, ExpandEventArgs e)
        {
            if (e._SiblingType != EnumSiblingPanelType.RtBarChartControl2 || IsDisposed)
                return;
            splitContainer1.SplitterDistance = (e._bChange == enumExpandColapse.Colapse) ? 27 : SummaryHeight;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
                SummaryInfoPanel.FireExpandEvent -= new EventHandler<ExpandEventArgs>(SummaryInfoPanel_FireExpandEvent);
                App.Instance.OnHistoricalViewChanged -= new EventHandler<HistoricalViewChangedArgs>(OnHistoricalViewChanged);
                App.Instance.OnDateToolbarArrowKeysDateChanged -= new EventHandler<HistoricalDateChangedArgs>(OnHistoryDateChanged);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.summaryInfoPanel1 = new SummaryInfoPanel();
            this.barChartControl1 = new BarChartControl();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.summaryInfoPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.barChartControl1);
            this.splitContainer1.Size = new Size(800, 500);
            this.splitContainer1.SplitterDistance = SummaryHeight;
            this.splitContainer1.SplitterWidth = 1;
            // 
            // summaryInfoPanel1
            // 
            this.summaryInfoPanel1.Dock = DockStyle.Fill;
            this.summaryInfoPanel1.Name = "summaryInfoPanel1";
            this.summaryInfoPanel1.SiblingPanelType = EnumSiblingPanelType.RtBarChartControl2;
            // 
            // barChartControl1
            // 
            this.barChartControl1.Dock = DockStyle.Fill;
            this.barChartControl1.Name = "barChartControl1";
            // 
            // RtBarChartControl2
            // 
            this.BackColor = Color.FromArgb(77, 77, 77);
            this.Controls.Add(this.splitContainer1);
            this.Name = "RtBarChartControl2";
            this.Size = new Size(800, 500);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
