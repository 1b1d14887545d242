/*
 * Operating state flags over uint, so several can be set at once: PoweredUpAndOperational plus
 * CommError gives 5, and zero means none.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum EnumSamOperatingState : uint
    {
        FDM_NOTDEFINED = 0,
        PoweredUpAndOperational = 1,
        Calibrate = 2,
        CommError = 4,
        FirmwareUpgrade = 8,
        FirmwareFileError = 16,
        MaintenanceRelay = 32,
        SignatureError = 64,
    }
}
