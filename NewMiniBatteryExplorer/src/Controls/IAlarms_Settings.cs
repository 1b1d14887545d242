/*
 * Declares the none, low and high alarm kinds, the analysis-period choices, and the alarm-settings
 * view contract. That contract exposes available and selected event identifiers, a period, a date
 * range and a clone flag, and raises restore, save and apply events.
 */
using System;
using System.Collections.Generic;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
    public enum EnumAlarmType
    {
        NONE,
        LOW,
        HIGH
    }
}

namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_AnalysisPeriod
    {
        All,
        Last24Hrs,
        LastWeek,
        LastMonth,
        Last6Months,
        LastYear,
        SpecificDateRange
    }

    public interface IAlarms_Settings : IViewEx
    {
        event EventHandler OnRestore;
        event EventHandler OnSave;
        event EventHandler OnApply;

        List<EventIdentifier> Available { get; set; }
        List<EventIdentifier> Selected { get; set; }
        Enum_AnalysisPeriod AnalysisPeriod { get; set; }
        DateTime DateRangeFrom { get; set; }
        DateTime DateRangeTo { get; set; }
        bool IsCloneChecked { get; set; }
    }
}
