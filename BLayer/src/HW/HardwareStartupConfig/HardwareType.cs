/*
 * Names the hardware kinds a startup configuration can refer to; UNKNOWN is 99.
 */
using BLayer.HW.HardwareStartupConfig;

namespace BLayer.HW.HardwareStartupConfig
{
    public enum HardwareType
    {
        NONE,
        BAM,
        SAM,
        LINKER,
        UNKNOWN = 99
    }
}
