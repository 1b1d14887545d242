/*
 * Writes file-transfer filter blocks to the server and registers for change-of-value notifications
 * on report record counts, locating each field through report IDs and field offsets held in static
 * CDataPointInfo fields. Initialize passes those descriptor objects to client.getDataPointInfo
 * with their CFDMGUIDs keys. The other methods read ReportID, FieldOffset and FieldWidth from the
 * same objects, so Initialize is to be called first. Each public Write_FileFilter_* method picks
 * one report's filter data point and hands its location to the private Write_FileFilter, which
 * packs the filter into twelve 16-bit words, writes them with writeServer and then refreshes the
 * client cache with updateCache. The COV_Register_* methods subscribe to one record-count field
 * each, the COV_ReadCache_* methods read one such field from the client cache, and the two *All
 * methods call a fixed sequence of them.
 */
using System;
using System.Diagnostics;
using PelnoRen;
using NordeTra;
using NordeTra.Schema;
using BLayer.Misc;
using DataLayer;
using FdmHelpers = NordeTra.FdmHelpers;


namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        #region FileTransferFilters

        public partial class FileTransferFilters
        {
            /// <summary>
            /// Number of 16-bit words in one filter block built by Write_FileFilter. Twelve words
            /// make the 24 bytes whose byte pairs are labelled 00,01 through 22,23 in the packing
            /// code. The same value is also passed to writeServer as a byte-typed length, so it has
            /// to stay between 0 and 255. Adding a field to the block means raising this value, or
            /// the packing index runs past the end of the buffer.
            /// </summary>
            const int _Length = 12;
            /// <summary>
            /// Descriptors of each report's filter data point. The FilterBatteryID field of each
            /// report serves as the start address of that report's whole filter block, because
            /// Write_FileFilter puts BatteryID in the first word and writes the rest after it. Each
            /// descriptor starts as a new CDataPointInfo, and Initialize passes the ones it lists
            /// to client.getDataPointInfo.
            /// </summary>
            static CDataPointInfo m_StringDataHistoryFileTransfer__val_bds_stringDataFilterBatteryID = new CDataPointInfo();
            static CDataPointInfo m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterBatteryID = new CDataPointInfo();
            static CDataPointInfo m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterBatteryID = new CDataPointInfo();
            static CDataPointInfo m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterBatteryID = new CDataPointInfo();
            static CDataPointInfo m_EventHistoryFileTransfer__val_bds_eventHistoryFilterBatteryID = new CDataPointInfo();
            static CDataPointInfo m_StringTrendFileTransfer__val_bds_stringTrendFilterBatteryID = new CDataPointInfo();
            static CDataPointInfo m_StringMemoFileTransfer__val_bds_stringMemoFilterBatteryID = new CDataPointInfo();
            static CDataPointInfo m_CellTrendFileTransfer__val_bds_cellTrendFilterBatteryID = new CDataPointInfo();
            static CDataPointInfo m_CellMemoFileTransfer__val_bds_cellMemoFilterBatteryID = new CDataPointInfo();
            static CDataPointInfo m_SystemLogFileTransfer__val_bds_systemLogFilterBatteryID = new CDataPointInfo();
            static CDataPointInfo m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterBatteryID = new CDataPointInfo();
            /// <summary>
            /// Descriptors of the record-count fields used by the COV_Register_* and
            /// COV_ReadCache_* methods. Registration uses only ReportID and FieldOffset from them.
            /// Reading the cache also uses FieldWidth, which sizes the read buffer.
            /// </summary>
            static CDataPointInfo m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount = new CDataPointInfo();
            static CDataPointInfo m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount = new CDataPointInfo();
            static CDataPointInfo m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount = new CDataPointInfo();
            static CDataPointInfo m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount = new CDataPointInfo();
            static CDataPointInfo m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount = new CDataPointInfo();
            static CDataPointInfo m_COV_StringTrendFileTransfer__val_bds_stringTrendRecordCount = new CDataPointInfo();
            static CDataPointInfo m_COV_CellTrendFileTransfer__val_bds_cellTrendRecordCount = new CDataPointInfo();
            static CDataPointInfo m_COV_SystemLogFileTransfer__val_bds_systemLogRecordCount = new CDataPointInfo();
            static CDataPointInfo m_COV_StartupSummaryFileTransfer__val_bds_startupSummaryRecordCount = new CDataPointInfo();
            static CDataPointInfo m_COV_StringMemoFileTransfer__val_bds_stringMemoRecordCount = new CDataPointInfo();
            static CDataPointInfo m_COV_CellMemoFileTransfer__val_bds_cellMemoRecordCount = new CDataPointInfo();
            
            /// <summary>
            /// Passes each listed CFDMGUIDs key together with its matching static descriptor to
            /// client.getDataPointInfo. The descriptor objects are never replaced here, so later
            /// callers read whatever state that call leaves on the shared instances. Calling it
            /// again reuses the same objects.
            /// </summary>
            public static void Initialize(vClient client)
            {
                client.getDataPointInfo(CFDMGUIDs.m_StringDataHistoryFileTransfer__val_bds_stringDataFilterBatteryID, m_StringDataHistoryFileTransfer__val_bds_stringDataFilterBatteryID);
                client.getDataPointInfo(CFDMGUIDs.m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterBatteryID, m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterBatteryID);
                client.getDataPointInfo(CFDMGUIDs.m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterBatteryID, m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterBatteryID);
                client.getDataPointInfo(CFDMGUIDs.m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterBatteryID, m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterBatteryID);
                client.getDataPointInfo(CFDMGUIDs.m_EventHistoryFileTransfer__val_bds_eventHistoryFilterBatteryID, m_EventHistoryFileTransfer__val_bds_eventHistoryFilterBatteryID);
                client.getDataPointInfo(CFDMGUIDs.m_StringTrendFileTransfer__val_bds_stringTrendFilterBatteryID, m_StringTrendFileTransfer__val_bds_stringTrendFilterBatteryID);
                client.getDataPointInfo(CFDMGUIDs.m_CellTrendFileTransfer__val_bds_cellTrendFilterBatteryID, m_CellTrendFileTransfer__val_bds_cellTrendFilterBatteryID);
                client.getDataPointInfo(CFDMGUIDs.m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterBatteryID, m_StartupSummaryFileTransfer__val_bds_startupSummaryFilterBatteryID);

                // Record-count lookups start here. Each key has the same name as the field that
                // receives it, minus the m_COV_ prefix that the field carries.
                client.getDataPointInfo(CFDMGUIDs.m_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount, m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount);
                client.getDataPointInfo(CFDMGUIDs.m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount, m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount);
                client.getDataPointInfo(CFDMGUIDs.m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount, m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount);
                client.getDataPointInfo(CFDMGUIDs.m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount, m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount);
                client.getDataPointInfo(CFDMGUIDs.m_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount, m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount);
                client.getDataPointInfo(CFDMGUIDs.m_StringTrendFileTransfer__val_bds_stringTrendRecordCount, m_COV_StringTrendFileTransfer__val_bds_stringTrendRecordCount);
                client.getDataPointInfo(CFDMGUIDs.m_CellTrendFileTransfer__val_bds_cellTrendRecordCount, m_COV_CellTrendFileTransfer__val_bds_cellTrendRecordCount);
                client.getDataPointInfo(CFDMGUIDs.m_SystemLogFileTransfer__val_bds_systemLogRecordCount, m_COV_SystemLogFileTransfer__val_bds_systemLogRecordCount);
                client.getDataPointInfo(CFDMGUIDs.m_StartupSummaryFileTransfer__val_bds_startupSummaryRecordCount, m_COV_StartupSummaryFileTransfer__val_bds_startupSummaryRecordCount);
            }

            /// <summary>
            /// Registers change-of-value notifications for eleven record-count fields in a fixed
            /// order and prints to the console how long each registration took. The V_ErrorCodes
            /// returned by each call is not examined, so a failed registration does not stop the
            /// ones after it. Console output is the only record of each step here.
            /// </summary>
            public static void COV_RegisterAll_FileDownloadCovs(vClient client)
            {
                int TimeStart = 0;
                int TimeDelta = 0;


                // Environment.TickCount is a millisecond counter held in an int. In the default
                // unchecked context, subtracting two readings still gives the elapsed time across
                // its wrap to negative. For example, a start of 1000 and an end of 1045 prints
                // "TIME [45ms]".
                TimeStart = Environment.TickCount;
                COV_Register_COV_StringDataRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                string str = string.Format( "COV_Register_COV_StringDataRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);

                TimeStart = Environment.TickCount;
                COV_Register_ResistanceDataRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                str = string.Format("COV_Register_ResistanceDataRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);

                TimeStart = Environment.TickCount;
                COV_Register_DischargeSummaryRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                str = string.Format("COV_Register_DischargeSummaryRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);

                TimeStart = Environment.TickCount;
                COV_Register_DischargeHistoryRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                str = string.Format("COV_Register_DischargeHistoryRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);

                TimeStart = Environment.TickCount;
                COV_Register_EventHistoryRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                str = string.Format("COV_Register_EventHistoryRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);

                TimeStart = Environment.TickCount;
                COV_Register_StringTrendRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                str = string.Format("COV_Register_StringTrendRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);

                TimeStart = Environment.TickCount;
                COV_Register_CellTrendRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                str = string.Format("COV_Register_CellTrendRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);

                TimeStart = Environment.TickCount;
                COV_Register_SystemLogRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                str = string.Format("COV_Register_SystemLogRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);

                TimeStart = Environment.TickCount;
                COV_Register_StartupSummaryRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                str = string.Format("COV_Register_StartupSummaryRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);

                TimeStart = Environment.TickCount;
                COV_Register_StringMemoRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                str = string.Format("COV_Register_StringMemoRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);

                TimeStart = Environment.TickCount;
                COV_Register_CellMemoRecordCount(client);
                TimeDelta = Environment.TickCount - TimeStart;
                str = string.Format("COV_Register_CellMemoRecordCount: TIME [{0}ms]", TimeDelta);
                Console.WriteLine(str);  


            }

            /// <summary>
            /// Reads the cached record count for the string data, resistance data and discharge
            /// summary reports, in that order. The codes they return are ignored, and the values
            /// read stay in each helper's local buffer, so this only exercises the cache reads.
            /// </summary>
            public static void COV_ReadCacheAll_FileDownloadCovs(vClient client)
            {
                COV_ReadCache_COV_StringDataRecordCount(client);
                COV_ReadCache_ResistanceDataRecordCount(client);
                COV_ReadCache_DischargeSummaryRecordCount(client);

            }

            /// <summary>
            /// Subscribes for change-of-value on the string data record-count field, identified by
            /// report ID and field offset. The offset is narrowed to byte, so it must be under 256;
            /// an offset of 300, for example, would wrap to 44. The third argument is fixed at 0
            /// and the level at superV. The caller gets the RegisterForCov status as is, V_COMM_OK
            /// on success.
            /// </summary>
            public static V_ErrorCodes COV_Register_COV_StringDataRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID =       m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount.ReportID;
                ushort Offset =         m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount.FieldOffset;
                ushort BitWidth =       m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;
                    
                return result;
            }

            /// <summary>
            /// Reads the string data record-count field from the client cache. The value named
            /// BitWidth is used both as the element count of the ushort buffer and as the length
            /// argument, so a FieldWidth of 0 gives an empty buffer and a zero-length request. Only
            /// the status, cast from readCache's return value to V_ErrorCodes, reaches the caller.
            /// </summary>
            public static V_ErrorCodes COV_ReadCache_COV_StringDataRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount.ReportID;
                ushort Offset = m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount.FieldOffset;
                ushort BitWidth = m_COV_StringDataHistoryFileTransfer__val_bds_stringDataRecordCount.FieldWidth;
                ushort[] ReadBuffer = new ushort[BitWidth];

                result = (V_ErrorCodes)client.readCache(ReadBuffer, ReportID, (byte)Offset, (ushort)0, BitWidth);
                
                return result;
            }

            /// <summary>
            /// Same registration as the string data count, applied to the resistance data
            /// record-count field. Its offset must also fit in a byte, and the RegisterForCov
            /// status is returned unchanged.
            /// </summary>
            public static V_ErrorCodes COV_Register_ResistanceDataRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID =       m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount.ReportID;
                ushort Offset =         m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount.FieldOffset;
                ushort BitWidth =       m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;

                return result;
            }

            /// <summary>
            /// Reads the resistance data record-count field into a local buffer of FieldWidth words
            /// and returns only the readCache status, cast to V_ErrorCodes.
            /// </summary>
            public static V_ErrorCodes COV_ReadCache_ResistanceDataRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount.ReportID;
                ushort Offset = m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount.FieldOffset;
                ushort BitWidth = m_COV_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataRecordCount.FieldWidth;
                ushort[] ReadBuffer = new ushort[BitWidth];

                result = (V_ErrorCodes)client.readCache(ReadBuffer, ReportID, (byte)Offset, (ushort)0, BitWidth);

                return result;
            }

            /// <summary>
            /// Registers for change-of-value on the discharge summary record count at its report ID
            /// and byte-narrowed offset, returning the RegisterForCov status.
            /// </summary>
            public static V_ErrorCodes COV_Register_DischargeSummaryRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount.ReportID;
                ushort Offset = m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount.FieldOffset;
                ushort BitWidth = m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;

                return result;
            }

            /// <summary>
            /// Reads the discharge summary record count from the client cache into a buffer sized
            /// by FieldWidth. The value itself is not passed back, only the status.
            /// </summary>
            public static V_ErrorCodes COV_ReadCache_DischargeSummaryRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount.ReportID;
                ushort Offset = m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount.FieldOffset;
                ushort BitWidth = m_COV_DischargeSummaryFileTransfer__val_bds_dischargeSummaryRecordCount.FieldWidth;
                ushort[] ReadBuffer = new ushort[BitWidth];

                result = (V_ErrorCodes)client.readCache(ReadBuffer, ReportID, (byte)Offset, (ushort)0, BitWidth);

                return result;
            }

            /// <summary>
            /// Registers for change-of-value on the discharge history record count. It follows the
            /// same pattern as the other registrations, with offset 0 to 255, third argument 0 and
            /// level superV.
            /// </summary>
            public static V_ErrorCodes COV_Register_DischargeHistoryRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount.ReportID;
                ushort Offset = m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount.FieldOffset;
                ushort BitWidth = m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;

                return result;
            }

            /// <summary>
            /// Cache read for the discharge history record count. The buffer length and the
            /// requested width both come from FieldWidth, and only the status is returned.
            /// </summary>
            public static V_ErrorCodes COV_ReadCache_DischargeHistoryRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount.ReportID;
                ushort Offset = m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount.FieldOffset;
                ushort BitWidth = m_COV_DischargeHistoryFileTransfer__val_bds_dischargeHistoryRecordCount.FieldWidth;
                ushort[] ReadBuffer = new ushort[BitWidth];

                result = (V_ErrorCodes)client.readCache(ReadBuffer, ReportID, (byte)Offset, (ushort)0, BitWidth);

                return result;
            }

            /// <summary>
            /// Registers for change-of-value on the event history record count and returns the
            /// RegisterForCov status.
            /// </summary>
            public static V_ErrorCodes COV_Register_EventHistoryRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount.ReportID;
                ushort Offset = m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount.FieldOffset;
                ushort BitWidth = m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;

                return result;
            }

            /// <summary>
            /// Cache read for the event history record count. The buffer is sized by FieldWidth and
            /// discarded when the method returns, so the caller gets only the status.
            /// </summary>
            public static V_ErrorCodes COV_ReadCache_EventHistoryRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount.ReportID;
                ushort Offset = m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount.FieldOffset;
                ushort BitWidth = m_COV_EventHistoryFileTransfer__val_bds_eventHistoryRecordCount.FieldWidth;
                ushort[] ReadBuffer = new ushort[BitWidth];

                result = (V_ErrorCodes)client.readCache(ReadBuffer, ReportID, (byte)Offset, (ushort)0, BitWidth);

                return result;
            }

            /// <summary>
            /// Registers for change-of-value on the string trend record count, using the same
            /// byte-narrowed offset as the other registrations.
            /// </summary>
            public static V_ErrorCodes COV_Register_StringTrendRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_StringTrendFileTransfer__val_bds_stringTrendRecordCount.ReportID;
                ushort Offset = m_COV_StringTrendFileTransfer__val_bds_stringTrendRecordCount.FieldOffset;
                ushort BitWidth = m_COV_StringTrendFileTransfer__val_bds_stringTrendRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;

                return result;
            }

            /// <summary>
            /// Cache read for the string trend record count, with the buffer sized by FieldWidth,
            /// returning only the readCache status.
            /// </summary>
            public static V_ErrorCodes COV_ReadCache_StringTrendRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_StringTrendFileTransfer__val_bds_stringTrendRecordCount.ReportID;
                ushort Offset = m_COV_StringTrendFileTransfer__val_bds_stringTrendRecordCount.FieldOffset;
                ushort BitWidth = m_COV_StringTrendFileTransfer__val_bds_stringTrendRecordCount.FieldWidth;
                ushort[] ReadBuffer = new ushort[BitWidth];

                result = (V_ErrorCodes)client.readCache(ReadBuffer, ReportID, (byte)Offset, (ushort)0, BitWidth);
                
                return result;
            }

            /// <summary>
            /// Registers for change-of-value on the cell trend record count and returns the
            /// RegisterForCov status.
            /// </summary>
            public static V_ErrorCodes COV_Register_CellTrendRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_CellTrendFileTransfer__val_bds_cellTrendRecordCount.ReportID;
                ushort Offset = m_COV_CellTrendFileTransfer__val_bds_cellTrendRecordCount.FieldOffset;
                ushort BitWidth = m_COV_CellTrendFileTransfer__val_bds_cellTrendRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;

                return result;
            }

            /// <summary>
            /// Registers for change-of-value on the system log record count. Its address comes from
            /// the m_COV_SystemLogFileTransfer descriptor, which Initialize looks up.
            /// </summary>
            public static V_ErrorCodes COV_Register_SystemLogRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_SystemLogFileTransfer__val_bds_systemLogRecordCount.ReportID;
                ushort Offset = m_COV_SystemLogFileTransfer__val_bds_systemLogRecordCount.FieldOffset;
                ushort BitWidth = m_COV_SystemLogFileTransfer__val_bds_systemLogRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;

                return result;
            }

            /// <summary>
            /// Registers for change-of-value on the startup summary record count, returning the
            /// RegisterForCov status.
            /// </summary>
            public static V_ErrorCodes COV_Register_StartupSummaryRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_StartupSummaryFileTransfer__val_bds_startupSummaryRecordCount.ReportID;
                ushort Offset = m_COV_StartupSummaryFileTransfer__val_bds_startupSummaryRecordCount.FieldOffset;
                ushort BitWidth = m_COV_StartupSummaryFileTransfer__val_bds_startupSummaryRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;

                return result;
            }

            /// <summary>
            /// Registers for change-of-value on the string memo record count. Its ReportID and
            /// FieldOffset come from m_COV_StringMemoFileTransfer__val_bds_stringMemoRecordCount.
            /// </summary>
            public static V_ErrorCodes COV_Register_StringMemoRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_StringMemoFileTransfer__val_bds_stringMemoRecordCount.ReportID;
                ushort Offset = m_COV_StringMemoFileTransfer__val_bds_stringMemoRecordCount.FieldOffset;
                ushort BitWidth = m_COV_StringMemoFileTransfer__val_bds_stringMemoRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;

                return result;
            }

            /// <summary>
            /// Registers for change-of-value on the cell memo record count, the last registration
            /// called by COV_RegisterAll_FileDownloadCovs.
            /// </summary>
            public static V_ErrorCodes COV_Register_CellMemoRecordCount(vClient client)
            {
                V_ErrorCodes result;
                ushort ReportID = m_COV_CellMemoFileTransfer__val_bds_cellMemoRecordCount.ReportID;
                ushort Offset = m_COV_CellMemoFileTransfer__val_bds_cellMemoRecordCount.FieldOffset;
                ushort BitWidth = m_COV_CellMemoFileTransfer__val_bds_cellMemoRecordCount.FieldWidth;

                result = client.RegisterForCov(ReportID, (byte)Offset, (ushort)0, EnumSecLevel.superV);
                if (result != V_ErrorCodes.V_COMM_OK)
                    return result;

                return result;
            }

            /// <summary>
            /// Packs a filter into the twelve-word block, writes it at ReportID and Offset, then
            /// asks the client to refresh its cache of that report. If the write fails it returns
            /// the writeServer error. Otherwise it returns the updateCache status, so V_COMM_OK
            /// means both the write and the refresh succeeded.
            /// </summary>
            private static V_ErrorCodes Write_FileFilter(vClient client,
                                                         ushort ReportID,
                                                         ushort Offset,
                                                         FilterBaseClass filter)
            {
                V_ErrorCodes result;
                ushort Length = _Length;
                int index = 0;
                // Word layout in WriteBuffer, with the byte pairs noted beside each store: 0
                // BatteryID, 1 StringID, 2 DischargeID, 3 CellNumber, 4 EventID, 5 NumOfDays, 6
                // FilterInterval, 7 and 8 StartDate, 9 and 10 EndDate, 11 RequestedRecord. The
                // index ends at 12, matching _Length. Storing one more word without enlarging the
                // buffer would throw IndexOutOfRangeException.
                ushort[] WriteBuffer = new ushort[Length];
                ushort[] startDateInUnixArray = new ushort[2];
                ushort[] endDateArray = new ushort[2];
                string str;

                //
                // Convert DateTime to Unix Time
                //
                TimeSpan deltaTime = filter.TmEndTime - filter.TmStartTime;
                // The dates are converted only when the end is strictly after the start and the
                // span is under 3600 days. A 2-hour span (120 minutes, about 0.08 days) is
                // converted. Equal times or an end before the start leave StartDate and EndDate as
                // the filter already holds them. In that case both must already be arrays with at
                // least two elements, since indices 0 and 1 of each are read below.
                if ((deltaTime.TotalMinutes > 0) && (deltaTime.TotalDays < 3600))
                {
                    // The converted arrays overwrite the filter's StartDate and EndDate. Only
                    // elements 0 and 1 of each array go into the block, as words 7 to 10.
                    filter.StartDate = FdmHelpers.vUnixDateTime.ConvertToUnixDateTimeArray(filter.TmStartTime);
                    filter.EndDate = FdmHelpers.vUnixDateTime.ConvertToUnixDateTimeArray(filter.TmEndTime);
                }
                else
                    ;
                
                // 00,01
                WriteBuffer[index++] =   filter.BatteryID;       //Battery ID selection

                // 02,03
                WriteBuffer[index++] =   filter.StringID;        //String ID selection

                // 04,05
                WriteBuffer[index++] =   filter.DischargeID;  //Discharge ID selection

                // 06,07
                WriteBuffer[index++] =   filter.CellNumber;       //Cell Number selection

                // 08,09
                WriteBuffer[index++] =   filter.EventID;      //Event ID selection

                // 10,11
                WriteBuffer[index++] =   filter.NumOfDays;       //Number of days
                // 12,13
                WriteBuffer[index++] =   filter.FilterInterval;     //Filter interval

                // 14,15
                WriteBuffer[index++] =   filter.StartDate[0];    //Start date
                // 16,17
                WriteBuffer[index++] =   filter.StartDate[1];

                // 18,19
                WriteBuffer[index++] =   filter.EndDate[0];      //End date
                // 20,21
                WriteBuffer[index++] =   filter.EndDate[1];

                // 22,23
                WriteBuffer[index++] =   filter.RequestedRecord;       //Record Number requested

                // Logging goes through SystemControllerClass.Instance.vDefaultClientInstance
                // rather than the client argument, whichever client performs the write.
                str = "\n\nWrite_FileFilter - Start\n";
                SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(str);

                // The offset is narrowed to byte, so a filter data point must sit at an offset
                // below 256. Length goes as a byte-typed count of 12, the fifth argument is fixed
                // at 0 and the level is superV.
                result = client.writeServer(ReportID, (byte)Offset, WriteBuffer, (byte)Length, 0, EnumSecLevel.superV);

                // On failure, the error is logged and returned before updateCache runs, so the
                // client cache is left untouched.
                if (result != V_ErrorCodes.V_COMM_OK)
                {
                    str = string.Format("Write_FileFilter - Failed(writeServer), Status [{0}]\n\n", result.ToString());
                    SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(str);
                    return result;
                }

                // Refreshes the client's copy of the report after a successful write. This status
                // replaces the write result, so a failed refresh is reported even though the write
                // went through.
                result = client.updateCache(ReportID, EnumSecLevel.superV, 0, 0);

                str = string.Format("Write_FileFilter - End, Status [{0}]\n\n", result.ToString());
                SystemControllerClass.Instance.vDefaultClientInstance.LogToFile(str);
                return result;
            }

            /// <summary>
            /// Writes the filter block for the string data history report, starting at the location
            /// of that report's BatteryID filter field. It also reports start, status and elapsed
            /// time to the debug output. Debug.WriteLine is compiled only into builds with DEBUG
            /// defined, but the DateTime.Now reads still run in every build.
            /// </summary>
            public static V_ErrorCodes Write_FileFilter_StringHistory(vClient client, FilterBaseClass filter)
            {
                V_ErrorCodes result;
                ushort ReportID = 0;
                ushort Offset = 0;

                ReportID = m_StringDataHistoryFileTransfer__val_bds_stringDataFilterBatteryID.ReportID;
                Offset = m_StringDataHistoryFileTransfer__val_bds_stringDataFilterBatteryID.FieldOffset;

                Debug.WriteLine("Write_FileFilter_StringHistory: Writing filter to server...");
                DateTime now = DateTime.Now;

                // The elapsed time printed below covers the whole of Write_FileFilter: the date
                // conversion, the server write, the cache refresh and the file logging.
                result = Write_FileFilter(client, ReportID, Offset, filter);

                Debug.WriteLine("Write_FileFilter_StringHistory: status = " + result + " , took " + (DateTime.Now - now));

                return result;
            }

            /// <summary>
            /// Writes the filter block for the resistance data history report at its BatteryID
            /// filter field's location, timing the call with DateTime.Now in the same way as the
            /// string history writer.
            /// </summary>
            public static V_ErrorCodes Write_FileFilter_ResistanceDataHistory(vClient client, FilterBaseClass filter)
            {
                V_ErrorCodes result;
                ushort ReportID = 0;
                ushort Offset = 0;

                ReportID = m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterBatteryID.ReportID;
                Offset = m_ResistanceDataHistoryFileTransfer__val_bds_resistanceDataFilterBatteryID.FieldOffset;

                Debug.WriteLine("Write_FileFilter_ResistanceDataHistory: Writing filter to server...");
                DateTime now = DateTime.Now;

                result = Write_FileFilter(client, ReportID, Offset, filter);

                Debug.WriteLine("Write_FileFilter_ResistanceDataHistory: status = " + result + " , took " + (DateTime.Now - now));

                return result;
            }

            /// <summary>
            /// Writes the filter block for the discharge summary report at its BatteryID filter
            /// field's location, with no debug output or timing. It returns the Write_FileFilter
            /// status.
            /// </summary>
            public static V_ErrorCodes Write_FileFilter_DischargeSummary(vClient client, FilterBaseClass filter)
            {
                V_ErrorCodes result;
                ushort ReportID = m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterBatteryID.ReportID;
                ushort Offset = m_DischargeSummaryFileTransfer__val_bds_dischargeSummaryFilterBatteryID.FieldOffset;
                
                result = Write_FileFilter(client, ReportID, Offset, filter);

                return result;
            }

            /// <summary>
            /// Writes the filter block for the discharge history report. The block's start is taken
            /// from the discharge history BatteryID filter descriptor.
            /// </summary>
            public static V_ErrorCodes Write_FileFilter_DischargeHistory(vClient client, FilterBaseClass filter)
            {
                V_ErrorCodes result;
                ushort ReportID = 0;
                ushort Offset = 0;

                ReportID = m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterBatteryID.ReportID;
                Offset = m_DischargeHistoryFileTransfer__val_bds_dischargeHistoryFilterBatteryID.FieldOffset;
                
                result = Write_FileFilter(client, ReportID, Offset, filter);

                return result;
            }

            /// <summary>
            /// Writes the filter block for the event history report at the offset of its BatteryID
            /// filter field, returning the Write_FileFilter status.
            /// </summary>
            public static V_ErrorCodes Write_FileFilter_EventHistory(vClient client, FilterBaseClass filter)
            {
                V_ErrorCodes result;
                ushort ReportID = 0;
                ushort Offset = 0;

                ReportID = m_EventHistoryFileTransfer__val_bds_eventHistoryFilterBatteryID.ReportID;
                Offset = m_EventHistoryFileTransfer__val_bds_eventHistoryFilterBatteryID.FieldOffset;
                
                result = Write_FileFilter(client, ReportID, Offset, filter);
                
                return result;
            }

            /// <summary>
            /// Writes the filter block for the string trend report, using the string trend
            /// BatteryID filter descriptor as the block's address.
            /// </summary>
            public static V_ErrorCodes Write_FileFilter_StringTrendHistory(vClient client, FilterBaseClass filter)
            {
                V_ErrorCodes result;
                ushort ReportID = 0;
                ushort Offset = 0;

                ReportID = m_StringTrendFileTransfer__val_bds_stringTrendFilterBatteryID.ReportID;
                Offset = m_StringTrendFileTransfer__val_bds_stringTrendFilterBatteryID.FieldOffset;
                
                result = Write_FileFilter(client, ReportID, Offset, filter);

                return result;
            }

            /// <summary>
            /// Writes the filter block for the cell trend report at its BatteryID filter field,
            /// returning the Write_FileFilter status.
            /// </summary>
            public static V_ErrorCodes Write_FileFilter_CellTrendHistory(vClient client, FilterBaseClass filter)
            {
                V_ErrorCodes result;
                ushort ReportID = 0;
                ushort Offset = 0;

                ReportID = m_CellTrendFileTransfer__val_bds_cellTrendFilterBatteryID.ReportID;
                Offset = m_CellTrendFileTransfer__val_bds_cellTrendFilterBatteryID.FieldOffset;

                result = Write_FileFilter(client, ReportID, Offset, filter);

                return result;
            }

            /// <summary>
            /// Writes a string memo filter. StringMemoFilter is accepted where Write_FileFilter
            /// expects FilterBaseClass, so it is packed into the same twelve-word layout, and only
            /// the members Write_FileFilter reads are sent.
            /// </summary>
            public static V_ErrorCodes Write_FileFilter_StringMemoHistory(vClient client, StringMemoFilter filter)
            {
                V_ErrorCodes result;
                ushort ReportID = 0;
                ushort Offset = 0;

                ReportID = m_StringMemoFileTransfer__val_bds_stringMemoFilterBatteryID.ReportID;
                Offset = m_StringMemoFileTransfer__val_bds_stringMemoFilterBatteryID.FieldOffset;

                result = Write_FileFilter(client, ReportID, Offset, filter);

                return result;
            }

            /// <summary>
            /// Writes a cell memo filter. CellMemoFilter is passed on as a FilterBaseClass, so only
            /// the twelve packed words reach the server, at the cell memo BatteryID filter field's
            /// location.
            /// </summary>
            public static V_ErrorCodes Write_FileFilter_CellMemoHistory(vClient client, CellMemoFilter filter)
            {
                V_ErrorCodes result;
                ushort ReportID = 0;
                ushort Offset = 0;

                ReportID = m_CellMemoFileTransfer__val_bds_cellMemoFilterBatteryID.ReportID;
                Offset = m_CellMemoFileTransfer__val_bds_cellMemoFilterBatteryID.FieldOffset;

                result = Write_FileFilter(client, ReportID, Offset, filter);

                return result;
            }

            /// <summary>
            /// Writes the filter block for the system log report. Its address comes from
            /// m_SystemLogFileTransfer__val_bds_systemLogFilterBatteryID, and the Write_FileFilter
            /// status is returned unchanged.
            /// </summary>
            public static V_ErrorCodes Write_FileFilter_SystemLogHistory(vClient client, FilterBaseClass filter)
            {
                V_ErrorCodes result;
                ushort ReportID = 0;
                ushort Offset = 0;

                ReportID = m_SystemLogFileTransfer__val_bds_systemLogFilterBatteryID.ReportID;
                Offset = m_SystemLogFileTransfer__val_bds_systemLogFilterBatteryID.FieldOffset;
                
                result = Write_FileFilter(client, ReportID, Offset, filter);

                return result;
            }
        }
 
        #endregion // END: FileTransferFilters

         
    }

   

    

    #region COVStructs

    #endregion
}
