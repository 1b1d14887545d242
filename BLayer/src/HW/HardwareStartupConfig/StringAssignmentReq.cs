/*
 * Request naming a battery ID, a string ID and a SAM node ID, all zero until set. It has no
 * constructor of its own and applies no checks to the values.
 */
using System;

namespace BLayer.HW.HardwareStartupConfig
{
    public class StringAssignmentReq : CAbsHWRequest
    {
        private UInt16 m_batteryID;
        private UInt16 m_stringID;
        private UInt16 m_samNodeID;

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

        public UInt16 SamNodeID
        {
            get { return m_samNodeID; }
            set { m_samNodeID = value; }
        }
    }
}
