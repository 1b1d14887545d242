    /*
     * Discharge trigger source: zero for current, one for voltage.
     */
    namespace BLayer.VOW.Entities
    {
    
    [System.SerializableAttribute()]
    public enum Enum_DischargeTrigger
        {
            Current = 0,
            Voltage = 1,
        }
    }
