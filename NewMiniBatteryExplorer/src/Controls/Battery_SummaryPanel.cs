using System;
using System.Drawing;
using System.Windows.Forms;

using BLayer.Misc;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// The battery summary page of the battery overview: one row per string of the selected
    /// battery with its overall voltage, currents and ambient temperatures. A reading past its
    /// high threshold shows red, below its low threshold yellow.
    /// </summary>
    public class Battery_SummaryPanel : UserControl
    {
        private enum Column { Name, OverallVoltage, StringCurrent, FloatCurrent, RippleCurrent, AmbientTemp1, AmbientTemp2 }

        private ListView lstStrings;
        private BatteryBO _currentBattery;
        private bool _bRegistered;

        public Battery_SummaryPanel()
        {
            InitializeComponent();
        }

        #region thresholds
        public float OverVoltageHighThreshold { get; set; }
        public float OverVoltageLowThreshold { get; set; }
        public float StringCurrentHighThreshold { get; set; }
        public float FloatCurrentHighThreshold { get; set; }
        public float FloatCurrentLowThreshold { get; set; }
        public float RippleCurrentHighThreshold { get; set; }
        public float Temp1HighThreshold { get; set; }
        public float Temp1LowThreshold { get; set; }
        public float Temp2HighThreshold { get; set; }
        public float Temp2LowThreshold { get; set; }
        #endregion

        /// <summary>
        /// Follows the battery selected in the tree; registered once.
        /// </summary>
        public void AddUpdateHandler()
        {
            if (_bRegistered)
                return;
            GuiStateMachineDelegates.BatterySelectedEventHandlerRegister(new OnMainBatteryNodeSelectedHandler(OnMainBatteryNodeSelected));
            _bRegistered = true;
        }

        public void OnMainBatteryNodeSelected(object sender, MainBatteryEventArgs args)
        {
            _currentBattery = args.Battery;
            UpdateRealtimeData();
        }

        /// <summary>
        /// Rewrites the rows from the strings' current readings; a threshold of 0 is not set.
        /// </summary>
        public void UpdateRealtimeData()
        {
            if (null == _currentBattery)
                return;
            string temperatureUnits = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Temperature);
            lstStrings.BeginUpdate();
            while (lstStrings.Items.Count > _currentBattery.Strings.Count)
                lstStrings.Items.RemoveAt(lstStrings.Items.Count - 1);
            for (int i = 0; i < _currentBattery.Strings.Count; i++)
            {
                StringData data = _currentBattery.Strings[i].Data;
                ListViewItem item;
                if (i < lstStrings.Items.Count)
                {
                    item = lstStrings.Items[i];
                }
                else
                {
                    item = new ListViewItem(new string[7]);
                    item.UseItemStyleForSubItems = false;
                    lstStrings.Items.Add(item);
                }
                item.SubItems[(int)Column.Name].Text = data.Name;
                SetValue(item, Column.OverallVoltage, data.OverVoltage, "{0:F1} V", OverVoltageHighThreshold, OverVoltageLowThreshold, true);
                SetValue(item, Column.StringCurrent, data.StringCurrent, "{0:F0} A, DC", StringCurrentHighThreshold, 0,
                    data.Enable_StringCurrentMonitoring == EnumMonitorEnable.Enabled);
                SetValue(item, Column.FloatCurrent, data.FloatCurrent, "{0:F0} mA, DC", FloatCurrentHighThreshold, FloatCurrentLowThreshold,
                    data.Enable_FloatCurrentMonitoring == EnumMonitorEnable.Enabled);
                SetValue(item, Column.RippleCurrent, data.RippleCurrent, "{0:F0} A, AC", RippleCurrentHighThreshold, 0,
                    data.Enable_RippleCurrentMonitoring == EnumMonitorEnable.Enabled);
                SetValue(item, Column.AmbientTemp1, data.AmbientTemp1, "{0:F0} " + temperatureUnits, Temp1HighThreshold, Temp1LowThreshold,
                    data.Enable_AmbientTempMonitoring == EnumMonitorEnable.Enabled && data.NumberOfAmbientTemperatureProbes >= 1);
                SetValue(item, Column.AmbientTemp2, data.AmbientTemp2, "{0:F0} " + temperatureUnits, Temp2HighThreshold, Temp2LowThreshold,
                    data.Enable_AmbientTempMonitoring == EnumMonitorEnable.Enabled && data.NumberOfAmbientTemperatureProbes >= 2);
            }
            lstStrings.EndUpdate();
        }

        private static void SetValue(ListViewItem item, Column column, float value, string format, float high, float low, bool monitored)
        {
            ListViewItem.ListViewSubItem sub = item.SubItems[(int)column];
            if (!monitored || float.IsNaN(value))
            {
                sub.Text = "N/A";
                sub.BackColor = Color.Empty;
                return;
            }
            sub.Text = string.Format(format, value);
            if (high != 0 && value >= high)
                sub.BackColor = Color.Red;
            else if (low != 0 && value <= low)
                sub.BackColor = Color.Yellow;
            else
                sub.BackColor = Color.Empty;
        }

        private void InitializeComponent()
        {
            this.lstStrings = new ListView();
            this.SuspendLayout();
            // 
            // lstStrings
            // 
            this.lstStrings.Dock = DockStyle.Fill;
            this.lstStrings.FullRowSelect = true;
            this.lstStrings.View = View.Details;
            this.lstStrings.Name = "lstStrings";
            this.lstStrings.Columns.Add("String", 140);
            this.lstStrings.Columns.Add("Overall Voltage", 110);
            this.lstStrings.Columns.Add("String Current", 110);
            this.lstStrings.Columns.Add("Float Current", 110);
            this.lstStrings.Columns.Add("Ripple Current", 110);
            this.lstStrings.Columns.Add("Ambient Temp 1", 110);
            this.lstStrings.Columns.Add("Ambient Temp 2", 110);
            // 
            // Battery_SummaryPanel
            // 
            this.Controls.Add(this.lstStrings);
            this.Name = "Battery_SummaryPanel";
            this.Size = new Size(886, 371);
            this.ResumeLayout(false);
        }
    }
}
