/*
 * Adds nothing, so callers read only the inherited return and communication error fields.
 */
namespace BLayer.HW.HardwareStartupConfig
{
    public  class SetLinkerConfigStateRsp : CAbsHWResponse
    {
    }
}
