/*
 * Two-state support marker: zero unsupported, one supported.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumHwSupported
    {
        UnSupported = 0,
        Supported = 1,
    }
}
