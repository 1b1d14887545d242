    /*
     * Zero-based discharge status, unlike EnumStringDischargeState, which starts at 1.
     */
    namespace BLayer.VOW.Entities
    {
    [System.SerializableAttribute()]
    public enum Enum_DischargeStatus
        {
            NotInProgress = 0,
            InProgress = 1,
        }
    }
