/*
 * Change-of-register reporting mode: none, all or multicast, numbered 0 to 2.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumProtocolChangeOfRegister
    {
        None = 0,
        
        All = 1,
        
        MultiCast = 2,
    }
}
