using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BLayer.Misc;
using BLayer.VOW.Entities;
using CustomUIControls1;
using DataLayer.Entities;
using DLHelper;
using Dundas.Charting.WinControl;
using NewMiniBatteryExplorer.Controls;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.User_Interface;
using SystemController;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// The trend of a string's cells over time: the downloaded cell history (voltage, temperature,
    /// internal or intercell resistance), or the cell readings of one discharge. It starts with
    /// the clicked cell; "Cells..." opens the cell picker (Form_TrendCellHoverForm) to trend
    /// others beside it.
    /// </summary>
    public class Form_CellHistoryTrend1 : Form
    {
        private const string ChartAreaName = "Chart Area 1";

        private Chart chart1;
        private LinkLabel lnkCells;

        private int _cellClickedToTrend = -1;
        private ushort _currentDischargeID;
        private StringBO _currentString;
        private EnumDataViewType _viewParameterType = EnumDataViewType.Voltage;
        private List<int> _trendedCells = new List<int>();

        public Form_CellHistoryTrend1()
        {
            InitializeComponent();
            this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            CustomizeChartsTheme.SetChartBackgroundTheme(chart1);
            this.Load += new EventHandler(Form_CellHistoryTrend1_Load);
        }

        #region properties
        /// <summary>
        /// The cell's index in the string, from 0.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CellClickedToTrend
        {
            get { return _cellClickedToTrend; }
            set { _cellClickedToTrend = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ushort CurrentDischargeID
        {
            get { return _currentDischargeID; }
            set { _currentDischargeID = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StringBO CurrentString
        {
            get { return _currentString; }
            set { _currentString = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EnumDataViewType viewParameterType
        {
            get { return _viewParameterType; }
            set { _viewParameterType = value; }
        }

        #endregion

        /// <summary>
        /// A live reading of the string's cells: each trended cell gets it as its newest point.
        /// </summary>
        public void BarChartCovUpdateEvent(object sender, BarChartEventArgs args)
        {
            if (null == args.CellList)
                return;
            for (int i = 0; i < _trendedCells.Count && i < chart1.Series.Count; i++)
            {
                int cell = _trendedCells[i];
                if (cell >= 0 && cell < args.CellList.Count)
                    chart1.Series[i].Points.AddXY(DateTime.Now, LiveValue(args.CellList[cell]));
            }
            chart1.Invalidate();
        }

        private float LiveValue(CellBO cell)
        {
            switch (_viewParameterType)
            {
                case EnumDataViewType.Temperature:
                case EnumDataViewType.TemperatureDischarge:
                    return cell.Data.Temperature;
                case EnumDataViewType.CellResistance:
                    return cell.Data.DiagInternalResistance;
                case EnumDataViewType.InterCellResistance:
                    return cell.Data.DiagIntercellResistance;
                default:
                    return cell.Data.Voltage;
            }
        }

        private void Form_CellHistoryTrend1_Load(object sender, EventArgs e)
        {
            if (null != _currentString)
                this.Text = string.Format("{0} - {1} trend", _currentString.Data.Name, _viewParameterType);
            chart1.ChartAreas[0].AxisY.Title = UserPreferences.Instance.GetTempUnitsString(_viewParameterType);
            _trendedCells.Clear();
            if (_cellClickedToTrend >= 0)
                _trendedCells.Add(_cellClickedToTrend);
            DrawTrends();
        }

        /// <summary>
        /// One line per trended cell, in the colours of the theme's series list.
        /// </summary>
        private void DrawTrends()
        {
            chart1.Series.Clear();
            if (null == _currentString)
                return;
            ushort batteryID = _currentString.Data.BatteryID;
            ushort stringID = _currentString.Data.ID;
            RawSqlDataHelperClass helper = new RawSqlDataHelperClass();
            bool discharge = (_viewParameterType == EnumDataViewType.VoltageDischarge || _viewParameterType == EnumDataViewType.TemperatureDischarge);
            bool resistance = (_viewParameterType == EnumDataViewType.CellResistance || _viewParameterType == EnumDataViewType.InterCellResistance);

            List<DateTime> dates;
            List<HistoryStringClass.CellHistRecords> cellRecords = null;
            List<HistoryCellResistanceClass.CellResHistRecords> resRecords = null;
            List<HistoryCellResistanceClass.IntertierResHistRecords> intertierRecords;
            dsStringDischargeDetail.StringDischargeHistoryDataTable detail = null;
            if (discharge)
            {
                string serialNum = string.Empty;
                HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null != hw)
                    serialNum = hw.Data.SerialNumber;
                detail = new CDischargeDataHandler().GetDataDetail(serialNum, batteryID, stringID, _currentDischargeID);
            }
            else if (resistance)
            {
                helper.ResistanceHistory.SelectResistanceHistoryCellDataTimes(0, batteryID, stringID, out dates);
                dates.Reverse();
                helper.ResistanceHistory.GetAllGetStringHistoryRecords(batteryID, stringID, dates, out resRecords, out intertierRecords);
            }
            else
            {
                helper.StringHistory.SelectStringHistoryCellDataTimes(0, batteryID, stringID, out dates);
                dates.Reverse();
                helper.StringHistory.GetAllStringHistoryCellRecords(batteryID, stringID, dates, out cellRecords);
            }

            for (int i = 0; i < _trendedCells.Count; i++)
            {
                int cell = _trendedCells[i];
                Series series = new Series(string.Format("Cell {0}", cell + 1));
                series.Type = SeriesChartType.Line;
                series.ChartArea = ChartAreaName;
                series.MarkerStyle = MarkerStyle.Circle;
                series.XValueType = ChartValueTypes.DateTime;
                CustomizeChartsTheme.SetLineSeriesColor(series, (CustomTheme.SeriesColors)(i % 8));
                chart1.Series.Add(series);

                if (null != detail)
                {
                    EnumDischargeMeasType type = (_viewParameterType == EnumDataViewType.VoltageDischarge) ? EnumDischargeMeasType.CellVoltage : EnumDischargeMeasType.CellTemperature;
                    foreach (dsStringDischargeDetail.StringDischargeHistoryRow row in detail.Rows)
                    {
                        if (row.measuredType == (int)type && row.cellNumber == cell + 1)
                            AddPoint(series, row.measurementTime.ToLocalTime(), row.measuredValue, type == EnumDischargeMeasType.CellTemperature);
                    }
                }
                else if (null != resRecords)
                {
                    foreach (HistoryCellResistanceClass.CellResHistRecords record in resRecords)
                    {
                        foreach (HistoryCellResistanceClass.CellResHistRecords.CellResHistRecord r in record.CellData)
                        {
                            int? value = (_viewParameterType == EnumDataViewType.CellResistance) ? r.InternalResistance : r.InterCellResistance;
                            if (r.CellIndex == cell && value.HasValue)
                                AddPoint(series, record.Time.ToLocalTime(), value.Value, false);
                        }
                    }
                }
                else if (null != cellRecords)
                {
                    foreach (HistoryStringClass.CellHistRecords record in cellRecords)
                    {
                        foreach (HistoryStringClass.CellHistRecords.CellHistRecord r in record.CellData)
                        {
                            if (r.CellIndex == cell)
                            {
                                bool temperature = (_viewParameterType == EnumDataViewType.Temperature);
                                AddPoint(series, record.Time.ToLocalTime(), temperature ? r.Temperature : r.Voltage, temperature);
                            }
                        }
                    }
                }
            }
            chart1.Invalidate();
        }

        /// <summary>
        /// Temperatures are stored in degrees Celsius and shown in the user's unit; 32767 is the
        /// monitor's "no reading".
        /// </summary>
        private static void AddPoint(Series series, DateTime time, double value, bool temperature)
        {
            if (double.IsNaN(value) || value == 32767)
                return;
            if (temperature)
                value = UserPreferences.Instance.GetConvertedTemperature(value, false);
            int index = series.Points.AddXY(time, value);
            series.Points[index].ToolTip = string.Format("{0}: {1} {2:0.000}", series.Name, time, value);
        }

        private void lnkCells_Click(object sender, EventArgs e)
        {
            Form_TrendCellHoverForm picker = new Form_TrendCellHoverForm();
            picker.CurrentString = _currentString;
            picker.TitleText = "Cells to trend";
            picker.ApplyButtonHandler = OnTrendCellsApplied;
            picker.Init(false, 0f);
            picker.Show(this);
        }

        /// <summary>
        /// The picker's chosen cells are trended beside the clicked one.
        /// </summary>
        private void OnTrendCellsApplied(object sender, CellTrendSelection.SelectedListArgs e)
        {
            _trendedCells.Clear();
            if (_cellClickedToTrend >= 0)
                _trendedCells.Add(_cellClickedToTrend);
            foreach (CellTrendSelection.SelectionInfo info in e.Values)
            {
                if (!_trendedCells.Contains(info.Index))
                    _trendedCells.Add(info.Index);
            }
            DrawTrends();
        }

        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            this.chart1 = new Chart();
            this.lnkCells = new LinkLabel();
            ((ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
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
            // lnkCells
            // 
            this.lnkCells.Dock = DockStyle.Top;
            this.lnkCells.Height = 20;
            this.lnkCells.LinkColor = Color.White;
            this.lnkCells.Text = "Cells...";
            this.lnkCells.Click += new EventHandler(lnkCells_Click);
            // 
            // Form_CellHistoryTrend1
            // 
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.lnkCells);
            this.Name = "Form_CellHistoryTrend1";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cell Trend";
            ((ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
