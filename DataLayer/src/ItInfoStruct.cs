/*
 * Holds one timestamped integer reading keyed by an unsigned index, copied by value as a struct.
 */
using System;

namespace DataLayer
{
    public struct ItInfoStruct
    {
        public UInt32 ITIndex;
        public int Value;
        public DateTime TimeStamp;
    }
}
