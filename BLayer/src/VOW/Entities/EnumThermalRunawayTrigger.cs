/*
 * Trigger flags over uint: zero disables all, and FloatCurrent plus CellToCellTemperature gives 5.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum EnumThermalRunawayTrigger : uint
    {
        Disabled = 0,

        FloatCurrent = 1,

        CellToAmbientTemperature = 2,

        CellToCellTemperature = 4,

        ChargerCurrentLevel1 = 8,

        ChargerCurrentLevel2 = 16,
    }
}
