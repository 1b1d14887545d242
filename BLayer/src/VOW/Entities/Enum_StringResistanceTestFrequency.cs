    /*
     * Test frequency: zero selects 60 Hz, one selects 50 Hz.
     */
    namespace BLayer.VOW.Entities
    {
    
    [System.SerializableAttribute()]
    public enum Enum_StringResistanceTestFrequency
        {
            Hz60 = 0,	
            
            Hz50 = 1,
        }
    }
