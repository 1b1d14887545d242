namespace BLayer.HW.HardwareSetup
{
    /// <summary>
    /// Request to update the monitor's model and serial numbers (LINKER_SET_SERIAL_NUMBER). The
    /// code sets no field on it.
    /// </summary>
    public class LinkerSetSerialNumber_WriteReq : CAbsHWRequest
    {
    }
}
