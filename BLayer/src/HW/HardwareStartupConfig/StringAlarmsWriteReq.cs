/*
 * Request wrapping one StringAlarmData object with a write type. The constructor sets the type to
 * Enum_WriteType.enSingleString and creates a new data object, so Data is non-null unless it is
 * replaced with null.
 */
using BLayer.VOW.Entities;

namespace BLayer.HW.HardwareStartupConfig
{
    public class StringAlarmsWriteReq : CAbsHWRequest
    {
        private Enum_WriteType m_WriteType;
        private StringAlarmData m_data;

        public StringAlarmsWriteReq()
            : base()
        {
            m_WriteType = Enum_WriteType.enSingleString;
            m_data = new StringAlarmData();
        }

        public StringAlarmData Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        public Enum_WriteType WriteType
        {
            get { return m_WriteType; }
            set { m_WriteType = value; }
        }
    }
}
