using BLayer.HW;
using BLayer.HW.HardwareStartupConfig;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Class CString_Tests.cs
    /// ----------------------
    /// This class wraps the accecss to commands that can be queued to execute either immediately or at 
    /// designated times. All real work is done in HALSetupMode. This class only provides std access and sets 
    /// the parameters correctly.
    /// </summary>
    public class CString_Tests
    {
        /// <summary>
        /// The host wants the HW to execute a string resistance test.
        /// </summary>        
        public bool StringResistanceTest(StringResistanceTestReq req, CAbsHWResponse rsp)
        {
            // The result and any response detail come straight from HALSetupMode; this wrapper
            // adds no checks of its own.
            return NewMiniBatteryExplorer.Hardware.HALSetupMode.Instance.StringResistanceTest_Write( req, rsp );
        }

        /// <summary>
        /// The host wants the HW to update the string operating mode.
        /// </summary>        
        public bool UpdateStringOperatingMode(StringUpdateOperatingModeReq req, CAbsHWResponse rsp)
        {                                                              
            // The outcome is reported both as the return value and through rsp, which the caller
            // supplies and reads afterwards.
            bool res = NewMiniBatteryExplorer.Hardware.HALSetupMode.Instance.StringUpdateOperatingMode_Write(req, rsp);            
            return res;

        }
    }
}
