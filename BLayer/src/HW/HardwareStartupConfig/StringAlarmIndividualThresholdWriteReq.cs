/*
 * Request carrying a batch of ambient temperature thresholds, addressed by battery and string IDs
 * and MMX values, plus a write type that starts as Enum_WriteType.enSingleString. Unlike the
 * per-cell threshold request, each batch entry here is a class holding a threshold type and a list
 * of values. No constructor adds an entry, so callers must fill Batch themselves.
 */
using System;
using System.Collections.Generic;

namespace BLayer.HW.HardwareStartupConfig
{
    public class StringAlarmIndividualThresholdWriteReq : CAbsHWRequest
    {
        #region "Enums"

        public enum Enum_ThresholdType
        {
            Unknown = 0,
            LowAmbientTemperature = 1,
            HighAmbientTemperature = 2,
        }

        #endregion //  "Enums"

        private UInt16 m_batteryID;
        private UInt16 m_batteryMMX;
        private UInt16 m_stringID;
        private UInt16 m_stringMMX;
        private Enum_WriteType m_writeType;
        private List<BatchInfo> m_batch;

        public StringAlarmIndividualThresholdWriteReq()
            : base()
        {
            m_batch = new List<BatchInfo>();
            m_writeType = Enum_WriteType.enSingleString;
        }

        /// <summary>
        /// A reference type, so entries read from Batch can be edited in place. Its constructor
        /// creates the value list, which starts empty, and the threshold type starts as Unknown
        /// (0).
        /// </summary>
        public class BatchInfo
        {
            public Enum_ThresholdType m_thresholdType;
            public List<float> m_thresholdValues;

            public BatchInfo()
            {
                m_thresholdValues = new List<float>();
            }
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
