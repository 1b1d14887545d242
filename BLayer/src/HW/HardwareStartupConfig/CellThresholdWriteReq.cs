/*
 * Request carrying a batch of per-cell threshold entries, addressed by battery and string IDs and
 * MMX values, plus a write type. The default constructor creates an empty batch and sets the write
 * type to Enum_WriteType.enSingleString. The three-argument constructor runs the default one first
 * and then adds a single entry, and callers can append more entries through Batch or replace the
 * list outright.
 */
using System;
using System.Collections.Generic;

namespace BLayer.HW.HardwareStartupConfig
{
    public class CellThresholdWriteReq : CAbsHWRequest
    {
        #region "Enums"
        /// <summary>
        /// Threshold kinds a batch entry can carry. Unknown is 0, which is the value a BatchInfo
        /// holds until its type is assigned.
        /// </summary>
        public enum Enum_ThresholdType
        {
            Unknown = 0,
            InterCellVoltageDischargeThreshold = 1,
            CellVoltageLowThreshold = 2,
            CellVoltageHighThreshold = 3,
            CellTemperatureLowThreshold = 4,
            CellTemperatureHighThreshold = 5,
            InternalResistanceLowThreshold = 6,
            InternalResistanceHighThreshold = 7,
            InterCellResistanceHighThreshold = 8,
            IntertierResistanceHighThreshold = 9,
        }

        #endregion // "Enums"

        private UInt16 m_batteryID;
        private UInt16 m_batteryMMX;
        private UInt16 m_stringID;
        private UInt16 m_stringMMX;
        private Enum_WriteType m_writeType;
        private List<BatchInfo> m_batch;

        public CellThresholdWriteReq()
            : base()
        {
            m_batch = new List<BatchInfo>();
            m_writeType = Enum_WriteType.enSingleString;
        }

        /// <summary>
        /// Chains to the default constructor so that m_batch exists before the Add below; without :
        /// this(), the list would be null and Add would throw.
        /// </summary>
        public CellThresholdWriteReq(
            UInt16 cellNumber,
            Enum_ThresholdType type,
            float thresholdValue
            )
            : this()
        {
            BatchInfo infoObj = new BatchInfo();
            infoObj.m_cellNumber = cellNumber;
            infoObj.m_thresholdType = type;
            infoObj.m_thresholdValue = thresholdValue;
            m_batch.Add(infoObj);
        }

        /// <summary>
        /// A value type, so an entry read from Batch is a copy. Changing a field on that copy
        /// leaves the stored entry unchanged unless the copy is written back into the list.
        /// </summary>
        public struct BatchInfo
        {
            public UInt16 m_cellNumber;
            public Enum_ThresholdType m_thresholdType;
            public float m_thresholdValue;
        }

        public List<BatchInfo> Batch
        {
            get { return m_batch; }
            set { m_batch = value; }
        }

        public UInt16 BatteryID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; }
        }

        public UInt16 BatteryMMX
        {
            get { return m_batteryMMX; }
            set { m_batteryMMX = value; }
        }

        public UInt16 StringID
        {
            get { return m_stringID; }
            set { m_stringID = value; }
        }

        public UInt16 StringMMX
        {
            get { return m_stringMMX; }
            set { m_stringMMX = value; }
        }

        public Enum_WriteType WriteType
        {
            get { return m_writeType; }
            set { m_writeType = value; }
        }
    }
}
