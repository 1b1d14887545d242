/*
 * Reset state: zero for normal, one for a soft reset.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumHwServerResetState
    {
        Normal = 0,
        
        Soft = 1,
    }
}
