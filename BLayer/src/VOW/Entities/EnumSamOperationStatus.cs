/*
 * Operation status values are distinct bits from 1 to 64 without a Flags attribute, so an OR'd
 * value prints as a number.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumSamOperationStatus
    {
        FDM_NOTDEFINED = 0,
        
        NormalOperation = 1,
        
        Startup = 2,
        
        Unknown = 4,
        
        NormalWithWarnings = 8,
        
        NormalWithAlarm = 16,
        
        AbnormalOperation = 32,
        
        UnknownCommFailure = 64,
    }
}
