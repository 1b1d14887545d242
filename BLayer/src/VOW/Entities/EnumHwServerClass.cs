/*
 * Server class codes 0 to 3, with zero as the undefined default.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumHwServerClass
    {
        FDM_NOTDEFINED = 0,
        
        UPS = 1,
        
        AIR = 2,
        
        PMP = 3,
    }
}
