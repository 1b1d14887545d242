/*
 * Adds no fields, so the request carries only the two inherited strings.
 */
namespace BLayer.HW.HardwareStartupConfig
{
    public class AddNewHardwareReq : CAbsHWRequest
    {
    }
}
