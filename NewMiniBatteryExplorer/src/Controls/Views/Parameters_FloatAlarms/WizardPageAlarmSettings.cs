using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls;

namespace NewMiniBatteryExplorer.Controls.Views.Parameters_FloatAlarms
{
    /// <summary>
    /// Float alarm settings page: the cell alarms in a Setup_FloatAlarms_Cell and the string and
    /// thermal runaway alarms in a table below it, one row per alarm given by SetAlarm. UpdateData
    /// writes the controls back into the same settings objects.
    /// </summary>
    public class WizardPageAlarmSettings : WizardPage
    {
        public event EventHandler OnCommitSelected;
        public event EventHandler<CIndividualAlarmSelectedEventArgs> OnIndividualSelected;

        private static readonly string[] ColumnCaptions = { "String Alarm", "Threshold", "Units", "Alarm\r\nEnable", "", "Critical\r\nContact", "Maintenance\r\nContact", "Latch\r\nEvent", "Individual /\r\nTrigger", "" };
        private static readonly int[] ColumnLeft = { 5, 215, 310, 420, 0, 490, 570, 670, 740, 830 };

        private Setup_FloatAlarms_Cell m_cellView = new Setup_FloatAlarms_Cell();
        private Panel m_stringTable = new Panel() { Left = 0, Width = 940 };
        private Dictionary<Enum_AlarmType, CFloatAlarmSettings> m_alarms = new Dictionary<Enum_AlarmType, CFloatAlarmSettings>();
        private Dictionary<Enum_AlarmType, CFloatAlarmControls> m_rows = new Dictionary<Enum_AlarmType, CFloatAlarmControls>();
        private Dictionary<Enum_AlarmType, CFloatAlarmThermalRunawayControls> m_thermalRows = new Dictionary<Enum_AlarmType, CFloatAlarmThermalRunawayControls>();

        public WizardPageAlarmSettings()
        {
            m_cellView.Location = new Point(0, 0);
            m_stringTable.Top = m_cellView.Bottom;
            ContentPanel.Controls.Add(m_cellView);
            ContentPanel.Controls.Add(m_stringTable);
            m_cellView.DataChangedEvent += new EventHandler(DataChanged);
            m_cellView.OnCommitSelected += delegate(object sender, EventArgs e) { if (OnCommitSelected != null) OnCommitSelected(this, e); };
            m_cellView.OnIndividualSelected += delegate(object sender, CIndividualAlarmSelectedEventArgs e) { RaiseIndividualSelected(e.AlarmType); };
        }

        public Enum_AlarmType SelectedAlarmType
        {
            get { return m_cellView.SelectedAlarmType; }
            set { m_cellView.SelectedAlarmType = value; }
        }

        public void SetAlarm(CFloatAlarmSettings alarmSetting)
        {
            if (CFloatAlarmSettings.GetAlarmCategory(alarmSetting.AlarmType) == CFloatAlarmSettings.Enum_AlarmCategory.CellAlarm)
            {
                m_cellView.SetAlarm(alarmSetting);
            }
            else
            {
                m_alarms[alarmSetting.AlarmType] = alarmSetting;
            }
        }

        /// <summary>
        /// A new settings object from the controls of the alarm's row; AlarmType None when the page
        /// has no row for it.
        /// </summary>
        public CFloatAlarmSettings GetAlarm(Enum_AlarmType alarmType)
        {
            if (CFloatAlarmSettings.GetAlarmCategory(alarmType) == CFloatAlarmSettings.Enum_AlarmCategory.CellAlarm)
            {
                return m_cellView.GetAlarm(alarmType);
            }
            CFloatAlarmSettings setting = new CFloatAlarmSettings(Enum_AlarmType.None);
            if (m_rows.ContainsKey(alarmType) || m_thermalRows.ContainsKey(alarmType))
            {
                setting.AlarmType = alarmType;
                ReadRow(setting);
            }
            return setting;
        }

        protected override void OnUpdateView()
        {
            m_cellView.UpdateView();
            if (m_rows.Count + m_thermalRows.Count != m_alarms.Count) BuildRows();
            foreach (CFloatAlarmSettings setting in m_alarms.Values)
            {
                CheckBox[] flags;
                NumericUpDown threshold;
                CheckBox extra;
                Label units;
                GetRowControls(setting.AlarmType, out threshold, out flags, out extra, out units);
                if (threshold != null) BLayer.UI.UIHelper.PopulateCtrlWithinMinMaxRange(threshold, setting.ThresholdValue);
                flags[0].Checked = setting.AlarmEnabled;
                flags[1].Checked = setting.ReportEnabled;
                flags[2].Checked = setting.CriticalContact;
                flags[3].Checked = setting.MaintenanceContact;
                flags[4].Checked = setting.LatchEvent;
                if (extra != null) extra.Checked = m_thermalRows.ContainsKey(setting.AlarmType) ? setting.SelectedAsTriggerForThermalRunaway : setting.IndividualThresholdAssigned;
                foreach (Control ctrl in new Control[] { threshold, flags[0], flags[2], flags[3], flags[4], extra })
                {
                    if (ctrl != null) ctrl.Enabled = !setting.IsDisabled;
                }
                units.Text = setting.IsDisabled ? "N/A" : CFloatAlarmSettings.GetThresholdUnitsText(setting.AlarmType);
            }
        }

        protected override void OnUpdateData()
        {
            m_cellView.UpdateData();
            foreach (CFloatAlarmSettings setting in m_alarms.Values)
            {
                ReadRow(setting);
            }
        }

        private void ReadRow(CFloatAlarmSettings setting)
        {
            CheckBox[] flags;
            NumericUpDown threshold;
            CheckBox extra;
            Label units;
            GetRowControls(setting.AlarmType, out threshold, out flags, out extra, out units);
            if (threshold != null) setting.ThresholdValue = (float)threshold.Value;
            setting.AlarmEnabled = flags[0].Checked;
            setting.ReportEnabled = flags[1].Checked;
            setting.CriticalContact = flags[2].Checked;
            setting.MaintenanceContact = flags[3].Checked;
            setting.LatchEvent = flags[4].Checked;
            if (extra != null && m_thermalRows.ContainsKey(setting.AlarmType)) setting.SelectedAsTriggerForThermalRunaway = extra.Checked;
            if (extra != null && m_rows.ContainsKey(setting.AlarmType)) setting.IndividualThresholdAssigned = extra.Checked;
        }

        /// <summary>
        /// The controls of an alarm's row: threshold (null where the alarm has none), the enable,
        /// report, critical, maintenance and latch checkboxes, and the individual or trigger
        /// checkbox (null where the alarm has none).
        /// </summary>
        private void GetRowControls(Enum_AlarmType alarmType, out NumericUpDown threshold, out CheckBox[] flags, out CheckBox extra, out Label units)
        {
            CFloatAlarmThermalRunawayControls thermal;
            if (m_thermalRows.TryGetValue(alarmType, out thermal))
            {
                threshold = thermal.m_threshold;
                flags = new CheckBox[] { thermal.m_alarmEnable, thermal.m_reportEnable, thermal.m_criticalContact, thermal.m_maintenanceContact, thermal.m_latchEvent };
                extra = thermal.m_isSelectedAsTrigger;
                units = thermal.m_unitsLabel;
                return;
            }
            CFloatAlarmControls row = m_rows[alarmType];
            threshold = (alarmType == Enum_AlarmType.OfflineMode) ? null : row.m_threshold;
            flags = new CheckBox[] { row.m_alarmEnable, row.m_reportEnable, row.m_criticalContact, row.m_maintenanceContact, row.m_latchEvent };
            extra = row.m_individualThresholdAssign;
            units = row.m_unitsLabel;
        }

        /// <summary>
        /// One row per string alarm in Enum_AlarmType order. Thermal runaway alarms take a trigger
        /// checkbox, the ambient temperature alarms an individual checkbox and an Assign button.
        /// </summary>
        private void BuildRows()
        {
            m_stringTable.Controls.Clear();
            m_rows.Clear();
            m_thermalRows.Clear();
            for (int c = 0; c < ColumnCaptions.Length; c++)
            {
                if (ColumnCaptions[c].Length > 0) m_stringTable.Controls.Add(new Label() { Text = ColumnCaptions[c], Left = ColumnLeft[c], Top = 5, Width = 95, Height = 30 });
            }
            int top = 40;
            List<Enum_AlarmType> types = new List<Enum_AlarmType>(m_alarms.Keys);
            types.Sort();
            foreach (Enum_AlarmType alarmType in types)
            {
                m_stringTable.Controls.Add(new Label() { Text = m_alarms[alarmType].ToString(), Left = ColumnLeft[0], Top = top + 3, Width = 205 });
                Label units = new Label() { Left = ColumnLeft[2], Top = top + 3, Width = 105 };
                NumericUpDown threshold = new NumericUpDown() { Left = ColumnLeft[1], Top = top, Width = 85, Minimum = -40000, Maximum = 40000, DecimalPlaces = 2 };
                threshold.ValueChanged += new EventHandler(DataChanged);
                CheckBox[] flags = new CheckBox[6];
                for (int f = 0; f < flags.Length; f++)
                {
                    flags[f] = new CheckBox() { Left = ColumnLeft[3 + f] + 20, Top = top, Width = 20 };
                    flags[f].CheckedChanged += new EventHandler(DataChanged);
                }
                bool thermal = alarmType >= Enum_AlarmType.thThermalRunaway && alarmType <= Enum_AlarmType.thChargerCurrentLevel2;
                bool hasThreshold = alarmType != Enum_AlarmType.thThermalRunaway && alarmType != Enum_AlarmType.OfflineMode;
                bool hasExtra = thermal ? hasThreshold : (alarmType == Enum_AlarmType.LowAmbientTemperature || alarmType == Enum_AlarmType.HighAmbientTemperature);
                threshold.Visible = hasThreshold;
                flags[5].Visible = hasExtra;
                m_stringTable.Controls.AddRange(new Control[] { units, threshold });
                m_stringTable.Controls.AddRange(flags);
                if (thermal)
                {
                    m_thermalRows[alarmType] = new CFloatAlarmThermalRunawayControls(alarmType, units, hasThreshold ? threshold : null,
                        flags[0], flags[1], flags[2], flags[3], flags[4], hasExtra ? flags[5] : null);
                }
                else
                {
                    PictureBox assign = null;
                    if (hasExtra)
                    {
                        assign = new PictureBox() { Left = ColumnLeft[9], Top = top - 2, Size = new Size(80, 26) };
                        new ThemeButton(assign, "Assign");
                        assign.Click += delegate(object sender, EventArgs e) { RaiseIndividualSelected(alarmType); };
                        m_stringTable.Controls.Add(assign);
                    }
                    m_rows[alarmType] = new CFloatAlarmControls(alarmType, units, threshold, flags[0], flags[1], flags[2], flags[3], flags[4], hasExtra ? flags[5] : null, assign);
                }
                top += 30;
            }
            m_stringTable.Height = top + 10;
        }

        private void RaiseIndividualSelected(Enum_AlarmType alarmType)
        {
            m_cellView.SelectedAlarmType = alarmType;
            if (OnIndividualSelected != null) OnIndividualSelected(this, new CIndividualAlarmSelectedEventArgs(alarmType));
        }
    }
}
