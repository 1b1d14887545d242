/*
 * Gives each hash algorithm name a distinct bit value, 1 through 16, without a Flags attribute.
 */
using System.Security.Cryptography;

namespace BLayer.Misc
{
    public enum HashName
    {
        SHA1 = 1,
        MD5 = 2,
        SHA256 = 4,
        SHA384 = 8,
        SHA512 = 16
    }
}
