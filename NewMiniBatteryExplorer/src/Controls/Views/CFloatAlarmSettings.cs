using System;
using BLayer;
using BLayer.Misc;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Settings of one float (string or cell) alarm of a string: enable, report, contact, latch,
    /// threshold, individual thresholds and the thermal runaway trigger selection.
    /// </summary>
    public class CFloatAlarmSettings
    {
        /// <summary>
        /// Cell alarms have a value per cell (and may have individual thresholds); all others are
        /// string alarms.
        /// </summary>
        public enum Enum_AlarmCategory
        {
            CellAlarm,
            StringAlarm
        }

        private Enum_AlarmType m_alarmType;
        private bool m_alarmEnabled;
        private bool m_reportEnabled;
        private bool m_criticalContact;
        private bool m_maintenanceContact;
        private bool m_latchEvent;
        private float m_thresholdValue;
        private bool m_isDisabled;
        private bool m_individualThresholdAssigned;
        private bool m_selectedAsTriggerForThermalRunaway;

        public CFloatAlarmSettings(Enum_AlarmType alarmType)
        {
            m_alarmType = alarmType;
        }

        public Enum_AlarmType AlarmType
        {
            get { return m_alarmType; }
            set { m_alarmType = value; }
        }

        public bool AlarmEnabled
        {
            get { return m_alarmEnabled; }
            set { m_alarmEnabled = value; }
        }

        public bool ReportEnabled
        {
            get { return m_reportEnabled; }
            set { m_reportEnabled = value; }
        }

        public bool CriticalContact
        {
            get { return m_criticalContact; }
            set { m_criticalContact = value; }
        }

        public bool MaintenanceContact
        {
            get { return m_maintenanceContact; }
            set { m_maintenanceContact = value; }
        }

        public bool LatchEvent
        {
            get { return m_latchEvent; }
            set { m_latchEvent = value; }
        }

        /// <summary>
        /// Global threshold, in the units GetThresholdUnitsText names (temperatures in the user's unit).
        /// </summary>
        public float ThresholdValue
        {
            get { return m_thresholdValue; }
            set { m_thresholdValue = value; }
        }

        /// <summary>
        /// True when the string's monitoring configuration makes the alarm unavailable.
        /// </summary>
        public bool IsDisabled
        {
            get { return m_isDisabled; }
            set { m_isDisabled = value; }
        }

        public bool IndividualThresholdAssigned
        {
            get { return m_individualThresholdAssigned; }
            set { m_individualThresholdAssigned = value; }
        }

        public bool SelectedAsTriggerForThermalRunaway
        {
            get { return m_selectedAsTriggerForThermalRunaway; }
            set { m_selectedAsTriggerForThermalRunaway = value; }
        }

        /// <summary>
        /// The alarm name as shown to the user.
        /// </summary>
        public override string ToString()
        {
            switch (m_alarmType)
            {
                case Enum_AlarmType.LowCellVoltage: return "Low Cell Voltage";
                case Enum_AlarmType.HighCellVoltage: return "High Cell Voltage";
                case Enum_AlarmType.LowCellTemp: return "Low Cell Temperature";
                case Enum_AlarmType.HighCellTemp: return "High Cell Temperature";
                case Enum_AlarmType.LowCellResistance: return "Low Cell Resistance";
                case Enum_AlarmType.HighCellResistance: return "High Cell Resistance";
                case Enum_AlarmType.HighIntercellResistance: return "High Intercell Resistance";
                case Enum_AlarmType.HighIntertierResistance: return "High Intertier Resistance";
                case Enum_AlarmType.LowAmbientTemperature: return "Low Ambient Temperature";
                case Enum_AlarmType.HighAmbientTemperature: return "High Ambient Temperature";
                case Enum_AlarmType.LowAmbientTemperature2: return "Low Ambient Temperature 2";
                case Enum_AlarmType.HighAmbientTemperature2: return "High Ambient Temperature 2";
                case Enum_AlarmType.LowOverallVoltage: return "Low Overall Voltage";
                case Enum_AlarmType.HighOverallVoltage: return "High Overall Voltage";
                case Enum_AlarmType.HighStringCurrent: return "High String Current";
                case Enum_AlarmType.LowFloatCurrent: return "Low Float Current";
                case Enum_AlarmType.HighFloatCurrent: return "High Float Current";
                case Enum_AlarmType.HighRippleCurrent: return "High Ripple Current";
                case Enum_AlarmType.CellToAmbientTemperature: return "Cell To Ambient Temp Deviation";
                case Enum_AlarmType.CellToCellTemperature: return "Cell To Cell Temp Deviation";
                case Enum_AlarmType.thThermalRunaway: return "Thermal Runaway";
                case Enum_AlarmType.thCellToAmbientTemperature: return "Thermal Runaway Cell To Ambient Temp";
                case Enum_AlarmType.thCellToCellTemperature: return "Thermal Runaway Cell To Cell Temp";
                case Enum_AlarmType.thChargerCurrentLevel1: return "Charger Current Level 1";
                case Enum_AlarmType.thChargerCurrentLevel2: return "Charger Current Level 2";
                case Enum_AlarmType.EqualizeMode: return "Equalize Mode";
                case Enum_AlarmType.OfflineMode: return "String Offline";
            }
            return m_alarmType.ToString();
        }

        /// <summary>
        /// The eight per-cell alarms are cell alarms; every other type is a string alarm.
        /// </summary>
        public static Enum_AlarmCategory GetAlarmCategory(Enum_AlarmType alarmType)
        {
            switch (alarmType)
            {
                case Enum_AlarmType.LowCellVoltage:
                case Enum_AlarmType.HighCellVoltage:
                case Enum_AlarmType.LowCellTemp:
                case Enum_AlarmType.HighCellTemp:
                case Enum_AlarmType.LowCellResistance:
                case Enum_AlarmType.HighCellResistance:
                case Enum_AlarmType.HighIntercellResistance:
                case Enum_AlarmType.HighIntertierResistance:
                    return Enum_AlarmCategory.CellAlarm;
            }
            return Enum_AlarmCategory.StringAlarm;
        }

        /// <summary>
        /// Units of the alarm's threshold, e.g. "(Volts)"; temperatures follow the user's unit
        /// preference. Alarms without a threshold give an empty string.
        /// </summary>
        public static string GetThresholdUnitsText(Enum_AlarmType alarmType)
        {
            EnumDataViewTypeEx viewType;
            switch (alarmType)
            {
                case Enum_AlarmType.LowCellVoltage:
                case Enum_AlarmType.HighCellVoltage:
                    viewType = EnumDataViewTypeEx.CellVoltage;
                    break;
                case Enum_AlarmType.LowCellTemp:
                case Enum_AlarmType.HighCellTemp:
                case Enum_AlarmType.CellToAmbientTemperature:
                case Enum_AlarmType.CellToCellTemperature:
                    viewType = EnumDataViewTypeEx.CellTemperature;
                    break;
                case Enum_AlarmType.LowCellResistance:
                case Enum_AlarmType.HighCellResistance:
                    viewType = EnumDataViewTypeEx.CellResistance;
                    break;
                case Enum_AlarmType.HighIntercellResistance:
                    viewType = EnumDataViewTypeEx.IntercellResistance;
                    break;
                case Enum_AlarmType.HighIntertierResistance:
                    viewType = EnumDataViewTypeEx.IntertierResistance;
                    break;
                case Enum_AlarmType.LowAmbientTemperature:
                case Enum_AlarmType.HighAmbientTemperature:
                case Enum_AlarmType.LowAmbientTemperature2:
                case Enum_AlarmType.HighAmbientTemperature2:
                    viewType = EnumDataViewTypeEx.AmbientTemperature;
                    break;
                case Enum_AlarmType.LowOverallVoltage:
                case Enum_AlarmType.HighOverallVoltage:
                case Enum_AlarmType.EqualizeMode:
                    viewType = EnumDataViewTypeEx.OverallVoltage;
                    break;
                case Enum_AlarmType.HighStringCurrent:
                case Enum_AlarmType.thChargerCurrentLevel1:
                case Enum_AlarmType.thChargerCurrentLevel2:
                    viewType = EnumDataViewTypeEx.StringCurrent;
                    break;
                case Enum_AlarmType.LowFloatCurrent:
                case Enum_AlarmType.HighFloatCurrent:
                    viewType = EnumDataViewTypeEx.FloatCurrent;
                    break;
                case Enum_AlarmType.HighRippleCurrent:
                    viewType = EnumDataViewTypeEx.RippleCurrent;
                    break;
                case Enum_AlarmType.thCellToAmbientTemperature:
                case Enum_AlarmType.thCellToCellTemperature:
                    viewType = EnumDataViewTypeEx.ThermalRunaway;
                    break;
                default:
                    return string.Empty;
            }
            return UserPreferences.Instance.GetUnitsString(viewType);
        }
    }
}
