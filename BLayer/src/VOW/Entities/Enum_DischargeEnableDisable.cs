    /*
     * Discharge switch: zero is disabled, one is enabled.
     */
    namespace BLayer.VOW.Entities
    {
    [System.SerializableAttribute()]
    public enum Enum_DischargeEnableDisable
        {
            Disabled = 0,

            Enabled = 1
        }
    }
