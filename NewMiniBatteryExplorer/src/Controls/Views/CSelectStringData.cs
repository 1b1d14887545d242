using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// One row of a string picker: the string, its battery and whether its startup
    /// (commissioning) is complete.
    /// </summary>
    public class CSelectStringData
    {
        public enum Enum_Status
        {
            enNotComplete = 0,
            enComplete
        }

        private ushort m_batteryID;
        private string m_batteryName;
        private ushort m_stringID;
        private string m_stringName;
        private Enum_Status m_status;

        public CSelectStringData()
        {
            m_batteryID = 0;
            m_batteryName = string.Empty;
            m_stringID = 0;
            m_stringName = string.Empty;
            m_status = Enum_Status.enNotComplete;
        }

        public ushort BatteryID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; }
        }

        public string BatteryName
        {
            get { return m_batteryName; }
            set { m_batteryName = value; }
        }

        public ushort StringID
        {
            get { return m_stringID; }
            set { m_stringID = value; }
        }

        public string StringName
        {
            get { return m_stringName; }
            set { m_stringName = value; }
        }

        public Enum_Status Status
        {
            get { return m_status; }
            set { m_status = value; }
        }
    }
}
