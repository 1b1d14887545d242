/*
 * Numbers security levels explicitly, from Admin at 0 to UserResistanceTest at 4.
 */
using System;

namespace BLayer.Misc
{
    [Serializable()]
    public enum EnumSecurityLevel
    {
        Admin       = 0,
        Startup     = 1,
        Maintenance = 2,
        User        = 3,
        UserResistanceTest = 4
    }
}
