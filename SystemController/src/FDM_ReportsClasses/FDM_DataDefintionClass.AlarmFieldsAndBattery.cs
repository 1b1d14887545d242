/*
 * Holds static data point descriptors for alarm settings, file transfer record counts and battery
 * fields, and uses them with a vClient to read and write battery data for one MMX entry at a time.
 * Each descriptor carries a report ID, field offset and field width. The Battery descriptors only
 * get these values when Battery.Initialize runs, so it must run before the Battery methods are
 * used. Reads take values from the client's local cache, sometimes after refreshing it with
 * updateCache. Writes go to the server through writeServer or Send_String and then refresh the
 * affected report, so later readCache calls return the new values instead of stale cached ones.
 */
using System;
using System.Linq;
using PelnoRen;
using System.Data.SqlClient;
using NordeTra.Schema;
using BLayer.VOW.Entities;
using BLayer.HW;
using HardwareSetup = BLayer.HW.HardwareSetup;
using BLayer.Misc;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using DLHelper;
using System.ServiceProcess;
using DataLayer;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class Strings_AlarmsConfig
        {
            //Alarm Configuration
            private static CDataPointInfo m_AlarmCnf__st_bstg_globalAlarmReportingEnable = new CDataPointInfo();
            /// <summary>
            /// Each alarm descriptor starts as an empty CDataPointInfo. Its ReportID, FieldOffset
            /// and FieldWidth are only meaningful once something fills it through the client.
            /// </summary>
            private static CDataPointInfo m_AlarmCnf__st_bstg_acknowledgeAlarms = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__st_bstg_globalAlarmEnable = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmEnableOnString = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmLatchOnString = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmReportingOnString = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmContactOnString = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmEnableOnCell = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmLatchOnCell = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmReportingOnCell = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmContactOnCell = new CDataPointInfo();

            //Alarm Thresholds
            private static CDataPointInfo m_AlarmThres__IndividualThresholdEnable = new CDataPointInfo();
            /// <summary>
            /// Threshold descriptors keep the same naming scheme as the configuration ones above.
            /// Only the internal resistance high global threshold is referenced by code in this
            /// class, through COV.
            /// </summary>
            private static CDataPointInfo m_AlarmThres__val_bstg_tmp_ambientTemperatureLowGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_tmp_ambientTemperatureHighGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_tmp_ambientTemperatureLowIndvThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_tmp_ambientTemperatureHighIndvThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_ep_overallVoltageLowThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_ep_overallVoltageHighThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_ec_stringCurrentHighThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_ec_floatCurrentLowThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_ec_floatCurrentHighThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_ec_rippleCurrentHighThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_ep_cellVoltageLowGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_ep_cellVoltageHighGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_tmp_cellTemperatureLowGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_tmp_cellTemperatureHighGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_internalResistanceLowGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_interCellResistanceHighGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_ep_interCellVoltageDischargeGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_intertierResistanceHighGlobalThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_tmp_maxCellToCellTemperatureDeviationThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_tmp_maxCellToAmbientTemperatureDeviationThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__ThermalRunaway_CellToAmbientTemperature = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__ThermalRunaway_CellToCellTemperature = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__ThermalRunaway_ChargerCurrentLevel1 = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__ThermalRunaway_ChargerCurrentLevel2 = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__val_bstg_ep_equalizeModeOverallVoltageHighThreshold = new CDataPointInfo();
            private static CDataPointInfo m_AlarmThres__ThermalRunaway_Trigger = new CDataPointInfo();

            /// <summary>
            /// A SetB variant of each of the four string-level configuration descriptors declared
            /// earlier (enable, latch, reporting, contact).
            /// </summary>
            private static CDataPointInfo m_AlarmCnf__AlarmEnableOnStringSetB = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmLatchOnStringSetB = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmReportingOnStringSetB = new CDataPointInfo();
            private static CDataPointInfo m_AlarmCnf__AlarmContactOnStringSetB = new CDataPointInfo();

            /// <summary>
            /// Groups change-of-value registrations that are built from the alarm threshold
            /// descriptors of the enclosing class.
            /// </summary>
            public class COV
            {
                /// <summary>
                /// Registers a change-of-value subscription on the internal resistance high global
                /// threshold field for one MMX entry, at general permission level. The caller gets
                /// RegisterForCov's result unchanged whatever it is, because the early return and
                /// the final return yield the same value.
                /// </summary>
                public static V_ErrorCodes COV_Register_StringAlarm_IT_ResHighGlobalTheshold(vClient client, ushort MMX)
                {
                    V_ErrorCodes resultValue;

                    ushort reportID = Strings_AlarmsConfig.m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold.ReportID;
                    ushort fieldOffset = Strings_AlarmsConfig.m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold.FieldOffset;
                    // The width is read from the descriptor, but RegisterForCov only takes the
                    // report ID and the offset.
                    ushort fieldWidth = Strings_AlarmsConfig.m_AlarmThres__val_bstg_internalResistanceHighGlobalThreshold.FieldWidth;

                    // The offset is narrowed to a byte, so a descriptor offset above 255 would
                    // wrap (for example 260 becomes 4).
                    resultValue = client.RegisterForCov(reportID, (byte)fieldOffset, MMX, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION);
                    if (V_ErrorCodes.V_OK != resultValue) return resultValue;

                    return resultValue;
                }
            }
        }

        public partial class FileTransferFilters
        {
            /// <summary>
            /// Each accessor reads or replaces a shared static descriptor. Assigning through a
            /// setter swaps the descriptor for every caller in the process, not only for the one
            /// that assigned it.
            /// </summary>
            public static CDataPointInfo COV_StringDataHistoryFileTransfer_StringDataRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount = value; }
            }
            public static CDataPointInfo COV_ResistanceDataHistoryFileTransfer_ResistanceDataRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount = value; }
            }
            public static CDataPointInfo COV_DischargeSummaryFileTransfer_DischargeSummaryRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount = value; }
            }
            public static CDataPointInfo COV_DischargeHistoryFileTransfer_DischargeHistoryRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount = value; }
            }
            public static CDataPointInfo COV_EventHistoryFileTransfer_EventHistoryRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount = value; }
            }
            public static CDataPointInfo COV_StringTrendFileTransfer_StringTrendRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_StringTrendFileTransfer__val_bds_stringTrendRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_StringTrendFileTransfer__val_bds_stringTrendRecordCount = value; }
            }
            public static CDataPointInfo COV_CellTrendFileTransfer_CellTrendRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_CellTrendFileTransfer__val_bds_cellTrendRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_CellTrendFileTransfer__val_bds_cellTrendRecordCount = value; }
            }
            public static CDataPointInfo COV_SystemLogFileTransfer_SystemLogRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_SystemLogFileTransfer__val_bds_systemLogRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_SystemLogFileTransfer__val_bds_systemLogRecordCount = value; }
            }
            public static CDataPointInfo COV_StartupSummaryFileTransfer_StartupSummaryRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_StartupSummaryFileTransfer__val_bds_startupSummaryRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_StartupSummaryFileTransfer__val_bds_startupSummaryRecordCount = value; }
            }
            public static CDataPointInfo COV_StringMemoFileTransfer_StringMemoRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_StringMemoFileTransfer__val_bds_stringMemoRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_StringMemoFileTransfer__val_bds_stringMemoRecordCount = value; }
            }
            public static CDataPointInfo COV_CellMemoFileTransfer_CellMemoRecordCount
            {
                get { return FDM_DataDefintionClass.FileTransferFilters.m_COV_CellMemoFileTransfer__val_bds_cellMemoRecordCount; }
                set { FDM_DataDefintionClass.FileTransferFilters.m_COV_CellMemoFileTransfer__val_bds_cellMemoRecordCount = value; }
            }
        }

        /// <summary>
        /// Battery-level operations on MMX-indexed entries. They combine cached reads, server
        /// writes and targeted cache refreshes, all driven by the descriptors that Initialize
        /// fills.
        /// </summary>
        public class Battery
        {
            #region Battery Level

            /// <summary>
            /// Collects four battery values for one MMX entry: ID, time remaining, time discharge
            /// and the discharging event word. When UpdateCache is true, only the battery ID report
            /// is refreshed from the server first. The other three are read from whatever the cache
            /// already holds for their reports. Every value is read with a width of 1 into the same
            /// scratch buffer, so each read overwrites element 0 before that value is copied out.
            /// </summary>
            public static V_ErrorCodes Read_BatteryEntity(vClient client, ref BatteryData info, ushort MMX, bool UpdateCache)
            {
                // A null info is replaced with a new object, which goes back to the caller through
                // ref even when a later read fails.
                if (info == null) info = new BatteryData();
                V_ErrorCodes resultValue;

                ushort reportID = m_batteryID.ReportID;
                ushort fieldOffset = m_batteryID.FieldOffset;
                ushort fieldWidth = m_batteryID.FieldWidth;
                // The buffer is larger than needed, because every read below forces the width to 1
                // and only element 0 is used.
                ushort[] batteryID = new ushort[8];

                if (UpdateCache)
                {
                    // Passing MMX as both bounds limits the refresh to this single entry rather
                    // than the whole report.
                    resultValue = client.updateCache(reportID, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, MMX, MMX);
                    if (V_ErrorCodes.V_OK != resultValue) return resultValue;
                }

                // The descriptor's width is overridden so that only the first word of the field is
                // copied out.
                fieldWidth = 1;
                resultValue = (V_ErrorCodes)client.readCache(batteryID, reportID, (byte)fieldOffset, (ushort)MMX, fieldWidth);
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;
                // The value is copied out right away because the next read reuses the same buffer.
                ushort batteryIDval = batteryID[0];

                // Read the data from the MMX BatteryStatus object
                //
                reportID = FDM_DataDefintionClass.Battery.m_timeRemaining.ReportID;
                fieldOffset = FDM_DataDefintionClass.Battery.m_timeRemaining.FieldOffset;
                fieldWidth = FDM_DataDefintionClass.Battery.m_timeRemaining.FieldWidth;
                fieldWidth = 1;
                resultValue = (V_ErrorCodes)client.readCache(batteryID, reportID, (byte)fieldOffset, (ushort)MMX, fieldWidth);
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;
                ushort timeRemainingval = batteryID[0];

                // Read the data from the MMX BatteryStatus object
                //
                reportID = FDM_DataDefintionClass.Battery.m_timeDischarge.ReportID;
                fieldOffset = FDM_DataDefintionClass.Battery.m_timeDischarge.FieldOffset;
                fieldWidth = FDM_DataDefintionClass.Battery.m_timeDischarge.FieldWidth;
                fieldWidth = 1;
                resultValue = (V_ErrorCodes)client.readCache(batteryID, reportID, (byte)fieldOffset, (ushort)MMX, fieldWidth);
                ushort timeDischargeval = batteryID[0];

                // Read the data from the MMX BatteryStatus object
                //
                reportID = FDM_DataDefintionClass.Battery.m_eventDischarging.ReportID;
                fieldOffset = FDM_DataDefintionClass.Battery.m_eventDischarging.FieldOffset;
                fieldWidth = FDM_DataDefintionClass.Battery.m_eventDischarging.FieldWidth;
                fieldWidth = 1;
                resultValue = (V_ErrorCodes)client.readCache(batteryID, reportID, (byte)fieldOffset, (ushort)MMX, fieldWidth);
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;
                ushort event_BatteryDischarging = batteryID[0];

                // The fields of info are assigned only after every checked read has succeeded. A
                // checked failure returns with info's existing fields left unchanged.
                info.ID = batteryIDval;
                //Need to fill the Timer remaining
                info.TimerRemaining = timeRemainingval;
                //TimeDischarge
                info.TimeDischarge = timeDischargeval;
                //Event_BatteryDischarging
                info.Event_BatteryDischarging = event_BatteryDischarging;

                // The result here is the one from the discharging-event read, which is V_OK
                // because a failure would have returned above.
                return resultValue;
            }

            /// <summary>
            /// This method checks if the given Battery ID (BID) exists.
            /// </summary>
            /// <param name="n_batteryID">IN parameter of the BID to be checked.</param>
            /// <param name="MMX">OUT parameter returning the belonging MMX.</param>
            /// <returns>Flag if the n_batteryID exists</returns>
            public static Boolean BatteryExists(ushort n_batteryID, ref ushort MMX)
            {
                // Searches MMX entries 0 to 31 for the first whose cached battery ID equals
                // n_batteryID. MMX is written only on a match, so when no entry matches the
                // caller's value is left as it was. Example: if ID 5 is stored at entries 3 and 7,
                // the loop stops at 3, returns true and sets MMX to 3.
                Boolean returnValue = false;

                ushort reportID = FDM_DataDefintionClass.Battery.m_batteryID.ReportID;
                ushort fieldOffset = FDM_DataDefintionClass.Battery.m_batteryID.FieldOffset;
                ushort fieldWidth = FDM_DataDefintionClass.Battery.m_batteryID.FieldWidth;
                // The buffer is sized from the descriptor width, but only element 0 is compared.
                ushort[] batteryID = new ushort[fieldWidth];

                // Uses the process-wide default client rather than a caller-supplied one.
                vClient client = SystemControllerClass.Instance.vDefaultClientInstance;

                // Refreshes the battery ID report once, with 31 and 0 as the range arguments,
                // before the scan. The scan goes ahead whatever this call returns.
                client.updateCache(reportID, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, (ushort)31, (ushort)0);

                for (ushort i = 0; i < 32; i++)
                {
                    batteryID[0] = 0;
                    // An entry whose cached read does not return V_OK is skipped and cannot
                    // produce a match.
                    V_ErrorCodes resultValue = (V_ErrorCodes)client.readCache(batteryID, reportID, (byte)fieldOffset, i, fieldWidth);
                    if (V_ErrorCodes.V_OK == resultValue)
                    {
                        if (batteryID[0] == n_batteryID)
                        {
                            returnValue = true;
                            MMX = i;
                            break;
                        }
                    }
                }

                return returnValue;
            }

            /// <summary>
            /// This method is used to get the number of paralell strings.
            /// </summary>
            public static V_ErrorCodes Read_Battery_NumberOfParallelStrings(vClient client, ushort MMX, ref ushort NumberOfStrings)
            {
                // Reads the cached parallel string count for one battery entry. NumberOfStrings is
                // assigned whatever the read returns. The buffer starts zeroed, so it reports 0
                // unless readCache wrote into it.
                V_ErrorCodes resultValue;


                // The same 0 to 31 entry range that BatteryExists scans. Any higher MMX is
                // rejected before the cache is touched.
                if (MMX > 31)
                {
                    resultValue = V_ErrorCodes.INVALID_PARAMETER;
                    return resultValue;
                }

                ushort reportID = FDM_DataDefintionClass.Battery.NumberOfStrings.ReportID;
                ushort fieldOffset = FDM_DataDefintionClass.Battery.NumberOfStrings.FieldOffset;
                ushort fieldWidth = FDM_DataDefintionClass.Battery.NumberOfStrings.FieldWidth;

                ushort[] stringsArr = new ushort[1];

                // Forces a single-word read regardless of the descriptor width.
                fieldWidth = 1;
                resultValue = (V_ErrorCodes)client.readCache(stringsArr, reportID, (byte)fieldOffset, (ushort)MMX, fieldWidth);
                NumberOfStrings = stringsArr[0];

                return resultValue;
            }

            /// <summary>
            /// This method is executed when a new string is added.
            /// </summary>
            /// <param name="NewStringMMX">OUT parameter returning the resulted MMX.</param>
            public static V_ErrorCodes Write_Battery_AddStringRequest(vClient client, ushort BatteryMMX, ref ushort NewStringMMX)
            {
                // Adds a string in four steps whose order matters. First it writes the request
                // value to the AddString field of the battery entry. Then it refreshes that
                // report. Next it reads the same field back, where the server places the new
                // string's MMX. Last it refreshes the new string's ID report and the battery's
                // string count. Reading back before the refresh would return the old cached word
                // instead of the new MMX.
                V_ErrorCodes resultValue;
                ushort reportID;
                ushort fieldOffset;
                ushort fieldWidth;

                ushort[] addStrWrite;

                // This request value is written as the first word of the AddString field.
                const ushort addString = 10;

                reportID = FDM_DataDefintionClass.Battery.AddString.ReportID;
                fieldOffset = FDM_DataDefintionClass.Battery.AddString.FieldOffset;
                fieldWidth = FDM_DataDefintionClass.Battery.AddString.FieldWidth;

                // Only the first word is set, and any further words of the field width stay zero.
                addStrWrite = new ushort[fieldWidth];
                addStrWrite[0] = addString;

                resultValue = client.writeServer(reportID, (byte)fieldOffset, addStrWrite, (byte)fieldWidth, BatteryMMX, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION);
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;

                // Update local copy of the Count key
                //
                resultValue = client.updateCache(reportID, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, BatteryMMX, BatteryMMX);
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;

                // Get the new MMX
                //
                addStrWrite = new ushort[fieldWidth];
                resultValue = (V_ErrorCodes)client.readCache(addStrWrite, reportID, (byte)fieldOffset, (ushort)BatteryMMX, fieldWidth);
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;

                // NewStringMMX is set before the check, so the caller also receives the
                // unavailable marker when the add fails.
                NewStringMMX = addStrWrite[0];

                // The unavailable marker in the AddString field means no new string MMX was
                // returned. It is reported as ASYNC_REPLY_ERROR_STRING.
                if (Constants.UnavailableFieldValue == NewStringMMX)
                {
                    resultValue = V_ErrorCodes.ASYNC_REPLY_ERROR_STRING;
                    return resultValue;
                }

                // Update all reports in the MMXth entry in the class object cache
                // This enables this single-threaded code instance to use the cache object
                // rather than issue read srv requests.
                //
                reportID = FDM_DataDefintionClass.Strings_Configuration.m_String__val_bstg_stringID.ReportID;
                // Refreshes only the new string's entry of the string ID report, so cached reads
                // for that string work right away.
                resultValue = client.updateCache(reportID, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, NewStringMMX, NewStringMMX);
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;

                // Update local copy of the Count key
                //
                reportID = FDM_DataDefintionClass.Battery.NumberOfStrings.ReportID;
                // The string count is refreshed last and its result is what the caller receives.
                resultValue = client.updateCache(reportID, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, BatteryMMX, BatteryMMX);

                return resultValue;
            }


            /// <summary>
            /// Will delete string from the battery
            /// </summary>
            public static V_ErrorCodes Write_Battery_DeleteStringRequest(vClient client, ushort BatteryMMX, ushort DeleteStringID, ushort StringMMX)
            {
                // Sends DeleteStringID to the RemoveString field of the battery entry, then
                // refreshes three cached ranges in one batched call. These are the battery's
                // string count, the string ID at StringMMX, and the cell number report across
                // every cell index. Only a write failure is reported. Once the write succeeds, the
                // method returns V_OK whatever the refresh does.
                V_ErrorCodes resultValue;
                ushort reportID;
                ushort fieldOffset;
                ushort fieldWidth;
                ushort[] deleteStrWrite;

                reportID = FDM_DataDefintionClass.Battery.RemoveString.ReportID;
                fieldOffset = FDM_DataDefintionClass.Battery.RemoveString.FieldOffset;
                fieldWidth = FDM_DataDefintionClass.Battery.RemoveString.FieldWidth;
                deleteStrWrite = new ushort[fieldWidth];
                deleteStrWrite[0] = DeleteStringID;

                resultValue = client.writeServer(reportID, (byte)fieldOffset, deleteStrWrite, (byte)fieldWidth, BatteryMMX, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION);
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;

                // Each spec names a report and an index range. The cell range runs from 0 to
                // MaxCellsInSystem - 1, so the whole cell table is refreshed rather than one
                // entry.
                vClient_Cache_ReportSpec[] dataToUpdate = new vClient_Cache_ReportSpec[]{ 
                new vClient_Cache_ReportSpec(FDM_DataDefintionClass.Battery.NumberOfStrings.ReportID,BatteryMMX, BatteryMMX),
                new vClient_Cache_ReportSpec(FDM_DataDefintionClass.Strings_Configuration.m_String__val_bstg_stringID.ReportID,StringMMX, StringMMX),
                new vClient_Cache_ReportSpec(FDM_DataDefintionClass.CELL.m_Cell__val_cell_BAM_Cell_Number.ReportID,0, (ushort)(Constants.MaxCellsInSystem -1)),
                };

                // The batched refresh result is not assigned, so it does not affect the returned
                // value.
                client.updateCache(dataToUpdate, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION);

                return resultValue;
            }
            /// <summary>
            /// These descriptors stay empty until Initialize fills them. Any read or write before
            /// that uses default report, offset and width values.
            /// </summary>
            private static CDataPointInfo m_batteryName = new CDataPointInfo();
            private static CDataPointInfo m_batteryRating = new CDataPointInfo();

            //
            // Battery Strings
            //
            public static CDataPointInfo m_batteryID = new CDataPointInfo();
            /// <summary>
            /// Time remaining, time discharge and the discharging event are only reachable inside
            /// this class. Read_BatteryEntity is the method that reads them.
            /// </summary>
            private static CDataPointInfo m_timeRemaining = new CDataPointInfo();
            private static CDataPointInfo m_timeDischarge = new CDataPointInfo();
            private static CDataPointInfo m_eventDischarging = new CDataPointInfo();
            private static CDataPointInfo m_status = new CDataPointInfo();
            private static CDataPointInfo m_totalActiveAlarms = new CDataPointInfo();
            private static CDataPointInfo m_numberOfParalellStrings = new CDataPointInfo();
            private static CDataPointInfo m_addString = new CDataPointInfo();
            private static CDataPointInfo m_removeString = new CDataPointInfo();
            private static CDataPointInfo m_ConfigurationOfBattery__val_bat_attributes = new CDataPointInfo();

            /// <summary>
            /// Get or set BatteryName DataPoint
            /// </summary>
            public static CDataPointInfo BatteryName
            {
                get { return FDM_DataDefintionClass.Battery.m_batteryName; }
                set { FDM_DataDefintionClass.Battery.m_batteryName = value; }
            }
            /// <summary>
            /// The properties expose the private descriptors to other code, as the string and cell
            /// code does. A setter replaces the shared descriptor for all callers.
            /// </summary>
            public static CDataPointInfo TotalActiveAlarms
            {
                get { return FDM_DataDefintionClass.Battery.m_totalActiveAlarms; }
                set { FDM_DataDefintionClass.Battery.m_totalActiveAlarms = value; }
            }
            public static CDataPointInfo NumberOfStrings
            {
                get { return FDM_DataDefintionClass.Battery.m_numberOfParalellStrings; }
                set { FDM_DataDefintionClass.Battery.m_numberOfParalellStrings = value; }
            }

            public static CDataPointInfo AddString
            {
                get { return FDM_DataDefintionClass.Battery.m_addString; }
                set { FDM_DataDefintionClass.Battery.m_addString = value; }
            }

            public static CDataPointInfo RemoveString
            {
                get { return FDM_DataDefintionClass.Battery.m_removeString; }
                set { FDM_DataDefintionClass.Battery.m_removeString = value; }
            }
            public static CDataPointInfo Attributes
            {
                get { return FDM_DataDefintionClass.Battery.m_ConfigurationOfBattery__val_bat_attributes; }
                set { FDM_DataDefintionClass.Battery.m_ConfigurationOfBattery__val_bat_attributes = value; }
            }
            /// <summary>
            /// Fills every descriptor declared in Battery by looking each one up through the client
            /// with its key from CFDMGUIDs. The results of getDataPointInfo are not checked, so a
            /// failed lookup leaves that descriptor with whatever the call left in it.
            /// </summary>
            public static void Initialize(vClient client)
            {
                client.getDataPointInfo(CFDMGUIDs.m_ConfigurationOfBattery__str_bat_batteryName, FDM_DataDefintionClass.Battery.m_batteryName);
                client.getDataPointInfo(CFDMGUIDs.m_ConfigurationOfBattery__val_bat_batteryRating, FDM_DataDefintionClass.Battery.m_batteryRating);
                client.getDataPointInfo(CFDMGUIDs.m_Battery__val_bat_batteryID, FDM_DataDefintionClass.Battery.m_batteryID);
                client.getDataPointInfo(CFDMGUIDs.m_Battery__val_bat_tm_remaining, FDM_DataDefintionClass.Battery.m_timeRemaining);
                client.getDataPointInfo(CFDMGUIDs.m_Battery__val_bat_tm_discharge, FDM_DataDefintionClass.Battery.m_timeDischarge);
                client.getDataPointInfo(CFDMGUIDs.m_Battery__evt_bat_discharging, FDM_DataDefintionClass.Battery.m_eventDischarging);
                client.getDataPointInfo(CFDMGUIDs.m_BatteryMonitoringAndControl__st_sys_status, FDM_DataDefintionClass.Battery.m_status);
                client.getDataPointInfo(CFDMGUIDs.m_BatteryMonitoringAndControl__val_sys_totalActiveAlarms, FDM_DataDefintionClass.Battery.m_totalActiveAlarms);
                client.getDataPointInfo(CFDMGUIDs.m_ConfigurationOfBattery__val_bat_numberOfParalellStrings, FDM_DataDefintionClass.Battery.m_numberOfParalellStrings);
                client.getDataPointInfo(CFDMGUIDs.m_ProvisioningOfBattery__val_bat_addString, FDM_DataDefintionClass.Battery.m_addString);
                client.getDataPointInfo(CFDMGUIDs.m_ProvisioningOfBattery__val_bat_removeString, FDM_DataDefintionClass.Battery.m_removeString);
                client.getDataPointInfo(CFDMGUIDs.m_ConfigurationOfBattery__val_bat_attributes, FDM_DataDefintionClass.Battery.m_ConfigurationOfBattery__val_bat_attributes);
            }
            #endregion

            #region Read Battery Configuration
            public static V_ErrorCodes Read_BatteryConfiguration(vClient client, ref BatteryData info, ushort MMX)
            {
                // Reads the name, rating, parallel string count and operating mode attributes for
                // one entry into info. The name and rating are assigned before the count is read.
                // If the count read fails with an error other than DATA_OUT_OF_RANGE, the method
                // returns with Name and BatteryRating already updated but NumberOfStrings and
                // OperatingModeAttributes unchanged.
                V_ErrorCodes resultValue = new V_ErrorCodes();
                string tempName = string.Empty;
                if (info == null) info = new BatteryData();

                ushort reportID = FDM_DataDefintionClass.Battery.m_batteryName.ReportID;
                ushort fieldOffset = FDM_DataDefintionClass.Battery.m_batteryName.FieldOffset;
                ushort fieldWidth = FDM_DataDefintionClass.Battery.m_batteryName.FieldWidth;
                // ReadString reports its status through the ref resultValue, which is checked
                // after the name has been normalized.
                tempName = client.ReadString(reportID, (byte)fieldOffset, (ushort)MMX, fieldWidth, ref resultValue);

                String name;
                // A stored "0" is treated as no name. For example, "0" becomes an empty string,
                // while any other text such as "Bank A" is kept as it is.
                if (tempName.CompareTo("0") == 0)
                    name = "";
                else
                    name = tempName;

                // On failure the method returns before info.Name is touched.
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;


                reportID = FDM_DataDefintionClass.Battery.m_batteryRating.ReportID;
                fieldOffset = FDM_DataDefintionClass.Battery.m_batteryRating.FieldOffset;
                fieldWidth = FDM_DataDefintionClass.Battery.m_batteryRating.FieldWidth;

                ushort[] tmp = new ushort[1];

                // The rating is read as a single word, and its read result is overwritten by the
                // next read before anything checks it.
                fieldWidth = 1;
                resultValue = (V_ErrorCodes)client.readCache(tmp, reportID, (byte)fieldOffset, (ushort)MMX, fieldWidth);

                info.Name = name;
                info.BatteryRating = tmp[0];

                reportID = FDM_DataDefintionClass.Battery.m_numberOfParalellStrings.ReportID;
                fieldOffset = FDM_DataDefintionClass.Battery.m_numberOfParalellStrings.FieldOffset;
                fieldWidth = FDM_DataDefintionClass.Battery.m_numberOfParalellStrings.FieldWidth;

                fieldWidth = 1;
                tmp = new ushort[fieldWidth];

                resultValue = (V_ErrorCodes)client.readCache(tmp, reportID, (byte)fieldOffset, (ushort)MMX, fieldWidth);
                // DATA_OUT_OF_RANGE is accepted as success. The count then comes from whatever is
                // in the buffer, which is 0 unless readCache wrote a value.
                if (V_ErrorCodes.DATA_OUT_OF_RANGE == resultValue)
                {
                    resultValue = V_ErrorCodes.V_OK;
                }
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;
                info.NumberOfStrings = tmp[0];

                reportID = FDM_DataDefintionClass.Battery.Attributes.ReportID;
                fieldOffset = FDM_DataDefintionClass.Battery.Attributes.FieldOffset;
                fieldWidth = 1;
                tmp = new ushort[1];

                resultValue = (V_ErrorCodes)client.readCache(tmp, reportID, (byte)fieldOffset, (ushort)MMX, fieldWidth);
                // Any failure reading the attributes is turned into V_OK. The attributes then come
                // from the zeroed buffer unless readCache wrote into it. Reaching the end of the
                // method therefore always returns V_OK.
                if (V_ErrorCodes.V_OK != resultValue) resultValue = V_ErrorCodes.V_OK;

                // The raw word is cast directly to the flag enum, so bits that no named flag
                // defines are kept.
                info.OperatingModeAttributes = (Enum_BatteryStringOperatingModeAttributes)tmp[0];

                return resultValue;
            }
            #endregion

            #region Write Battery Configuration

            /// <summary>
            /// Used for Installation wizard
            /// </summary>
            public static V_ErrorCodes Write_Battery_Configuration(vClient client, ushort MMX, BatteryData info)
            {
                // Writes the rating, then the name, and stops at the first failure. It then
                // refreshes one report for this entry. By the time the refresh runs, reportID
                // always holds the name descriptor's report. The name block assigns it whenever
                // the rating write succeeds, and a failed rating write returns before the refresh.
                V_ErrorCodes resultValue;
                Boolean continueWrite;
                ushort reportID;
                ushort fieldOffset;
                ushort fieldWidth;
                ushort[] stringWrite;

                // Write rating
                //
                reportID = FDM_DataDefintionClass.Battery.m_batteryRating.ReportID;
                fieldOffset = FDM_DataDefintionClass.Battery.m_batteryRating.FieldOffset;
                fieldWidth = FDM_DataDefintionClass.Battery.m_batteryRating.FieldWidth;

                // The array holds one word, while the width sent comes from the descriptor.
                stringWrite = new ushort[]{
                        info.BatteryRating
                };
                resultValue = client.writeServer(reportID, (byte)fieldOffset, stringWrite, (byte)fieldWidth, MMX, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION);
                continueWrite = V_ErrorCodes.V_OK == resultValue;

                if (continueWrite)
                {
                    reportID = FDM_DataDefintionClass.Battery.m_batteryName.ReportID;
                    fieldOffset = FDM_DataDefintionClass.Battery.m_batteryName.FieldOffset;
                    fieldWidth = FDM_DataDefintionClass.Battery.m_batteryName.FieldWidth;

                    // A zero-width name field skips the name write and still counts as success.
                    if (fieldWidth > 0)
                    {
                        resultValue = client.Send_String(info.Name, reportID, (ushort)(byte)fieldOffset, (ushort)MMX, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, fieldWidth);
                        continueWrite = V_ErrorCodes.V_OK == resultValue;
                    }
                }
                if (!continueWrite) return resultValue;

                // Update all reports in the MMXth entry in the class object cache
                // This enables this single-threaded code instance to use the cache object
                // rather than issue read srv requests.
                //
                resultValue = client.updateCache(reportID, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, MMX, MMX);
                // continueWrite is updated here, but the returned value is the refresh result.
                continueWrite = V_ErrorCodes.V_OK == resultValue;



                return resultValue;

            }
            #endregion

            #region Conf_Battery change name
            /// <summary>
            /// Called by Conf_Battery when strings are changed and battery txt combo is updated
            /// </summary>
            public static V_ErrorCodes Write_Battery_ChangeName(vClient client, ushort MMX, String NewName)
            {
                // Writes NewName when the name field has a non-zero width, then refreshes the name
                // report for this entry. The initial INVALID_PARAMETER never reaches the caller.
                // Every path either returns the Send_String failure or the refresh result.
                V_ErrorCodes resultValue = V_ErrorCodes.INVALID_PARAMETER;
                ushort reportID;
                ushort fieldOffset;
                ushort fieldWidth;
                // Write name
                //
                reportID = FDM_DataDefintionClass.Battery.m_batteryName.ReportID;
                fieldOffset = FDM_DataDefintionClass.Battery.m_batteryName.FieldOffset;
                fieldWidth = FDM_DataDefintionClass.Battery.m_batteryName.FieldWidth;

                if (fieldWidth > 0)
                {
                    // The offset is narrowed to a byte before being widened back to ushort, so
                    // offsets above 255 wrap.
                    resultValue = client.Send_String(NewName, reportID, (ushort)(byte)fieldOffset, (ushort)MMX, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, fieldWidth);
                    if (V_ErrorCodes.V_OK != resultValue) return resultValue;
                }

                // Update all reports in the MMXth entry in the class object cache
                // This enables this single-threaded code instance to use the cache object
                // rather than issue read srv requests.
                //
                reportID = FDM_DataDefintionClass.Battery.m_batteryName.ReportID;
                // The refresh also runs when the name field width is zero and nothing was written.
                resultValue = client.updateCache(reportID, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, MMX, MMX);

                return resultValue;
            }
            #endregion


            #region Battery Installation Wizzard
            /// <summary>
            /// Used by installation wizzard when adding new battery
            /// </summary>
            public static V_ErrorCodes Write_Battery_Request(vClient client, ushort MMX, HardwareSetup.Battery_WriteReq req)
            {
                // Sets up a new battery entry. An undefined BatteryID is rejected with
                // INVALID_PARAMETER before any write, and BatteryID is only checked, never
                // written. The method sends the name without checking the field width, then writes
                // the capacity into the rating field. It reads the cached attributes, sets or
                // clears the clone and maintenance bits, and writes the attributes back only if
                // they changed. Finally it refreshes the name report for this entry.
                V_ErrorCodes resultValue = V_ErrorCodes.INVALID_PARAMETER;

                if (Constants.Undefined == req.BatteryID)
                    return resultValue;

                // Write battery name (Battery_Name) if needed
                //
                ushort reportID = FDM_DataDefintionClass.Battery.BatteryName.ReportID;
                ushort fieldOffset = FDM_DataDefintionClass.Battery.BatteryName.FieldOffset;
                ushort fieldWidth = FDM_DataDefintionClass.Battery.BatteryName.FieldWidth;
                resultValue = client.Send_String(req.batteryName, reportID, (ushort)(byte)fieldOffset, (ushort)MMX, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, fieldWidth);
                // A failed name send returns right away, so nothing else is written.
                if (V_ErrorCodes.V_OK != resultValue) return resultValue;
                // Write battery rating
                //

                bool continueWrite;
                ushort[] stringWrite;

                // Always true at this point, because a failed name send has already returned.
                if (V_ErrorCodes.V_OK == resultValue)
                {
                    reportID = FDM_DataDefintionClass.Battery.m_batteryRating.ReportID;
                    fieldOffset = FDM_DataDefintionClass.Battery.m_batteryRating.FieldOffset;
                    fieldWidth = FDM_DataDefintionClass.Battery.m_batteryRating.FieldWidth;

                    stringWrite = new ushort[]{
                        req.batteryCapacity
                };
                    // The capacity goes into the rating field as a single word.
                    resultValue = client.writeServer(reportID, (byte)fieldOffset, stringWrite, (byte)fieldWidth, MMX, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION);
                    continueWrite = V_ErrorCodes.V_OK == resultValue;
                }


                // A failed rating write skips this whole block, including the cache refresh, and
                // its error is returned.
                if (V_ErrorCodes.V_OK == resultValue)
                {
                    // Set the Attributes data


                    reportID = FDM_DataDefintionClass.Battery.Attributes.ReportID;
                    fieldOffset = FDM_DataDefintionClass.Battery.Attributes.FieldOffset;
                    fieldWidth = FDM_DataDefintionClass.Battery.Attributes.FieldWidth;

                    ushort[] tmp = new ushort[1];
                    // The attributes come from the cache, which this method has not refreshed, so
                    // the starting bits are whatever was cached for this entry.
                    resultValue = (V_ErrorCodes)client.readCache(tmp, reportID, (byte)fieldOffset, (ushort)MMX, fieldWidth);
                    continueWrite = V_ErrorCodes.V_OK == resultValue;

                    // The cast happens even when the read failed. In that case the value is
                    // discarded, because every later step is guarded by continueWrite.
                    Enum_BatteryStringOperatingModeAttributes attr = (Enum_BatteryStringOperatingModeAttributes)tmp[0];
                    if (continueWrite)
                    {
                        // Each flag is set or cleared on its own, and all other bits are kept.
                        // Example: cached bits CloneEnable|MaintenanceMode with clone disabled and
                        // maintenance enabled gives just MaintenanceMode.
                        if (req.cloneEnabled == EnumMonitorEnable.Enabled)
                            attr |= Enum_BatteryStringOperatingModeAttributes.CloneEnable;
                        else
                            attr &= (~Enum_BatteryStringOperatingModeAttributes.CloneEnable);

                        if (req.maintenanceModeEnabled == EnumMonitorEnable.Enabled)
                            attr |= Enum_BatteryStringOperatingModeAttributes.MaintenanceMode;
                        else
                            attr &= (~Enum_BatteryStringOperatingModeAttributes.MaintenanceMode);
                    }
                    // The write is skipped when the bits are unchanged, and also when the
                    // attribute read failed. In the second case the read error is replaced by the
                    // refresh result below.
                    if (continueWrite && (int)attr != (int)tmp[0])
                    {
                        // Only the first word of the field width carries the attribute bits, and
                        // any others stay zero.
                        stringWrite = new ushort[fieldWidth];
                        stringWrite[0] = (ushort)(int)attr;
                        resultValue = client.writeServer(reportID, (byte)fieldOffset, stringWrite, (byte)fieldWidth, MMX, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION);
                        continueWrite = V_ErrorCodes.V_OK == resultValue;
                        // A failed attribute write returns before the cache refresh.
                        if (!continueWrite) return resultValue;
                    }

                    // Update all reports in the MMXth entry in the class object cache
                    // This enables this single-threaded code instance to use the cache object
                    // rather than issue read srv requests.
                    //
                    reportID = BatteryName.ReportID;
                    // The refresh result becomes the method's return value whenever the rating
                    // write succeeded and no attribute write failed.
                    resultValue = client.updateCache(reportID, EnumSecLevel.PASSWORD_LEVEL_GENERAL_PERMISSION, MMX, MMX);
                }

                return resultValue;
            }

            #endregion
        }
    }

}
