/*
 * Request codes 0 to 6; values 1 and 3 match EnumIntertierServerRequest, and 5 resets string
 * alarms.
 */
namespace BLayer.VOW.Entities
{
    using System;
   
    
    [System.SerializableAttribute()]
    public enum EnumStringServerRequest
    {
        None = 0,
        AddBam = 1,
        AddSam = 2,
        RemoveBam = 3,
        RemoveSam = 4,
        batteryStringAlarmReset = 5,
        AllowManualStrValHistCapture = 6,
    }
}
