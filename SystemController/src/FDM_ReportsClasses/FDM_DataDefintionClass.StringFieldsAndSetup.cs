/*
 * Maps battery string event identifiers to the data points that describe each event and the live
 * reading shown with it, and writes a battery string's setup to a device through a vClient. The
 * static CDataPointInfo fields below are the shared state: each one supplies the report ID, field
 * offset and field width that the lookups return and the setup method addresses.
 * Setup_BatteryString_WriteReq writes the fields one after another and stops at the first failure.
 * It finishes by read-modify-writing the attribute flags and then asking the client to update its
 * cache for the string's report.
 */
using System;
using PelnoRen;
using NordeTra.FdmHelpers;
using BLayer.HW.HardwareSetup;
using BLayer.VOW.Entities;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        #region ReportIDs

        public partial class Strings_Configuration
        {
            #region logging data


            #region event id lookup

            /// <summary>
            /// Returns the event data point that matches eventType, so a caller can find where that
            /// event's state lives in the device reports. Each listed identifier has its own field;
            /// no two cases share one. The result is whatever object the matching static field
            /// holds at the time of the call.
            /// </summary>
            public static CDataPointInfo CheckFDMField_Event(Enum_EventIdentifier eventType)
            {
                // Stays null for any identifier the switch does not list, so callers must check
                // for null before reading ReportID or FieldOffset.
                CDataPointInfo newDataPointInfo = null;
                switch (eventType)
                {
                    case Enum_EventIdentifier.HighAmbientTemperature:
                        newDataPointInfo = m_String__evt_bstg_highAmbientTemperature; break;
                    case Enum_EventIdentifier.LowAmbientTemperature:
                        newDataPointInfo = m_String__evt_bstg_lowAmbientTemperature; break;
                    case Enum_EventIdentifier.HighAmbientTemperature2:
                        newDataPointInfo = m_String__evt_bstg_highAmbientTemperature2; break;
                    case Enum_EventIdentifier.LowAmbientTemperature2:
                        newDataPointInfo = m_String__evt_bstg_lowAmbientTemperature2; break;
                    case Enum_EventIdentifier.LowOverallVoltage:
                        newDataPointInfo = m_String__evt_bstg_lowOverallVoltage; break;
                    case Enum_EventIdentifier.HighOverallVoltage:
                        newDataPointInfo = m_String__evt_bstg_highOverallVoltage; break;
                    case Enum_EventIdentifier.HighStringCurrent:
                        newDataPointInfo = m_String__evt_bstg_highStringCurrent; break;
                    case Enum_EventIdentifier.LowFloatCurrent:
                        newDataPointInfo = m_String__evt_bstg_lowFloatCurrent; break;
                    case Enum_EventIdentifier.HighFloatCurrent:
                        newDataPointInfo = m_String__evt_bstg_highFloatCurrent; break;
                    case Enum_EventIdentifier.HighRippleCurrent:
                        newDataPointInfo = m_String__evt_bstg_highRippleCurrent; break;
                    case Enum_EventIdentifier.StringDischargeDetected:
                        newDataPointInfo = m_String__evt_bstg_dischargeDetected; break;
                    case Enum_EventIdentifier.StringDischargeMaxTimeExceeded:
                        newDataPointInfo = m_String__evt_bstg_dischargeMaxTimeExceeded; break;
                    case Enum_EventIdentifier.StringDischargeLowOverallVoltage:
                        newDataPointInfo = m_String__evt_bstg_dischargeLowOverallVoltage; break;
                    case Enum_EventIdentifier.StringDischargeHighCurrent:
                        newDataPointInfo = m_String__evt_bstg_DischargeHighStringCurrent; break;
                    case Enum_EventIdentifier.StringMaxCellToCellTempDeviationExceeded:
                        newDataPointInfo = m_String__evt_bstg_maxCellToCellTemperatureDeviationExceeded; break;
                    case Enum_EventIdentifier.StringMaxCellToAmbientTempDeviationExceeded:
                        newDataPointInfo = m_String__evt_bstg_maxCellToAmbientTemperatureDeviationExceeded; break;
                    case Enum_EventIdentifier.StringThermalRunawayDetected:
                        newDataPointInfo = m_String__evt_bstg_ThermalRunawayDetected; break;
                    case Enum_EventIdentifier.StringEqualizeMode:
                        newDataPointInfo = m_String__evt_bstg_equalizeMode; break;
                    case Enum_EventIdentifier.StringOfflineMode:
                        newDataPointInfo = m_String__evt_bstg_offlineMode; break;
                    case Enum_EventIdentifier.StringThermalRunawayChargerCurrentLevel1:
                        newDataPointInfo = m_String__evt_bstg_btrm_chargerCurrentLevel1; break;
                    case Enum_EventIdentifier.StringThermalRunawayChargerCurrentLevel2:
                        newDataPointInfo = m_String__evt_bstg_btrm_chargerCurrentLevel2; break;
                    case Enum_EventIdentifier.StringThermalRunawayCellToCellTemperature:
                        newDataPointInfo = m_String__evt_bstg_btrm_cellToCellTemperature; break;
                    case Enum_EventIdentifier.StringThermalRunawayCellToAmbientTemperature:
                        newDataPointInfo = m_String__evt_bstg_btrm_cellToAmbientTemperature; break;
                    // Identifiers outside the string events above, for example cell-level events,
                    // fall here and the method returns null.
                    default:
                        break;
                }
                return newDataPointInfo;
            }


            /// <summary>
            /// Returns the reading data point that gives context to an event, such as the measured
            /// value that tripped an alarm. Unlike CheckFDMField_Event, several events share one
            /// reading. For example, LowOverallVoltage and HighOverallVoltage both return the
            /// overall voltage point, and all four ambient temperature events return the ambient
            /// temperature point.
            /// </summary>
            public static CDataPointInfo CheckFDMField_ActualReadings(Enum_EventIdentifier eventType)
            {
                CDataPointInfo newDataPointInfo = null;
                switch (eventType)
                {
                    case Enum_EventIdentifier.HighAmbientTemperature:
                    case Enum_EventIdentifier.LowAmbientTemperature:
                    case Enum_EventIdentifier.HighAmbientTemperature2:
                    case Enum_EventIdentifier.LowAmbientTemperature2:
                        newDataPointInfo = m_String__val_bstg_tmp_ambientTemperature; break;
                    case Enum_EventIdentifier.LowOverallVoltage :
                    case Enum_EventIdentifier.HighOverallVoltage:
                        newDataPointInfo = m_String__val_bstg_ep_overallVoltage; break;
                    case Enum_EventIdentifier.HighStringCurrent:
                        newDataPointInfo = m_String__val_bstg_ec_stringCurrent; break;
                    case Enum_EventIdentifier.LowFloatCurrent:
                    case Enum_EventIdentifier.HighFloatCurrent:
                        newDataPointInfo = m_String__val_bstg_ec_floatCurrent; break;
                    case Enum_EventIdentifier.HighRippleCurrent:
                        newDataPointInfo = m_String__val_bstg_ec_rippleCurrent; break;
                    // Discharge detection and discharge max time both report the overall voltage
                    // point, the same one as the low-voltage discharge case below. Discharge high
                    // current reports the string current point instead.
                    case Enum_EventIdentifier.StringDischargeDetected:
                    case Enum_EventIdentifier.StringDischargeMaxTimeExceeded:
                        newDataPointInfo = m_String__val_bstg_ep_overallVoltage; break;
                    case Enum_EventIdentifier.StringDischargeLowOverallVoltage:
                        newDataPointInfo = m_String__val_bstg_ep_overallVoltage; break;
                    case Enum_EventIdentifier.StringDischargeHighCurrent:
                        newDataPointInfo = m_String__val_bstg_ec_stringCurrent; break;
                    // The cell-to-cell and cell-to-ambient deviation events, and thermal runaway
                    // detection, all resolve to the ambient temperature reading rather than to a
                    // per-cell point.
                    case Enum_EventIdentifier.StringMaxCellToCellTempDeviationExceeded:
                    case Enum_EventIdentifier.StringMaxCellToAmbientTempDeviationExceeded:
                        newDataPointInfo = m_String__val_bstg_tmp_ambientTemperature; break;
                    case Enum_EventIdentifier.StringThermalRunawayDetected:
                        newDataPointInfo = m_String__val_bstg_tmp_ambientTemperature; break;
                    // Equalize and offline mode are listed but have no reading, so they leave the
                    // result null, the same as unlisted identifiers reaching default.
                    case Enum_EventIdentifier.StringEqualizeMode:
                    case Enum_EventIdentifier.StringOfflineMode:
                        break;
                    default:
                        break;
                }
                return newDataPointInfo;
            }
            #endregion

            #region battery string setup

            /// <summary>
            /// Writes every configuration field from info to the string at address MMX, at security
            /// level 4, in a fixed order. Each step runs only while success is still true, so the
            /// first failing write skips all later ones, and its error code is the value returned.
            /// Earlier writes are not rolled back, so a failure partway leaves the device partly
            /// updated. When every step succeeds, the result is the code returned by the final
            /// cache update.
            /// </summary>
            public static V_ErrorCodes Setup_BatteryString_WriteReq(vClient client, ushort MMX, BatteryString_WriteReq info, bool includeStringName)
            {
                // Unknown is only returned if no step assigns errorCode. That cannot happen,
                // because with includeStringName false, success starts true and the installation
                // date write always runs.
                V_ErrorCodes errorCode = V_ErrorCodes.Unknown;
                ushort reportId;
                ushort fieldOffset;
                ushort fieldWidth;
                ushort[] values;
                // Gates every following block. It starts true so the chain still runs when the
                // string name step is skipped.
                bool success = true;

                // The string name is written only on request, so a caller can update the other
                // settings without overwriting the stored name.
                if (includeStringName)
                {
                    reportId = m_ConfigurationOfString__str_bstg_stringName.ReportID;
                    fieldOffset = m_ConfigurationOfString__str_bstg_stringName.FieldOffset;
                    fieldWidth = m_ConfigurationOfString__str_bstg_stringName.FieldWidth;
                    // Send_String takes the field width so the text fits the allotted field; the
                    // name goes to the string name point's report and offset.
                    errorCode = client.Send_String(info.m_batteryStringName, reportId, fieldOffset, MMX, EnumSecLevel.Level4, fieldWidth);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    reportId = m_ConfigurationOfString__val_bstg_tm_installationDate.ReportID;
                    fieldOffset = m_ConfigurationOfString__val_bstg_tm_installationDate.FieldOffset;
                    // The installation date becomes a ushort array through vUnixDateTime. The
                    // write below passes a fixed width of 2 rather than the data point's
                    // FieldWidth.
                    values = vUnixDateTime.ConvertToUnixDateTimeArray(info.m_installationDate);
                    // The offset is cast to byte, so a field offset must lie in 0 to 255 for the
                    // write to reach the intended field.
                    errorCode = client.writeServer(reportId, (byte)fieldOffset, values, (byte)2, MMX, EnumSecLevel.Level4);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    // Model number and manufacturer are text fields written through Send_String,
                    // with the same width handling as the string name.
                    reportId = m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber.ReportID;
                    fieldOffset = m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber.FieldOffset;
                    fieldWidth = m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber.FieldWidth;
                    errorCode = client.Send_String(info.m_cellModelNumber, reportId, fieldOffset, MMX, EnumSecLevel.Level4, fieldWidth);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    reportId = m_ConfigurationOfString__str_bstg_cellMonoblocManufacture.ReportID;
                    fieldOffset = m_ConfigurationOfString__str_bstg_cellMonoblocManufacture.FieldOffset;
                    fieldWidth = m_ConfigurationOfString__str_bstg_cellMonoblocManufacture.FieldWidth;
                    errorCode = client.Send_String(info.m_cellManufacturer, reportId, fieldOffset, MMX, EnumSecLevel.Level4, fieldWidth);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    reportId = m_ConfigurationOfString__val_bstg_cellMonoblocRating.ReportID;
                    fieldOffset = m_ConfigurationOfString__val_bstg_cellMonoblocRating.FieldOffset;
                    fieldWidth = m_ConfigurationOfString__val_bstg_cellMonoblocRating.FieldWidth;
                    // Capacity, voltage, baseline resistance and measurement point count each go
                    // out as a one-element array, with the data point's FieldWidth given as the
                    // write width.
                    values = new ushort[] { info.m_cellCapacity };
                    errorCode = client.writeServer(reportId, (byte)fieldOffset, values, (byte)fieldWidth, MMX, EnumSecLevel.Level4);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    reportId = m_ConfigurationOfString__val_bstg_cellMonoblocVoltage.ReportID;
                    fieldOffset = m_ConfigurationOfString__val_bstg_cellMonoblocVoltage.FieldOffset;
                    fieldWidth = m_ConfigurationOfString__val_bstg_cellMonoblocVoltage.FieldWidth;
                    values = new ushort[] { info.m_cellVoltage };
                    errorCode = client.writeServer(reportId, (byte)fieldOffset, values, (byte)fieldWidth, MMX, EnumSecLevel.Level4);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    reportId = m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance.ReportID;
                    fieldOffset = m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance.FieldOffset;
                    fieldWidth = m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance.FieldWidth;
                    values = new ushort[] { info.m_cellBaseLineResistance };
                    errorCode = client.writeServer(reportId, (byte)fieldOffset, values, (byte)fieldWidth, MMX, EnumSecLevel.Level4);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    reportId = m_ConfigurationOfString__val_bstg_totalMeasurementPoints.ReportID;
                    fieldOffset = m_ConfigurationOfString__val_bstg_totalMeasurementPoints.FieldOffset;
                    fieldWidth = m_ConfigurationOfString__val_bstg_totalMeasurementPoints.FieldWidth;
                    values = new ushort[] { info.m_totalMeasurementPoints };
                    errorCode = client.writeServer(reportId, (byte)fieldOffset, values, (byte)fieldWidth, MMX, EnumSecLevel.Level4);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    // The monitoring enable flags and the ambient temperature count share this
                    // data point. They are written as two consecutive words starting at its
                    // offset.
                    reportId = m_ConfigurationOfString__OptionalParametersEnable.ReportID;
                    fieldOffset = m_ConfigurationOfString__OptionalParametersEnable.FieldOffset;
                    // The helper packs the six monitoring switches into one word, which RawData
                    // exposes below.
                    vHelper_StringConfigurationMonitoring monitoring = new vHelper_StringConfigurationMonitoring();
                    // Each switch becomes 1 only when its setting equals
                    // EnumMonitorEnable.Enabled; any other value gives 0.
                    monitoring.StringCurrentMonitoring = (ushort)(info.m_enable_StringCurrentMonitoring == EnumMonitorEnable.Enabled ? 1 : 0);
                    monitoring.FloatCurrentMonitoring = (ushort)(info.m_enable_FloatCurrentMonitoring == EnumMonitorEnable.Enabled ? 1 : 0);
                    monitoring.RippleCurrentMonitoring = (ushort)(info.m_enable_RippleCurrentMonitoring == EnumMonitorEnable.Enabled ? 1 : 0);
                    monitoring.AmbientTemperatureMonitoring = (ushort)(info.m_enable_AmbientTempMonitoring == EnumMonitorEnable.Enabled ? 1 : 0);
                    monitoring.IndividualCellTemperatureMonitoring = (ushort)(info.m_enable_IndividualCellTempMonitoring == EnumMonitorEnable.Enabled ? 1 : 0);
                    monitoring.IntercellResistanceMonitoring = (ushort)(info.m_enable_IntercellResistanceMonitoring == EnumMonitorEnable.Enabled ? 1 : 0);
                    // Word 0 holds the packed flags and word 1 the ambient temperature count. For
                    // example, with only string and float current monitoring enabled and two
                    // probes, the values are RawData and 2.
                    values = new ushort[] { monitoring.RawData, info.m_ambientTemperatureCount };
                    errorCode = client.writeServer(reportId, (byte)fieldOffset, values, (byte)2, MMX, EnumSecLevel.Level4);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    // The three CT multiplier writes share one pattern. The array is sized by
                    // FieldWidth and only element 0 gets the multiplier; the rest keep their
                    // default of 0. For example, a width of 2 and a multiplier of 5 send {5, 0}.
                    reportId = StringCTMulitplier.ReportID;
                    fieldOffset = StringCTMulitplier.FieldOffset;
                    fieldWidth = StringCTMulitplier.FieldWidth;
                    // With a FieldWidth of 0 this array would be empty and the assignment to
                    // values[0] would throw IndexOutOfRangeException.
                    values = new ushort[fieldWidth];
                    values[0] = info.m_stringCurrentMultiplier;
                    errorCode = client.writeServer(reportId, (byte)fieldOffset, values, (byte)fieldWidth, MMX, EnumSecLevel.Level4);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    reportId = FloatCTMultiplier.ReportID;
                    fieldOffset = FloatCTMultiplier.FieldOffset;
                    fieldWidth = FloatCTMultiplier.FieldWidth;
                    values = new ushort[fieldWidth];
                    values[0] = info.m_floatCurrentMultiplier;
                    errorCode = client.writeServer(reportId, (byte)fieldOffset, values, (byte)fieldWidth, MMX, EnumSecLevel.Level4);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    reportId = RippleCTMultiplier.ReportID;
                    fieldOffset = RippleCTMultiplier.FieldOffset;
                    fieldWidth = RippleCTMultiplier.FieldWidth;
                    values = new ushort[fieldWidth];
                    values[0] = info.m_rippleCurrentMultiplier;
                    errorCode = client.writeServer(reportId, (byte)fieldOffset, values, (byte)fieldWidth, MMX, EnumSecLevel.Level4);
                    success = errorCode == V_ErrorCodes.NoError;
                }

                if (success)
                {
                    // The attributes word is read first and then changed, so flag bits other than
                    // clone enable and maintenance mode keep the values the device already holds.
                    reportId = Attributes.ReportID;
                    fieldOffset = Attributes.FieldOffset;
                    fieldWidth = Attributes.FieldWidth;
                    ushort[] currentAttributes = new ushort[1];
                    // readCache's result is converted through ushort into V_ErrorCodes, so the
                    // read's status joins the same success chain as the writes.
                    errorCode = (V_ErrorCodes)(ushort)client.readCache(currentAttributes, reportId, (byte)fieldOffset, MMX, fieldWidth);
                    success = errorCode == V_ErrorCodes.NoError;
                    // The word is converted to flags even when the read failed, but that value is
                    // used only when success is true.
                    Enum_BatteryStringOperatingModeAttributes attributes = (Enum_BatteryStringOperatingModeAttributes)currentAttributes[0];
                    if (success)
                    {
                        // Each setting either sets or clears its single bit, leaving every other
                        // bit of the word as it was read.
                        if (info.m_cloneEnabled == EnumMonitorEnable.Enabled)
                        {
                            attributes |= Enum_BatteryStringOperatingModeAttributes.CloneEnable;
                        }
                        else
                        {
                            attributes &= ~Enum_BatteryStringOperatingModeAttributes.CloneEnable;
                        }
                        if (info.m_maintenanceModeEnabled == EnumMonitorEnable.Enabled)
                        {
                            attributes |= Enum_BatteryStringOperatingModeAttributes.MaintenanceMode;
                        }
                        else
                        {
                            attributes &= ~Enum_BatteryStringOperatingModeAttributes.MaintenanceMode;
                        }
                    }
                    // The write happens only when a flag actually changed. For example, if clone
                    // enable is already set and the request asks for it enabled, and maintenance
                    // mode is clear and stays disabled, nothing is written, and errorCode keeps
                    // the NoError from the read.
                    if (success && (int)attributes != currentAttributes[0])
                    {
                        values = new ushort[fieldWidth];
                        values[0] = (ushort)attributes;
                        errorCode = client.writeServer(reportId, (byte)fieldOffset, values, (byte)fieldWidth, MMX, EnumSecLevel.Level4);
                        success = errorCode == V_ErrorCodes.NoError;
                    }
                }

                // After all writes succeed, the cache update for the string name's report runs.
                // MMX is passed twice, and the update's result becomes the return value whether it
                // succeeds or fails.
                if (success)
                {
                    reportId = m_ConfigurationOfString__str_bstg_stringName.ReportID;
                    errorCode = client.updateCache(reportId, EnumSecLevel.Level4, MMX, MMX);
                }

                // This is the first failing step's code, or the cache update's code when every
                // step succeeded.
                return errorCode;
            }
            #endregion

            #region loging - FDM_Configuration

            #region HistoricalLogging
            /// <summary>
            /// These two remaining-time points are public, so code outside this class can read the
            /// countdowns for the historical and resistance logs directly.
            /// </summary>
            public static CDataPointInfo m_LoggingControlOfString__historicalDataTimeRemaingUntilLog = new CDataPointInfo();

            public static CDataPointInfo m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog = new CDataPointInfo();

            /// <summary>
            /// Historical log control, day, interval and time of day together describe the
            /// historical logging schedule.
            /// </summary>
            private static CDataPointInfo m_LoggingControlOfString__historicalLogControl = new CDataPointInfo();

            private static CDataPointInfo m_LoggingControlOfString__historicalLogDay = new CDataPointInfo();
            private static CDataPointInfo m_LoggingControlOfString__historicalLogInterval = new CDataPointInfo();
            private static CDataPointInfo m_LoggingControlOfString__historicalLogTimeOfDay = new CDataPointInfo();
            #endregion

                #region ResistanceLogging

            /// <summary>
            /// Resistance test frequency, mode and log control, with the day, interval and time of
            /// day below, describe the resistance logging schedule.
            /// </summary>
            private static CDataPointInfo m_LoggingControlOfString__resistanceTestFrequency = new CDataPointInfo();
            private static CDataPointInfo m_LoggingControlOfString__resistanceTestMode = new CDataPointInfo();

            private static CDataPointInfo m_LoggingControlOfString__resistanceTestLogControl = new CDataPointInfo();
            private static CDataPointInfo m_LoggingControlOfString__resistanceLogDay = new CDataPointInfo();
            private static CDataPointInfo m_LoggingControlOfString__resistanceLogInterval = new CDataPointInfo();
            private static CDataPointInfo m_LoggingControlOfString__resistanceLogTimeOfDay = new CDataPointInfo();
            #endregion

            #endregion

            #region String information

            #region 'val_' data

            /// <summary>
            /// Battery and string identifier points. The string ID is public, so other classes can
            /// address it directly.
            /// </summary>
            private static CDataPointInfo m_String__val_bstg_batteryID = new CDataPointInfo();
            public static CDataPointInfo m_String__val_bstg_stringID = new CDataPointInfo();

            /// <summary>
            /// Setup_BatteryString_WriteReq writes the installation date and string name at these
            /// points. The name point's report ID is also the one whose cache gets refreshed at the
            /// end of setup.
            /// </summary>
            private static CDataPointInfo m_ConfigurationOfString__val_bstg_tm_installationDate = new CDataPointInfo();
            private static CDataPointInfo m_ConfigurationOfString__str_bstg_stringName = new CDataPointInfo();

            /// Ambient Temp
            private static CDataPointInfo m_String__val_bstg_tmp_ambientTemperature = new CDataPointInfo();

            /// Voltages
            private static CDataPointInfo m_String__val_bstg_ep_overallVoltage = new CDataPointInfo();

            /// String Current
            private static CDataPointInfo m_String__val_bstg_ec_stringCurrent = new CDataPointInfo();
            /// Float Current
            private static CDataPointInfo m_String__val_bstg_ec_floatCurrent = new CDataPointInfo();
            /// Ripple Current
            private static CDataPointInfo m_String__val_bstg_ec_rippleCurrent = new CDataPointInfo();

            /// <summary>
            /// Count of active alarms on the string, kept with the other read-only value points.
            /// </summary>
            private static CDataPointInfo m_String__val_bstg_totalActiveAlarmsOnString = new CDataPointInfo();


            #endregion


            #region set by reset button

            /// <summary>
            /// Operating mode, override normalization, time-to-go, amp-hours remaining and the
            /// discharge and normalize timers are grouped as the values a reset affects.
            /// </summary>
            private static CDataPointInfo m_StateOfString__st_bstg_operatingMode = new CDataPointInfo();

            private static CDataPointInfo m_st_bstg_overrideNormalization = new CDataPointInfo();

            private static CDataPointInfo m_StateOfString__val_bstg_tm_stringTimeToGo = new CDataPointInfo();
            private static CDataPointInfo m_StateOfString__val_bstg_ampHoursRemainingOnString = new CDataPointInfo();

            private static CDataPointInfo m_StateOfString__val_bstg_tm_discharge = new CDataPointInfo();
            private static CDataPointInfo m_StateOfString__val_bstg_tm_resistanceTestNormalize = new CDataPointInfo();
            private static CDataPointInfo m_StateOfString__val_bstg_tm_dischargeNormalize = new CDataPointInfo();

            /// <summary>
            /// Resistance test control point, kept next to the reset group; a separate state point
            /// of the same kind appears further down.
            /// </summary>
            private static CDataPointInfo m_ConfigurationOfString__val_bstg_resistanceTestControl = new CDataPointInfo();

            #region StartupInformation

            /// <summary>
            /// Startup information text and date fields; the name part after the double underscore
            /// marks the data each field holds.
            /// </summary>
            private static CDataPointInfo m_StringStartupInformation__str_bstg_startupEngineerName = new CDataPointInfo();
            private static CDataPointInfo m_StringStartupInformation__str_bstg_startupCompanyName = new CDataPointInfo();
            private static CDataPointInfo m_StringStartupInformation__str_bstg_startupCompanyStreetAddress = new CDataPointInfo();
            private static CDataPointInfo m_StringStartupInformation_004__str_bstg_startupCompanyCity = new CDataPointInfo();
            private static CDataPointInfo m_StringStartupInformation_004__str_bstg_startupCompanyState = new CDataPointInfo();
            private static CDataPointInfo m_StringStartupInformation_004__str_bstg_startupCompanyZipCode = new CDataPointInfo();
            private static CDataPointInfo m_StringStartupInformation_004__str_bstg_startupEngineerPhoneNumber = new CDataPointInfo();

            private static CDataPointInfo m_StringStartupInformation_005__str_bstg_startEngineerEMailAddress = new CDataPointInfo();
            private static CDataPointInfo m_StringStartupInformation_005__str_bstg_startupPOnumber = new CDataPointInfo();
            private static CDataPointInfo m_StringStartupInformation_005__val_bstg_tm_startupDate = new CDataPointInfo();

            /// <summary>
            /// Commissioned status, stored with the startup record.
            /// </summary>
            private static CDataPointInfo m_StringStartupInformation_005__st_bstg_commissionedStatus = new CDataPointInfo();

            /// <summary>
            /// Control points for resetting alarms, starting a resistance test and taking a history
            /// snapshot on the string.
            /// </summary>
            private static CDataPointInfo m_String__st_bstg_resetAlarmsOnString = new CDataPointInfo();

            private static CDataPointInfo m_String__st_bstg_resistanceTestControl = new CDataPointInfo();

            private static CDataPointInfo m_String__st_bstg_historySnapshot = new CDataPointInfo();

            #endregion

            #endregion

            #region events

            #region temps

            /// <summary>
            /// Event data points returned by CheckFDMField_Event. Each one matches one
            /// Enum_EventIdentifier case, so adding an event needs both a field here and a case in
            /// that switch.
            /// </summary>
            private static CDataPointInfo m_String__evt_bstg_lowAmbientTemperature = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_highAmbientTemperature = new CDataPointInfo();

            private static CDataPointInfo m_String__evt_bstg_lowAmbientTemperature2 = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_highAmbientTemperature2 = new CDataPointInfo();

            #endregion

            #region voltage
            /// <summary>
            /// Overall voltage limit events, returned for LowOverallVoltage and HighOverallVoltage.
            /// </summary>
            private static CDataPointInfo m_String__evt_bstg_lowOverallVoltage = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_highOverallVoltage = new CDataPointInfo();
            #endregion

            #region current
            /// <summary>
            /// Current limit events. Float current has both low and high points, while string and
            /// ripple current have only high points.
            /// </summary>
            private static CDataPointInfo m_String__evt_bstg_highStringCurrent = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_lowFloatCurrent = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_highFloatCurrent = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_highRippleCurrent = new CDataPointInfo();
            #endregion

            #region detection
            /// <summary>
            /// Discharge, temperature deviation and thermal runaway detection events. Their reading
            /// counterparts are chosen by CheckFDMField_ActualReadings.
            /// </summary>
            private static CDataPointInfo m_String__evt_bstg_dischargeDetected = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_dischargeMaxTimeExceeded = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_dischargeLowOverallVoltage = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_DischargeHighStringCurrent = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_maxCellToCellTemperatureDeviationExceeded = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_maxCellToAmbientTemperatureDeviationExceeded = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_ThermalRunawayDetected = new CDataPointInfo();
            #endregion

            #region btrm

            /// <summary>
            /// Thermal runaway sub-events for cell temperature deviation and the two charger
            /// current levels; CheckFDMField_ActualReadings gives no reading for these.
            /// </summary>
            private static CDataPointInfo m_String__evt_bstg_btrm_cellToAmbientTemperature = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_btrm_cellToCellTemperature = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_btrm_chargerCurrentLevel1 = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_btrm_chargerCurrentLevel2 = new CDataPointInfo();

            #endregion

            /// <summary>
            /// Mode events for equalize and offline operation; both return null from the readings
            /// lookup.
            /// </summary>
            private static CDataPointInfo m_String__evt_bstg_equalizeMode = new CDataPointInfo();
            private static CDataPointInfo m_String__evt_bstg_offlineMode = new CDataPointInfo();

            #endregion

            #region BaselineDates

            /// <summary>
            /// Baseline date points for the low and high limits of each measured quantity. All
            /// except the cell voltage low date are public.
            /// </summary>
            private static CDataPointInfo m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate = new CDataPointInfo();
            public static CDataPointInfo m_IndividualBaselineDates__val_bstg_tm_cellVoltageHighBaselineDate = new CDataPointInfo();
            public static CDataPointInfo m_IndividualBaselineDates__val_bstg_tm_cellTemperatureLowBaselineDate = new CDataPointInfo();
            public static CDataPointInfo m_IndividualBaselineDates__val_bstg_tm_cellTemperatureHighBaselineDate = new CDataPointInfo();
            public static CDataPointInfo m_IndividualBaselineDates__val_bstg_tm_cellResistanceLowBaselineDate = new CDataPointInfo();
            public static CDataPointInfo m_IndividualBaselineDates__val_bstg_tm_cellResistanceHighBaselineDate = new CDataPointInfo();
            public static CDataPointInfo m_IndividualBaselineDates__val_bstg_tm_intercellResistanceHighBaselineDate = new CDataPointInfo();
            public static CDataPointInfo m_IndividualBaselineDates__val_bstg_tm_intertierResistanceHighBaselineDate = new CDataPointInfo();

            public static CDataPointInfo m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureLowBaselineDate = new CDataPointInfo();

            public static CDataPointInfo m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureHighBaselineDate = new CDataPointInfo();

            #endregion
            #endregion



            #region Attribute Type

            private static CDataPointInfo m_ConfigurationOfString__st_bstg_attributes = new CDataPointInfo();

            #endregion

            #region Ambient and String Configuration

            /// <summary>
            /// Ambient temperature probe and CT multiplier configuration points.
            /// </summary>
            private static CDataPointInfo m_ConfigurationOfString__val_bstg_ambientTemperatureProbe = new CDataPointInfo();
            private static CDataPointInfo m_ConfigurationOfString__val_bstg_stringCTMulitplier = new CDataPointInfo();
            private static CDataPointInfo m_ConfigurationOfString__val_bstg_floatCTMultiplier = new CDataPointInfo();
            private static CDataPointInfo m_ConfigurationOfString__val_bstg_rippleCTMultiplier = new CDataPointInfo();

            #endregion

            #region Miscellaneous Configuration

            /// <summary>
            /// This point's offset starts a two-word write: the packed monitoring flags followed by
            /// the ambient temperature count.
            /// </summary>
            private static CDataPointInfo m_ConfigurationOfString__OptionalParametersEnable = new CDataPointInfo();
            /// <summary>
            /// Cell or monobloc model, manufacturer, rating, voltage, baseline resistance and
            /// measurement point count. Setup_BatteryString_WriteReq writes these in this order,
            /// after the installation date.
            /// </summary>
            private static CDataPointInfo m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber = new CDataPointInfo();
            private static CDataPointInfo m_ConfigurationOfString__str_bstg_cellMonoblocManufacture = new CDataPointInfo();
            private static CDataPointInfo m_ConfigurationOfString__val_bstg_cellMonoblocRating = new CDataPointInfo();
            private static CDataPointInfo m_ConfigurationOfString__val_bstg_cellMonoblocVoltage = new CDataPointInfo();
            private static CDataPointInfo m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance = new CDataPointInfo();
            private static CDataPointInfo m_ConfigurationOfString__val_bstg_totalMeasurementPoints = new CDataPointInfo();

            #endregion
            #endregion
        }
        #endregion

    }
}
