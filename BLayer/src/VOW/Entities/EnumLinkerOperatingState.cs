/*
 * Error conditions as separate bits from 1 to 32, with zero for normal; no Flags attribute is
 * declared.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumLinkerOperatingState
    {
        Normal = 0,
        FiberOpticCommError = 1,
        NetworkNodeConflict = 2,
        NetworkSequenceError = 4,
        DiagnosticMode = 8,
        HardwareError = 16,
        PersistentStorageError = 32,
    }
}
