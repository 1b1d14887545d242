/*
 * Declares float alarm types, offset kinds and the view contracts for float alarm settings. The
 * container contract gets and sets alarm settings; the float, cell, string and thermal-runaway
 * views extend it with commit events, and the float and cell views also raise individual-alarm
 * selection. The chart, threshold, baseline and individual settings views expose titles, threshold
 * lists and offsets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CustomUIControls1;
using BLayer;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// None is -1, so LowCellVoltage is 0 and MaxAlarmType is 27, the count of real types.
    /// Inserting a member shifts the value of every later one.
    /// </summary>
    public enum Enum_AlarmType
    {
        None = -1,
        LowCellVoltage,
        HighCellVoltage,
        LowCellTemp,
        HighCellTemp,
        LowCellResistance,
        HighCellResistance,
        HighIntercellResistance,
        HighIntertierResistance,
        LowAmbientTemperature,
        HighAmbientTemperature,
        LowAmbientTemperature2,
        HighAmbientTemperature2,
        LowOverallVoltage,
        HighOverallVoltage,
        HighStringCurrent,
        LowFloatCurrent,
        HighFloatCurrent,
        HighRippleCurrent,
        CellToAmbientTemperature,
        CellToCellTemperature,
        thThermalRunaway,
        thCellToAmbientTemperature,
        thCellToCellTemperature,
        thChargerCurrentLevel1,
        thChargerCurrentLevel2,
        EqualizeMode,
        OfflineMode,
        MaxAlarmType
    }

    public enum Enum_ChangeOffsetAmountType
    {
        enPercentageValue,
        enAbsoluteValue
    }

    /// <summary>
    /// Declares the same members as IFloatAlarmsCellView; only the interface type tells the two
    /// apart.
    /// </summary>
    public interface IFloatAlarmsView : IFloatAlarmsContainerView
    {
        event EventHandler OnCommitSelected;
        event EventHandler<CIndividualAlarmSelectedEventArgs> OnIndividualSelected;

        Enum_AlarmType SelectedAlarmType { get; set; }
    }

    public interface IFloatAlarmsContainerView : IView
    {
        /// <summary>
        /// Looks up the setting for one alarm type. SetAlarm takes the whole settings object, with
        /// no separate type argument.
        /// </summary>
        CFloatAlarmSettings GetAlarm(Enum_AlarmType alarmType);

        void SetAlarm(CFloatAlarmSettings alarmSetting);

    }

    public interface IFloatAlarmsCellView : IFloatAlarmsContainerView
    {
        event EventHandler OnCommitSelected;
        event EventHandler<CIndividualAlarmSelectedEventArgs> OnIndividualSelected;

        Enum_AlarmType SelectedAlarmType { get; set; }
    }

    public interface IFloatAlarmsStringView : IFloatAlarmsContainerView
    {
        event EventHandler OnCommitSelected;
    }

    public interface IFloatAlarmsThermalRunawayView : IFloatAlarmsContainerView
    {
        event EventHandler OnCommitSelected;
    }

    /// <summary>
    /// Titles and cell data points for one chart; the threshold and baseline views each hold one
    /// through View_CellReadings.
    /// </summary>
    public interface IFloatAlarms_CellReadingsChart : IViewEx
    {
        String Title { get; set; }

        String ChartTitle { get; set; }

        String ChartXAxisTitle { get; set; }

        String ChartYAxisTitle { get; set; }
                                         
        List<CCellDataPoint> DataPoints { get; set; }

 
    }
    
    /// <summary>
    /// Thresholds are edited as a list, together with the offset's change mode and amount; apply
    /// and reset events report what the user chose.
    /// </summary>
    public interface IFloatAlarms_IndividualThresholds : IViewEx
    {
        event EventHandler OnApplySelected;
        event EventHandler OnResetSelected;

        // IO
        String Title { get; set; }

        void SetReadingCaptions(String readingNumber, String readingValue);

        List<CIndividualAlarmThresholdValue> Thresholds { get; set; }

        Enum_ChangeOffsetAmountType ChangeOffsetAmountType { get; set; }

        float OffsetAmount { get; set; }

        IFloatAlarms_CellReadingsChart View_CellReadings { get; }

    }

    /// <summary>
    /// Baseline dates are offered as a list with a selected index, next to the current baseline
    /// date and a get-only marker date that the view supplies.
    /// </summary>
    public interface IFloatAlarms_IndividualSelectBaseline : IViewEx
    {
        event EventHandler OnGetFilesSelected;
        event EventHandler BaselineDataSelectedIndexChanged;

        // IO
        String Title { get; set; }

        List<DateTime> SourceBaselineData { get; set; }

        int BaselineDataSelectedIndex { get; set; }

        DateTime CurrentBaselineDate { get; set; }

        DateTime BaselineDateNotAvailableFlag { get; }

        IFloatAlarms_CellReadingsChart View_CellReadings { get; }
    }

    /// <summary>
    /// Unlike the baseline view, its baseline sources are strings, not dates. It keeps a separate
    /// threshold list for the chart and raises apply, OK, cancel and two baseline events.
    /// </summary>
    public interface IIndividualAlarmSettings : IView
    {
        event EventHandler OnApplySelected;
        event EventHandler OnOKSelected;
        event EventHandler OnCancelSelected;
        event EventHandler OnBaselineDataUpdateSelected;
        event EventHandler OnBaselineDataSelected;

        // IO
        String Title { get; set; }

        String ChartTitle { get; set; }

        String ChartXAxisTitle { get; set; }

        String ChartYAxisTitle { get; set; }

        void SetGridColumnText(String[] columnText);

        List<CIndividualAlarmThresholdValue> Thresholds { get; set; }

        List<CIndividualAlarmThresholdValue> CellThresholdsForChart { get; set; }

        Enum_ChangeOffsetAmountType ChangeOffsetAmountType { get; set; }

        float OffsetAmount { get; set; }

        List<String> SourceBaselineData { get; set; }

        int BaselineDataSelectedIndex { get; set; }

   }

}
