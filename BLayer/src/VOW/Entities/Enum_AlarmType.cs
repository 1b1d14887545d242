/*
 * Alarm types are numbered 0 to 16, with -1 for unknown, so a valid alarm can index an array sized
 * by MaxAlarm.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum Enum_AlarmType
    {
        Unknown = -1,
        
        LowCellVoltage = 0,
        
        HighCellVoltage = 1,
        
        LowCellTemp = 2,
        
        HighCellTemp = 3,
        
        LowCellResistance = 4,
        
        HighCellResistance = 5,
        
        HighIntercellResistance = 6,
        
        HighIntertierResistance = 7,
        
        LowAmbientTemperature = 8,
        
        HighAmbientTemperature = 9,
        
        LowOverallVoltage = 10,
        
        HighOverallVoltage = 11,
        
        HighStringCurrent = 12,
        
        LowFloatCurrent = 13,
        
        HighFloatCurrent = 14,
        
        HighRippleCurrent = 15,
        
        ThermalRunaway = 16,

        /// <summary>
        /// Evaluates to 17, one past the last alarm; a new alarm after ThermalRunaway needs this
        /// expression to name it, or counts and bounds miss it.
        /// </summary>
        MaxAlarm = ThermalRunaway+1,
    }
}
