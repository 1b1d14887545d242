/*
 * Compliance levels numbered like EnumHwLevel: LEVEL_2 is 1, LEVEL_1 is 2.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumProtocolCompliance
    {
        FDM_NOTDEFINED = 0,
        LEVEL_1 = 2,
        LEVEL_2 = 1,
    }
}
