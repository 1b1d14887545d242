/*
 * Adds nothing; the result is carried only by the inherited codes and descriptions.
 */
namespace BLayer.HW.HardwareStartupConfig
{
    public class UpdateEntireCacheRsp : CAbsHWResponse
    {
    }
}
