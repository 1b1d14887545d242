/*
 * Groups serializable UI enums for playback buttons, data view types, unit and temperature
 * preferences, and graph scaling.
 */
using System;

namespace BLayer.Misc
{
    [Serializable()]
    public enum EnumToolBarPlayback
    {
        Stop,           //no buttons pressed. 
        Play,
        Step,
        Back
    }

    /// <summary>
    /// App.ViewType starts at Voltage, the zero member here.
    /// </summary>
    [Serializable()]
    public enum EnumDataViewType
    {
        Voltage, 
        Temperature, 
        CellResistance, 
        InterCellResistance,
        InterTierResistance, 
        CurrentAmps, 
        CurrentMilliAmps,
        VoltageDischarge, 
        TemperatureDischarge,
        Summary
    }

    /// <summary>
    /// Matches EnumDataViewType by number only for 0 to 4; at 5 this is AmbientTemperature but
    /// there it is CurrentAmps.
    /// </summary>
    [Serializable()]
    public enum EnumDataViewTypeEx
    {
        CellVoltage,
        CellTemperature,
        CellResistance,
        IntercellResistance,
        IntertierResistance,
        AmbientTemperature,
        OverallVoltage,
        StringCurrent,
        FloatCurrent,
        RippleCurrent,
        ThermalRunaway
    }

    [Serializable()]
    public enum EnumUserPreferencesTemperature
    {
        Celcius,
        Farenheight
    }

    [Serializable()]
    public enum EnumUserPreferencesDefault
    {
        UsingDefaults,
        LoadingFromFile
    }

    /// <summary>
    /// Unit choices; Ohms and mOhms, Amps and mAmps are separate members rather than a scale
    /// factor.
    /// </summary>
    [Serializable()]
    public enum EnumUnitsSelection
    {
        V,
        F,
        C,
        Ohms,
        mOhms,
        Amps,
        mAmps
    }

    [Serializable()]
    public enum EnumGraphSettings
    {
        Auto,
        Manual,
    }
}
