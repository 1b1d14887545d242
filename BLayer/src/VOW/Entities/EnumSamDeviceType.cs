namespace BLayer.VOW.Entities
{
    using System;
    
    
    /// <summary>
    /// Backed by uint, so casts from integer sources must use unsigned values from 0 to 5.
    /// enUXCT is the charger current module.
    /// </summary>
    [System.SerializableAttribute()]
    public enum EnumSamDeviceType : uint
    {
        FDM_NOTDEFINED = 0,

        UXSM = 1,

        UXTM = 2,

        UXIM = 3,

        UXBM50 = 4,

        enUXCT = 5
    }
}
