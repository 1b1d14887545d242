/*
 * Contract for the per-cell bar chart, with seven view types and either automatic or manual Y-axis
 * scaling.
 */
using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_BarChartViewType
    {
        Voltage,
        Temperature,
        CellResistance,
        InterCellResistance,
        InterTierResistance,
        VoltageDischarge,
        TemperatureDischarge
    }

    public enum Enum_BarChartYAxisScaling
    {
        Auto,
        Manual
    }

    /// <summary>
    /// ViewType and NumCells are get-only here, and InitializeChartSettings is the one member that
    /// takes both values. Cell data, the selected cell index, and the global threshold values with
    /// their enable flags are each set separately. Individual thresholds expose only enable flags,
    /// with no values.
    /// </summary>
    public interface IBarChartView : IViewEx
    {
        event EventHandler OnViewTrendSelected;

        // IO
        Enum_BarChartViewType ViewType { get; }

        Enum_BarChartYAxisScaling AxisYScaling { get; set; }

        float AxisYScaleMin { get; set; }

        float AxisYScaleMax { get; set; }

        int NumCells { get; }

        int SelectedCellIdx { get; set; }

        CCellDataPoint[] CellData { get; set; }

        bool GlobalThresholdHighEnabled { get; set; }

        bool GlobalThresholdLowEnabled { get; set; }

        bool IndividualThresholdHighEnabled { get; set; }

        bool IndividualThresholdLowEnabled { get; set; }

        float GlobalThresholdHigh { get; set; }

        float GlobalThresholdLow { get; set; }

        // methods
        void InitializeChartSettings(Enum_BarChartViewType viewType, int numCells);
    }
}
