/*
 * Discharge alarm types and detection methods, and the contract for the discharge alarms view,
 * which exposes a settings list, the detection method and level values.
 */
using System;
using System.Collections.Generic;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public enum Enum_DischargeAlarmType
    { 
        invalid                 = -1, // For parsing results from alarm settings -> alarm control panel
        DischargeEvent          =  0,
        LowCellVoltage          =  1,
        LowOverallVoltage       =  2,
        HighStringCurrent       =  3,
        MaxDischargeTime        =  4,
        /// <summary>
        /// Equals the number of real alarm types, 0 through 4, so it can size per-type arrays;
        /// invalid lies outside that range.
        /// </summary>
        EnumCount               =  5
    }

    public enum Enum_DischargeDetectionMethod
    { 
        /// <summary>
        /// Unknown is 0, so an unset field of this type reads as unknown.
        /// </summary>
        enUnknown               = 0,
        enCurrentMode           = 1,
        enVoltageMode           = 2
    }

    public interface IDischargeAlarmsView : IViewEx
    {
        event EventHandler OnApplySelected;

        // IO
        List<CDischargeAlarmSettings> AlarmSettings { get; set; }
        Enum_DischargeDetectionMethod DischargeDetectionMethod { get; set; }
        float LevelAmps { get; set; }
        float PeukertNumber { get; set; }
        float CellVoltage { get; set; }
        float OverallVoltage { get; set; }
        float StringCurrent { get; set; }
    }
}
