/*
 * Describes the layout of the report with ID 0x4009 as eight file-update blocks and keeps one
 * vDataFileUpload object per block. The static _OFS and _SIZE properties each return a fixed byte
 * offset or width. Each block holds a two-byte seqNo, a two-byte recSeqNo, a one-byte recCnt and a
 * seven-byte filename, twelve bytes in all. Block k, counting from 0, starts at 14k + 2, which
 * leaves two bytes before each block that no constant covers. The instance properties only store
 * and return references, so nothing here reads or writes report bytes itself.
 */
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
    // Offset 0 SIZE 41
    //   .TransmitterID= 8193 , NumberFieldsInRecord: 7
    //   .RecordID= 1 , Version: 2
    //   .SenderOperationNumber= 1
    //   .SenderProtocol= 2
    //   .ReceiverOperationNumber= 1
    //   .ReceiverProtocol= 2
    //   .DataPointInformation.DPType= 43266 
    //
    //  Offset 0 - StringCellDataHistoryUpdate
    //      seqNo
    //      recSeqNo
    //      recCnt
    //      filename [ 7 ]
    //
    //  Offset 16 - ResistanceDataHistoryFileUpdate
    //      seqNo
    //      recSeqNo
    //      recCnt
    //      filename [ 7 ]
    //
    //  Offset 30 - DischargeSummaryFileUpdate
    //      seqNo
    //      recSeqNo
    //      recCnt
    //      filename [ 7 ]
    //
    //  Offset 44 - DischargeHistoryFileUpdate
    //      seqNo
    //      recSeqNo
    //      recCnt
    //      filename [ 7 ]
    //
    //  Offset 58 - EventHistoryFileUpdate
    //      seqNo
    //      recSeqNo
    //      recCnt
    //      filename [ 7 ]
    //
    //  Offset 72 - StringTrendFileUpdate
    //      seqNo
    //      recSeqNo
    //      recCnt
    //      filename [ 7 ]
    //
    //  Offset 86 - CellTrendFileUpdate
    //      seqNo
    //      recSeqNo
    //      recCnt
    //      filename [ 7 ]
    //
    //  Offset 100 - StringMemoFileUpdate
    //      seqNo
    //      recSeqNo
    //      recCnt
    //      filename [ 7 ]
    //
    //
    // -----------------------------------------------------------------------------

    public class vReport_FileAccess1
    {
        /// <summary>
        /// Holds the upload state for the first block, bytes 2 to 13, and stays null until the
        /// StringCellData setter runs.
        /// </summary>
        private vDataFileUpload _StringCellData;
        /// <summary>
        /// Read and written only through ResistanceDataHistoryFileUpdate; the offsets for its block
        /// start at 16.
        /// </summary>
        private vDataFileUpload _ResistanceDataHistoryFileUpdate;
        private vDataFileUpload _DischargeSummaryFileUpdate;
        private vDataFileUpload _DischargeHistoryFileUpdate;
        private vDataFileUpload _EventHistoryFileUpdate;
        private vDataFileUpload _StringTrendFileUpdate;
        /// <summary>
        /// Pairs with the CellTrendFileUpdate_ constants, which cover bytes 86 to 97.
        /// </summary>
        private vDataFileUpload _CellTrendFileUpdate;
        /// <summary>
        /// Pairs with the constants prefixed CtringMemoFileUpdate_, the last block, which covers
        /// bytes 100 to 111.
        /// </summary>
        private vDataFileUpload _StringMemoFileUpdate;

        /// <summary>
        /// Leaves every upload field null, so each getter returns null until its setter has been
        /// called.
        /// </summary>
        public vReport_FileAccess1()
        {
        }

        /// <summary>
        /// Returns 0x4009, which is 16393 in decimal, on every call; no instance is needed.
        /// </summary>
        public static UInt16 ReportID { get { UInt16 retVal; UInt16 localReportID = 0x4009; retVal = localReportID; return retVal; } }
        /// <summary>
        /// Fixed at 41; no code here derives it from the block layout.
        /// </summary>
        public static UInt16 Report_NumDataPoints { get { UInt16 retVal; UInt16 localNumDataPoints = 41; retVal = localNumDataPoints; return retVal; } }
        /// <summary>
        /// The getters and setters in this group hand back or replace the stored reference without
        /// copying or checking it, so null is accepted.
        /// </summary>
        public vDataFileUpload StringCellData { get { vDataFileUpload ret = this._StringCellData; return ret; } set { this._StringCellData = value; } }
        public vDataFileUpload ResistanceDataHistoryFileUpdate { get { vDataFileUpload ret = this._ResistanceDataHistoryFileUpdate; return ret; } set { this._ResistanceDataHistoryFileUpdate = value; } }
        public vDataFileUpload DischargeSummaryFileUpdate { get { vDataFileUpload ret = this._DischargeSummaryFileUpdate; return ret; } set { this._DischargeSummaryFileUpdate = value; } }
        public vDataFileUpload DischargeHistoryFileUpdate { get { vDataFileUpload ret = this._DischargeHistoryFileUpdate; return ret; } set { this._DischargeHistoryFileUpdate = value; } }
        public vDataFileUpload EventHistoryFileUpdate { get { vDataFileUpload ret = this._EventHistoryFileUpdate; return ret; } set { this._EventHistoryFileUpdate = value; } }
        public vDataFileUpload CellTrendFileUpdate { get { vDataFileUpload ret = this._CellTrendFileUpdate; return ret; } set { this._CellTrendFileUpdate = value; } }
        public vDataFileUpload StringMemoFileUpdate { get { vDataFileUpload ret = this._StringMemoFileUpdate; return ret; } set { this._StringMemoFileUpdate = value; } }

        /// <summary>
        /// Block 0: seqNo spans bytes 2 and 3, since its size is 2.
        /// </summary>
        public static UInt16 StringDataHistoryFileUpdate_seqNo_OFS { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        /// <summary>
        /// Every offset is a literal, so widening any field means editing each later offset in that
        /// block by hand; no value here is computed from another.
        /// </summary>
        public static UInt16 StringDataHistoryFileUpdate_seqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        /// <summary>
        /// recSeqNo follows at 2 + 2 = 4 and takes bytes 4 and 5.
        /// </summary>
        public static UInt16 StringDataHistoryFileUpdate_recSeqNo_OFS { get { UInt16 ret; UInt16 var = 4; ret = var; return ret; } }
        public static UInt16 StringDataHistoryFileUpdate_recSeqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        /// <summary>
        /// recCnt is a single byte at 6, directly after recSeqNo ends at 5.
        /// </summary>
        public static UInt16 StringDataHistoryFileUpdate_recCnt_OFS { get { UInt16 ret; UInt16 var = 6; ret = var; return ret; } }
        /// <summary>
        /// recCnt is one byte wide in every block, so it holds 0 to 255.
        /// </summary>
        public static UInt16 StringDataHistoryFileUpdate_recCnt_SIZE { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        /// <summary>
        /// filename starts at 6 + 1 = 7, and its seven bytes run to 13, the last byte of the block.
        /// </summary>
        public static UInt16 StringDataHistoryFileUpdate_filename_OFS { get { UInt16 ret; UInt16 var = 7; ret = var; return ret; } }
        public static UInt16 StringDataHistoryFileUpdate_filename_SIZE { get { UInt16 ret; UInt16 var = 7; ret = var; return ret; } }

        /// <summary>
        /// Block 1 begins at 14 × 1 + 2 = 16, and each field sits at the same distance from the
        /// block start as in block 0.
        /// </summary>
        public static UInt16 ResistanceDataHistoryFileUpdate_seqNo_OFS { get { UInt16 ret; UInt16 var = 16; ret = var; return ret; } }
        public static UInt16 ResistanceDataHistoryFileUpdate_seqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        /// <summary>
        /// The block start of 16 plus 2 puts recSeqNo at 18.
        /// </summary>
        public static UInt16 ResistanceDataHistoryFileUpdate_recSeqNo_OFS { get { UInt16 ret; UInt16 var = 18; ret = var; return ret; } }
        public static UInt16 ResistanceDataHistoryFileUpdate_recSeqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        /// <summary>
        /// recCnt sits at 16 + 4 = 20.
        /// </summary>
        public static UInt16 ResistanceDataHistoryFileUpdate_recCnt_OFS { get { UInt16 ret; UInt16 var = 20; ret = var; return ret; } }
        public static UInt16 ResistanceDataHistoryFileUpdate_recCnt_SIZE { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        /// <summary>
        /// filename covers bytes 21 through 27, leaving bytes 28 and 29 unused before the next
        /// block at 30.
        /// </summary>
        public static UInt16 ResistanceDataHistoryFileUpdate_filename_OFS { get { UInt16 ret; UInt16 var = 21; ret = var; return ret; } }
        public static UInt16 ResistanceDataHistoryFileUpdate_filename_SIZE { get { UInt16 ret; UInt16 var = 7; ret = var; return ret; } }

        /// <summary>
        /// Block 2 starts at 14 × 2 + 2 = 30.
        /// </summary>
        public static UInt16 DischargeSummaryFileUpdate_seqNo_OFS { get { UInt16 ret; UInt16 var = 30; ret = var; return ret; } }
        /// <summary>
        /// Every seqNo and recSeqNo size is 2, every recCnt size is 1 and every filename size is 7,
        /// which adds up to the twelve bytes used per block.
        /// </summary>
        public static UInt16 DischargeSummaryFileUpdate_seqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 DischargeSummaryFileUpdate_recSeqNo_OFS { get { UInt16 ret; UInt16 var = 32; ret = var; return ret; } }
        public static UInt16 DischargeSummaryFileUpdate_recSeqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 DischargeSummaryFileUpdate_recCnt_OFS { get { UInt16 ret; UInt16 var = 34; ret = var; return ret; } }
        public static UInt16 DischargeSummaryFileUpdate_recCnt_SIZE { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        /// <summary>
        /// 35 + 7 - 1 = 41 is the last filename byte of this block.
        /// </summary>
        public static UInt16 DischargeSummaryFileUpdate_filename_OFS { get { UInt16 ret; UInt16 var = 35; ret = var; return ret; } }
        public static UInt16 DischargeSummaryFileUpdate_filename_SIZE { get { UInt16 ret; UInt16 var = 7; ret = var; return ret; } }

        /// <summary>
        /// Block 3 starts at 14 × 3 + 2 = 44, and its fields sit at 44, 46, 48 and 49.
        /// </summary>
        public static UInt16 DischargeHistoryFileUpdate_seqNo_OFS { get { UInt16 ret; UInt16 var = 44; ret = var; return ret; } }
        public static UInt16 DischargeHistoryFileUpdate_seqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 DischargeHistoryFileUpdate_recSeqNo_OFS { get { UInt16 ret; UInt16 var = 46; ret = var; return ret; } }
        public static UInt16 DischargeHistoryFileUpdate_recSeqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 DischargeHistoryFileUpdate_recCnt_OFS { get { UInt16 ret; UInt16 var = 48; ret = var; return ret; } }
        public static UInt16 DischargeHistoryFileUpdate_recCnt_SIZE { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        /// <summary>
        /// The filename takes bytes 49 to 55.
        /// </summary>
        public static UInt16 DischargeHistoryFileUpdate_filename_OFS { get { UInt16 ret; UInt16 var = 49; ret = var; return ret; } }
        public static UInt16 DischargeHistoryFileUpdate_filename_SIZE { get { UInt16 ret; UInt16 var = 7; ret = var; return ret; } }

        /// <summary>
        /// Block 4 starts at 14 × 4 + 2 = 58.
        /// </summary>
        public static UInt16 EventHistoryFileUpdate_seqNo_OFS { get { UInt16 ret; UInt16 var = 58; ret = var; return ret; } }
        public static UInt16 EventHistoryFileUpdate_seqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 EventHistoryFileUpdate_recSeqNo_OFS { get { UInt16 ret; UInt16 var = 60; ret = var; return ret; } }
        public static UInt16 EventHistoryFileUpdate_recSeqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 EventHistoryFileUpdate_recCnt_OFS { get { UInt16 ret; UInt16 var = 62; ret = var; return ret; } }
        public static UInt16 EventHistoryFileUpdate_recCnt_SIZE { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        /// <summary>
        /// The filename takes bytes 63 to 69, and the block ends there.
        /// </summary>
        public static UInt16 EventHistoryFileUpdate_filename_OFS { get { UInt16 ret; UInt16 var = 63; ret = var; return ret; } }
        public static UInt16 EventHistoryFileUpdate_filename_SIZE { get { UInt16 ret; UInt16 var = 7; ret = var; return ret; } }

        /// <summary>
        /// Block 5 starts at 14 × 5 + 2 = 72.
        /// </summary>
        public static UInt16 StringTrendFileUpdate_seqNo_OFS { get { UInt16 ret; UInt16 var = 72; ret = var; return ret; } }
        public static UInt16 StringTrendFileUpdate_seqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 StringTrendFileUpdate_recSeqNo_OFS { get { UInt16 ret; UInt16 var = 74; ret = var; return ret; } }
        public static UInt16 StringTrendFileUpdate_recSeqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 StringTrendFileUpdate_recCnt_OFS { get { UInt16 ret; UInt16 var = 76; ret = var; return ret; } }
        public static UInt16 StringTrendFileUpdate_recCnt_SIZE { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        /// <summary>
        /// The filename takes bytes 77 to 83.
        /// </summary>
        public static UInt16 StringTrendFileUpdate_filename_OFS { get { UInt16 ret; UInt16 var = 77; ret = var; return ret; } }
        public static UInt16 StringTrendFileUpdate_filename_SIZE { get { UInt16 ret; UInt16 var = 7; ret = var; return ret; } }

        /// <summary>
        /// Block 6 starts at 14 × 6 + 2 = 86, and the CellTrendFileUpdate property holds its upload
        /// state.
        /// </summary>
        public static UInt16 CellTrendFileUpdate_seqNo_OFS { get { UInt16 ret; UInt16 var = 86; ret = var; return ret; } }
        public static UInt16 CellTrendFileUpdate_seqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 CellTrendFileUpdate_recSeqNo_OFS { get { UInt16 ret; UInt16 var = 88; ret = var; return ret; } }
        public static UInt16 CellTrendFileUpdate_recSeqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 CellTrendFileUpdate_recCnt_OFS { get { UInt16 ret; UInt16 var = 90; ret = var; return ret; } }
        public static UInt16 CellTrendFileUpdate_recCnt_SIZE { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        /// <summary>
        /// The filename takes bytes 91 to 97.
        /// </summary>
        public static UInt16 CellTrendFileUpdate_filename_OFS { get { UInt16 ret; UInt16 var = 91; ret = var; return ret; } }
        public static UInt16 CellTrendFileUpdate_filename_SIZE { get { UInt16 ret; UInt16 var = 7; ret = var; return ret; } }

        /// <summary>
        /// Block 7 starts at 14 × 7 + 2 = 100; these constants carry the Ctring prefix, while the
        /// matching property is StringMemoFileUpdate.
        /// </summary>
        public static UInt16 CtringMemoFileUpdate_seqNo_OFS { get { UInt16 ret; UInt16 var = 100; ret = var; return ret; } }
        public static UInt16 CtringMemoFileUpdate_seqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 CtringMemoFileUpdate_recSeqNo_OFS { get { UInt16 ret; UInt16 var = 102; ret = var; return ret; } }
        public static UInt16 CtringMemoFileUpdate_recSeqNo_SIZE { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 CtringMemoFileUpdate_recCnt_OFS { get { UInt16 ret; UInt16 var = 104; ret = var; return ret; } }
        public static UInt16 CtringMemoFileUpdate_recCnt_SIZE { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        /// <summary>
        /// The filename takes bytes 105 through 111, the highest byte any constant here reaches, so
        /// the described area is 112 bytes long counting from 0.
        /// </summary>
        public static UInt16 CtringMemoFileUpdate_filename_OFS { get { UInt16 ret; UInt16 var = 105; ret = var; return ret; } }
        public static UInt16 CtringMemoFileUpdate_filename_SIZE { get { UInt16 ret; UInt16 var = 7; ret = var; return ret; } }
    }
}
