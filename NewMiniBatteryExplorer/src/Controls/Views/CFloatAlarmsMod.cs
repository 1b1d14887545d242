using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using BLayer.HW;
using BLayer.HW.HardwareStartupConfig;
using BLayer.VOW.Entities;
using CustomUIControls1;
using NewMiniBatteryExplorer.Hardware;
using SystemController;
using Parameters_FloatAlarms = NewMiniBatteryExplorer.Controls.Views.Parameters_FloatAlarms;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Float alarms of a string: reads them from and writes them to the string's alarm data, and
    /// drives the float alarms wizard (operational parameters). The wizard works on the first
    /// string of the selected battery and writes the alarm settings to every string of the battery;
    /// individual thresholds (baseline date, then per-cell thresholds) go to that string.
    /// </summary>
    public class CFloatAlarmsMod
    {
        /// <summary>
        /// Where an alarm type lives in StringAlarmData: the name stem of its Enable, Reporting,
        /// Contact and Latch properties, its threshold property, its individual threshold enable
        /// property and its thermal runaway trigger bit (null or Disabled where the alarm has none).
        /// </summary>
        private class AlarmFields
        {
            public string Stem;
            public string Threshold;
            public string Individual;
            public EnumThermalRunawayTrigger Trigger;

            public AlarmFields(string stem, string threshold, string individual, EnumThermalRunawayTrigger trigger)
            {
                Stem = stem;
                Threshold = threshold;
                Individual = individual;
                Trigger = trigger;
            }
        }

        private static readonly Dictionary<Enum_AlarmType, AlarmFields> m_alarmFields = new Dictionary<Enum_AlarmType, AlarmFields>()
        {
            { Enum_AlarmType.LowCellVoltage, new AlarmFields("LowCellVoltageAlarm", "CellVoltageLowGlobalThreshold", "LowCellVoltageIndividualThresholdEnable", EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.HighCellVoltage, new AlarmFields("HighCellVoltageAlarm", "CellVoltageHighGlobalThreshold", "HighCellVoltageIndividualThresholdEnable", EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.LowCellTemp, new AlarmFields("LowCellTemperatureAlarm", "CellTemperatureLowGlobalThreshold", "LowCellTemperatureIndividualThresholdEnable", EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.HighCellTemp, new AlarmFields("HighCellTemperatureAlarm", "CellTemperatureHighGlobalThreshold", "HighCellTemperatureIndividualThresholdEnable", EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.LowCellResistance, new AlarmFields("LowCellResistanceAlarm", "InternalResistanceLowGlobalThreshold", "LowCellResistanceIndividualThresholdEnable", EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.HighCellResistance, new AlarmFields("HighCellResistanceAlarm", "InternalResistanceHighGlobalThreshold", "HighCellResistanceIndividualThresholdEnable", EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.HighIntercellResistance, new AlarmFields("HighInterCellResistanceAlarm", "IntercellResistanceHighGlobalThreshold", "HighInterCellResistanceIndividualThresholdEnable", EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.HighIntertierResistance, new AlarmFields("HighInterTierResistanceAlarm", "IntertierResistanceHighGlobalThreshold", "HighIntertierResistanceIndividualThresholdEnable", EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.LowAmbientTemperature, new AlarmFields("LowAmbientTemperatureAlarm", "LowAmbientTemperatureGlobalThreshold", "LowAmbientTemperatureIndividualThresholdEnable", EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.HighAmbientTemperature, new AlarmFields("HighAmbientTemperatureAlarm", "HighAmbientTemperatureGlobalThreshold", "HighAmbientTempratureIndividualThresholdEnable", EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.LowOverallVoltage, new AlarmFields("LowOverallVoltageAlarm", "BatteryStringOverallVoltageLowThreshold", null, EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.HighOverallVoltage, new AlarmFields("HighOverallVoltageAlarm", "BatteryStringOverallVoltageHighThreshold", null, EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.HighStringCurrent, new AlarmFields("HighStringCurrentAlarm", "BatteryStringCurrentHighThreshold", null, EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.LowFloatCurrent, new AlarmFields("LowFloatCurrentAlarm", "BatteryStringFloatCurrentLowThreshold", null, EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.HighFloatCurrent, new AlarmFields("HighFloatCurrentAlarm", "BatteryStringFloatCurrentHighThreshold", null, EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.HighRippleCurrent, new AlarmFields("HighRippleCurrentAlarm", "BatteryStringRippleCurrentHighThreshold", null, EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.CellToAmbientTemperature, new AlarmFields("CellToAmbientTemperatureDeviation", "CellToAmbientTemperatureDeviationThreshold", null, EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.CellToCellTemperature, new AlarmFields("CellToCellTemperatureDeviation", "CellToCellTemperatureDeviationThreshold", null, EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.thThermalRunaway, new AlarmFields("ThermalRunawayAlarm", null, null, EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.thCellToAmbientTemperature, new AlarmFields("ThermalRunaway_CellToAmbientTemperatureDeviationAlarm", "ThermalRunaway_CellToAmbientTemperatureDeviationThreshold", null, EnumThermalRunawayTrigger.CellToAmbientTemperature) },
            { Enum_AlarmType.thCellToCellTemperature, new AlarmFields("ThermalRunaway_CellToCellTemperatureDeviationAlarm", "ThermalRunaway_CellToCellTemperatureDeviationThreshold", null, EnumThermalRunawayTrigger.CellToCellTemperature) },
            { Enum_AlarmType.thChargerCurrentLevel1, new AlarmFields("ThermalRunaway_ChargerCurrentLevel1Alarm", "ThermalRunaway_ChargerCurrentLevel1Threshold", null, EnumThermalRunawayTrigger.ChargerCurrentLevel1) },
            { Enum_AlarmType.thChargerCurrentLevel2, new AlarmFields("ThermalRunaway_ChargerCurrentLevel2Alarm", "ThermalRunaway_ChargerCurrentLevel2Threshold", null, EnumThermalRunawayTrigger.ChargerCurrentLevel2) },
            { Enum_AlarmType.EqualizeMode, new AlarmFields("EqualizeAlarm", "EqualizeAlarmThreshold", null, EnumThermalRunawayTrigger.Disabled) },
            { Enum_AlarmType.OfflineMode, new AlarmFields("StringOfflineAlarm", null, null, EnumThermalRunawayTrigger.Disabled) },
        };

        private Form_OperationalParametersFloatAlarms m_frm;
        private Parameters_FloatAlarms.IParameters_FloatAlarmsView m_view;
        private CIndividualAlarmSettings_SelectBaselineMod m_baselineMod;
        private CIndividualAlarmSettings_ThresholdsMod m_thresholdsMod;
        private BatteryBO m_selectedBattery;
        private StringBO m_selectedString;
        private List<CFloatAlarmSettings> m_alarmSettings = new List<CFloatAlarmSettings>();
        private string m_lastErrorDesc = string.Empty;

        public CFloatAlarmsMod()
        {
        }

        public string LastErrorDescription
        {
            get { return m_lastErrorDesc; }
        }

        #region Alarm settings of a string

        /// <summary>
        /// The float alarm settings held in the string's alarm data, one per alarm type that it
        /// holds, in Enum_AlarmType order.
        /// </summary>
        public List<CFloatAlarmSettings> GetAlarmSettings(StringBO vowString)
        {
            List<CFloatAlarmSettings> settings = new List<CFloatAlarmSettings>();
            StringAlarmData data = vowString.AlarmData;
            foreach (KeyValuePair<Enum_AlarmType, AlarmFields> alarm in m_alarmFields)
            {
                AlarmFields fields = alarm.Value;
                CFloatAlarmSettings setting = new CFloatAlarmSettings(alarm.Key);
                setting.AlarmEnabled = EnumStringAlarmConfigState.Enabled.Equals(GetField(data, fields.Stem + "Enable"));
                setting.ReportEnabled = EnumStringAlarmConfigState.Enabled.Equals(GetField(data, fields.Stem + "Reporting"));
                setting.CriticalContact = EnumStringAlarmMaintenance.Critical.Equals(GetField(data, fields.Stem + "Contact"));
                setting.MaintenanceContact = EnumStringAlarmMaintenance.Maintenance.Equals(GetField(data, fields.Stem + "Contact"));
                setting.LatchEvent = EnumStringAlarmConfigLatching.Latched.Equals(GetField(data, fields.Stem + "Latch"));
                if (fields.Threshold != null)
                {
                    setting.ThresholdValue = (float)GetField(data, fields.Threshold);
                }
                if (fields.Individual != null)
                {
                    setting.IndividualThresholdAssigned = EnumStringAlarmConfigState.Enabled.Equals(GetField(data, fields.Individual));
                }
                setting.SelectedAsTriggerForThermalRunaway = (fields.Trigger != EnumThermalRunawayTrigger.Disabled) && ((data.ThermalRunaway_Trigger & fields.Trigger) != 0);
                settings.Add(setting);
            }
            return settings;
        }

        /// <summary>
        /// Marks the setting disabled when the string does not monitor what the alarm watches (cell
        /// temperature, intercell resistance, ambient temperature, string, float or ripple current).
        /// </summary>
        public void SetOperationalParameterState(CFloatAlarmSettings setting, StringBO vowString)
        {
            EnumMonitorEnable monitor = EnumMonitorEnable.Enabled;
            switch (setting.AlarmType)
            {
                case Enum_AlarmType.LowCellTemp:
                case Enum_AlarmType.HighCellTemp:
                    monitor = vowString.Data.Enable_IndividualCellTempMonitoring;
                    break;
                case Enum_AlarmType.HighIntercellResistance:
                case Enum_AlarmType.HighIntertierResistance:
                    monitor = vowString.Data.Enable_IntercellResistanceMonitoring;
                    break;
                case Enum_AlarmType.LowAmbientTemperature:
                case Enum_AlarmType.HighAmbientTemperature:
                    monitor = vowString.Data.Enable_AmbientTempMonitoring;
                    break;
                case Enum_AlarmType.HighStringCurrent:
                    monitor = vowString.Data.Enable_StringCurrentMonitoring;
                    break;
                case Enum_AlarmType.LowFloatCurrent:
                case Enum_AlarmType.HighFloatCurrent:
                    monitor = vowString.Data.Enable_FloatCurrentMonitoring;
                    break;
                case Enum_AlarmType.HighRippleCurrent:
                    monitor = vowString.Data.Enable_RippleCurrentMonitoring;
                    break;
            }
            setting.IsDisabled = (monitor != EnumMonitorEnable.Enabled);
        }

        /// <summary>
        /// Copies the settings into alarm data. When both contacts are set, maintenance wins; when
        /// neither is, the contact keeps its value.
        /// </summary>
        public static void SetAlarmSettings(StringAlarmData data, IEnumerable<CFloatAlarmSettings> settings)
        {
            foreach (CFloatAlarmSettings setting in settings)
            {
                AlarmFields fields;
                if (!m_alarmFields.TryGetValue(setting.AlarmType, out fields)) continue;
                SetField(data, fields.Stem + "Enable", setting.AlarmEnabled ? EnumStringAlarmConfigState.Enabled : EnumStringAlarmConfigState.Disabled);
                SetField(data, fields.Stem + "Reporting", setting.ReportEnabled ? EnumStringAlarmConfigState.Enabled : EnumStringAlarmConfigState.Disabled);
                if (setting.CriticalContact) SetField(data, fields.Stem + "Contact", EnumStringAlarmMaintenance.Critical);
                if (setting.MaintenanceContact) SetField(data, fields.Stem + "Contact", EnumStringAlarmMaintenance.Maintenance);
                SetField(data, fields.Stem + "Latch", setting.LatchEvent ? EnumStringAlarmConfigLatching.Latched : EnumStringAlarmConfigLatching.UnLatched);
                if (fields.Threshold != null)
                {
                    SetField(data, fields.Threshold, setting.ThresholdValue);
                }
                if (fields.Individual != null)
                {
                    SetField(data, fields.Individual, setting.IndividualThresholdAssigned ? EnumStringAlarmConfigState.Enabled : EnumStringAlarmConfigState.Disabled);
                }
                if (fields.Trigger != EnumThermalRunawayTrigger.Disabled)
                {
                    data.ThermalRunaway_Trigger = setting.SelectedAsTriggerForThermalRunaway ? (data.ThermalRunaway_Trigger | fields.Trigger) : (data.ThermalRunaway_Trigger & ~fields.Trigger);
                }
            }
        }

        private static object GetField(StringAlarmData data, string name)
        {
            return typeof(StringAlarmData).GetProperty(name).GetValue(data, null);
        }

        private static void SetField(StringAlarmData data, string name, object value)
        {
            typeof(StringAlarmData).GetProperty(name).SetValue(data, value, null);
        }

        /// <summary>
        /// Writes the settings to the string's battery (or to the string alone) on the monitor; on
        /// success the controller keeps them as the strings' alarm data.
        /// </summary>
        public bool DoCommit(StringBO vowString, IEnumerable<CFloatAlarmSettings> settings, Enum_WriteType writeType)
        {
            bool ret = false;
            StringAlarmsWriteReq request = new StringAlarmsWriteReq();
            CAbsHWResponse response = new CAbsHWResponse();
            try
            {
                request.Data = (StringAlarmData)vowString.AlarmData.Clone();
                request.Data.BatteryID = vowString.Data.BatteryID;
                request.Data.BatteryMMX = vowString.Data.BatteryMMX;
                request.Data.StringID = vowString.Data.ID;
                request.Data.StringMMX = vowString.Data.MMX;
                request.WriteType = writeType;
                SetAlarmSettings(request.Data, settings);
                ret = HALSetupMode.Instance.StringAlarms_Write(request, response);
                m_lastErrorDesc = response.ToString();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                m_lastErrorDesc = ex.Message;
                ret = false;
            }
            return ret;
        }

        #endregion

        #region Wizard

        public void ShowWizard()
        {
            m_frm = new Form_OperationalParametersFloatAlarms();
            m_view = m_frm.GetView();
            m_view.WizardMode = Parameters_FloatAlarms.Enum_WizardMode.CompleteFlow;
            m_baselineMod = new CIndividualAlarmSettings_SelectBaselineMod(m_view.View_SelectBaseline);
            m_baselineMod.CommitMode = Enum_WriteType.enSingleString;
            m_thresholdsMod = new CIndividualAlarmSettings_ThresholdsMod(m_view.View_IndividualThresholds);
            m_thresholdsMod.CommitMode = Enum_WriteType.enSingleString;

            m_view.OnWizard_Load += new EventHandler(m_view_OnWizard_Load);
            m_view.OnCommitSelected += new EventHandler(WizardPage_AlarmSettings_OnButtonPress_Commit);
            m_view.OnIndividualSelected += new EventHandler<CIndividualAlarmSelectedEventArgs>(m_view_OnIndividualSelected);

            m_view.WizardPage_Home.OnButtonPress_Close += new EventHandler(OnButtonPress_Close);
            m_view.WizardPage_Home.OnButtonPress_Next += delegate(object sender, EventArgs e) { m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enSelectBattery; };

            m_view.WizardPage_SelectBattery.OnWizardPage_Activated += new EventHandler(WizardPage_SelectBattery_OnWizardPage_Activated);
            m_view.WizardPage_SelectBattery.OnButtonPress_Close += new EventHandler(OnButtonPress_Close);
            m_view.WizardPage_SelectBattery.OnButtonPress_Back += delegate(object sender, EventArgs e) { m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enHome; };
            m_view.WizardPage_SelectBattery.OnButtonPress_Next += new EventHandler(WizardPage_SelectBattery_OnButtonPress_Next);

            m_view.WizardPage_AlarmSettings.OnWizardPage_Activated += delegate(object sender, EventArgs e) { m_view.UpdateView(); };
            m_view.WizardPage_AlarmSettings.OnWizardPage_DataChanged += new EventHandler(OnWizardPage_DataChanged);
            m_view.WizardPage_AlarmSettings.OnButtonPress_Close += new EventHandler(OnButtonPress_Close);
            m_view.WizardPage_AlarmSettings.OnButtonPress_Back += delegate(object sender, EventArgs e) { m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enSelectBattery; };
            m_view.WizardPage_AlarmSettings.OnButtonPress_Next += delegate(object sender, EventArgs e) { m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enFinish; };
            m_view.WizardPage_AlarmSettings.OnButtonPress_Commit += new EventHandler(WizardPage_AlarmSettings_OnButtonPress_Commit);

            m_view.WizardPage_SelectBaseline.OnWizardPage_Activated += delegate(object sender, EventArgs e) { m_baselineMod.UpdateView(m_selectedString, m_view.SelectedAlarmType); };
            m_view.WizardPage_SelectBaseline.OnWizardPage_DataChanged += new EventHandler(OnWizardPage_DataChanged);
            m_view.WizardPage_SelectBaseline.OnButtonPress_Close += new EventHandler(OnButtonPress_Close);
            m_view.WizardPage_SelectBaseline.OnButtonPress_Back += delegate(object sender, EventArgs e) { m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enAlarmSettings; };
            m_view.WizardPage_SelectBaseline.OnButtonPress_Next += delegate(object sender, EventArgs e) { m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enIndividualThresholds; };
            m_view.WizardPage_SelectBaseline.OnButtonPress_Commit += delegate(object sender, EventArgs e) { OnCommitDone(m_baselineMod.DoCommit()); };

            m_view.WizardPage_IndividualThresholds.OnWizardPage_Activated += delegate(object sender, EventArgs e) { m_thresholdsMod.UpdateView(m_selectedString, m_view.SelectedAlarmType, m_view.View_SelectBaseline.View_CellReadings); };
            m_view.WizardPage_IndividualThresholds.OnWizardPage_DataChanged += new EventHandler(OnWizardPage_DataChanged);
            m_view.WizardPage_IndividualThresholds.OnButtonPress_Close += new EventHandler(OnButtonPress_Close);
            m_view.WizardPage_IndividualThresholds.OnButtonPress_Back += delegate(object sender, EventArgs e) { m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enSelectBaseLine; };
            m_view.WizardPage_IndividualThresholds.OnButtonPress_Next += delegate(object sender, EventArgs e) { m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enAlarmSettings; };
            m_view.WizardPage_IndividualThresholds.OnButtonPress_Commit += delegate(object sender, EventArgs e) { OnCommitDone(m_thresholdsMod.DoCommit()); };

            m_view.WizardPage_Finish.OnButtonPress_Close += new EventHandler(OnButtonPress_Close);
            m_view.WizardPage_Finish.OnButtonPress_Finish += new EventHandler(OnButtonPress_Close);
            m_view.WizardPage_Finish.OnButtonPress_Back += delegate(object sender, EventArgs e) { m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enAlarmSettings; };

            m_frm.ShowDialog(MainApplicationForm.currentInstance);
        }

        private void m_view_OnWizard_Load(object sender, EventArgs e)
        {
            m_view.WizardPage_Home.WizardPageTitle = "Welcome";
            m_view.WizardPage_Home.WizardPageHelp = "Float Alarm Parameter Setup\r\n\r\n" +
              "The Float Alarm Parameter Setup wizard displays the cell and string alarm settings of a battery.\r\n\r\n" +
              "Click Next to begin.";
            m_view.WizardPage_SelectBattery.WizardPageTitle = "Select Battery";
            m_view.WizardPage_SelectBattery.WizardPageHelp = "Select Battery\r\n\r\n" +
              "Select the battery to view or modify in the drop-down list.\r\n\r\nAfter making your battery selection, click Next.";
            m_view.WizardPage_AlarmSettings.WizardPageTitle = "Alarm Settings";
            m_view.WizardPage_AlarmSettings.WizardPageHelp = "Float Alarm Settings\r\n\r\n" +
              "Set the threshold, alarm enable, contacts and latch of each cell and string alarm. The settings apply to every string of the battery.\r\n\r\n" +
              "To base a cell alarm on individual thresholds, check Individual, click Apply, then click Assign.\r\n\r\n" +
              "After settings are modified, click Apply, then Next.";
            m_view.WizardPage_SelectBaseline.WizardPageTitle = "Select Baseline";
            m_view.WizardPage_SelectBaseline.WizardPageHelp = "Select Baseline\r\n\r\n" +
              "Select the history record whose readings are the baseline of the individual thresholds, or N/A for the current readings. " +
              "Get Files downloads the history from the monitor.\r\n\r\nClick Apply to store the baseline date, then Next.";
            m_view.WizardPage_IndividualThresholds.WizardPageTitle = "Individual Thresholds";
            m_view.WizardPage_IndividualThresholds.WizardPageHelp = "Individual Thresholds\r\n\r\n" +
              "Calculate sets each threshold from the baseline reading and the offset (percentage or absolute); thresholds can also be edited one by one.\r\n\r\n" +
              "Click Apply to update the monitor, then Next.";
            m_view.WizardPage_Finish.WizardPageTitle = "Wizard Complete";
            m_view.WizardPage_Finish.WizardPageHelp = "Float Alarm Parameter Setup Complete\r\n\r\nClick Finish to close the window.";
        }

        private void OnButtonPress_Close(object sender, EventArgs e)
        {
            m_frm.Close();
        }

        private void OnWizardPage_DataChanged(object sender, EventArgs e)
        {
            m_view.SetButtonEnable(Enum_WizardButton.enNext, false);
            m_view.SetButtonEnable(Enum_WizardButton.enCommit, true);
        }

        /// <summary>
        /// After an Apply: Next again, or the page stays dirty for a retry.
        /// </summary>
        private void OnCommitDone(bool success)
        {
            m_view.SetButtonEnable(Enum_WizardButton.enNext, success);
            m_view.SetButtonEnable(Enum_WizardButton.enCommit, !success);
            m_view.SetStatusText(success ? "Hardware update was successful" : "Hardware update failed. " + m_lastErrorDesc);
        }

        private void WizardPage_SelectBattery_OnWizardPage_Activated(object sender, EventArgs e)
        {
            m_view.WizardPage_SelectBattery.Batteries.Clear();
            m_view.WizardPage_SelectBattery.SelectedBatteryIdx = -1;
            HardwareBO hw = SystemControllerClass.Instance.VOW.FindDefaultHardware();
            if (hw != null)
            {
                try
                {
                    SystemControllerClass.Instance.VOW.Lock();
                    foreach (BatteryBO battery in hw.Batteries)
                    {
                        CSelectBatteryData selBat = new CSelectBatteryData();
                        selBat.BatteryID = battery.Data.ID;
                        selBat.BatteryName = battery.Data.Name;
                        m_view.WizardPage_SelectBattery.Batteries.Add(selBat);
                    }
                }
                finally
                {
                    SystemControllerClass.Instance.VOW.Unlock();
                }
            }
            m_view.WizardPage_SelectBattery.UpdateView();
        }

        /// <summary>
        /// Takes the first string of the chosen battery and shows its alarm settings.
        /// </summary>
        private void WizardPage_SelectBattery_OnButtonPress_Next(object sender, EventArgs e)
        {
            m_view.WizardPage_SelectBattery.UpdateData();
            int batIdx = m_view.WizardPage_SelectBattery.SelectedBatteryIdx;
            string error = null;
            List<StringBO> strings = null;
            if (batIdx < 0 || batIdx >= m_view.WizardPage_SelectBattery.Batteries.Count)
            {
                error = "Select a Battery first";
            }
            else
            {
                m_selectedBattery = SystemControllerClass.Instance.VOW.FindBatteryByID(m_view.WizardPage_SelectBattery.Batteries[batIdx].BatteryID);
                if (m_selectedBattery == null)
                {
                    error = "Selected Battery no longer exists.";
                }
                else
                {
                    strings = SystemControllerClass.Instance.VOW.FindStrings(m_selectedBattery.Data.ID);
                    if (strings == null || strings.Count < 1) error = "The selected battery has no strings assigned.";
                }
            }
            if (error != null)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.StatusText = error;
                msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgBox.ShowDialog(MainApplicationForm.currentInstance);
                return;
            }

            m_selectedString = strings[0];
            m_alarmSettings = GetAlarmSettings(m_selectedString);
            foreach (CFloatAlarmSettings setting in m_alarmSettings)
            {
                SetOperationalParameterState(setting, m_selectedString);
                m_view.SetAlarm(setting);
            }
            string subTitle = string.Format("Selected Battery Name: '{0}' ID: '{1}' String: '{2}'", m_selectedBattery.Data.Name, m_selectedBattery.Data.ID, m_selectedString.Data.Name);
            m_view.WizardPage_AlarmSettings.WizardPageSubTitle = subTitle;
            m_view.WizardPage_SelectBaseline.WizardPageSubTitle = subTitle;
            m_view.WizardPage_IndividualThresholds.WizardPageSubTitle = subTitle;
            m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enAlarmSettings;
        }

        private void WizardPage_AlarmSettings_OnButtonPress_Commit(object sender, EventArgs e)
        {
            m_view.UpdateData();
            bool success = DoCommit(m_selectedString, m_alarmSettings, Enum_WriteType.enEntireBattery);
            OnCommitDone(success);
            if (success)
            {
                m_view.WizardPage_AlarmSettings.IsDirty = false;
            }
        }

        /// <summary>
        /// Assign on an alarm row: its individual thresholds, starting with the baseline.
        /// </summary>
        private void m_view_OnIndividualSelected(object sender, CIndividualAlarmSelectedEventArgs e)
        {
            if (m_selectedString == null) return;
            m_view.SelectedAlarmType = e.AlarmType;
            m_view.CurrentWizardPage = Parameters_FloatAlarms.Enum_WizardPage.enSelectBaseLine;
        }

        #endregion
    }
}
