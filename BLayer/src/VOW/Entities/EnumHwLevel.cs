/*
 * Hardware level codes; note that Level2 is 1 and Level1 is 2.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumHwLevel
    {
        FDM_NOTDEFINED = 0,
        
        Level2 = 1,
        
        Level1 = 2,
    }
}
