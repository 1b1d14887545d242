using System;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// One battery string in the string assignment lists of the hardware configuration wizard,
    /// with the SAM node it is assigned to (0 when none) and the cell data shown for it.
    /// </summary>
    public class Startup_BatteryStringData
    {
        public ushort BatteryID { get; set; }
        public string BatteryName { get; set; }
        public ushort StringID { get; set; }
        public string StringName { get; set; }
        public ushort SamNodeIDAssigned { get; set; }
        public EnumSamDeviceType SamDeviceType { get; set; }
        public ushort CellCapacity { get; set; }
        public string CellManufacturer { get; set; }
        public string CellModelNumber { get; set; }
        public ushort CellResistance { get; set; }
        public ushort MeasurementPoints { get; set; }
        public ushort VoltageAtMeasurementPoints { get; set; }
    }
}
