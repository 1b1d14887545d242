/*
 * Copies one set of alarm flags onto one alarm's fields in a string alarm record, and removes
 * battery strings from the setup. Each populate method is static and writes only its own group of
 * fields in alarmData.Data: enable, reporting, contact, latch and, for cell voltage, individual
 * threshold. The groups don't overlap, so several methods can run on the same record in any order.
 * DeleteAllBatteryStrings calls DeleteBatteryString for each string and empties bat.Strings only
 * if every delete succeeded. DeleteBatteryString sends a DELETE through HALSetupMode only when the
 * save mode includes online.
 */
using System;
using System.Data;
using System.Windows.Forms;

#region Battery Explorer dependencies
using BLayer.VOW.Entities;

using CustomUIControls1;

using NewMiniBatteryExplorer;
using NewMiniBatteryExplorer.Controls.SetupWizard_Controls;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Hardware;
#endregion

namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
    public partial class SetupWizard_Panel : System.Windows.Forms.UserControl
    {
        /** Populate BO quick member functions **/
        private static void PopulateDefaultValuesToHighCellVoltage(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Each boolean flag maps to Enabled when true and Disabled when false, so this field
            // and every two-way field below is overwritten on each call whatever it held before;
            // the contact field is the only one a call can leave untouched.
            if (fas.AlarmEnabled)
                alarmData.Data.HighCellVoltageAlarmEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.HighCellVoltageAlarmEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.HighCellVoltageAlarmReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.HighCellVoltageAlarmReporting = EnumStringAlarmConfigState.Disabled;
            // The contact field is written only when CriticalContact or MaintenanceContact is set.
            // If neither is set, it keeps whatever value the record already held. If both are set,
            // the maintenance check runs second, so Maintenance wins.
            if (fas.CriticalContact)
                alarmData.Data.HighCellVoltageAlarmContact = EnumStringAlarmMaintenance.Critical;
            // A maintenance contact maps to Maintenance and a critical contact maps to Critical. If
            // these two checks are reordered, the "both flags set" case flips to the other value.
            if (fas.MaintenanceContact)
                alarmData.Data.HighCellVoltageAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            // LatchEvent true gives Latched and false gives UnLatched.
            if (fas.LatchEvent)
                alarmData.Data.HighCellVoltageAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.HighCellVoltageAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            // Only the high and low cell voltage methods read IndividualThresholdAssigned; the
            // temperature, thermal runaway, equalize and offline methods ignore it.
            if (fas.IndividualThresholdAssigned)
                alarmData.Data.HighCellVoltageIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.HighCellVoltageIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;            
        }
        /// <summary>
        /// Writes the same five kinds of field as the high voltage method, but on the
        /// LowCellVoltage fields. Example: AlarmEnabled true, ReportEnabled false, both contact
        /// flags false, LatchEvent true and IndividualThresholdAssigned false give Enable =
        /// Enabled, Reporting = Disabled, Contact unchanged, Latch = Latched and
        /// IndividualThresholdEnable = Disabled.
        /// </summary>
        private static void PopulateDefaultValuesToLowCellVoltage(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
                alarmData.Data.LowCellVoltageAlarmEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.LowCellVoltageAlarmEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.LowCellVoltageAlarmReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.LowCellVoltageAlarmReporting = EnumStringAlarmConfigState.Disabled;
            // Same contact rule as for high voltage: a contact is written only if a contact flag
            // is set, and Maintenance overrides Critical when both are set.
            if (fas.CriticalContact)
                alarmData.Data.LowCellVoltageAlarmContact = EnumStringAlarmMaintenance.Critical;
            if (fas.MaintenanceContact)
                alarmData.Data.LowCellVoltageAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            if (fas.LatchEvent)
                alarmData.Data.LowCellVoltageAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.LowCellVoltageAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;            
            if (fas.IndividualThresholdAssigned)
                alarmData.Data.LowCellVoltageIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.LowCellVoltageIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;

        }
        /// <summary>
        /// Only four fields are written here, with no individual threshold field. A settings object
        /// with only IndividualThresholdAssigned changed leaves this record as it was.
        /// </summary>
        private static void PopulateDefaultValuesToCellToCellTemperature(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
                alarmData.Data.CellToCellTemperatureDeviationEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.CellToCellTemperatureDeviationEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.CellToCellTemperatureDeviationReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.CellToCellTemperatureDeviationReporting = EnumStringAlarmConfigState.Disabled;
            // With CriticalContact and MaintenanceContact both false,
            // CellToCellTemperatureDeviationContact keeps its earlier value.
            if (fas.CriticalContact)
                alarmData.Data.CellToCellTemperatureDeviationContact = EnumStringAlarmMaintenance.Critical;
            if (fas.MaintenanceContact)
                alarmData.Data.CellToCellTemperatureDeviationContact = EnumStringAlarmMaintenance.Maintenance;
            if (fas.LatchEvent)
                alarmData.Data.CellToCellTemperatureDeviationLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.CellToCellTemperatureDeviationLatch = EnumStringAlarmConfigLatching.UnLatched;
        }
        /// <summary>
        /// Same four-field pattern on the cell-to-ambient deviation fields. It shares no field with
        /// the cell-to-cell method, so the two can be applied in either order.
        /// </summary>
        private static void PopulateDefaultValuesToCellToAmbientTemperature(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
                alarmData.Data.CellToAmbientTemperatureDeviationEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.CellToAmbientTemperatureDeviationEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.CellToAmbientTemperatureDeviationReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.CellToAmbientTemperatureDeviationReporting = EnumStringAlarmConfigState.Disabled;
            if (fas.CriticalContact)
                alarmData.Data.CellToAmbientTemperatureDeviationContact = EnumStringAlarmMaintenance.Critical;
            if (fas.MaintenanceContact)
                alarmData.Data.CellToAmbientTemperatureDeviationContact = EnumStringAlarmMaintenance.Maintenance;
            if (fas.LatchEvent)
                alarmData.Data.CellToAmbientTemperatureDeviationLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.CellToAmbientTemperatureDeviationLatch = EnumStringAlarmConfigLatching.UnLatched;
        }
        /// <summary>
        /// Fills the top-level ThermalRunaway alarm fields. The ThermalRunaway_ sub-alarm fields
        /// below are set only by their own methods.
        /// </summary>
        private static void PopulateDefaultValuesTothThermalRunaway(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
                alarmData.Data.ThermalRunawayAlarmEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.ThermalRunawayAlarmEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.ThermalRunawayAlarmReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.ThermalRunawayAlarmReporting = EnumStringAlarmConfigState.Disabled;
            if (fas.CriticalContact)
                alarmData.Data.ThermalRunawayAlarmContact = EnumStringAlarmMaintenance.Critical;
            if (fas.MaintenanceContact)
                alarmData.Data.ThermalRunawayAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            if (fas.LatchEvent)
                alarmData.Data.ThermalRunawayAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.ThermalRunawayAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
        }
        /// <summary>
        /// Targets the ThermalRunaway_CellToCellTemperatureDeviation fields, a separate set from
        /// the CellToCellTemperatureDeviation fields filled earlier. Applying settings here does
        /// not change the plain cell-to-cell alarm, and the reverse holds too.
        /// </summary>
        private static void PopulateDefaultValuesTothCellToCellTemperature(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
                alarmData.Data.ThermalRunaway_CellToCellTemperatureDeviationAlarmEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.ThermalRunaway_CellToCellTemperatureDeviationAlarmEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.ThermalRunaway_CellToCellTemperatureDeviationAlarmReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.ThermalRunaway_CellToCellTemperatureDeviationAlarmReporting = EnumStringAlarmConfigState.Disabled;
            if (fas.CriticalContact)
                alarmData.Data.ThermalRunaway_CellToCellTemperatureDeviationAlarmContact = EnumStringAlarmMaintenance.Critical;
            if (fas.MaintenanceContact)
                alarmData.Data.ThermalRunaway_CellToCellTemperatureDeviationAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            if (fas.LatchEvent)
                alarmData.Data.ThermalRunaway_CellToCellTemperatureDeviationAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.ThermalRunaway_CellToCellTemperatureDeviationAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
        }
        /// <summary>
        /// Like the method above, it writes only the ThermalRunaway_ prefixed ambient fields and
        /// leaves the CellToAmbientTemperatureDeviation fields alone.
        /// </summary>
        private static void PopulateDefaultValuesTothCellToAmbientTemperature(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
                alarmData.Data.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmReporting = EnumStringAlarmConfigState.Disabled;
            if (fas.CriticalContact)
                alarmData.Data.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmContact = EnumStringAlarmMaintenance.Critical;
            if (fas.MaintenanceContact)
                alarmData.Data.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            if (fas.LatchEvent)
                alarmData.Data.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.ThermalRunaway_CellToAmbientTemperatureDeviationAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
        }
        /// <summary>
        /// Fills the level 1 charger current alarm under thermal runaway. Level 1 and level 2 have
        /// separate fields, so each level needs its own call with its own settings.
        /// </summary>
        private static void PopulateDefaultValuesTothChargerCurrentLevel1(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel1AlarmEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel1AlarmEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel1AlarmReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel1AlarmReporting = EnumStringAlarmConfigState.Disabled;
            if (fas.CriticalContact)
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel1AlarmContact = EnumStringAlarmMaintenance.Critical;
            if (fas.MaintenanceContact)
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel1AlarmContact = EnumStringAlarmMaintenance.Maintenance;
            if (fas.LatchEvent)
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel1AlarmLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel1AlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
        }
        /// <summary>
        /// Writes only the Level2 fields. Calling it with the same settings as level 1 gives both
        /// levels identical configuration, but neither call alters the other level.
        /// </summary>
        private static void PopulateDefaultValuesTothChargerCurrentLevel2(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel2AlarmEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel2AlarmEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel2AlarmReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel2AlarmReporting = EnumStringAlarmConfigState.Disabled;
            if (fas.CriticalContact)
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel2AlarmContact = EnumStringAlarmMaintenance.Critical;
            if (fas.MaintenanceContact)
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel2AlarmContact = EnumStringAlarmMaintenance.Maintenance;
            if (fas.LatchEvent)
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel2AlarmLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.ThermalRunaway_ChargerCurrentLevel2AlarmLatch = EnumStringAlarmConfigLatching.UnLatched;            
        }
        /// <summary>
        /// Fills the Equalize alarm fields with the same four-field mapping.
        /// </summary>
        private static void PopulateDefaultValuesToEqualizeMode(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
                alarmData.Data.EqualizeAlarmEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.EqualizeAlarmEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.EqualizeAlarmReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.EqualizeAlarmReporting = EnumStringAlarmConfigState.Disabled;
            if (fas.CriticalContact)
                alarmData.Data.EqualizeAlarmContact = EnumStringAlarmMaintenance.Critical;
            if (fas.MaintenanceContact)
                alarmData.Data.EqualizeAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            if (fas.LatchEvent)
                alarmData.Data.EqualizeAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.EqualizeAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
        }
        /// <summary>
        /// The offline alarm maps to the StringOffline fields of the record.
        /// </summary>
        private static void PopulateDefaultValuesToOfflineMode(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            if (fas.AlarmEnabled)
                alarmData.Data.StringOfflineAlarmEnable = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.StringOfflineAlarmEnable = EnumStringAlarmConfigState.Disabled;
            if (fas.ReportEnabled)
                alarmData.Data.StringOfflineAlarmReporting = EnumStringAlarmConfigState.Enabled;
            else
                alarmData.Data.StringOfflineAlarmReporting = EnumStringAlarmConfigState.Disabled;
            // Contact stays unchanged when neither contact flag is set, as in every method above.
            if (fas.CriticalContact)
                alarmData.Data.StringOfflineAlarmContact = EnumStringAlarmMaintenance.Critical;
            if (fas.MaintenanceContact)
                alarmData.Data.StringOfflineAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            if (fas.LatchEvent)
                alarmData.Data.StringOfflineAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            else
                alarmData.Data.StringOfflineAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
        }

        /** String delete quick member functions **/
        private bool DeleteAllBatteryStrings(BatteryBO bat)
        {
            // Starts as true so that a battery with no strings skips the loop, still reaches Clear
            // and returns true.
            bool b_isOk = true;
            foreach (StringBO vowStr in bat.Strings)
            {
                // Passing false keeps DeleteFromVOW out of the loop while bat.Strings is being
                // enumerated; the collection is emptied once by Clear after the loop instead.
                b_isOk = DeleteBatteryString(vowStr, false);
                // Each result replaces b_isOk, so after a break it holds the failing call's false
                // and the Clear below is skipped.
                if (b_isOk)
                {
                    // One status line is posted per string. Three strings that all succeed give
                    // three information messages before the method returns true.
                    SetStatusMessage(string.Format("Battery String '{0}' cleared", vowStr.Data.Name), StatusMessageLevelEnum.enInformation);
                }
                else
                {
                    // On the first failure an error is posted and the loop stops, so any later
                    // strings are not attempted. Strings handled before the failure were already
                    // sent their DELETE but remain in bat.Strings, because Clear needs every
                    // delete to succeed.
                    SetStatusMessage(string.Format("Unable to clear Battery String '{0}'", vowStr.Data.Name), StatusMessageLevelEnum.enError);
                    break;
                }

            } // foreach

            // The local collection is emptied only when all strings were deleted, so on failure
            // the caller still sees every string it had.
            if (b_isOk)
            {
                bat.Strings.Clear();
            }

            // True means every string was deleted and bat.Strings is now empty. False means an
            // error status was already shown for the string that failed.
            return b_isOk;
        }
        private bool DeleteBatteryString(StringBO vowStr, bool b_removeFromVOW)
        {
            // A null string cannot be deleted, so the user gets a modal OK box owned by this panel
            // and the method returns false without contacting the hardware layer.
            if (null == vowStr)
            {
                // The dialog result is not read; the box only informs the user before the method
                // fails.
                DialogResult result = new Form_ThemeMessageBox()
                {
                    BoxType = Form_ThemeMessageBox.MsgBoxType.OK,
                    StatusText = "Can't delete a NULL String."
                }.ShowDialog(this);
                return false;
            }

            // Update is given a new StringBO built from Data.Clone() instead of vowStr itself, so
            // the object handed to the hardware layer is not the one held in the battery's
            // collection.
            StringBO vowTemp = new StringBO();
            vowTemp.Data = (StringData)vowStr.Data.Clone();

            // Stays true when no online save is needed, so offline-only deletion counts as
            // success.
            bool b_isOk = true;
            // The hardware DELETE is sent only in the two modes that include online saving; in any
            // other m_saveMode the call is skipped and only the local removal below can happen.
            if (Enum_SaveMode.enOnlineOnly == m_saveMode || Enum_SaveMode.enOnlineAndOffline == m_saveMode)
            {
                // The string's removal succeeds only if this DELETE command returns true, and its
                // result gates the local removal below.
                b_isOk = HALSetupMode.Instance.Update<StringBO>(vowTemp, SystemController.msgStatusDataClass.CommandType.DELETE);
            }
                    
            // Both conditions are needed: the string is dropped from the local model only when the
            // caller asks for it and the online step, if one ran, succeeded. A failed DELETE
            // therefore leaves vowStr in place.
            if (b_removeFromVOW && b_isOk)
            {
                vowStr.DeleteFromVOW();
            }

            // False here comes only from a failed online DELETE, since the null case returned
            // earlier.
            return b_isOk;
        }

    } // End - class SetupWizard_Panel
} // End - namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
