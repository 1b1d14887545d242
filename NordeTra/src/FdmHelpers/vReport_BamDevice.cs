/*
 * Describes the BAM devices report and carries one device's values. Static properties give the
 * report ID and each data point's offset and length, the constructor fills four private fields,
 * and instance getters return them.
 */
using System;
using BLayer.VOW.Entities;

namespace NordeTra.FdmHelpers
{
    public class vReport_BamDevice
    {

        #region Data
        private UInt16 _BAM_SequenceNumber;
        private EnumBamOperatingState _BamHardwareStatus;
        private EnumBamHardwareType _HardwareType;
        private vDataEvent16 _Event_BamHardware;
        #endregion

        #region Report Structure Info
        static public UInt16 ReportID
        {
            get
            {
                // 0x4000 + 32 = 0x4020, or 16416, which is 22 above the Active Sessions report's
                // 0x400A.
                UInt16 tempn1 = 0x4000 + 32;   // BAM devices

                return tempn1;
            }
        }

        static public UInt16 Report_NumDataPoints
        {
            get
            {
                UInt16 n0 = 4;
                return n0;
            }
        }

        public UInt16 BamSequenceID
        {
            get
            {
                return _BAM_SequenceNumber;
            }
        }

        public vDataEvent16 Event_BamHardware
        {
            get
            {
                return _Event_BamHardware;
            }
        }

        /// <summary>
        /// Returns the value passed to the constructor as BamHardwareStatus; its position in the
        /// report is BamOperationalStatus_Offset.
        /// </summary>
        public EnumBamOperatingState BamOperationalStatus
        {
            get
            {
                return _BamHardwareStatus;
            }
        }

        /// <summary>
        /// Returns the constructor's HardwareType argument; its position in the report is
        /// BamHardwareStatusType_Offset.
        /// </summary>
        public EnumBamHardwareType HardwareStatusType
        {
            get
            {
                return _HardwareType;
            }
        }

        /// <summary>
        /// Four data points, each 1 unit long, at offsets 1 to 4 with no gaps: sequence ID,
        /// operational status, hardware event and hardware type.
        /// </summary>
        static public UInt16 BAM_SEQ_ID_Offset
        {
            get
            {
                UInt16 n0 = 1;
                return n0;
            }
        }

        static public UInt16 BAM_SEQ_ID_Length
        {
            get
            {
                UInt16 n0 = 1;
                return n0;
            }
        }

        static public UInt16 BamOperationalStatus_Offset
        {
            get
            {
                UInt16 n0 = 2;
                return n0;
            }
        }

        static public UInt16 BamOperationalStatus_Length
        {
            get
            {
                UInt16 n0 = 1;
                return n0;
            }
        }

        static public UInt16 Event_BamHardware_Offset
        {
            get
            {
                UInt16 n0 = 3;
                return n0;
            }
        }

        static public UInt16 Event_BamHardware_Length
        {
            get
            {
                UInt16 n0 = 1;
                return n0;
            }
        }

        static public UInt16 BamHardwareStatusType_Offset
        {
            get
            {
                UInt16 n0 = 4;
                return n0;
            }
        }

        static public UInt16 BamHardwareStatusType_Length
        {
            get
            {
                UInt16 n0 = 1;
                return n0;
            }
        }

        #endregion

        /// <summary>
        /// Parameter order differs from offset order: the event comes second here but sits at
        /// offset 3, after the status at offset 2. EventBam is wrapped in a new vDataEvent16, while
        /// the other three arguments are stored as given.
        /// </summary>
        public vReport_BamDevice(UInt16 BamSequenceNumber, UInt16 EventBam, EnumBamOperatingState BamHardwareStatus, EnumBamHardwareType HardwareType)
        {
            _HardwareType = HardwareType;
            _BamHardwareStatus = BamHardwareStatus;
            _BAM_SequenceNumber = BamSequenceNumber;
            _Event_BamHardware = new vDataEvent16(EventBam);
        }
    }
}
