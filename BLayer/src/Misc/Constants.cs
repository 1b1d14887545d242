using System;

namespace BLayer.Misc
{
    /// <summary>
    /// System limits and markers. The code gives no values, so these are chosen for the monitor
    /// it describes: up to 4 batteries of up to 4 parallel strings (the battery view keeps 4
    /// charts per battery), 256 cell records, 64 BAM and 64 intertier records. An unavailable or
    /// undefined 16-bit field reads 0xFFFF, so valid IDs stay below it.
    /// </summary>
    public static class Constants
    {
        public const int MaxBatteriesInSystem = 4;
        public const int MaxStringsPerBattery = 4;
        public const int MaxStringsInSystem = MaxBatteriesInSystem * MaxStringsPerBattery;
        public const int MaxCellsInSystem = 256;
        public const int MaxBamsInSystem = 64;
        public const int MaxInterTiersInSystem = 64;

        /// <summary>
        /// Discovery stops after this many answering monitors.
        /// </summary>
        public const uint MaxIpsToDiscover = 32;

        /// <summary>
        /// More waiting COVs than this are processed in one pass.
        /// </summary>
        public const int CovsFlushCount = 100;

        public const ushort UnavailableFieldValue = 0xFFFF;
        public const ushort Undefined = 0xFFFF;

        /// <summary>
        /// Device strings come padded: the text ends at the first NUL and loses surrounding
        /// blanks.
        /// </summary>
        public static string TrimString(string text)
        {
            if (text == null)
                return string.Empty;
            int end = text.IndexOf('\0');
            if (end >= 0)
                text = text.Substring(0, end);
            return text.Trim();
        }
    }
}
