using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls;

namespace NewMiniBatteryExplorer.Controls.Views.Parameters_DischargeAlarms
{
    /// <summary>
    /// Discharge alarm settings page: one row per entry of AlarmSettings with threshold, enable,
    /// report, critical and maintenance contact and latch. UpdateData writes the rows back into the
    /// same settings objects.
    /// </summary>
    public class WizardPageAlarmType : WizardPage
    {
        private List<CDischargeAlarmSettings> m_alarmSettings = new List<CDischargeAlarmSettings>();
        private List<CDischargeAlarmControl> m_rows = new List<CDischargeAlarmControl>();

        private static readonly string[] ColumnCaptions = { "Alarm", "Threshold", "Units", "Alarm\r\nEnable", "Report\r\nEnable", "Critical\r\nContact", "Maintenance\r\nContact", "Latch\r\nEvent" };
        private static readonly int[] ColumnLeft = { 10, 190, 290, 380, 450, 520, 600, 700 };

        public List<CDischargeAlarmSettings> AlarmSettings
        {
            get { return m_alarmSettings; }
        }

        protected override void OnUpdateView()
        {
            if (m_rows.Count != m_alarmSettings.Count) BuildRows();
            for (int i = 0; i < m_rows.Count; i++)
            {
                CDischargeAlarmSettings setting = m_alarmSettings[i];
                CDischargeAlarmControl row = m_rows[i];
                if (setting.AlarmType != Enum_DischargeAlarmType.DischargeEvent)
                {
                    BLayer.UI.UIHelper.PopulateCtrlWithinMinMaxRange(row.m_threshold, setting.ThresholdValue);
                }
                row.m_alarmEnable.Checked = setting.AlarmEnabled;
                row.m_reportEnable.Checked = setting.ReportEnabled;
                row.m_criticalContact.Checked = setting.CriticalContact;
                row.m_maintenanceContact.Checked = setting.MaintenanceContact;
                row.m_latchEvent.Checked = setting.LatchEvent;
                foreach (Control ctrl in new Control[] { row.m_threshold, row.m_alarmEnable, row.m_reportEnable, row.m_criticalContact, row.m_maintenanceContact, row.m_latchEvent })
                {
                    ctrl.Enabled = !setting.IsDisabled;
                }
                row.m_units.Text = setting.IsDisabled ? "N/A" : row.m_unitsText;
            }
        }

        protected override void OnUpdateData()
        {
            for (int i = 0; i < m_rows.Count && i < m_alarmSettings.Count; i++)
            {
                CDischargeAlarmSettings setting = m_alarmSettings[i];
                CDischargeAlarmControl row = m_rows[i];
                if (setting.AlarmType != Enum_DischargeAlarmType.DischargeEvent)
                {
                    setting.ThresholdValue = (float)row.m_threshold.Value;
                }
                setting.AlarmEnabled = row.m_alarmEnable.Checked;
                setting.ReportEnabled = row.m_reportEnable.Checked;
                setting.CriticalContact = row.m_criticalContact.Checked;
                setting.MaintenanceContact = row.m_maintenanceContact.Checked;
                setting.LatchEvent = row.m_latchEvent.Checked;
            }
        }

        /// <summary>
        /// Lays out a header and one row per alarm, in the order of AlarmSettings.
        /// </summary>
        private void BuildRows()
        {
            ContentPanel.Controls.Clear();
            m_rows.Clear();
            for (int c = 0; c < ColumnCaptions.Length; c++)
            {
                ContentPanel.Controls.Add(new Label() { Text = ColumnCaptions[c], Left = ColumnLeft[c], Top = 10, Width = 95, Height = 30 });
            }
            int top = 45;
            foreach (CDischargeAlarmSettings setting in m_alarmSettings)
            {
                string unitsText;
                int decimals;
                decimal max;
                GetThresholdFormat(setting.AlarmType, out unitsText, out decimals, out max);

                ContentPanel.Controls.Add(new Label() { Text = GetAlarmName(setting.AlarmType), Left = ColumnLeft[0], Top = top + 3, Width = 175 });
                NumericUpDown threshold = NewNumber(0, max, decimals);
                threshold.Left = ColumnLeft[1];
                threshold.Width = 90;
                threshold.Top = top;
                threshold.Visible = (setting.AlarmType != Enum_DischargeAlarmType.DischargeEvent);
                Label units = new Label() { Left = ColumnLeft[2], Top = top + 3, Width = 85 };
                CheckBox[] flags = new CheckBox[5];
                for (int f = 0; f < flags.Length; f++)
                {
                    flags[f] = new CheckBox() { Left = ColumnLeft[3 + f] + 20, Top = top, Width = 20 };
                    flags[f].CheckedChanged += new EventHandler(DataChanged);
                }
                ContentPanel.Controls.Add(threshold);
                ContentPanel.Controls.Add(units);
                ContentPanel.Controls.AddRange(flags);
                m_rows.Add(new CDischargeAlarmControl(units, unitsText, threshold, flags[0], flags[1], flags[2], flags[3], flags[4]));
                top += 30;
            }
        }

        private static string GetAlarmName(Enum_DischargeAlarmType alarmType)
        {
            switch (alarmType)
            {
                case Enum_DischargeAlarmType.DischargeEvent: return "Discharge Detected";
                case Enum_DischargeAlarmType.LowCellVoltage: return "Low Cell Voltage";
                case Enum_DischargeAlarmType.LowOverallVoltage: return "Low Overall Voltage";
                case Enum_DischargeAlarmType.HighStringCurrent: return "High String Current";
                case Enum_DischargeAlarmType.MaxDischargeTime: return "Max Discharge Time";
            }
            return alarmType.ToString();
        }

        private static void GetThresholdFormat(Enum_DischargeAlarmType alarmType, out string unitsText, out int decimals, out decimal max)
        {
            unitsText = string.Empty;
            decimals = 0;
            max = 65535;
            switch (alarmType)
            {
                case Enum_DischargeAlarmType.LowCellVoltage:
                    unitsText = "(Volts)"; decimals = 3; max = 100; break;
                case Enum_DischargeAlarmType.LowOverallVoltage:
                    unitsText = "(Volts)"; decimals = 2; max = 1000; break;
                case Enum_DischargeAlarmType.HighStringCurrent:
                    unitsText = "(Amps DC)"; decimals = 1; max = 40000; break;
                case Enum_DischargeAlarmType.MaxDischargeTime:
                    unitsText = "(minutes)"; break;
            }
        }
    }
}
