/*
 * Logging modes and the logging view contract: historical and resistance log setups, the time left
 * before each next log, and apply and mode-change events.
 */
using System;
using BLayer;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_LoggingMode
    {
        enDisabled,
        enAbsolute,
        enDailyInterval
    }

    public interface ILoggingView : IViewEx
    {
        event EventHandler OnApplySelected;
        event EventHandler LoggingModeSelectionChanged;

        // IO
        LoggingSetup HistoricalLogSetup { get; set; }
        LoggingSetup ResistanceLogSetup { get; set; }

        TimeSpan TimeRemainingBeforeLogHistorical { get; set;}

        TimeSpan TimeRemainingBeforeLogResistance { get; set; }
    }
}
