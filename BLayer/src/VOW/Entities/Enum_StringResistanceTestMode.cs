    /*
     * Test mode: zero is standard, one is average.
     */
    namespace BLayer.VOW.Entities
    {
    
    [System.SerializableAttribute()]
    public enum Enum_StringResistanceTestMode
    {
        Standard = 0,	
        Average = 1,
    }
}
