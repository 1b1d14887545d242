/*
 * Hardware types as single bits from 1 to 256 with zero undefined, and no Flags attribute; the six
 * bits from 8 to 256 are named Unknown1 to Unknown6.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumSamHardwareType
    {
        FDM_NOTDEFINED = 0,
        
        Flash = 1,
        
        RAM = 2,
        
        Intelislot = 4,
        
        Unknown1 = 8,
        
        Unknown2 = 16,
        
        Unknown3 = 32,
        
        Unknown4 = 64,
        
        Unknown5 = 128,
        
        Unknown6 = 256,
    }
}
