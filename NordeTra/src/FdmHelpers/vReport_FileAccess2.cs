using System;
namespace NordeTra.FdmHelpers
{
    // -----------------------------------------------------------------------------
    // ReportID= 32775
    //
    // ReportID: 0x8007
    //
    // File Update Report
    // -----------------------------------------------------------------------------
    // Identifier: 
    //    ServerReport.Dat_File_Updated_Report
    // -----------------------------------------------------------------------------
    //  Datafile updated reply - hdr vers 2
    //
    //  Offset 0 - CellMemoFile Update
    //      Datafile name - CelMemo  - The file is cyclic, containing 1 cell Maintenance memo per data block.
    //      Sequence number
    //      Ratio  - [MaximumSequenceNumber -1] -  Size in bytes 
    //      Data [ 2 ]
    //      1 -  Uint16 - LSB 
    //      2 -  Uint16 - MSB 
    //
    //  Offset 16 - SystemLogFileUpdate
    //      Datafile name - SysLog  - The file is cyclic, containing 1 system log per data block.
    //      Sequence number
    //      Ratio  - [MaximumSequenceNumber -1] -  Size in bytes 
    //      Data [ 2 ]
    //      1 -  Uint16 - LSB 
    //      2 -  Uint16 - MSB 
    // -----------------------------------------------------------------------------

    public class vReport_FileAccess2
    {
        /// <summary>
        /// These two entries carry the cell memo file and the system log file, which are not part
        /// of report 0x4009.
        /// </summary>
        private vDataFileUpload _CellMemoFileUpdate;
        private vDataFileUpload _SystemLogFileUpdate;

        /// <summary>
        /// The constructor stores both references as given, and either one may be null.
        /// </summary>
        public vReport_FileAccess2(vDataFileUpload CellMemoFileUpdate, vDataFileUpload SystemLogFileUpdate)
        {
            this._CellMemoFileUpdate = CellMemoFileUpdate;
            this._SystemLogFileUpdate = SystemLogFileUpdate;
        }
        public vReport_FileAccess2()
        {
        }

        /// <summary>
        /// Report 0x8007 has its own data-point count of 11, separate from the 41 used by report
        /// 0x4009.
        /// </summary>
        public static UInt16 ReportID { get { UInt16 retVal; UInt16 localReportID = 0x8007; retVal = localReportID; return retVal; } }
        public static UInt16 Report_NumDataPoints { get { UInt16 retVal; UInt16 localNumDataPoints = 11; retVal = localNumDataPoints; return retVal; } }
        public vDataFileUpload CellMemoFileUpdate  { get { vDataFileUpload ret = this._CellMemoFileUpdate; return ret; } set { this._CellMemoFileUpdate = value;} }
        public vDataFileUpload SystemLogFileUpdate { get { vDataFileUpload ret = this._SystemLogFileUpdate; return ret; } set { this._SystemLogFileUpdate = value;} }

        /// <summary>
        /// The entries are 14 bytes apart, the same spacing used by report 0x4009: 2 + 14 = 16.
        /// </summary>
        public static UInt16 CellMemoFileUpdate_Offset { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        /// <summary>
        /// Each length of 2 is one Uint16, sent as an LSB byte followed by an MSB byte.
        /// </summary>
        public static UInt16 CellMemoFileUpdate_Length { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 SystemLogFileUpdate_Offset { get { UInt16 ret; UInt16 var = 16; ret = var; return ret; } }
        public static UInt16 SystemLogFileUpdate_Length { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
    }
}
