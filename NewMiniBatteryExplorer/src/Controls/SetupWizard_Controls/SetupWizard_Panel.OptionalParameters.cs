/*
 * Saves the setup wizard's optional-parameter choices onto every string of the selected battery.
 * For each string, it copies the monitoring flags and transformer ratios from the
 * optional-parameters view and pushes the string. It then builds a string alarm record from
 * default global thresholds and float-alarm settings, sends it, and commits discharge alarm
 * settings. Calls to the hardware layer happen only when the save mode is online-only or
 * online-and-offline. Progress and failures are reported through SetStatusMessage.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BL = NewMiniBatteryExplorer.BusinessLayer;
using BEX =NewMiniBatteryExplorer;
using NewMiniBatteryExplorer.BusinessLayer;
using BLBattery = BLayer.VOW.Entities.BatteryBO;
using NewMiniBatteryExplorer.Controls.Views;
using Enum_AlarmType = NewMiniBatteryExplorer.Controls.Views.Enum_AlarmType;
using Hw = NewMiniBatteryExplorer.Hardware;
using NewMiniBatteryExplorer.DefaultSettings;
using BLayer.VOW;
using BLayer.VOW.Entities;
using CustomUIControls1;


#endregion

namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
    public partial class SetupWizard_Panel : UserControl
    {
        #region Edit Mode (Save,Cancel,Apply)
        /// <summary>
        /// Returns true only when the whole loop finishes and the last discharge-alarm commit
        /// succeeds. It returns false when no battery is selected, the battery has no strings, or a
        /// string update fails.
        /// </summary>
        private bool OnSaveOptionalParameters()
        {
            // Each step overwrites b_ok. If batBo.Strings is empty, the loop never runs and this
            // initial false is returned.
            bool b_ok = false;

            BLayer.VOW.Entities.BatteryBO batBo = GetCurrentBattery();
            // With no current battery, nothing is changed: the user is shown a modal box and the
            // method returns false.
            if (null == batBo)
            {
                Form_ThemeMessageBox errMsgBox = new Form_ThemeMessageBox();
                errMsgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                errMsgBox.StatusText = "Internal Error: There is Battery currently selected";
                // ShowDialog blocks until the box is closed. Its result dr is not read, so the
                // method returns false whichever button was used.
                DialogResult dr = errMsgBox.ShowDialog(this);// always internal;
                return false;
            }

            // UpdateData runs before any view property is read, so the defaults and per-string
            // settings below are taken after that call.
            m_optionalParametersView.UpdateData();
            // we assume that the values have changed, so update all the things....
            DefaultGlobalThresholds defVals = m_stringView.GetDefaultThresholdValues(m_optionalParametersView.StringCurrentSelected,
                m_optionalParametersView.StringCurrentTransRatio, m_optionalParametersView.FloatCurrentTransRatio, m_optionalParametersView.RippleCurrentTransRatio);

            // Tracks the position of stringData within batBo.Strings so
            // UpdateDefaultGlobalThresholdValues can index the same string. It is incremented only
            // at the end of a completed iteration, which keeps it aligned with the foreach.
            int indexOfString = 0;
            foreach (StringBO stringData in batBo.Strings)
            {
                // The same six Enabled/Disabled choices are written to every string, so all
                // strings of the battery end up with identical optional-monitoring settings.
                stringData.Data.Enable_StringCurrentMonitoring = m_optionalParametersView.StringCurrentSelected
                    ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                stringData.Data.Enable_FloatCurrentMonitoring = m_optionalParametersView.FloatCurrentSelected
                    ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                stringData.Data.Enable_RippleCurrentMonitoring = m_optionalParametersView.RippleCurrentSelected
                    ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                stringData.Data.Enable_AmbientTempMonitoring = m_optionalParametersView.AmbientTemperatureSelected
                    ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                stringData.Data.Enable_IndividualCellTempMonitoring = m_optionalParametersView.IndividualCellTemperatureSelected
                    ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                stringData.Data.Enable_IntercellResistanceMonitoring = m_optionalParametersView.IntercellResistanceSelected
                    ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
                // In C#'s default unchecked context, a count outside 0 to 65535 wraps when cast to
                // ushort; for example, 65536 becomes 0.
                stringData.Data.NumberOfAmbientTemperatureProbes = (ushort)m_optionalParametersView.AmbientTemperatureCount;
                // These are the same ratios passed to GetDefaultThresholdValues above, so the
                // stored multipliers and the computed defaults come from one set of values.
                stringData.Data.StringCurrentMultiplier = m_optionalParametersView.StringCurrentTransRatio;
                stringData.Data.FloatCurrentMultiplier = m_optionalParametersView.FloatCurrentTransRatio;
                stringData.Data.RippleCurrentMultiplier = m_optionalParametersView.RippleCurrentTransRatio;

                // In offline-only save mode, UpdateBatteryString returns true without contacting
                // hardware, so this check can only fail on an online save.
                b_ok = UpdateBatteryString(stringData.Data);
                if (false == b_ok)
                {
                    SetStatusMessage(String.Format("Unable to update string '{0}'",stringData.Data.Name), StatusMessageLevelEnum.enError);
                    // Breaking here leaves later strings untouched and returns false. Strings
                    // already processed keep the changes sent for them.
                    break;
                }

                // Passes b_ok, which is true at this point, so the threshold send is not blocked
                // by the string update. Its bool result is not used here; a failure shows up only
                // as its error status message.
                UpdateDefaultGlobalThresholdValues(stringData.Data.Name, batBo, defVals, b_ok, indexOfString);
                CParameters_DischargeAlarmsMod mod = new CParameters_DischargeAlarmsMod();
                    
                DischargeAlarmParameters dap = new BEX.DefaultSettings.DischargeAlarmParameters();
                    
                // A fresh discharge settings list is built on every iteration from the loader
                // called with two empty strings.
                List<CDischargeAlarmSettings> list = dap.PopulateDischargeParameters(string.Empty, string.Empty);
                // True for enOnlineOnly or enOnlineAndOffline, the same condition that gates
                // hardware calls elsewhere in this file.
                bool b_commit = ((Enum_SaveMode.enOnlineOnly == m_saveMode ||
                    m_saveMode == Enum_SaveMode.enOnlineAndOffline) ? true : false);
                // The commit receives the whole battery, not just stringData, and runs once per
                // string. Its result replaces b_ok, so the value returned after the loop is the
                // last commit's outcome.
                b_ok = mod.DoCommit_DischargeAlarmsOnBattery(m_vowMgr, batBo, list, defVals, b_commit);
                indexOfString++;
            }
            return b_ok;
        }

        /// <summary>
        /// Sends a clone of batData to the setup-mode hardware layer as an UPDATE command. In any
        /// other save mode it returns true without sending anything.
        /// </summary>
        private bool UpdateBattery(BatteryData batData)
        {
            bool b_ok = true;
            BLayer.VOW.Entities.BatteryBO batBo = new BatteryBO();
            // The clone, not the caller's batData object, is wrapped in the BatteryBO that goes to
            // the hardware layer.
            batBo.Data = (BatteryData)batData.Clone();
            b_ok = true;
            if (m_saveMode == Enum_SaveMode.enOnlineOnly ||
                        m_saveMode == Enum_SaveMode.enOnlineAndOffline)
            {
                // b_ok takes the hardware layer's result, so false here means that Update call
                // failed.
                b_ok = NewMiniBatteryExplorer.Hardware.HALSetupMode.Instance.Update<BatteryBO>(batBo,SystemController.msgStatusDataClass.CommandType.UPDATE);
            }
            return b_ok;
        }

		// Input: original battery string data
		// Output altered battery string data
        private bool UpdateBatteryString(StringData strData)
        {
            bool b_ok = true;
            BLayer.VOW.Entities.StringBO strBo = new StringBO();
            // The string data is cloned into a new StringBO. It is this copy, not strData itself,
            // that is passed to the hardware layer.
            strBo.Data = (StringData)strData.Clone();
            b_ok = true;
            if (m_saveMode == Enum_SaveMode.enOnlineOnly ||
                        m_saveMode == Enum_SaveMode.enOnlineAndOffline)
            {
                // Same generic Update call and UPDATE command as UpdateBattery, typed for
                // StringBO.
                b_ok = NewMiniBatteryExplorer.Hardware.HALSetupMode.Instance.Update<StringBO>(strBo, SystemController.msgStatusDataClass.CommandType.UPDATE);
            }
            return b_ok;
        }

        /// <summary>
        /// Builds a StringAlarmBO for string i of bat from defVals and the float-alarm settings,
        /// then sends it to hardware. It returns true only if that send happened and succeeded, and
        /// copies the data onto bat.Strings[i] in that case. The name is used only in status
        /// messages.
        /// </summary>
        private bool UpdateDefaultGlobalThresholdValues(string name, BatteryBO bat, DefaultGlobalThresholds defVals, bool b_ok, int i)
        {
            // b_en stays false unless the hardware call below runs and succeeds. In offline-only
            // mode, or when b_ok is false, the error branch is always taken.
            bool b_en = false;
            StringAlarmBO newAlarmData = new StringAlarmBO();
            // The battery and string ID and MMX values tie the alarm record to one string, and i
            // must be a valid index into bat.Strings. The record's own MMX is set to the string's
            // MMX.
            newAlarmData.Data.BatteryID = bat.Data.ID;
            newAlarmData.Data.BatteryMMX = bat.Data.MMX;
            newAlarmData.Data.StringID = bat.Strings[i].Data.ID;
            newAlarmData.Data.StringMMX = bat.Strings[i].Data.MMX;
            newAlarmData.Data.MMX = bat.Strings[i].Data.MMX;
            // Populate alarmdata Thresholds
            newAlarmData.Data.LowAmbientTemperatureGlobalThreshold_Hw = (float)BLayer.Misc.TemperatureConversion.ToCelcius(defVals.LowAmbientTemperatureFarenheit);
            // The four _Hw temperature thresholds take the Fahrenheit-named defaults through
            // ToCelcius and narrow the double result to float.
            newAlarmData.Data.HighAmbientTemperatureGlobalThreshold_Hw = (float)BLayer.Misc.TemperatureConversion.ToCelcius(defVals.HighAmbientTemperatureFarenheit);
            newAlarmData.Data.CellTemperatureLowGlobalThreshold_Hw = (float)BLayer.Misc.TemperatureConversion.ToCelcius(defVals.LowCellTemperatureFarenheit);
            newAlarmData.Data.CellTemperatureHighGlobalThreshold_Hw = (float)BLayer.Misc.TemperatureConversion.ToCelcius(defVals.HighCellTemperatureFarenheit);
            // stuff that needs no conversion, or is not commanded to the hardware here ...
            newAlarmData.Data.BatteryStringOverallVoltageLowThreshold = defVals.LowOverallVoltage;
            // From here on, values are copied without temperature conversion. The intercell and
            // intertier resistance values are cast to float.
            newAlarmData.Data.BatteryStringOverallVoltageHighThreshold = defVals.HighOverallVoltage;
            newAlarmData.Data.IntercellResistanceHighGlobalThreshold = (float)defVals.HighIntercellResistance;
            newAlarmData.Data.IntertierResistanceHighGlobalThreshold = (float)defVals.HighIntertierResistance;
            newAlarmData.Data.BatteryStringFloatCurrentHighThreshold = defVals.HighFloatCurrent;
            newAlarmData.Data.BatteryStringFloatCurrentLowThreshold = defVals.LowFloatCurrent;
            newAlarmData.Data.BatteryStringRippleCurrentHighThreshold = defVals.HighRippleCurrent;
            newAlarmData.Data.BatteryStringCurrentHighThreshold = defVals.HighStringCurrent;

            // The cell-to-cell and cell-to-ambient deviation thresholds are _Hw fields but, unlike
            // the absolute temperatures above, are copied from defVals without ToCelcius.
            newAlarmData.Data.CellVoltageLowGlobalThreshold = defVals.LowCellVoltage;
            newAlarmData.Data.CellVoltageHighGlobalThreshold = defVals.HighCellVoltage;
            newAlarmData.Data.InternalResistanceLowGlobalThreshold = defVals.LowCellResistance;
            newAlarmData.Data.InternalResistanceHighGlobalThreshold = defVals.HighCellResistance;
            newAlarmData.Data.CellToCellTemperatureDeviationThreshold_Hw = defVals.CellToCellTemperature;
            newAlarmData.Data.CellToAmbientTemperatureDeviationThreshold_Hw = defVals.CellToAmbientTemperature;

            // The thermal runaway deviation and charger current levels also come straight from
            // defVals.
            newAlarmData.Data.ThermalRunaway_CellToCellTemperatureDeviationThreshold_Hw = defVals.ThermalRunaway_CellToCellTemperature;
            newAlarmData.Data.ThermalRunaway_CellToAmbientTemperatureDeviationThreshold_Hw = defVals.ThermalRunaway_CellToAmbientTemperature;
            newAlarmData.Data.ThermalRunaway_ChargerCurrentLevel1Threshold = defVals.ThermalRunaway_ChargerCurrentLevel1;
            newAlarmData.Data.ThermalRunaway_ChargerCurrentLevel2Threshold = defVals.ThermalRunaway_ChargerCurrentLevel2;

            newAlarmData.Data.EqualizeAlarmThreshold = defVals.EqualizeModeVoltage;

            // Runs after all thresholds are set, so the enable, report, contact and latch flags
            // from the float-alarm settings are added to the same record before it is sent.
            PopulateFloatAlarmParametersToLinker(ref newAlarmData);
                
            // The record is sent only when the caller's b_ok is true and the save mode includes
            // online.
            if(b_ok && (m_saveMode == Enum_SaveMode.enOnlineOnly ||
                              m_saveMode == Enum_SaveMode.enOnlineAndOffline))
            {
                // We did our test on a refresh of the data, SO WE SHOULD apply the limit change to this thing ..
                // However, we have one glitch: Optional monitoring defines valid data!...
                b_en = Hw.HAL.Instance.UpdateStringAlarm(newAlarmData);
            }
            // if all goes well, change the new data on the entity transfer object ... 
            if (b_en)
            {
                // Only a successful send updates the in-memory battery. A clone of the sent data
                // becomes the string's AlarmData, so bat reflects what the hardware accepted.
                bat.Strings[i].AlarmData= (StringAlarmData)newAlarmData.Data.Clone();
                // The string number shown is i + 1, so index 0 is reported as "#1".
                SetStatusMessage(string.Format("Global thresholds for Battery String #{0} '{1}' were updated", i + 1, name), StatusMessageLevelEnum.enInformation);
            }
            else
            {
                SetStatusMessage(string.Format("Unable to update Global thresholds for Battery String #{0} '{1}'", i+1, name),
                    StatusMessageLevelEnum.enError);
            }
            // The caller receives false both for a failed send and for a send that was skipped.
            return b_en;
        }

        /// <summary>
        /// Loads the float-alarm settings list and, for each entry, dispatches on AlarmType to a
        /// helper that writes that alarm's configuration into alarmData.Data.
        /// </summary>
        private void PopulateFloatAlarmParametersToLinker(ref StringAlarmBO alarmData)
        {
            // overallDfs - set of parameters to be set ...
            FloatAlarmParameters alarmParameters = new FloatAlarmParameters();
            // The loader is called with two empty strings and builds a new list on each call, so
            // every string's record is populated from the same settings.
            List<CFloatAlarmSettings> list = alarmParameters.PopulateFloatAlarmParametersFrmXml(string.Empty, string.Empty);
            
            // Entries are applied in list order. If one alarm type appeared twice, the later
            // entry's settings would overwrite the earlier ones.
            foreach (CFloatAlarmSettings fas in list)
            {
                switch (fas.AlarmType)
                {
                    case Enum_AlarmType.LowCellVoltage:
                        PopulateDefaultValuesToLowCellVoltage(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.HighCellVoltage:
                        PopulateDefaultValuesToHighCellVoltage(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.LowCellTemp:
                        PopulateDefaultValuesToLowCellTemp(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.HighCellTemp:
                        PopulateDefaultValuesToHighCellTemp(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.LowCellResistance:
                        PopulateDefaultValuesToLowCellResistance(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.HighCellResistance:
                        PopulateDefaultValuesToHighCellResistance(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.HighIntercellResistance:
                        PopulateDefaultValuesToHighIntercellResistance(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.HighIntertierResistance:
                        PopulateDefaultValuesToHighIntertierResistance(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.LowAmbientTemperature:
                        PopulateDefaultValuesToLowAmbientTemp(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.HighAmbientTemperature:
                        PopulateDefaultValuesToHighAmbientTemp(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.LowOverallVoltage:
                        PopulateDefaultValuesToLowOverallVoltage(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.HighOverallVoltage:
                        PopulateDefaultValuesToHighOverallVoltage(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.HighStringCurrent:
                        PopulateDefaultValuesToHighStringCurrent(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.LowFloatCurrent:
                        PopulateDefaultValuesToLowFloatCurrent(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.HighFloatCurrent:
                        PopulateDefaultValuesToHighFloatCurrent(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.HighRippleCurrent:
                        PopulateDefaultValuesToHighRippleCurrent(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.CellToCellTemperature:
                        PopulateDefaultValuesToCellToCellTemperature(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.CellToAmbientTemperature:
                        PopulateDefaultValuesToCellToAmbientTemperature(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.thThermalRunaway:
                        PopulateDefaultValuesTothThermalRunaway(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.thCellToCellTemperature:
                        PopulateDefaultValuesTothCellToCellTemperature(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.thCellToAmbientTemperature:
                        PopulateDefaultValuesTothCellToAmbientTemperature(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.thChargerCurrentLevel1:
                        PopulateDefaultValuesTothChargerCurrentLevel1(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.thChargerCurrentLevel2:
                        PopulateDefaultValuesTothChargerCurrentLevel2(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.EqualizeMode:
                        PopulateDefaultValuesToEqualizeMode(ref alarmData, fas);
                        break;
                    case Enum_AlarmType.OfflineMode:
                        PopulateDefaultValuesToOfflineMode(ref alarmData, fas);
                        break;
                    // An AlarmType with no case leaves alarmData unchanged.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Maps one settings entry onto the high ripple current alarm. AlarmEnabled and
        /// ReportEnabled each become Enabled or Disabled.
        /// </summary>
        private void PopulateDefaultValuesToHighRippleCurrent(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if(fas.AlarmEnabled)
            {
                alarmData.Data.HighRippleCurrentAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighRippleCurrentAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }
                
            if (fas.ReportEnabled)
            {
                alarmData.Data.HighRippleCurrentAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighRippleCurrentAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // The contact is set only when a flag is true. If both are true, Maintenance wins
            // because it is checked second. If neither is true, the field keeps whatever value the
            // record already had.
            if (fas.CriticalContact)
            {
                alarmData.Data.HighRippleCurrentAlarmContact = EnumStringAlarmMaintenance.Critical;
            }
            if (fas.MaintenanceContact)
            {
                alarmData.Data.HighRippleCurrentAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }
            // Latching is always written: LatchEvent true gives Latched, false gives UnLatched.
            if (fas.LatchEvent)
            {
                alarmData.Data.HighRippleCurrentAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.HighRippleCurrentAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

        }

        /// <summary>
        /// Same mapping as the ripple current helper, applied to the high float current alarm
        /// fields.
        /// </summary>
        private void PopulateDefaultValuesToHighFloatCurrent(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
            {
                alarmData.Data.HighFloatCurrentAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighFloatCurrentAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            if (fas.ReportEnabled)
            {
                alarmData.Data.HighFloatCurrentAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighFloatCurrentAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // As with ripple current, Maintenance overrides Critical when both are set, and the
            // contact is left unchanged when neither is.
            if (fas.CriticalContact)
            {
                alarmData.Data.HighFloatCurrentAlarmContact = EnumStringAlarmMaintenance.Critical;
            }
            if (fas.MaintenanceContact)
            {
                alarmData.Data.HighFloatCurrentAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }
            if (fas.LatchEvent)
            {
                alarmData.Data.HighFloatCurrentAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.HighFloatCurrentAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

        }

        /// <summary>
        /// Same mapping, applied to the low float current alarm fields.
        /// </summary>
        private void PopulateDefaultValuesToLowFloatCurrent(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
            {
                alarmData.Data.LowFloatCurrentAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowFloatCurrentAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            if (fas.ReportEnabled)
            {
                alarmData.Data.LowFloatCurrentAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowFloatCurrentAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Contact follows the same rules: Maintenance overrides Critical, and the field is
            // left unchanged when neither flag is set.
            if (fas.CriticalContact)
            {
                alarmData.Data.LowFloatCurrentAlarmContact = EnumStringAlarmMaintenance.Critical;
            }
            if (fas.MaintenanceContact)
            {
                alarmData.Data.LowFloatCurrentAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }
            if (fas.LatchEvent)
            {
                alarmData.Data.LowFloatCurrentAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.LowFloatCurrentAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

        }

        /// <summary>
        /// Same mapping, applied to the high string current alarm fields.
        /// </summary>
        private void PopulateDefaultValuesToHighStringCurrent(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
            {
                alarmData.Data.HighStringCurrentAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighStringCurrentAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            if (fas.ReportEnabled)
            {
                alarmData.Data.HighStringCurrentAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighStringCurrentAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Same contact rule: set only by a true flag, with Maintenance checked last so it
            // takes precedence.
            if (fas.CriticalContact)
            {
                alarmData.Data.HighStringCurrentAlarmContact = EnumStringAlarmMaintenance.Critical;
            }
            if (fas.MaintenanceContact)
            {
                alarmData.Data.HighStringCurrentAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }
            if (fas.LatchEvent)
            {
                alarmData.Data.HighStringCurrentAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.HighStringCurrentAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

        }

        #endregion

    }
}
