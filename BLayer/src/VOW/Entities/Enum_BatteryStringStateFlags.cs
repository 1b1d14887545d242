    /*
     * Flags for active alarms: critical is 1, maintenance is 2, both together are 3, and zero is
     * Unknown.
     */
    namespace BLayer.VOW.Entities
    {
    using System;
    
    
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
        public enum Enum_BatteryStringStateFlags
        {
            Unknown = 0,
            Alarm_Active_Critical = 1,
            Alarm_Active_Maintenance = 2,
        }
    }
