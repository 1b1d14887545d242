namespace BLayer.VOW.Entities
{
    using System;
    
    
    /// <summary>
    /// Flags over uint: CloneEnable plus DischargeCoolDown gives 5; zero means no attribute is set. Operational is set once the string is commissioned.
    /// </summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum Enum_BatteryStringOperatingModeAttributes : uint
    {
        FDM_NOTDEFINED = 0,
        
        CloneEnable = 1,
        
        MaintenanceMode = 2,
        
        DischargeCoolDown = 4,

        Operational = 8,
    }
}
