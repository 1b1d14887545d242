/*
 * Alarm view modes and the alarm list view contract; ViewMode selects active string alarms,
 * historical string alarms or active battery alarms.
 */
using System;
using System.Collections.Generic;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_AlarmsViewMode
    {
        ActiveStringAlarms,
        HistoricalStringAlarms,
        ActiveBatteryAlarms
    }

    /// <summary>
    /// Holds the full alarm list and the user's selection side by side, and raises events for
    /// alarm-type selection, acknowledge, reset-all and trend viewing.
    /// </summary>
    public interface IAlarms_Active : IViewEx
    {
        event EventHandler OnSelectedAlarmType;     
        event EventHandler OnAcknowledgeAlarm;
        event EventHandler OnResetAllActiveAlarms;
        event EventHandler OnViewTrend;

        // operations
        Enum_AlarmsViewMode ViewMode { get; set; }
        List<CAlarmInfo> AlarmsInfo { get; set; }
        List<CAlarmInfo> SelectedAlarmsInfo { get; set; }
        Enum_EventIdentifier SelectedAlarmType { get; set; }

        string ChartTitle { get; set; }
        
        string GridTitle { get; set; }
    }
}
