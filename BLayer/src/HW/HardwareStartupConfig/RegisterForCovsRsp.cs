/*
 * Adds nothing, so results come back only through the inherited codes and descriptions.
 */
namespace BLayer.HW.HardwareStartupConfig
{
    public class RegisterForCovsRsp : CAbsHWResponse
    {
    }
}
