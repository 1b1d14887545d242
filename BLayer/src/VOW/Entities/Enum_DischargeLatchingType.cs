    /*
     * Discharge latching: zero unlatched, one latched, like EnumStringAlarmConfigLatching.
     */
    namespace BLayer.VOW.Entities
    {
    using System;
    
    
    [System.SerializableAttribute()]
    public enum Enum_DischargeLatchingType
        {
            Unlatched = 0,

            Latched = 1        
        }
    }
