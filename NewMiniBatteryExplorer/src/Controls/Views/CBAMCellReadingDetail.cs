using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// One reading of a cell (or intercell/intertier link) of a BAM as the device reports it, the
    /// value the engineer measured, and how the two compare.
    /// </summary>
    public class CBAMCellReadingDetail
    {
        public CBAMCellReadingDetail(int cellNumber, float deviceReading)
        {
            CellNumber = cellNumber;
            DeviceReading = deviceReading;
            UserReading = 0.0f;
            ValidationResult = Enum_ValidationResult.Unchecked;
        }

        public int CellNumber { get; set; }

        public float DeviceReading { get; set; }

        public float UserReading { get; set; }

        public Enum_ValidationResult ValidationResult { get; set; }
    }
}
