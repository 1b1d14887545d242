    /*
     * Test action: zero stops and one starts, matching Stop and Start in
     * EnumStringResistanceTestContact.
     */
    namespace BLayer.VOW.Entities
    {
    using System;
    
    
    [System.SerializableAttribute()]
    public enum Enum_StringResistanceTestAction
        {
            Stop = 0,	
            
            Start = 1,
        }
    }
