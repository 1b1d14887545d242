using System;
using BLayer.VOW.Entities;
using NewMiniBatteryExplorer.Properties;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// One alarm as the alarm views list it: its type, cell, values and the state decoded from the
    /// monitor's event word. CAlarms_ActiveMod builds these from the live event words of the
    /// strings and cells, CAlarms_Mod from the downloaded alarm history.
    /// </summary>
    public class CAlarmInfo
    {
        #region enumerations
        /// <summary>
        /// Decoded from the 4-bit severity of the event word: critical (3), major (2) as Alarm,
        /// minor or none as Info.
        /// </summary>
        public enum Enum_Severity { Info, Alarm, Critical }

        public enum Enum_ActiveState { NotActive, Active }

        public enum Enum_LatchedState { NotLatched, Latched }
        #endregion

        #region fields
        public Enum_EventIdentifier alarmType = Enum_EventIdentifier.Unknown;
        /// <summary>
        /// The values stay NaN until they are known, so the views show "N/A" for them.
        /// </summary>
        public float actualValue = float.NaN;
        public float peakValue = float.NaN;
        public float threshold = float.NaN;
        public UInt16 cellNumber = 0;
        public DateTime startTime = DateTime.MinValue;
        public string batteryStringName = string.Empty;
        public Enum_EventStateType eventStateType = Enum_EventStateType.NormalState;
        public Enum_Severity alarmSeverity = Enum_Severity.Info;
        public Enum_ActiveState activeState = Enum_ActiveState.NotActive;
        public Enum_LatchedState latchedState = Enum_LatchedState.NotLatched;
        #endregion

        #region methods
        /// <summary>
        /// Takes the state of one event word: active while its condition stands, latched while it
        /// is set, and the state type that the status column shows (acknowledged before active
        /// before latched).
        /// </summary>
        public static void DecodeAlarmEvent(EventData eventData, CAlarmInfo alarmInfo)
        {
            alarmInfo.activeState = eventData.isActive ? Enum_ActiveState.Active : Enum_ActiveState.NotActive;
            alarmInfo.latchedState = eventData.isSet ? Enum_LatchedState.Latched : Enum_LatchedState.NotLatched;

            if (eventData.isAcknowledged)
                alarmInfo.eventStateType = Enum_EventStateType.AcknowledgementState;
            else if (eventData.isActive)
                alarmInfo.eventStateType = Enum_EventStateType.StartState;
            else if (eventData.isSet)
                alarmInfo.eventStateType = Enum_EventStateType.LatchState;
            else
                alarmInfo.eventStateType = Enum_EventStateType.NormalState;

            switch ((int)eventData.severity)
            {
                case 3:
                    alarmInfo.alarmSeverity = Enum_Severity.Critical;
                    break;
                case 2:
                    alarmInfo.alarmSeverity = Enum_Severity.Alarm;
                    break;
                default:
                    alarmInfo.alarmSeverity = Enum_Severity.Info;
                    break;
            }
        }

        /// <summary>
        /// The events that belong to one cell; all others belong to the string.
        /// </summary>
        public static bool IsIndividualCellAlarm(Enum_EventIdentifier alarmType)
        {
            switch (alarmType)
            {
                case Enum_EventIdentifier.LowCellVoltage:
                case Enum_EventIdentifier.HighCellVoltage:
                case Enum_EventIdentifier.LowCellTemperature:
                case Enum_EventIdentifier.HighCellTemperature:
                case Enum_EventIdentifier.LowInternalResistance:
                case Enum_EventIdentifier.HighInternalResistance:
                case Enum_EventIdentifier.HighInterCellResistance:
                case Enum_EventIdentifier.HighIntertierResistance:
                case Enum_EventIdentifier.LowCellVoltageDuringDischarge:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The alarm's name: the resource text where there is one, else the identifier's words.
        /// </summary>
        public static string GetAlarmTypeText(Enum_EventIdentifier alarmType)
        {
            switch (alarmType)
            {
                case Enum_EventIdentifier.AllAlarms: return "All Alarms";
                case Enum_EventIdentifier.LowAmbientTemperature: return Resources.LOW_AMBIENT_TEMPERATURE1;
                case Enum_EventIdentifier.HighAmbientTemperature: return Resources.HIGH_AMBIENT_TEMPERATURE1;
                case Enum_EventIdentifier.LowAmbientTemperature2: return Resources.LOW_AMBIENT_TEMPERATURE2;
                case Enum_EventIdentifier.HighAmbientTemperature2: return Resources.HIGH_AMBIENT_TEMPERATURE2;
                case Enum_EventIdentifier.LowOverallVoltage: return Resources.LOW_OVERALL_VOLTAGE;
                case Enum_EventIdentifier.HighOverallVoltage: return Resources.HIGH_OVERALL_VOLTAGE;
                case Enum_EventIdentifier.HighStringCurrent: return Resources.HIGH_STRING_CURRENT;
                case Enum_EventIdentifier.LowFloatCurrent: return Resources.LOW_FLOAT_CURRENT;
                case Enum_EventIdentifier.HighFloatCurrent: return Resources.HIGH_FLOAT_CURRENT;
                case Enum_EventIdentifier.HighRippleCurrent: return Resources.HIGH_RIPPLE_CURRENT;
                case Enum_EventIdentifier.StringDischargeDetected: return Resources.DISCHARGE_DETECTED;
                case Enum_EventIdentifier.LowCellVoltage: return Resources.LOW_CELL_VOLTAGE;
                case Enum_EventIdentifier.HighCellVoltage: return Resources.HIGH_CELL_VOLTAGE;
                case Enum_EventIdentifier.LowCellTemperature: return Resources.LOW_CELL_TEMPERATURE;
                case Enum_EventIdentifier.HighCellTemperature: return Resources.HIGH_CELL_TEMPERATURE;
                case Enum_EventIdentifier.LowInternalResistance: return Resources.LOW_CELL_RESISTANCE;
                case Enum_EventIdentifier.HighInternalResistance: return Resources.HIGH_CELL_RESISTANCE;
                case Enum_EventIdentifier.HighInterCellResistance: return Resources.HIGH_INTER_CELL_RESISTANCE;
                case Enum_EventIdentifier.HighIntertierResistance: return Resources.HIGH_INTERTIER_RESISTANCE;
            }

            // "StringDischargeMaxTimeExceeded" becomes "String Discharge Max Time Exceeded".
            string name = alarmType.ToString();
            string text = string.Empty;
            for (int i = 0; i < name.Length; i++)
            {
                if (i != 0 && char.IsUpper(name[i]))
                    text += " ";
                text += name[i];
            }
            return text;
        }

        public string GetAlarmStatusString()
        {
            switch (eventStateType)
            {
                case Enum_EventStateType.StartState: return Resources.EventStart;
                case Enum_EventStateType.LatchState: return "Latched";
                case Enum_EventStateType.AcknowledgementState: return Resources.EventAcknowledge;
                case Enum_EventStateType.ResetState: return Resources.EventReset;
                default: return Resources.EventNormal;
            }
        }

        /// <summary>
        /// Cell voltages show millivolts, resistances two decimals, all other values one.
        /// </summary>
        public string GetNumberFormatString()
        {
            switch (alarmType)
            {
                case Enum_EventIdentifier.LowCellVoltage:
                case Enum_EventIdentifier.HighCellVoltage:
                case Enum_EventIdentifier.LowCellVoltageDuringDischarge:
                case Enum_EventIdentifier.HighInterCellVoltageDuringDischarge:
                    return "F3";
                case Enum_EventIdentifier.LowInternalResistance:
                case Enum_EventIdentifier.HighInternalResistance:
                case Enum_EventIdentifier.HighInterCellResistance:
                case Enum_EventIdentifier.HighIntertierResistance:
                    return "F2";
                default:
                    return "F1";
            }
        }

        public void CopyFrom(CAlarmInfo other)
        {
            alarmType = other.alarmType;
            actualValue = other.actualValue;
            peakValue = other.peakValue;
            threshold = other.threshold;
            cellNumber = other.cellNumber;
            startTime = other.startTime;
            batteryStringName = other.batteryStringName;
            eventStateType = other.eventStateType;
            alarmSeverity = other.alarmSeverity;
            activeState = other.activeState;
            latchedState = other.latchedState;
        }

        /// <summary>
        /// Two alarms are equal when every field is; NaN values count as equal to each other.
        /// </summary>
        public override bool Equals(object obj)
        {
            CAlarmInfo other = obj as CAlarmInfo;
            if (other == null)
                return false;
            return alarmType == other.alarmType &&
                   actualValue.Equals(other.actualValue) &&
                   peakValue.Equals(other.peakValue) &&
                   threshold.Equals(other.threshold) &&
                   cellNumber == other.cellNumber &&
                   startTime == other.startTime &&
                   batteryStringName == other.batteryStringName &&
                   eventStateType == other.eventStateType &&
                   alarmSeverity == other.alarmSeverity &&
                   activeState == other.activeState &&
                   latchedState == other.latchedState;
        }

        public override int GetHashCode()
        {
            return ((int)alarmType << 16) ^ cellNumber;
        }
        #endregion
    }
}
