using System;
namespace NordeTra.FdmHelpers
{
    // -----------------------------------------------------------------------------
    // ReportID= 16393 , NumDataPoints: 41
    //
    // ReportID: 0x4009
    //
    // DataFiles changed
    //
    // Offset 0 SIZE 16
    //   TransmitterID= 8193 , NumberFieldsInRecord: 8
    //   .RecordID= 1 , Version: 1
    //   .SenderOperationNumber= 1
    //   .SenderProtocol= 2
    //   .SenderExtOperationID= 65535
    //   .ReceiverOperationNumber= 1
    //   .ReceiverProtocol= 2
    //   .ReceiverExtOperationID= 65535
    //
    // Identifier: 
    //    ServerReport.Dat_File_Updated_Report
    // -----------------------------------------------------------------------------
    //  Datafile updated reply - hdr vers 2
    //
    //  Offset 0 - StringCellDataHistoryUpdate
    //      Datafile name - StrCelDa - The file is cyclic, containing 1 discharge test results per data block.
    //      Sequence number
    //      Ratio  - [MaximumSequenceNumber -1] -  Size in bytes 
    //      Data [ 2 ]
    //      1 -  Uint16 - LSB 
    //      2 -  Uint16 - MSB 
    //
    //  Offset 16 - ResistanceDataHistory
    //      Datafile name - ResD  - The file is cyclic, containing 1 discharge test results per data block.
    //      Sequence number
    //      Ratio  - [MaximumSequenceNumber -1] -  Size in bytes 
    //      Data [ 2 ]
    //      1 -  Uint16 - LSB 
    //      2 -  Uint16 - MSB 
    //
    //  Offset 30 - DischargeSummary
    //      Datafile name - DSumm - The file is cyclic, containing 1 discharge test results per data block.
    //      Sequence number
    //      Ratio  - [MaximumSequenceNumber -1] -  Size in bytes 
    //      Data [ 2 ]
    //      1 -  Uint16 - LSB 
    //      2 -  Uint16 - MSB 
    //
    //  Offset 44 - DischargeHistoryFileUpdate
    //      Datafile name - DiscHis  - The file is cyclic, containing 1 discharge test results per data block.
    //      Sequence number
    //      Ratio  - [MaximumSequenceNumber -1] -  Size in bytes 
    //      Data [ 2 ]
    //      1 -  Uint16 - LSB 
    //      2 -  Uint16 - MSB 
    //
    //  Offset 58 - EventHistoryFileUpdate
    //      Datafile name - EventHi  - The file is cyclic, containing 1 event file per data block.
    //      Sequence number
    //      Ratio  - [MaximumSequenceNumber -1] -  Size in bytes 
    //      Data [ 2 ]
    //      1 -  Uint16 - LSB 
    //      2 -  Uint16 - MSB 
    //
    //  Offset 72 - StringTrendFileUpdate
    //      Datafile name - StrTrend  - The file is cyclic, containing 1 string trend file per data block.
    //      Sequence number
    //      Ratio  - [MaximumSequenceNumber -1] -  Size in bytes 
    //      Data [ 2 ]
    //      1 -  Uint16 - LSB 
    //      2 -  Uint16 - MSB 
    //
    //  Offset 86 - CellThrendFileUpdate
    //      Datafile name - CelTrend  - The file is cyclic, containing 1 cell trend file per data block.
    //      Sequence number
    //      Ratio  - [MaximumSequenceNumber -1] -  Size in bytes 
    //      Data [ 2 ]
    //      1 -  Uint16 - LSB 
    //      2 -  Uint16 - MSB 
    //
    //  Offset 100 - StringMemoFileUpdate
    //      Datafile name - StrMemo  - The file is cyclic, containing 1 string Maintenance memo per data block.
    //      Sequence number
    //      Ratio  - [MaximumSequenceNumber -1] -  Size in bytes 
    //      Data [ 2 ]
    //      1 -  Uint16 - LSB 
    //        2 -  Uint16 - MSB 
    //
    // -----------------------------------------------------------------------------

    public class vReport_FileAccess
    {
        /// <summary>
        /// Each field holds the update entry for one cyclic data file, in the order the entries
        /// appear in the report: 16, 30, 44, 58, 72, 86 and 100. The first entry is the exception,
        /// with its offset constant at 2.
        /// </summary>
        private vDataFileUpload _StringCellDataHistoryUpdate;
        private vDataFileUpload _ResistanceDataHistoryUpdate;
        private vDataFileUpload _DischargeSummaryFileUpdate;
        private vDataFileUpload _DischargeHistoryFileUpdate;
        private vDataFileUpload _EventHistoryFileUpdate;
        private vDataFileUpload _StringTrendFileUpdate;
        private vDataFileUpload _CellThrendFileUpdate;
        private vDataFileUpload _StringMemoFileUpdate;

        /// <summary>
        /// Every file entry stays null until a caller assigns it; no property here creates a
        /// default instance.
        /// </summary>
        public vReport_FileAccess()
        {
        }

        /// <summary>
        /// This report ID is shared with vReport_FileAccess1, so the ID alone does not tell the two
        /// layouts apart.
        /// </summary>
        public static UInt16 ReportID { get { UInt16 retVal; UInt16 localReportID = 0x4009; retVal = localReportID; return retVal; } }
        /// <summary>
        /// The data-point count of 41 is the same as the one declared by vReport_FileAccess1.
        /// </summary>
        public static UInt16 Report_NumDataPoints { get { UInt16 retVal; UInt16 localNumDataPoints = 41; retVal = localNumDataPoints; return retVal; } }
        public vDataFileUpload StringCellDataHistoryUpdate { get { vDataFileUpload ret = this._StringCellDataHistoryUpdate; return ret; } set { this._StringCellDataHistoryUpdate = value; } }
        public vDataFileUpload ResistanceDataHistoryUpdate { get { vDataFileUpload ret = this._ResistanceDataHistoryUpdate; return ret; } set { this._ResistanceDataHistoryUpdate = value; } }
        public vDataFileUpload DischargeSummaryFileUpdate { get { vDataFileUpload ret = this._DischargeSummaryFileUpdate; return ret; } set { this._DischargeSummaryFileUpdate = value; } }
        public vDataFileUpload DischargeHistoryFileUpdate { get { vDataFileUpload ret = this._DischargeHistoryFileUpdate; return ret; } set { this._DischargeHistoryFileUpdate = value; } }
        public vDataFileUpload EventHistoryFileUpdate { get { vDataFileUpload ret = this._EventHistoryFileUpdate; return ret; } set { this._EventHistoryFileUpdate = value; } }
        public vDataFileUpload StringTrendFileUpdate { get { vDataFileUpload ret = this._StringTrendFileUpdate; return ret; } set { this._StringTrendFileUpdate = value; } }
        public vDataFileUpload CellThrendFileUpdate { get { vDataFileUpload ret = this._CellThrendFileUpdate; return ret; } set { this._CellThrendFileUpdate = value; } }
        public vDataFileUpload StringMemoFileUpdate { get { vDataFileUpload ret = this._StringMemoFileUpdate; return ret; } set { this._StringMemoFileUpdate = value; } }

        /// <summary>
        /// Offsets count from the start of the report data. Each entry after the first starts 14
        /// bytes past the previous one, for example 16 + 14 = 30 and 30 + 14 = 44.
        /// </summary>
        public static UInt16 StringDataHistoryFileUpdate_Offset { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        /// <summary>
        /// Every length in this class is 2, matching the single Uint16 per entry sent as an LSB
        /// byte followed by an MSB byte.
        /// </summary>
        public static UInt16 StringDataHistoryFileUpdate_Length { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 ResistanceDataHistoryFileUpdate_Offset { get { UInt16 ret; UInt16 var = 16; ret = var; return ret; } }
        public static UInt16 ResistanceDataHistoryFileUpdate_Length { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 DischargeSummaryFileUpdate_Offset { get { UInt16 ret; UInt16 var = 30; ret = var; return ret; } }
        public static UInt16 DischargeSummaryFileUpdate_Length { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 DischargeHistoryFileUpdate_Offset { get { UInt16 ret; UInt16 var = 44; ret = var; return ret; } }
        public static UInt16 DischargeHistoryFileUpdate_Length { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 EventHistoryFileUpdate_Offset { get { UInt16 ret; UInt16 var = 58; ret = var; return ret; } }
        public static UInt16 EventHistoryFileUpdate_Length { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 StringTrendFileUpdate_Offset { get { UInt16 ret; UInt16 var = 72; ret = var; return ret; } }
        public static UInt16 StringTrendFileUpdate_Length { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 CellTrendFileUpdate_Offset { get { UInt16 ret; UInt16 var = 86; ret = var; return ret; } }
        public static UInt16 CellTrendFileUpdate_Length { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        /// <summary>
        /// This is the last entry, so the report data must reach at least 100 + 2 = 102 bytes for
        /// it to be read.
        /// </summary>
        public static UInt16 StringMemoFileUpdate_Offset { get { UInt16 ret; UInt16 var = 100; ret = var; return ret; } }
        public static UInt16 StringMemoFileUpdate_Length { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
    }
}
