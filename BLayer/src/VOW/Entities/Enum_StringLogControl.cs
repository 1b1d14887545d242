    /*
     * Logging mode: zero disables logging, one uses absolute time, two uses interval time.
     */
    namespace BLayer.VOW.Entities
    {
        using System;
     
    
    [System.SerializableAttribute()]
    public enum Enum_StringLogControl
        {
            Disabled = 0,
            AbsoluteTime = 1,
            IntervalTime = 2,
        }
    }
