/*
 * Contract for the discharge playback view. It names the playback control buttons and raises
 * events for fetching summary history and for play, stop and single-frame steps. Its properties
 * cover the playback position and the string-level summary readings, each with thresholds and
 * enable flags.
 */
using System;
using BLayer;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_DischargePlaybackControls
    { 
        enPlay,
        enStop,
        enForwardOneFrame,
        enBackOneFrame,
        enDownloadHistory
    }

    public interface IDischargePlaybackView : IViewEx
    {
        event EventHandler OnGetSummaryHistory;
        event EventHandler OnPlaySelected;
        event EventHandler OnStopSelected;
        event EventHandler OnPlayStepForwardSelected;
        event EventHandler OnPlayStepBackSelected;

        // IO
        int playbackSpeed { get; set; }
        /// <summary>
        /// The position is reported three ways: actual time, elapsed time, and the current frame
        /// out of the total.
        /// </summary>
        DateTime playbackActualTime { get; set; }
        TimeSpan playbackElapsedTime { get; set; }
        int playbackTotalNumFrames { get; set; }
        int playbackCurrentFrame { get; set; }
        CCellSummaryData cellVoltageSummary { get; set; }
        CCellSummaryData cellTemperatureSummary { get; set; }
        float stringSummaryOverallVoltage { get; set; }
        float stringSummaryOverallVoltageAlarmThresholdLow { get; set; }
        bool stringSummaryOverallVoltageAlarmEnabled { get; set; }
        float stringSummaryStringCurrent { get; set; }
        float stringSummaryStringCurrentAlarmThresholdHigh { get; set; }
        bool stringSummaryStringCurrentAlarmEnabled { get; set; }
        float stringSummaryAmbientTemp1 { get; set; }
        float stringSummaryAmbientTemp1ThresholdHigh { get; set; }
        float stringSummaryAmbientTemp1ThresholdLow { get; set; }
        bool stringSummaryAmbientTemp1ThresholdHighEnabled { get; set; }
        bool stringSummaryAmbientTemp1ThresholdLowEnabled { get; set; }
        float stringSummaryAmbientTemp2 { get; set; }
        float stringSummaryAmbientTemp2ThresholdHigh { get; set; }
        float stringSummaryAmbientTemp2ThresholdLow { get; set; }
        bool stringSummaryAmbientTemp2ThresholdHighEnabled { get; set; }
        bool stringSummaryAmbientTemp2ThresholdLowEnabled { get; set; }

        /// <summary>
        /// The cell voltage and temperature charts are exposed as bar-chart sub-views, so callers
        /// drive them through the IBarChartView contract rather than through this interface.
        /// </summary>
        IBarChartView cellVoltageView { get; }
        IBarChartView cellTemperatureView { get; }

        // methods
        void ResetView(int numCells);

        /// <summary>
        /// ResetView takes the cell count, ClearViewControls takes nothing, and EnableViewControl
        /// switches one button named by Enum_DischargePlaybackControls on or off.
        /// </summary>
        void ClearViewControls();

        void EnableViewControl(Enum_DischargePlaybackControls button,bool isEnabled);
    }
}
