    /*
     * Discharge contact class: zero critical, one maintenance, as in EnumStringAlarmMaintenance.
     */
    namespace BLayer.VOW.Entities
    {
    using System;
    
    
    [System.SerializableAttribute()]
    public enum Enum_DischargeContactType
        {
            Critical = 0,

            Maintenance = 1    
        }
    }
