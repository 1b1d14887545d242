using System;

namespace BLayer.HW.HardwareSetup
{
    /// <summary>
    /// Ends the normalization period of one string (OVERRIDE_NORMALIZATION_WRITE).
    /// </summary>
    public class OverrideNormalization_WriteReq : CAbsHWRequest
    {
        public UInt16 batteryID;
        public UInt16 stringID;
    }
}
