using BLayer.VOW.Entities;

namespace BLayer.HW.HardwareSetup
{
    /// <summary>
    /// Runs one diagnostic test on the monitor (LINKER_DIAGNOSTICS_WRITE), optionally clearing
    /// the previous results first.
    /// </summary>
    public class Diagnostics_WriteReq : CAbsHWRequest
    {
        public enum EnumDiagnostics_TestRun
        {
            DT_DIAG,
            DT_CLEAR_THEN_DIAG
        }

        public EnumDiagnostics_TestType testType;
        public EnumDiagnostics_TestRun testRun = EnumDiagnostics_TestRun.DT_DIAG;
    }
}
