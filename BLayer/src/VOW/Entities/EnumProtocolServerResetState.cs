/*
 * Reset state numbered like EnumHwServerResetState: zero normal, one soft reset.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumProtocolServerResetState
    {
        Normal = 0,
        SoftReset = 1,
    }
}
