/*
 * Copies one alarm's default flag settings from a CFloatAlarmSettings onto the matching fields of
 * a StringAlarmBO's Data. There is one method per alarm, covering overall voltage, ambient
 * temperature, cell temperature and several resistance alarms. Each method turns the boolean flags
 * into the Enabled/Disabled, Critical/Maintenance and Latched/UnLatched enums. Enable, reporting
 * and latch are always written, while the contact is written only when a contact flag is set. The
 * eight non-voltage methods also write an individual-threshold state, and each method writes its
 * own set of Data fields, so they can run in any order without overwriting one another.
 */
using System.Windows.Forms;
using System.Timers;
using NewMiniBatteryExplorer.Controls.Views;
using BLayer.VOW.Entities;
using DataLayer;
using SystemControllerLibrary;

namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
    public partial class SetupWizard_Panel : UserControl
    {
        #region Alarm Defaults

        /// <summary>
        /// Reads each flag of fas once and writes the result through alarmData.Data; alarmData
        /// itself is never reassigned even though it is passed by ref. Enable, reporting and latch
        /// are set on every call. The contact is set only when CriticalContact or
        /// MaintenanceContact is true, so with both false the earlier contact value stays. Unlike
        /// the temperature and resistance methods, this one writes no individual-threshold field.
        /// Example: AlarmEnabled true, ReportEnabled false, no contact flags and LatchEvent true
        /// give Enable=Enabled, Reporting=Disabled, contact unchanged and Latch=Latched.
        /// </summary>
        private void PopulateDefaultValuesToHighOverallVoltage(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Check Enable Alarm Status
            if (fas.AlarmEnabled)
            {
                // If fas is a null reference, the AlarmEnabled read above throws before any field
                // of alarmData.Data has been written.
                alarmData.Data.HighOverallVoltageAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighOverallVoltageAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            // Check Enable Reporting Status
            if (fas.ReportEnabled)
            {
                alarmData.Data.HighOverallVoltageAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighOverallVoltageAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Check Critical
            if (fas.CriticalContact)
            {
                // Critical is applied first so that the maintenance check below can replace it. If
                // both CriticalContact and MaintenanceContact are true, the stored contact ends as
                // Maintenance.
                alarmData.Data.HighOverallVoltageAlarmContact = EnumStringAlarmMaintenance.Critical;
            }

            // Check Maintenance
            if (fas.MaintenanceContact)
            {
                alarmData.Data.HighOverallVoltageAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }

            // Check Latch
            if (fas.LatchEvent)
            {
                // LatchEvent false stores UnLatched rather than skipping the field, so each call
                // fully decides the latch state whatever was there before.
                alarmData.Data.HighOverallVoltageAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.HighOverallVoltageAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }
        }

        /// <summary>
        /// Applies the same flag-to-enum mapping as the high overall voltage method, but to the
        /// LowOverallVoltage fields, and likewise sets no individual-threshold state. It is static
        /// and reads nothing but its two arguments, so the result depends only on fas and on the
        /// contact value already held in alarmData.Data.
        /// </summary>
        private static void PopulateDefaultValuesToLowOverallVoltage(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Check Enable Alarm Status
            if (fas.AlarmEnabled)
            {
                // The enable and reporting branches write the same two enum values, so a flag that
                // is false always clears a previously Enabled state.
                alarmData.Data.LowOverallVoltageAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowOverallVoltageAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            // Check Enable Reporting Status
            if (fas.ReportEnabled)
            {
                alarmData.Data.LowOverallVoltageAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowOverallVoltageAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Check Critical
            if (fas.CriticalContact)
            {
                // Maintenance is checked after this, so when both flags are true the final value
                // is Maintenance.
                alarmData.Data.LowOverallVoltageAlarmContact = EnumStringAlarmMaintenance.Critical;
            }

            // Check Maintenance
            if (fas.MaintenanceContact)
            {
                // With neither contact flag set, neither branch runs, and
                // LowOverallVoltageAlarmContact keeps whatever value the caller's Data already
                // held.
                alarmData.Data.LowOverallVoltageAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }

            // Check Latch
            if (fas.LatchEvent)
            {
                alarmData.Data.LowOverallVoltageAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.LowOverallVoltageAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }
        }

        /// <summary>
        /// Writes five HighAmbientTemperature settings: enable, reporting, contact, latch and the
        /// individual-threshold state. The threshold state is stored under the field named
        /// HighAmbientTempratureIndividualThresholdEnable. Four of the five are overwritten on
        /// every call, and the contact changes only if a contact flag is true. Example:
        /// AlarmEnabled true, ReportEnabled true, CriticalContact true, MaintenanceContact false,
        /// LatchEvent false and IndividualThresholdAssigned true give Enabled, Enabled, Critical,
        /// UnLatched, Enabled.
        /// </summary>
        private static void PopulateDefaultValuesToHighAmbientTemp(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Check Enable Alarm Status
            if (fas.AlarmEnabled)
            {
                alarmData.Data.HighAmbientTemperatureAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighAmbientTemperatureAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            // Check Enable Reporting Status
            if (fas.ReportEnabled)
            {
                alarmData.Data.HighAmbientTemperatureAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighAmbientTemperatureAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Check Critical
            if (fas.CriticalContact)
            {
                alarmData.Data.HighAmbientTemperatureAlarmContact = EnumStringAlarmMaintenance.Critical;
            }

            // Check Maintenance
            if (fas.MaintenanceContact)
            {
                // This runs after the Critical branch, so a settings object with both contact
                // flags true leaves Maintenance in this field as well.
                alarmData.Data.HighAmbientTemperatureAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }

            // Check Latch
            if (fas.LatchEvent)
            {
                alarmData.Data.HighAmbientTemperatureAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.HighAmbientTemperatureAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

            // Check I. Threshold
            if (fas.IndividualThresholdAssigned)
            {
                // IndividualThresholdAssigned is mapped onto the Enabled/Disabled
                // state enum, the same one used for enable and reporting.
                alarmData.Data.HighAmbientTempratureIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                // IndividualThresholdAssigned false stores Disabled explicitly, so a threshold
                // that was enabled earlier is switched off by this call.
                alarmData.Data.HighAmbientTempratureIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// Mirrors the high ambient temperature method for the LowAmbientTemperature fields,
        /// including the individual-threshold state. Example: AlarmEnabled false, ReportEnabled
        /// true, both contact flags true, LatchEvent true and IndividualThresholdAssigned false
        /// give Enable=Disabled, Reporting=Enabled, Contact=Maintenance (the later branch wins),
        /// Latch=Latched, threshold Disabled.
        /// </summary>
        private static void PopulateDefaultValuesToLowAmbientTemp(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Check Enable Alarm Status
            if (fas.AlarmEnabled)
            {
                alarmData.Data.LowAmbientTemperatureAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowAmbientTemperatureAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            // Check Enable Reporting Status
            if (fas.ReportEnabled)
            {
                alarmData.Data.LowAmbientTemperatureAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowAmbientTemperatureAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Check Critical
            if (fas.CriticalContact)
            {
                alarmData.Data.LowAmbientTemperatureAlarmContact = EnumStringAlarmMaintenance.Critical;
            }

            // Check Maintenance
            if (fas.MaintenanceContact)
            {
                // Because this assignment follows the Critical one, Critical can only survive when
                // MaintenanceContact is false.
                alarmData.Data.LowAmbientTemperatureAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }

            // Check Latch
            if (fas.LatchEvent)
            {
                alarmData.Data.LowAmbientTemperatureAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.LowAmbientTemperatureAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

            // Check I. Threshold
            if (fas.IndividualThresholdAssigned)
            {
                alarmData.Data.LowAmbientTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowAmbientTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// Sets the HighInterTierResistance enable, reporting, contact and latch fields, plus the
        /// state stored in HighIntertierResistanceIndividualThresholdEnable. The contact follows
        /// the same rule as the other alarms, set only when CriticalContact or MaintenanceContact
        /// is true. Example: all flags false give Enable=Disabled, Reporting=Disabled, contact
        /// unchanged, Latch=UnLatched, threshold Disabled.
        /// </summary>
        private static void PopulateDefaultValuesToHighIntertierResistance(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Check Enable Alarm Status
            if (fas.AlarmEnabled)
            {
                alarmData.Data.HighInterTierResistanceAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighInterTierResistanceAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            // Check Enable Reporting Status
            if (fas.ReportEnabled)
            {
                alarmData.Data.HighInterTierResistanceAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighInterTierResistanceAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Check Critical
            if (fas.CriticalContact)
            {
                // If both CriticalContact and MaintenanceContact are set, Maintenance is what
                // remains.
                alarmData.Data.HighInterTierResistanceAlarmContact = EnumStringAlarmMaintenance.Critical;
            }

            // Check Maintenance
            if (fas.MaintenanceContact)
            {
                alarmData.Data.HighInterTierResistanceAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }

            // Check Latch
            if (fas.LatchEvent)
            {
                alarmData.Data.HighInterTierResistanceAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.HighInterTierResistanceAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

            // Check I. Threshold
            if (fas.IndividualThresholdAssigned)
            {
                // IndividualThresholdAssigned maps onto the same Enabled/Disabled enum as alarm
                // enable, so true here means the per-item threshold is in use.
                alarmData.Data.HighIntertierResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighIntertierResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// Maps fas onto the HighInterCellResistance enable, reporting, contact, latch and
        /// individual-threshold fields, with the same branch order as the other resistance methods.
        /// Example: AlarmEnabled true, ReportEnabled true, MaintenanceContact true, CriticalContact
        /// false, LatchEvent true and IndividualThresholdAssigned false give Enabled, Enabled,
        /// Maintenance, Latched, Disabled.
        /// </summary>
        private static void PopulateDefaultValuesToHighIntercellResistance(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Check Enable Alarm Status
            if (fas.AlarmEnabled)
            {
                alarmData.Data.HighInterCellResistanceAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighInterCellResistanceAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            // Check Enable Reporting Status
            if (fas.ReportEnabled)
            {
                alarmData.Data.HighInterCellResistanceAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighInterCellResistanceAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Check Critical
            if (fas.CriticalContact)
            {
                // Critical is written only when CriticalContact is true. The Maintenance check
                // below can still replace it, and with neither flag set the stored contact is left
                // untouched.
                alarmData.Data.HighInterCellResistanceAlarmContact = EnumStringAlarmMaintenance.Critical;
            }

            // Check Maintenance
            if (fas.MaintenanceContact)
            {
                alarmData.Data.HighInterCellResistanceAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }

            // Check Latch
            if (fas.LatchEvent)
            {
                alarmData.Data.HighInterCellResistanceAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.HighInterCellResistanceAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

            // Check I. Threshold
            if (fas.IndividualThresholdAssigned)
            {
                alarmData.Data.HighInterCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighInterCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// Maps fas onto the HighCellResistance fields: enable, reporting, contact, latch and
        /// individual threshold. The result depends only on the six flags read from fas and, for
        /// the contact, on the value already present. Example: only CriticalContact and
        /// IndividualThresholdAssigned true give Enable=Disabled, Reporting=Disabled,
        /// Contact=Critical, Latch=UnLatched, threshold Enabled.
        /// </summary>
        private static void PopulateDefaultValuesToHighCellResistance(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Check Enable Alarm Status
            if (fas.AlarmEnabled)
            {
                alarmData.Data.HighCellResistanceAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighCellResistanceAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            // Check Enable Reporting Status
            if (fas.ReportEnabled)
            {
                alarmData.Data.HighCellResistanceAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighCellResistanceAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Check Critical
            if (fas.CriticalContact)
            {
                alarmData.Data.HighCellResistanceAlarmContact = EnumStringAlarmMaintenance.Critical;
            }

            // Check Maintenance
            if (fas.MaintenanceContact)
            {
                // This is the last write to the contact in this method, so it decides the stored
                // value whenever MaintenanceContact is true, whatever CriticalContact holds.
                alarmData.Data.HighCellResistanceAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }

            // Check Latch
            if (fas.LatchEvent)
            {
                alarmData.Data.HighCellResistanceAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.HighCellResistanceAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

            // Check I. Threshold
            if (fas.IndividualThresholdAssigned)
            {
                alarmData.Data.HighCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// Applies the shared mapping to the LowCellResistance fields and writes the same five
        /// settings as the high cell resistance method. Example: AlarmEnabled true, ReportEnabled
        /// false, CriticalContact true, MaintenanceContact true, LatchEvent false and
        /// IndividualThresholdAssigned true give Enabled, Disabled, Maintenance, UnLatched,
        /// Enabled.
        /// </summary>
        private static void PopulateDefaultValuesToLowCellResistance(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Check Enable Alarm Status
            if (fas.AlarmEnabled)
            {
                alarmData.Data.LowCellResistanceAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowCellResistanceAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            // Check Enable Reporting Status
            if (fas.ReportEnabled)
            {
                alarmData.Data.LowCellResistanceAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowCellResistanceAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Check Critical
            if (fas.CriticalContact)
            {
                alarmData.Data.LowCellResistanceAlarmContact = EnumStringAlarmMaintenance.Critical;
            }

            // Check Maintenance
            if (fas.MaintenanceContact)
            {
                // When both contact flags are true, the Critical value written just above is
                // immediately replaced here.
                alarmData.Data.LowCellResistanceAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }

            // Check Latch
            if (fas.LatchEvent)
            {
                alarmData.Data.LowCellResistanceAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.LowCellResistanceAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

            // Check I. Threshold
            if (fas.IndividualThresholdAssigned)
            {
                alarmData.Data.LowCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// Maps fas onto the HighCellTemperature enable, reporting, contact, latch and
        /// individual-threshold fields. The contact is the only one of the five that a call may
        /// leave unchanged. Example: AlarmEnabled true, ReportEnabled true, no contact flags,
        /// LatchEvent true and IndividualThresholdAssigned true give Enabled, Enabled, contact
        /// unchanged, Latched, Enabled.
        /// </summary>
        private static void PopulateDefaultValuesToHighCellTemp(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Check Enable Alarm Status
            if (fas.AlarmEnabled)
            {
                alarmData.Data.HighCellTemperatureAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighCellTemperatureAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            // Check Enable Reporting Status
            if (fas.ReportEnabled)
            {
                alarmData.Data.HighCellTemperatureAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighCellTemperatureAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Check Critical
            if (fas.CriticalContact)
            {
                alarmData.Data.HighCellTemperatureAlarmContact = EnumStringAlarmMaintenance.Critical;
            }

            // Check Maintenance
            if (fas.MaintenanceContact)
            {
                alarmData.Data.HighCellTemperatureAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }

            // Check Latch
            if (fas.LatchEvent)
            {
                // LatchEvent true maps to Latched and false to UnLatched, so this field always
                // reflects the current flag after the call.
                alarmData.Data.HighCellTemperatureAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.HighCellTemperatureAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

            // Check I. Threshold
            if (fas.IndividualThresholdAssigned)
            {
                alarmData.Data.HighCellTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.HighCellTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// Mirrors the high cell temperature method for the LowCellTemperature fields and writes
        /// five settings, the contact conditionally. Example: AlarmEnabled false, ReportEnabled
        /// false, CriticalContact true, MaintenanceContact false, LatchEvent true and
        /// IndividualThresholdAssigned false give Disabled, Disabled, Critical, Latched, Disabled.
        /// </summary>
        private static void PopulateDefaultValuesToLowCellTemp(ref StringAlarmBO alarmData, CFloatAlarmSettings fas)
        {
            // Check Enable Alarm Status
            if (fas.AlarmEnabled)
            {
                alarmData.Data.LowCellTemperatureAlarmEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowCellTemperatureAlarmEnable = EnumStringAlarmConfigState.Disabled;
            }

            // Check Enable Reporting Status
            if (fas.ReportEnabled)
            {
                alarmData.Data.LowCellTemperatureAlarmReporting = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowCellTemperatureAlarmReporting = EnumStringAlarmConfigState.Disabled;
            }

            // Check Critical
            if (fas.CriticalContact)
            {
                alarmData.Data.LowCellTemperatureAlarmContact = EnumStringAlarmMaintenance.Critical;
            }

            // Check Maintenance
            if (fas.MaintenanceContact)
            {
                alarmData.Data.LowCellTemperatureAlarmContact = EnumStringAlarmMaintenance.Maintenance;
            }

            // Check Latch
            if (fas.LatchEvent)
            {
                alarmData.Data.LowCellTemperatureAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            }
            else
            {
                alarmData.Data.LowCellTemperatureAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;
            }

            // Check I. Threshold
            if (fas.IndividualThresholdAssigned)
            {
                // This threshold write comes last and is independent of the other flags, so it
                // reflects only IndividualThresholdAssigned.
                alarmData.Data.LowCellTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Enabled;
            }
            else
            {
                alarmData.Data.LowCellTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            }
        }
        #endregion
    }
}
