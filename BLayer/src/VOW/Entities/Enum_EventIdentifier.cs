    namespace BLayer.VOW.Entities
    {
        
        /// <summary>
        /// Not marked serializable, unlike most of these enums. Values run in sequence from 1 to 34
        /// with no gaps, so MaxCount at 35 is one past the last identifier. Zero, Unknown, is a
        /// real member and is included in that count. A new identifier must be numbered 35 and
        /// MaxCount moved to 36, otherwise arrays sized or loops bounded by MaxCount miss the new
        /// entry. Event numbering differs from Enum_AlarmType, so an event with the same name as an
        /// alarm has a different value. AllAlarms (-1) is no event: it selects every alarm in a
        /// filter, so it lies outside that range.
        /// </summary>
        public enum Enum_EventIdentifier
        {
            AllAlarms = -1,
            Unknown = 0,
            
            BatteryDischarge = 1,
            
            LowAmbientTemperature = 2,
            
            HighAmbientTemperature = 3,
            
            LowAmbientTemperature2 = 4,
            
            HighAmbientTemperature2 = 5,
            
            LowOverallVoltage = 6,
            
            HighOverallVoltage = 7,
            
            HighStringCurrent = 8,
            
            LowFloatCurrent = 9,
            
            HighFloatCurrent = 10,
            
            HighRippleCurrent = 11,
            
            StringDischargeDetected = 12,
            
            StringDischargeMaxTimeExceeded = 13,
            
            StringDischargeLowOverallVoltage = 14,
            
            StringDischargeHighCurrent = 15,
            
            StringMaxCellToCellTempDeviationExceeded = 16,
            
            StringMaxCellToAmbientTempDeviationExceeded = 17,
            
            StringThermalRunawayDetected = 18,
            
            StringEqualizeMode = 19,
            
            StringOfflineMode = 20,
            
            LowCellVoltage = 21,
            
            HighCellVoltage = 22,
            
            LowCellTemperature = 23,
            
            HighCellTemperature = 24,
            
            LowInternalResistance = 25,
            
            HighInternalResistance = 26,
            
            HighInterCellResistance = 27,
            
            HighIntertierResistance = 28,
            
            LowCellVoltageDuringDischarge = 29,
            
            HighInterCellVoltageDuringDischarge = 30,
            
            StringThermalRunawayCellToCellTemperature = 31,
            
            StringThermalRunawayCellToAmbientTemperature = 32,
            
            StringThermalRunawayChargerCurrentLevel1 = 33,

            StringThermalRunawayChargerCurrentLevel2 = 34,

            MaxCount = 35,
        }
    }
