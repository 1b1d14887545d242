using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Record for one battery: identity, rating, string count, operating mode and discharge
    /// status.
    /// </summary>
    [Serializable]
    public class BatteryData : IVOWNodeData, ICloneable
    {
        private ushort m_batteryID;
        private ushort m_batteryMMX;
        private string m_name;
        private ushort m_numberOfStrings;
        private ushort m_batteryRating;                 // AmpHour rating of the battery
        private Enum_BatteryStringOperatingModeAttributes m_operatingModeAttributes;
        private ushort m_timeRemaining;
        private ushort m_timeDischarge;
        private ushort m_event_BatteryDischarging;

        public BatteryData()
        {
            m_name = string.Empty;
            m_operatingModeAttributes = Enum_BatteryStringOperatingModeAttributes.FDM_NOTDEFINED;
        }

        public ushort ID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; }
        }

        public ushort MMX
        {
            get { return m_batteryMMX; }
            set { m_batteryMMX = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public ushort NumberOfStrings
        {
            get { return m_numberOfStrings; }
            set { m_numberOfStrings = value; }
        }

        public ushort BatteryRating
        {
            get { return m_batteryRating; }
            set { m_batteryRating = value; }
        }

        public Enum_BatteryStringOperatingModeAttributes OperatingModeAttributes
        {
            get { return m_operatingModeAttributes; }
            set { m_operatingModeAttributes = value; }
        }

        /// <summary>
        /// Read from the MaintenanceMode bit of OperatingModeAttributes, as StringData does.
        /// </summary>
        public EnumMonitorEnable MaintenanceModeEnabled
        {
            get
            {
                Enum_BatteryStringOperatingModeAttributes Mask = Enum_BatteryStringOperatingModeAttributes.MaintenanceMode;
                return ((m_operatingModeAttributes & Mask) == Mask) ? EnumMonitorEnable.Enabled : EnumMonitorEnable.Disabled;
            }
        }

        public ushort TimerRemaining
        {
            get { return m_timeRemaining; }
            set { m_timeRemaining = value; }
        }

        public ushort TimeDischarge
        {
            get { return m_timeDischarge; }
            set { m_timeDischarge = value; }
        }

        public ushort Event_BatteryDischarging
        {
            get { return m_event_BatteryDischarging; }
            set { m_event_BatteryDischarging = value; }
        }

        public object Clone()
        {
            return new BatteryData()
            {
                m_batteryID = this.m_batteryID,
                m_batteryMMX = this.m_batteryMMX,
                m_name = this.m_name,
                m_numberOfStrings = this.m_numberOfStrings,
                m_batteryRating = this.m_batteryRating,
                m_operatingModeAttributes = this.m_operatingModeAttributes,
                m_timeRemaining = this.m_timeRemaining,
                m_timeDischarge = this.m_timeDischarge,
                m_event_BatteryDischarging = this.m_event_BatteryDischarging
            };
        }
    }
}
