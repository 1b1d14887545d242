/*
 * Request holding one granularity choice (All, CellTable or SAMBAMTables), which the field
 * initializer sets to All. The enum starts at 1, so 0 matches no named value.
 */
namespace BLayer.HW.HardwareStartupConfig
{
    public class PostHardwareConfigurationTaskReq : CAbsHWRequest
    {
        private WriteHWConfigGranularity writeHWGranularity = WriteHWConfigGranularity.All;

        public enum WriteHWConfigGranularity
        {
            All = 1,
            CellTable = 2,
            SAMBAMTables = 3
        }

        public WriteHWConfigGranularity WriteHWGranularity
        {
            get { return writeHWGranularity; }
            set { writeHWGranularity = value; }
        }
    }
}
