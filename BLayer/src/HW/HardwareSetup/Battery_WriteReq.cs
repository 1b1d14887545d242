using System;
using BLayer.Misc;
using BLayer.VOW.Entities;

namespace BLayer.HW.HardwareSetup
{
    /// <summary>
    /// Setup of one battery (SETUP_BATTERY_WRITE). BatteryID stays Constants.Undefined until the
    /// caller names the battery, and such a request is refused.
    /// </summary>
    public class Battery_WriteReq : CAbsHWRequest
    {
        public UInt16 BatteryID = Constants.Undefined;
        public string batteryName = string.Empty;
        public UInt16 batteryCapacity;
        public EnumMonitorEnable cloneEnabled = EnumMonitorEnable.Disabled;
        public EnumMonitorEnable maintenanceModeEnabled = EnumMonitorEnable.Disabled;
    }
}
