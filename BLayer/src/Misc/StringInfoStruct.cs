/*
 * Value type grouping a string's name, IDs and MMX with its battery's name and MMX.
 */
using System;

namespace BLayer.Misc
{
    public struct StringInfoStruct
    {
        public string StringName;
        public UInt16 MMX;
        public UInt16 BatteryID;
        public UInt16 StringID;
        public UInt16 BatteryMMX;
        public string BatteryName;
    }
}
