/*
 * Holds the values of the report with ID 0x4017: a discharge ID, a measurement type, a string ID
 * and two file names. Static constants give each value's byte offset and width. The fields are
 * laid end to end from byte 1 to byte 31: DischargeID at 1, MeasuredType at 2, the 14-byte
 * discharge file name at 3, StringID at 17 and the 14-byte string file name at 18. Instances only
 * store values; nothing here encodes or decodes report bytes.
 */
using System;
using BLayer.VOW.Entities;
namespace NordeTra
{
    // -----------------------------------------------------------------------------
    // ReportID= 16407 , NumDataPoints: 5
    //
    // ReportID: 0x4017
    //
    // File Request Report
    // -----------------------------------------------------------------------------
    // Identifier: 
    //    OperatorReport.Dat_File_Request_Repor
    // -----------------------------------------------------------------------------
    //      Offset 1 - memoRecord
    //         DischargeID
    //
    //      Offset 2 - MeasurementType
    //
    //      Offset 3 - tempDischargeFilename
    //         Datafile name - CelMemo  - The file is cyclic, containing 1 cell Maintenance memo per data block.
    //      Offset 17 - StringID
    //
    //      Offset 18 - tempStringFilename
    //         Datafile name - CelMemo  - The file is cyclic, containing 1 cell Maintenance memo per data block.
    // -----------------------------------------------------------------------------

    public class vReport_FileRequest
    {
        private UInt16 _DischargeID;

        /// <summary>
        /// Neither constructor sets this, so it keeps the enum's zero value until it is assigned.
        /// </summary>
        private EnumFileReqDataMeasurementType _MeasurementType;

        /// <summary>
        /// Starts empty rather than null, though the two-argument constructor can replace it with
        /// whatever it receives.
        /// </summary>
        private string _TempDischargeFilename = "";

        private UInt16 _StringID;

        private string _TempStringFilename = "";

        /// <summary>
        /// Sets both names to empty strings and both IDs to 0, leaving MeasurementType at its
        /// default.
        /// </summary>
        public vReport_FileRequest()
        {
            this._TempStringFilename = "";
            this._TempDischargeFilename = "";
            this._StringID = 0;
            this._DischargeID = 0;
        }
        /// <summary>
        /// The first argument becomes TempStringFilename and the second becomes
        /// TempDischargeFilename; swapping them puts each name in the other's slot.
        /// </summary>
        public vReport_FileRequest(string tempFilename, string tempDischargeFilename)
        {
            this._TempStringFilename = tempFilename;
            this._TempDischargeFilename = tempDischargeFilename;
            this._StringID = 0;
            this._DischargeID = 0;
        }

        public static UInt16 ReportID { get { UInt16 retVal; UInt16 localReportID = 0x4017; retVal = localReportID; return retVal; } }
        /// <summary>
        /// Five, one for each stored value.
        /// </summary>
        public static UInt16 Report_NumDataPoints { get { UInt16 retVal; UInt16 localNumDataPoints = 5; retVal = localNumDataPoints; return retVal; } }
        public UInt16 DischargeID { get { UInt16 ret = this._DischargeID; return ret; } set { this._DischargeID = value; } }
        public UInt16 StringID { get { UInt16 ret = this._StringID; return ret; } set { this._StringID = value; } }
        public string TempStringFilename { get { string ret = this._TempStringFilename; return ret; } set { this._TempStringFilename = value; } }
        public string TempDischargeFilename { get { string ret = this._TempDischargeFilename; return ret; } set { this._TempDischargeFilename = value; } }
        public EnumFileReqDataMeasurementType MeasurementType { get { EnumFileReqDataMeasurementType ret = this._MeasurementType; return ret; } set { this._MeasurementType = value; } }

        public static UInt16 DischargeID_Offset { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        public static UInt16 DischargeID_Length { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        public static UInt16 MeasuredType_Offset { get { UInt16 ret; UInt16 var = 2; ret = var; return ret; } }
        public static UInt16 MeasuredType_length { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        /// <summary>
        /// 3 + 14 = 17, which is exactly where StringID begins, so there is no gap between the
        /// fields.
        /// </summary>
        public static UInt16 tempDischargeFilename_Offset { get { UInt16 ret; UInt16 var = 3; ret = var; return ret; } }
        public static UInt16 tempDischargeFilename_Length { get { UInt16 ret; UInt16 var = 14; ret = var; return ret; } }
        public static UInt16 StringID_Offset { get { UInt16 ret; UInt16 var = 17; ret = var; return ret; } }
        public static UInt16 StringID_Length { get { UInt16 ret; UInt16 var = 1; ret = var; return ret; } }
        /// <summary>
        /// 18 + 14 - 1 = 31 is the last byte; no constant here covers byte 0.
        /// </summary>
        public static UInt16 tempStringFilename_Offset { get { UInt16 ret; UInt16 var = 18; ret = var; return ret; } }
        public static UInt16 tempStringFilename_Length { get { UInt16 ret; UInt16 var = 14; ret = var; return ret; } }
    }
}
