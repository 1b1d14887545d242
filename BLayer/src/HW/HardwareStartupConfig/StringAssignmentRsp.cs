/*
 * Adds nothing; the result lives only in the inherited codes and their descriptions.
 */
namespace BLayer.HW.HardwareStartupConfig
{
    public class StringAssignmentRsp : CAbsHWResponse
    {
    }
}
