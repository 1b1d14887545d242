/*
 * Request carrying a StringLoggingConfigData object with a battery ID, a string ID and a write
 * type. The constructor sets the write type to Enum_WriteType.enSingleString and creates a new
 * config object, so LoggingConfigData is non-null unless it is replaced. The IDs stay zero until
 * set.
 */
using System;
using BLayer.VOW.Entities;

namespace BLayer.HW.HardwareStartupConfig
{
    public class StringLoggingConfigWriteReq : CAbsHWRequest
    {
        private Enum_WriteType m_writeType;
        private UInt16 m_batteryID;
        private UInt16 m_stringID;
        private StringLoggingConfigData m_loggingConfigData;

        public StringLoggingConfigWriteReq()
            : base()
        {
            m_writeType = Enum_WriteType.enSingleString;
            m_loggingConfigData = new StringLoggingConfigData();
        }

        public UInt16 BatteryID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; }
        }

        public StringLoggingConfigData LoggingConfigData
        {
            get { return m_loggingConfigData; }
            set { m_loggingConfigData = value; }
        }

        public UInt16 StringID
        {
            get { return m_stringID; }
            set { m_stringID = value; }
        }

        public Enum_WriteType WriteType
        {
            get { return m_writeType; }
            set { m_writeType = value; }
        }
    }
}
