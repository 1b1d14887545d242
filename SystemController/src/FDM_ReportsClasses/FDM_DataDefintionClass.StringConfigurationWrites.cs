/*
 * Records where each of a battery string's data points lives on the server, and writes selected
 * string settings and controls back to it. Initialize passes each CFDMGUIDs entry to the client
 * along with a local descriptor object. The write methods then read ReportID, FieldOffset and
 * FieldWidth from those descriptors to address their data. Every write goes through
 * client.writeServer or client.Send_String at EL_System level, aimed at the unit chosen by MMX.
 * The two resistance-test writers also call client.updateCache for the same report after a
 * successful write. Results come back as V_ErrorCodes, except in the snapshot writer, which turns
 * them into a bool.
 */
using System;
using BLayer.VOW.Entities;
namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class Strings_Configuration
        {

            /// <summary>
            /// Each call hands the client a schema GUID together with the descriptor that holds
            /// report ID, field offset and field width for that point. The writer methods below
            /// address the server using descriptors of this kind, so run this with the client
            /// before calling them.
            /// </summary>
            public static void Initialize(PelnoRen.vClient client)//This function is initializing this class.
            {
                // Configuration of the string: name, installation date, and the cell or monobloc
                // model, maker, rating, voltage and baseline resistance.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__str_bstg_stringName, m_ConfigurationOfString__str_bstg_stringName);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__val_bstg_tm_installationDate, m_ConfigurationOfString__val_bstg_tm_installationDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber, m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__str_bstg_cellMonoblocManufacturer, m_ConfigurationOfString__str_bstg_cellMonoblocManufacture);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__val_bstg_cellMonoblocRating, m_ConfigurationOfString__val_bstg_cellMonoblocRating);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__val_bstg_cellMonoblocVoltage, m_ConfigurationOfString__val_bstg_cellMonoblocVoltage);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance, m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance);

              

                // The optional-parameter enable word sits next to the ambient probe and
                // measurement-point descriptors. Write_StringConfiguration writes the enable word
                // and the probe count as one two-word block.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__OptionalParametersEnable, m_ConfigurationOfString__OptionalParametersEnable);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__val_bstg_ambientTemperatureProbe, m_ConfigurationOfString__val_bstg_ambientTemperatureProbe);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__val_bstg_totalMeasurementPoints, m_ConfigurationOfString__val_bstg_totalMeasurementPoints);
                
                    
                // Live identity, measurement and control points for the string. The
                // history-snapshot and resistance-test-control descriptors registered here are the
                // ones the writers below read.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__val_bstg_batteryID, m_String__val_bstg_batteryID);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__val_bstg_stringID, m_String__val_bstg_stringID);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__val_bstg_tmp_ambientTemperature, m_String__val_bstg_tmp_ambientTemperature);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__val_bstg_ep_overallVoltage, m_String__val_bstg_ep_overallVoltage);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__val_bstg_ec_stringCurrent, m_String__val_bstg_ec_stringCurrent);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__val_bstg_ec_floatCurrent, m_String__val_bstg_ec_floatCurrent);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__val_bstg_ec_rippleCurrent, m_String__val_bstg_ec_rippleCurrent);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__val_bstg_totalActiveAlarmsOnString, m_String__val_bstg_totalActiveAlarmsOnString);
                // The GUID name carries "resetAck" while the local descriptor is named
                // resetAlarmsOnString. The pairing on this line is what links the two.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__st_bstg_resetAckAlarmsOnString, m_String__st_bstg_resetAlarmsOnString);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__st_bstg_resistanceTestControl, m_String__st_bstg_resistanceTestControl);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__st_bstg_historySnapshot, m_String__st_bstg_historySnapshot);

                // Alarm and event points for the string: ambient temperature limits, voltage and
                // current limits, discharge conditions, temperature deviations, thermal runaway
                // and operating modes.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_lowAmbientTemperature, m_String__evt_bstg_lowAmbientTemperature);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_highAmbientTemperature, m_String__evt_bstg_highAmbientTemperature);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_lowAmbientTemperature2, m_String__evt_bstg_lowAmbientTemperature2);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_highAmbientTemperature2, m_String__evt_bstg_highAmbientTemperature2);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_lowOverallVoltage, m_String__evt_bstg_lowOverallVoltage);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_highOverallVoltage, m_String__evt_bstg_highOverallVoltage);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_highStringCurrent, m_String__evt_bstg_highStringCurrent);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_lowFloatCurrent, m_String__evt_bstg_lowFloatCurrent);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_highFloatCurrent, m_String__evt_bstg_highFloatCurrent);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_highRippleCurrent, m_String__evt_bstg_highRippleCurrent);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_dischargeDetected, m_String__evt_bstg_dischargeDetected);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_dischargeMaxTimeExceeded, m_String__evt_bstg_dischargeMaxTimeExceeded);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_dischargeLowOverallVoltage, m_String__evt_bstg_dischargeLowOverallVoltage);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_DischargeHighStringCurrent, m_String__evt_bstg_DischargeHighStringCurrent);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_maxCellToCellTemperatureDeviationExceeded, m_String__evt_bstg_maxCellToCellTemperatureDeviationExceeded);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_maxCellToAmbientTemperatureDeviationExceeded, m_String__evt_bstg_maxCellToAmbientTemperatureDeviationExceeded);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_thermalRunawayDetected, m_String__evt_bstg_ThermalRunawayDetected);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_offlineMode, m_String__evt_bstg_offlineMode);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_equalizeMode, m_String__evt_bstg_equalizeMode);	
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_btrm_cellToAmbientTemperature, m_String__evt_bstg_btrm_cellToAmbientTemperature);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_btrm_cellToCellTemperature, m_String__evt_bstg_btrm_cellToCellTemperature);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_btrm_chargerCurrentLevelOne, m_String__evt_bstg_btrm_chargerCurrentLevel1);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__evt_bstg_btrm_chargerCurrentLevelTwo, m_String__evt_bstg_btrm_chargerCurrentLevel2);
                   

                // Dates of the low and high baselines for cell voltage, cell temperature, cell
                // resistance, intercell and intertier resistance, and ambient temperature.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate, m_IndividualBaselineDates__val_bstg_tm_cellVoltageLowBaselineDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_IndividualBaselineDates__val_bstg_tm_cellVoltageHighBaselineDate, m_IndividualBaselineDates__val_bstg_tm_cellVoltageHighBaselineDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_IndividualBaselineDates__val_bstg_tm_cellTemperatureLowBaselineDate, m_IndividualBaselineDates__val_bstg_tm_cellTemperatureLowBaselineDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_IndividualBaselineDates__val_bstg_tm_cellTemperatureHighBaselineDate, m_IndividualBaselineDates__val_bstg_tm_cellTemperatureHighBaselineDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_IndividualBaselineDates__val_bstg_tm_cellResistanceLowBaselineDate, m_IndividualBaselineDates__val_bstg_tm_cellResistanceLowBaselineDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_IndividualBaselineDates__val_bstg_tm_cellResistanceHighBaselineDate, m_IndividualBaselineDates__val_bstg_tm_cellResistanceHighBaselineDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_IndividualBaselineDates__val_bstg_tm_intercellResistanceHighBaselineDate, m_IndividualBaselineDates__val_bstg_tm_intercellResistanceHighBaselineDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_IndividualBaselineDates__val_bstg_tm_intertierResistanceHighBaselineDate, m_IndividualBaselineDates__val_bstg_tm_intertierResistanceHighBaselineDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureLowBaselineDate, m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureLowBaselineDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureHighBaselineDate, m_IndividualBaselineDates__val_bstg_tm_ambientTemperatureHighBaselineDate);
                
                
               

                // Start-up and commissioning details recorded for the string.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation__str_bstg_startupEngineerName, m_StringStartupInformation__str_bstg_startupEngineerName);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation__str_bstg_startupCompanyName, m_StringStartupInformation__str_bstg_startupCompanyName);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation__str_bstg_startupCompanyStreetAddress, m_StringStartupInformation__str_bstg_startupCompanyStreetAddress);
                // From here the GUIDs carry _005 and _006 suffixes, while the local descriptors
                // carry _004 and _005. Renaming either side must keep this exact pairing.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation_005__str_bstg_startupCompanyCity, m_StringStartupInformation_004__str_bstg_startupCompanyCity);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation_005__str_bstg_startupCompanyState, m_StringStartupInformation_004__str_bstg_startupCompanyState);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation_005__str_bstg_startupCompanyZipCode, m_StringStartupInformation_004__str_bstg_startupCompanyZipCode);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation_005__str_bstg_startupEngineerPhoneNumber, m_StringStartupInformation_004__str_bstg_startupEngineerPhoneNumber);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation_006__str_bstg_startEngineerEMailAddress, m_StringStartupInformation_005__str_bstg_startEngineerEMailAddress);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation_006__str_bstg_startupPOnumber, m_StringStartupInformation_005__str_bstg_startupPOnumber);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation_006__val_bstg_tm_startupDate, m_StringStartupInformation_005__val_bstg_tm_startupDate);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StringStartupInformation_006__st_bstg_commissionedStatus, m_StringStartupInformation_005__st_bstg_commissionedStatus);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__val_bstg_stringCTMulitplier, m_ConfigurationOfString__val_bstg_stringCTMulitplier);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__val_bstg_floatCTMultiplier, m_ConfigurationOfString__val_bstg_floatCTMultiplier);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__val_bstg_rippleCTMultiplier, m_ConfigurationOfString__val_bstg_rippleCTMultiplier);
                // The resistance-test control GUID was already registered at the
                // m_String__st_bstg_resistanceTestControl call above. This registers it again into
                // a second descriptor. Write_StringResistanceTest reads this second one, and
                // Write_ResistanceTest reads the first.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__st_bstg_resistanceTestControl, ConfigurationOfString__val_bstg_resistanceTestControl);
                
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_ConfigurationOfString__st_bstg_attributes, m_ConfigurationOfString__st_bstg_attributes);

                // State of the string: operating mode, normalization override, time to go,
                // amp-hours remaining, and discharge and normalize timers.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StateOfString__st_bstg_operatingMode, m_StateOfString__st_bstg_operatingMode);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StateOfString__st_bstg_overrideNormalization, m_st_bstg_overrideNormalization);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StateOfString__val_bstg_tm_stringTimeToGo, m_StateOfString__val_bstg_tm_stringTimeToGo);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StateOfString__val_bstg_ampHoursRemainingOnString, m_StateOfString__val_bstg_ampHoursRemainingOnString);        
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_String__val_bstg_tm_discharge, m_StateOfString__val_bstg_tm_discharge);

                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StateOfString__val_bstg_tm_resistanceTestNormalize, m_StateOfString__val_bstg_tm_resistanceTestNormalize);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_StateOfString__val_bstg_tm_dischargeNormalize, m_StateOfString__val_bstg_tm_dischargeNormalize);

                // Logging control: time left until the next historical or resistance log, plus the
                // day, interval, time of day, frequency and mode settings for each log.
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__val_bstg_tm_historicalDataTimeRemaingUntilLog, m_LoggingControlOfString__historicalDataTimeRemaingUntilLog);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__val_bstg_tm_resistanceDataTimeRemaingUntilLog, m_LoggingControlOfString__resistanceDataTimeRemaingUntilLog);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__st_bstg_historicalLogControl, m_LoggingControlOfString__historicalLogControl);

                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__val_bstg_tm_historicalLogDay, m_LoggingControlOfString__historicalLogDay);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__val_bstg_tm_historicalLogInterval, m_LoggingControlOfString__historicalLogInterval);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__val_bstg_tm_historicalLogTimeOfDay, m_LoggingControlOfString__historicalLogTimeOfDay);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__st_bstg_resistanceTestFrequency, m_LoggingControlOfString__resistanceTestFrequency);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__st_bstg_resistanceTestMode, m_LoggingControlOfString__resistanceTestMode);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__st_bstg_resistanceTestLogControl, m_LoggingControlOfString__resistanceTestLogControl);  
               
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__val_bstg_tm_resistanceLogDay, m_LoggingControlOfString__resistanceLogDay);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__val_bstg_tm_resistanceLogInterval, m_LoggingControlOfString__resistanceLogInterval);
                client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_LoggingControlOfString__val_bstg_tm_resistanceLogTimeOfDay, m_LoggingControlOfString__resistanceLogTimeOfDay);  
            }

            /// <summary>
            /// Writes one control word to the history-snapshot field of unit MMX. It returns true
            /// only when writeServer reports V_NO_ERRORS. Any other error code becomes false, and
            /// no cache refresh follows.
            /// </summary>
            public static bool Write_StringHistorySnapshot(PelnoRen.vClient client, ushort MMX,ushort Value)
            {
                PelnoRen.V_ErrorCodes E_result;
                ushort ReportID;
                ushort FieldOffset;
                ushort FieldWidth;
                bool result=false;

                ushort[] RawData;

                // All three values come from the history-snapshot descriptor registered in
                // Initialize.
                ReportID = Strings_Configuration.m_String__st_bstg_historySnapshot.ReportID;
                FieldOffset = Strings_Configuration.m_String__st_bstg_historySnapshot.FieldOffset;
                FieldWidth = Strings_Configuration.m_String__st_bstg_historySnapshot.FieldWidth;

                // The buffer has FieldWidth words, and only the first one carries Value; the rest
                // stay zero. A FieldWidth of 0 makes the index below throw
                // IndexOutOfRangeException, which this method does not catch.
                RawData = new ushort[FieldWidth];
                RawData[0] = Value;

                // The offset and width are narrowed to byte, so they must stay below 256. For
                // example, an offset of 260 would wrap to 4.
                E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, (byte)FieldWidth, MMX, PelnoRen.EnumSecLevel.EL_System);
                result = (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS);
                return result;

            }

            /// <summary>
            /// Starts or stops a resistance test on unit MMX, then refreshes the client cache for
            /// that report. It returns the first failing code, or the updateCache result when the
            /// write succeeds.
            /// </summary>
            public static PelnoRen.V_ErrorCodes Write_StringResistanceTest(PelnoRen.vClient client, ushort MMX, Enum_StringResistanceTestAction rTestCtrl)
            {
                PelnoRen.V_ErrorCodes E_result;
                ushort ReportID;
                ushort FieldOffset;
                ushort FieldWidth;
                // A ReportID of 0 means the descriptor holds no location, so the method falls back
                // to the fixed report, offset and width below.
                if (0 != ConfigurationOfString__val_bstg_resistanceTestControl.ReportID)
                {
                    ReportID = ConfigurationOfString__val_bstg_resistanceTestControl.ReportID;
                    FieldOffset = ConfigurationOfString__val_bstg_resistanceTestControl.FieldOffset;
                    FieldWidth = ConfigurationOfString__val_bstg_resistanceTestControl.FieldWidth;
                }
                else
                {
                    // Fixed location used only when the descriptor's ReportID is 0.
                    ReportID = 16413;
                    FieldOffset = 12;
                    FieldWidth = 1;
                }

                // The buffer size follows FieldWidth, and only word 0 is set.
                ushort[] RawData = new ushort[FieldWidth];
                // Start is sent as 1 and Stop as 0.
                if (rTestCtrl == Enum_StringResistanceTestAction.Start)
                {
                    RawData[0] = 1;
                }
                else if (rTestCtrl == Enum_StringResistanceTestAction.Stop)
                {
                    RawData[0] = 0;
                }
                else
                {
                    // Any other action throws instead of returning an error code, and nothing is
                    // written. This method has no catch, so the exception reaches the caller.
                    throw new Exception("Write_StringResistanceTest: invalid Enum_StringResistanceTestAction");
                }
                E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, (byte)FieldWidth, MMX, PelnoRen.EnumSecLevel.EL_System);
                // When the write fails, its code is returned and the cache is left untouched.
                if (E_result != PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    return E_result;
                // The report is refreshed for MMX, which is passed as both the first and last
                // unit. The caller sees this call's code, so success requires both the write and
                // the refresh to succeed.
                E_result = client.updateCache(ReportID, PelnoRen.EnumSecLevel.EL_System, MMX, MMX);
                return E_result;
            }

            /// <summary>
            /// Writes the normalization override mode to unit MMX using the OverrideNormalization
            /// descriptor. It returns writeServer's code.
            /// </summary>
            public static PelnoRen.V_ErrorCodes Write_OverrideNormalization(PelnoRen.vClient client, ushort MMX, ushort mode)
            {
                ushort ReportID = OverrideNormalization.ReportID;
                ushort FieldOffset = OverrideNormalization.FieldOffset;
                ushort FieldWidth = OverrideNormalization.FieldWidth;
                // The buffer has FieldWidth words. Mode goes into word 0 and any further words
                // stay zero, so a FieldWidth of 0 throws here.
                ushort[] RawData = new ushort[FieldWidth];

                RawData[0] = mode;

                PelnoRen.V_ErrorCodes E_result = client.writeServer(ReportID,
                                                                        (byte)FieldOffset,
                                                                        RawData,
                                                                        (byte)FieldWidth,
                                                                        MMX,
                                                                        PelnoRen.EnumSecLevel.EL_System);

                // Both return paths give back the same writeServer code. Unlike the
                // resistance-test writers, this method never calls updateCache.
                if (E_result != PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    return E_result;

                return E_result;
            }

            
            
            /// <summary>
            /// Writes a resistance-test contact state to unit MMX through the
            /// m_String__st_bstg_resistanceTestControl descriptor, then refreshes the cache for
            /// that report. Any exception is logged and turned into V_GENERAL_ERROR rather than
            /// thrown.
            /// </summary>
            public static PelnoRen.V_ErrorCodes Write_ResistanceTest(PelnoRen.vClient client, ushort MMX, EnumStringResistanceTestContact State)
            {
   
                PelnoRen.V_ErrorCodes E_result;
                // The buffer always holds exactly one word, whatever the descriptor's width.
                ushort[] RawData = new ushort[1];

                try
                {
                    // The enum's underlying value is sent as it is. Nothing checks that State is a
                    // defined member, so any value cast into the enum is written unchanged.
                    RawData[0] = (ushort)State;
                    ushort ReportID = m_String__st_bstg_resistanceTestControl.ReportID;
                    ushort FieldOffset = m_String__st_bstg_resistanceTestControl.FieldOffset; 
                    ushort FieldWidth = m_String__st_bstg_resistanceTestControl.FieldWidth; 
                    E_result = client.writeServer(ReportID,
                                                    (byte)FieldOffset,
                                                    RawData,
                                                    (byte)FieldWidth,
                                                    MMX,
                                                    PelnoRen.EnumSecLevel.EL_System);
                                                                
                    // When the write fails, its code is returned before any cache refresh.
                    if (E_result != PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                        return E_result;


                    // The returned code is the cache refresh's result, so a successful write
                    // followed by a failed refresh is reported as a failure.
                    E_result = (client.updateCache(ReportID, PelnoRen.EnumSecLevel.EL_System, MMX, MMX));
                   
                }
                catch(Exception ex)
                {
                    // Any exception raised in the try block is written with its stack trace both
                    // to the client's log file and to the console. The method then reports
                    // V_GENERAL_ERROR.
                    string s = String.Format("Write_ResistanceTest Exception {0}\n{1}", ex.Message, ex.StackTrace);
                    client.LogToFile(s);
                    Console.WriteLine(s);
                    E_result = PelnoRen.V_ErrorCodes.V_GENERAL_ERROR;
                }

                return E_result;
            }


            /// <summary>
            /// Writes a full StringData configuration to unit MMX, one field after another. The
            /// order is: name, installation date, model, maker, rating, voltage, baseline
            /// resistance, measurement points, the monitoring flags with probe count, and the three
            /// CT multipliers. With updCache set, it then refreshes the report that holds the name.
            /// </summary>
            public static PelnoRen.V_ErrorCodes Write_StringConfiguration(PelnoRen.vClient client, ushort MMX,StringData info, bool updCache)
            {
                PelnoRen.V_ErrorCodes E_result;
                try
                {

                    ushort ReportID = m_ConfigurationOfString__str_bstg_stringName.ReportID;
                    ushort FieldOffset = m_ConfigurationOfString__str_bstg_stringName.FieldOffset;
                    ushort FieldWidth = m_ConfigurationOfString__str_bstg_stringName.FieldWidth;

                    // Send_String takes the text first, then report, offset, unit and security
                    // level, with the width last. Offset and width are passed without the byte
                    // narrowing that writeServer uses.
                    E_result = client.Send_String(info.Name, ReportID, FieldOffset, MMX, PelnoRen.EnumSecLevel.EL_System, FieldWidth);


                    ushort[] RawData;

                    // Every later block runs only while E_result is still V_NO_ERRORS, so the
                    // first failure skips all remaining fields and becomes the return value. For
                    // example, if the model-number write fails, the name and date stay written on
                    // the server, and everything from the manufacturer onward is skipped.
                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        ReportID = m_ConfigurationOfString__val_bstg_tm_installationDate.ReportID;
                        FieldOffset = m_ConfigurationOfString__val_bstg_tm_installationDate.FieldOffset;
                        FieldWidth = m_ConfigurationOfString__val_bstg_tm_installationDate.FieldWidth;
                        DateTime dummy;
                        // vDataTime32 converts InstallationDate into raw server words, which are
                        // read back through tm.RawData.
                        NordeTra.FdmHelpers.vDataTime32 tm = new NordeTra.FdmHelpers.vDataTime32();
                        dummy = tm.SetServerTime(info.InstallationDate);
                        RawData = tm.RawData;
                        // The word count is fixed at 2 here, instead of being taken from the
                        // descriptor's FieldWidth.
                        E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, 2, MMX, PelnoRen.EnumSecLevel.EL_System);
                    }
                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        ReportID = m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber.ReportID;
                        FieldOffset = m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber.FieldOffset;
                        FieldWidth = m_ConfigurationOfString__str_bstg_cellMonoblocModelNumber.FieldWidth;
                        E_result = client.Send_String(info.CellModelNumber, ReportID, FieldOffset, MMX, PelnoRen.EnumSecLevel.EL_System, FieldWidth);
                    }

                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        ReportID = m_ConfigurationOfString__str_bstg_cellMonoblocManufacture.ReportID;
                        FieldOffset = m_ConfigurationOfString__str_bstg_cellMonoblocManufacture.FieldOffset;
                        FieldWidth = m_ConfigurationOfString__str_bstg_cellMonoblocManufacture.FieldWidth;
                        E_result = client.Send_String(info.CellManufacturer, ReportID, FieldOffset, MMX, PelnoRen.EnumSecLevel.EL_System, FieldWidth);
                    }

                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        ReportID = m_ConfigurationOfString__val_bstg_cellMonoblocRating.ReportID;
                        FieldOffset = m_ConfigurationOfString__val_bstg_cellMonoblocRating.FieldOffset;
                        FieldWidth = m_ConfigurationOfString__val_bstg_cellMonoblocRating.FieldWidth;
                        // Rating, voltage, baseline resistance and measurement points are each
                        // sent as a one-word buffer, with the descriptor's FieldWidth passed as
                        // the count.
                        RawData = new UInt16[1];
                        RawData[0] = info.CellRating;
                        E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, (byte)FieldWidth, MMX, PelnoRen.EnumSecLevel.EL_System);
                    }
                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        ReportID = m_ConfigurationOfString__val_bstg_cellMonoblocVoltage.ReportID;
                        FieldOffset = m_ConfigurationOfString__val_bstg_cellMonoblocVoltage.FieldOffset;
                        FieldWidth = m_ConfigurationOfString__val_bstg_cellMonoblocVoltage.FieldWidth;
                        RawData = new UInt16[1];
                        RawData[0] = info.CellMonoBlockVoltage;
                        E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, (byte)FieldWidth, MMX, PelnoRen.EnumSecLevel.EL_System);
                    }
                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        ReportID = m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance.ReportID;
                        FieldOffset = m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance.FieldOffset;
                        FieldWidth = m_ConfigurationOfString__val_bstg_cellMonoblocBaselineResistance.FieldWidth;
                        RawData = new UInt16[1];
                        RawData[0] = info.CellMonoBlockbaseLineResistance;
                        E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, (byte)FieldWidth, MMX, PelnoRen.EnumSecLevel.EL_System);
                    }

                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        ReportID = m_ConfigurationOfString__val_bstg_totalMeasurementPoints.ReportID;
                        FieldOffset = m_ConfigurationOfString__val_bstg_totalMeasurementPoints.FieldOffset;
                        FieldWidth = m_ConfigurationOfString__val_bstg_totalMeasurementPoints.FieldWidth;
                        RawData = new UInt16[1];
                        RawData[0] = info.TotalMeasurementPoints;
                        E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, (byte)FieldWidth, MMX, PelnoRen.EnumSecLevel.EL_System);
                    }
                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        ReportID = m_ConfigurationOfString__OptionalParametersEnable.ReportID;
                        FieldOffset = m_ConfigurationOfString__OptionalParametersEnable.FieldOffset;
                        FieldWidth = m_ConfigurationOfString__OptionalParametersEnable.FieldWidth;

                        // The six monitoring switches are set on this helper, which packs them
                        // into a single word read back as sm.RawData.
                        NordeTra.FdmHelpers.vHelper_StringConfigurationMonitoring sm = new NordeTra.FdmHelpers.vHelper_StringConfigurationMonitoring();

                        // Each flag becomes 1 only for EnumMonitorEnable.Enabled; every other
                        // value becomes 0.
                        sm.StringCurrentMonitoring = info.Enable_StringCurrentMonitoring == EnumMonitorEnable.Enabled ? (UInt16)1 : (UInt16)0;
                        sm.FloatCurrentMonitoring = info.Enable_FloatCurrentMonitoring == EnumMonitorEnable.Enabled ? (UInt16)1 : (UInt16)0;
                        sm.RippleCurrentMonitoring = info.Enable_RippleCurrentMonitoring == EnumMonitorEnable.Enabled ? (UInt16)1 : (UInt16)0;
                        sm.AmbientTemperatureMonitoring = info.Enable_AmbientTempMonitoring == EnumMonitorEnable.Enabled ? (UInt16)1 : (UInt16)0;
                        sm.IndividualCellTemperatureMonitoring = info.Enable_IndividualCellTempMonitoring == EnumMonitorEnable.Enabled ? (UInt16)1 : (UInt16)0;
                        sm.IntercellResistanceMonitoring = info.Enable_IntercellResistanceMonitoring == EnumMonitorEnable.Enabled ? (UInt16)1 : (UInt16)0;

                        // Two words go out in one write starting at the enable field's offset: the
                        // packed flag word first, then NumberOfAmbientTemperatureProbes.
                        RawData = new UInt16[2];
                        RawData[0] = sm.RawData;
                        RawData[1] = info.NumberOfAmbientTemperatureProbes;
                        E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, 2, MMX, PelnoRen.EnumSecLevel.EL_System);
                    }

                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        // The three multiplier writes use the StringCTMulitplier,
                        // FloatCTMultiplier and RippleCTMultiplier descriptors, with those exact
                        // spellings.
                        ReportID = StringCTMulitplier.ReportID;
                        FieldOffset = StringCTMulitplier.FieldOffset;
                        FieldWidth = StringCTMulitplier.FieldWidth;
                        // The buffer is sized by FieldWidth. Only word 0 carries the multiplier,
                        // so a FieldWidth of 0 would throw here and end up in the catch below.
                        RawData = new ushort[FieldWidth];
                        RawData[0] = info.StringCurrentMultiplier;
                        E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, (byte)FieldWidth, MMX, PelnoRen.EnumSecLevel.EL_System);
                    }

                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        ReportID = FloatCTMultiplier.ReportID;
                        FieldOffset = FloatCTMultiplier.FieldOffset;
                        FieldWidth = FloatCTMultiplier.FieldWidth;
                        RawData = new ushort[FieldWidth];
                        RawData[0] = info.FloatCurrentMultiplier;
                        E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, (byte)FieldWidth, MMX, PelnoRen.EnumSecLevel.EL_System);
                    }

                    if (E_result == PelnoRen.V_ErrorCodes.V_NO_ERRORS)
                    {
                        ReportID = RippleCTMultiplier.ReportID;
                        FieldOffset = RippleCTMultiplier.FieldOffset;
                        FieldWidth = RippleCTMultiplier.FieldWidth;
                        RawData = new ushort[FieldWidth];
                        RawData[0] = info.RippleCurrentMultiplier;
                        E_result = client.writeServer(ReportID, (byte)FieldOffset, RawData, (byte)FieldWidth, MMX, PelnoRen.EnumSecLevel.EL_System);
                    }

                    // The refresh runs even if an earlier write failed, and its return code is
                    // ignored, so the method's result reflects only the writes. Only the report
                    // holding the string name is refreshed.
                    if (updCache)
                    {
                        ReportID = m_ConfigurationOfString__str_bstg_stringName.ReportID;
                        client.updateCache(ReportID, PelnoRen.EnumSecLevel.EL_System, MMX, MMX);
                    }

                }
                catch(Exception ex)
                {
                    // Any exception is logged to the client's file and to the console and reported
                    // as V_GENERAL_ERROR. Fields written before the exception stay written.
                    string s = String.Format("Write_StringConfiguration Exception {0}\n{1}", ex.Message,ex.StackTrace);
                    client.LogToFile(s);
                    Console.WriteLine(s);
                    E_result = PelnoRen.V_ErrorCodes.V_GENERAL_ERROR;
                }

                // This is either the first failing write's code, V_GENERAL_ERROR after an
                // exception, or the code of the last write when every step succeeded.
                return E_result;
            }



        }
    }
}
