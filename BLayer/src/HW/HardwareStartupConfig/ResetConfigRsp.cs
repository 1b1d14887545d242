/*
 * Adds nothing; the outcome is reported only in the inherited return and communication codes.
 */
namespace BLayer.HW.HardwareStartupConfig
{
    public class ResetConfigRsp : CAbsHWResponse
    {
    }
}
