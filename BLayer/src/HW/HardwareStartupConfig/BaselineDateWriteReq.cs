/*
 * Request carrying a baseline date together with a battery ID, string ID, alarm type and write
 * type. Only the write type gets an explicit starting value, Enum_WriteType.enSingleString. Until
 * a caller sets them, the IDs are zero, the alarm type holds its zero enum value and the date is
 * DateTime.MinValue.
 */
using System;
using BLayer.VOW.Entities;

namespace BLayer.HW.HardwareStartupConfig
{
    public class BaselineDateWriteReq : CAbsHWRequest
    {
        private Enum_WriteType m_WriteType;
        private DateTime m_baselineDate;
        private UInt16 m_batteryID;
        private UInt16 m_stringID;
        private Enum_AlarmType m_alarmType;

        public BaselineDateWriteReq()
            : base()
        {
            m_WriteType = Enum_WriteType.enSingleString;
        }

        public Enum_AlarmType AlarmType
        {
            get { return m_alarmType; }
            set { m_alarmType = value; }
        }

        public Enum_WriteType WriteType
        {
            get { return m_WriteType; }
            set { m_WriteType = value; }
        }

        public UInt16 BatteryID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; }
        }

        public UInt16 StringID
        {
            get { return m_stringID; }
            set { m_stringID = value; }
        }

        public DateTime BaselineDate
        {
            get { return m_baselineDate; }
            set { m_baselineDate = value; }
        }
    }
}
