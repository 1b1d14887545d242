/*
 * Holds the discharge settings for one battery string as plain fields behind get/set properties,
 * and copies them all through Clone. The settings are four UInt16 identifiers, a status, a capture
 * switch, a trigger and a float constant. Five alarm conditions (discharge detected, max time
 * exceeded, low overall voltage, low cell voltage, high string current) each get an enable, latch,
 * reporting and contact setting. Nine float thresholds follow. No setter checks or converts its
 * value, and nothing in the class links one field to another, so callers must keep any rules
 * between the settings themselves.
 */
namespace BLayer.VOW.Entities
{
    using System;    

    /// <summary>
    /// The Serializable attribute lets runtime serialization copy the private fields directly.
    /// Renaming, retyping or removing a field therefore changes which stored data this class can
    /// read back.
    /// </summary>
    [Serializable]
    public class StringDischargeData : IVOWNodeData, ICloneable
    {
        #region Variables
        // String Discharge Configuration Variables - Common to VOW and Plant
        private UInt16 m_batteryID;     
        /// <summary>
        /// Like the other three identifiers, this is a UInt16 (0 to 65535) stored exactly as set,
        /// with no range or uniqueness check here.
        /// </summary>
        private UInt16 m_batteryMMX;    
        private UInt16 m_stringID;
        private UInt16 m_stringMMX;
        /// <summary>
        /// Enum fields without an initializer start at the enum's zero value. That is whichever
        /// member is defined as 0, or an unnamed 0 if the enum has none.
        /// </summary>
        private Enum_DischargeStatus m_dischargeStatus;
        private Enum_DischargeEnableDisable m_dischargeCaptureEnable;
        private Enum_DischargeTrigger m_triggerForDischarge;
        /// <summary>
        /// Starts at 0f unless set, and no member of this class reads it for any calculation.
        /// </summary>
        private float m_PeukertConstant; 

        // String Discharge Configuration Variables - Common to VOW and Plant
        private Enum_DischargeEnableDisable m_DischAlarmEnable_DischargeDetected;
        /// <summary>
        /// Each of the five alarm conditions appears once in each of the four groups below, always
        /// in the same order. Adding a condition means adding a field to every group, plus a
        /// property and a Clone line for each, or copies will lose it.
        /// </summary>
        private Enum_DischargeEnableDisable m_DischAlarmEnable_MaxTimeExceeded;
        private Enum_DischargeEnableDisable m_DischAlarmEnable_LowOverallVoltage;
        private Enum_DischargeEnableDisable m_DischAlarmEnable_LowCellVoltage;
        private Enum_DischargeEnableDisable m_DischAlarmEnable_HighStringCurrent;

        /// <summary>
        /// These latch settings are separate from the enable settings above. The two can be set in
        /// any combination, and this class does not reject any of them.
        /// </summary>
        private Enum_DischargeLatchingType m_DischAlarmLatch_DischargeDetected;
        private Enum_DischargeLatchingType m_DischAlarmLatch_MaxTimeExceeded;
        private Enum_DischargeLatchingType m_DischAlarmLatch_LowOverallVoltage;
        private Enum_DischargeLatchingType m_DischAlarmLatch_LowCellVoltage;
        private Enum_DischargeLatchingType m_DischAlarmLatch_HighStringCurrent;

        /// <summary>
        /// The reporting switches use the same enable/disable enum as the alarm enables, so a value
        /// from one group can be assigned to the other without a compile error. Keep the field and
        /// the group matched when editing.
        /// </summary>
        private Enum_DischargeEnableDisable m_DischAlarmReporting_DischargeDetected;
        private Enum_DischargeEnableDisable m_DischAlarmReporting_MaxTimeExceeded;
        private Enum_DischargeEnableDisable m_DischAlarmReporting_LowOverallVoltage;
        private Enum_DischargeEnableDisable m_DischAlarmReporting_LowCellVoltage;
        private Enum_DischargeEnableDisable m_DischAlarmReporting_HighStringCurrent;

        /// <summary>
        /// These contact-type settings for the five conditions start at their enum's zero value,
        /// like the other enum fields.
        /// </summary>
        private Enum_DischargeContactType m_DischAlarmContact_DischargeDetected;
        private Enum_DischargeContactType m_DischAlarmContact_MaxTimeExceeded;
        private Enum_DischargeContactType m_DischAlarmContact_LowOverallVoltage;
        private Enum_DischargeContactType m_DischAlarmContact_LowCellVoltage;
        private Enum_DischargeContactType m_DischAlarmContact_HighStringCurrent;

        /// <summary>
        /// The nine thresholds are floats with no unit, range or ordering enforced here. Negative
        /// values, NaN or infinity are stored as given, and a trigger threshold is not checked
        /// against the alarm thresholds.
        /// </summary>
        private float m_DischThreshold_LowCellVoltage;
        private float m_DischThreshold_LowOverallVoltage;
        private float m_DischThreshold_HighStringCurrent;
        private float m_DischThreshold_MaxTimeAllowed;
        private float m_DischThreshold_CellVoltageLog;
        private float m_DischThreshold_OverallVoltageLog;
        private float m_DischThreshold_StringCurrentLog;
        private float m_DischThreshold_CurrentTrigger;
        private float m_DischThreshold_VoltageTrigger;
        #endregion

        #region Constructors
    /// <summary>
    /// constructor defined as public for serialization / deserializtaion purposes
    /// </summary>
        public StringDischargeData()
        {
            // Only the four identifiers are set explicitly. Every other field keeps the runtime
            // default, so a new instance has all enums at their zero value and all thresholds at
            // 0f.
            m_batteryID = 0;
            m_batteryMMX = 0;
            m_stringID = 0;
            m_stringMMX = 0;
        }
        #endregion

        #region Accessors      
        /// <summary>
        /// Every property below is a direct pass-through to its field, with no validation or change
        /// notification. Two holders of the same instance see each other's changes, so use Clone
        /// when an independent copy is needed.
        /// </summary>
        public UInt16 BatteryID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; }
        }

        public UInt16 BatteryMMX
        {
            get { return m_batteryMMX; }
            set { m_batteryMMX = value; }
        }       

        public UInt16 StringID
        {
            get { return m_stringID; }
            set { m_stringID = value; }
        }

        public UInt16 StringMMX
        {
            get { return m_stringMMX; }
            set { m_stringMMX = value; }
        }        

        /// <summary>
        /// Status is stored like any other setting. Nothing in this class updates it when the
        /// capture switch or trigger changes.
        /// </summary>
        public Enum_DischargeStatus DischargeStatus
        {
            get { return m_dischargeStatus; }
            set { m_dischargeStatus = value; }
        }

        public Enum_DischargeEnableDisable DischargeCaptureEnable
        {
            get { return m_dischargeCaptureEnable; }
            set { m_dischargeCaptureEnable = value; }
        }

        public Enum_DischargeTrigger TriggerForDischarge
        {
            get { return m_triggerForDischarge; }
            set { m_triggerForDischarge = value; }
        }

        /// <summary>
        /// The getter returns the exact float last set, 0f on a new instance.
        /// </summary>
        public float PeukertConstant
        {
            get { return m_PeukertConstant; }
            set { m_PeukertConstant = value; }
        } 

        /// <summary>
        /// The five enable properties map one to one onto the five alarm conditions. No property
        /// here combines them into an overall state.
        /// </summary>
        public Enum_DischargeEnableDisable DischAlarmEnable_DischargeDetected
        {
            get { return m_DischAlarmEnable_DischargeDetected; }
            set { m_DischAlarmEnable_DischargeDetected = value; }
        }

        public Enum_DischargeEnableDisable DischAlarmEnable_MaxTimeExceeded
        {
            get { return m_DischAlarmEnable_MaxTimeExceeded; }
            set { m_DischAlarmEnable_MaxTimeExceeded = value; }
        }

        public Enum_DischargeEnableDisable DischAlarmEnable_LowOverallVoltage
        {
            get { return m_DischAlarmEnable_LowOverallVoltage; }
            set { m_DischAlarmEnable_LowOverallVoltage = value; }
        }

        public Enum_DischargeEnableDisable DischAlarmEnable_LowCellVoltage
        {
            get { return m_DischAlarmEnable_LowCellVoltage; }
            set { m_DischAlarmEnable_LowCellVoltage = value; }
        }

        public Enum_DischargeEnableDisable DischAlarmEnable_HighStringCurrent
        {
            get { return m_DischAlarmEnable_HighStringCurrent; }
            set { m_DischAlarmEnable_HighStringCurrent = value; }
        }

        /// <summary>
        /// Latch properties are plain stores. Any rule about clearing a latched alarm would have to
        /// live in code that reads them.
        /// </summary>
        public Enum_DischargeLatchingType DischAlarmLatch_DischargeDetected
        {
            get { return m_DischAlarmLatch_DischargeDetected; }
            set { m_DischAlarmLatch_DischargeDetected = value; }
        }

        public Enum_DischargeLatchingType DischAlarmLatch_MaxTimeExceeded
        {
            get { return m_DischAlarmLatch_MaxTimeExceeded; }
            set { m_DischAlarmLatch_MaxTimeExceeded = value; }
        }

        public Enum_DischargeLatchingType DischAlarmLatch_LowOverallVoltage
        {
            get { return m_DischAlarmLatch_LowOverallVoltage; }
            set { m_DischAlarmLatch_LowOverallVoltage = value; }
        }

        public Enum_DischargeLatchingType DischAlarmLatch_LowCellVoltage
        {
            get { return m_DischAlarmLatch_LowCellVoltage; }
            set { m_DischAlarmLatch_LowCellVoltage = value; }
        }

        public Enum_DischargeLatchingType DischAlarmLatch_HighStringCurrent
        {
            get { return m_DischAlarmLatch_HighStringCurrent; }
            set { m_DischAlarmLatch_HighStringCurrent = value; }
        }

        /// <summary>
        /// Reporting properties mirror the enable properties in type and order. Check which group
        /// you are setting when mapping from a screen or message.
        /// </summary>
        public Enum_DischargeEnableDisable DischAlarmReporting_DischargeDetected
        {
            get { return m_DischAlarmReporting_DischargeDetected; }
            set { m_DischAlarmReporting_DischargeDetected = value; }
        }

        public Enum_DischargeEnableDisable DischAlarmReporting_MaxTimeExceeded
        {
            get { return m_DischAlarmReporting_MaxTimeExceeded; }
            set { m_DischAlarmReporting_MaxTimeExceeded = value; }
        }

        public Enum_DischargeEnableDisable DischAlarmReporting_LowOverallVoltage
        {
            get { return m_DischAlarmReporting_LowOverallVoltage; }
            set { m_DischAlarmReporting_LowOverallVoltage = value; }
        }

        public Enum_DischargeEnableDisable DischAlarmReporting_LowCellVoltage
        {
            get { return m_DischAlarmReporting_LowCellVoltage; }
            set { m_DischAlarmReporting_LowCellVoltage = value; }
        }

        public Enum_DischargeEnableDisable DischAlarmReporting_HighStringCurrent
        {
            get { return m_DischAlarmReporting_HighStringCurrent; }
            set { m_DischAlarmReporting_HighStringCurrent = value; }
        }

        /// <summary>
        /// Contact properties hold one enum value per alarm condition and default to that enum's
        /// zero member.
        /// </summary>
        public Enum_DischargeContactType DischAlarmContact_DischargeDetected
        {
            get { return m_DischAlarmContact_DischargeDetected; }
            set { m_DischAlarmContact_DischargeDetected = value; }
        }

        public Enum_DischargeContactType DischAlarmContact_MaxTimeExceeded
        {
            get { return m_DischAlarmContact_MaxTimeExceeded; }
            set { m_DischAlarmContact_MaxTimeExceeded = value; }
        }

        public Enum_DischargeContactType DischAlarmContact_LowOverallVoltage
        {
            get { return m_DischAlarmContact_LowOverallVoltage; }
            set { m_DischAlarmContact_LowOverallVoltage = value; }
        }

        public Enum_DischargeContactType DischAlarmContact_LowCellVoltage
        {
            get { return m_DischAlarmContact_LowCellVoltage; }
            set { m_DischAlarmContact_LowCellVoltage = value; }
        }

        public Enum_DischargeContactType DischAlarmContact_HighStringCurrent
        {
            get { return m_DischAlarmContact_HighStringCurrent; }
            set { m_DischAlarmContact_HighStringCurrent = value; }
        }

        /// <summary>
        /// Threshold properties pass floats through unchanged. For example, setting 1.95f and
        /// reading it back returns 1.95f, with no rounding or clamping here.
        /// </summary>
        public float DischThreshold_LowCellVoltage
        {
            get { return m_DischThreshold_LowCellVoltage; }
            set { m_DischThreshold_LowCellVoltage = value; }
        }

        public float DischThreshold_LowOverallVoltage
        {
            get { return m_DischThreshold_LowOverallVoltage; }
            set { m_DischThreshold_LowOverallVoltage = value; }
        }

        public float DischThreshold_HighStringCurrent
        {
            get { return m_DischThreshold_HighStringCurrent; }
            set { m_DischThreshold_HighStringCurrent = value; }
        }

        /// <summary>
        /// This time threshold is a float like the voltage and current thresholds, so its unit
        /// depends entirely on the callers that set and read it.
        /// </summary>
        public float DischThreshold_MaxTimeAllowed
        {
            get { return m_DischThreshold_MaxTimeAllowed; }
            set { m_DischThreshold_MaxTimeAllowed = value; }
        }

        public float DischThreshold_CellVoltageLog
        {
            get { return m_DischThreshold_CellVoltageLog; }
            set { m_DischThreshold_CellVoltageLog = value; }
        }

        public float DischThreshold_OverallVoltageLog
        {
            get { return m_DischThreshold_OverallVoltageLog; }
            set { m_DischThreshold_OverallVoltageLog = value; }
        }

        public float DischThreshold_StringCurrentLog
        {
            get { return m_DischThreshold_StringCurrentLog; }
            set { m_DischThreshold_StringCurrentLog = value; }
        }

        /// <summary>
        /// The current trigger and voltage trigger thresholds are independent fields. Setting one
        /// does not affect the other or the TriggerForDischarge choice.
        /// </summary>
        public float DischThreshold_CurrentTrigger
        {
            get { return m_DischThreshold_CurrentTrigger; }
            set { m_DischThreshold_CurrentTrigger = value; }
        }

        public float DischThreshold_VoltageTrigger
        {
            get { return m_DischThreshold_VoltageTrigger; }
            set { m_DischThreshold_VoltageTrigger = value; }
        }
        #endregion
        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // Uses an object initializer on the private fields, which is allowed because the code
            // is inside the same class. The constructor runs first and zeroes the identifiers,
            // then the initializer overwrites them. All 37 fields are assigned: 8 general
            // settings, 20 alarm settings and 9 thresholds. They are all UInt16, enum or float
            // values, so the copy shares nothing with the source. For example, a source with
            // StringID 2 gives a clone with StringID 2, and setting the clone's StringID to 5
            // leaves the source at 2. A new field left out of this list silently resets to its
            // default in every copy. The result is typed object, so callers must cast it.
            return new StringDischargeData
                {
                    m_batteryID = this.m_batteryID,
                    m_batteryMMX = this.m_batteryMMX,
                    m_stringMMX = this.m_stringMMX,
                    m_stringID = this.m_stringID,
                    m_dischargeStatus = this.m_dischargeStatus,
                    m_dischargeCaptureEnable = this.m_dischargeCaptureEnable,
                    m_triggerForDischarge = this.m_triggerForDischarge,
                    m_PeukertConstant = this.m_PeukertConstant,
                    m_DischAlarmEnable_DischargeDetected = this.m_DischAlarmEnable_DischargeDetected,
                    m_DischAlarmEnable_MaxTimeExceeded = this.m_DischAlarmEnable_MaxTimeExceeded,
                    m_DischAlarmEnable_LowOverallVoltage = this.m_DischAlarmEnable_LowOverallVoltage,
                    m_DischAlarmEnable_LowCellVoltage = this.m_DischAlarmEnable_LowCellVoltage,
                    m_DischAlarmEnable_HighStringCurrent = this.m_DischAlarmEnable_HighStringCurrent,
                    m_DischAlarmLatch_DischargeDetected = this.m_DischAlarmLatch_DischargeDetected,
                    m_DischAlarmLatch_MaxTimeExceeded = this.m_DischAlarmLatch_MaxTimeExceeded,
                    m_DischAlarmLatch_LowOverallVoltage = this.m_DischAlarmLatch_LowOverallVoltage,
                    m_DischAlarmLatch_LowCellVoltage = this.m_DischAlarmLatch_LowCellVoltage,
                    m_DischAlarmLatch_HighStringCurrent = this.m_DischAlarmLatch_HighStringCurrent,
                    m_DischAlarmReporting_DischargeDetected = this.m_DischAlarmReporting_DischargeDetected,
                    m_DischAlarmReporting_MaxTimeExceeded = this.m_DischAlarmReporting_MaxTimeExceeded,
                    m_DischAlarmReporting_LowOverallVoltage = this.m_DischAlarmReporting_LowOverallVoltage,
                    m_DischAlarmReporting_LowCellVoltage = this.m_DischAlarmReporting_LowCellVoltage,
                    m_DischAlarmReporting_HighStringCurrent = this.m_DischAlarmReporting_HighStringCurrent,
                    m_DischAlarmContact_DischargeDetected = this.m_DischAlarmContact_DischargeDetected,
                    m_DischAlarmContact_MaxTimeExceeded = this.m_DischAlarmContact_MaxTimeExceeded,
                    m_DischAlarmContact_LowOverallVoltage = this.m_DischAlarmContact_LowOverallVoltage,
                    m_DischAlarmContact_LowCellVoltage = this.m_DischAlarmContact_LowCellVoltage,
                    m_DischAlarmContact_HighStringCurrent = this.m_DischAlarmContact_HighStringCurrent,
                    m_DischThreshold_LowCellVoltage = this.m_DischThreshold_LowCellVoltage,
                    m_DischThreshold_LowOverallVoltage = this.m_DischThreshold_LowOverallVoltage,
                    m_DischThreshold_HighStringCurrent = this.m_DischThreshold_HighStringCurrent,
                    m_DischThreshold_MaxTimeAllowed = this.m_DischThreshold_MaxTimeAllowed,
                    m_DischThreshold_CellVoltageLog = this.m_DischThreshold_CellVoltageLog,
                    m_DischThreshold_OverallVoltageLog = this.m_DischThreshold_OverallVoltageLog,
                    m_DischThreshold_StringCurrentLog = this.m_DischThreshold_StringCurrentLog,
                    m_DischThreshold_CurrentTrigger = this.m_DischThreshold_CurrentTrigger,
                    m_DischThreshold_VoltageTrigger = this.m_DischThreshold_VoltageTrigger
                };
        }
        #endregion

    }
}
