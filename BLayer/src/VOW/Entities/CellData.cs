/*
 * Holds one cell's identity, live readings, diagnostic values, alarm thresholds, discharge figures
 * and alarm event records, each through a get/set property over a private field. The Temperature,
 * CellHistoryTemperature and temperature threshold properties convert the stored values through
 * UserPreferences, while the matching _Hw properties, where present, return them unchanged.
 * XmlIgnore keeps the unconverted, history, resistance and event properties out of XML, so XML
 * carries converted temperatures and reads them back through the converting setters. Clone builds
 * a separate copy with cloned EventData objects, and ToString formats identity and readings as
 * multi-line text.
 */
using System;
using BLayer.Misc;
using System.Xml.Serialization;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Serializable makes the runtime serializers write the private fields, including the event
    /// objects. XmlSerializer instead works through the public properties and skips those marked
    /// XmlIgnore.
    /// </summary>
    [Serializable]
    public class CellData :IVOWNodeData,ICloneable
    {
        string m_name;
        ushort m_MMX;
        ushort m_batteryMMX;
        ushort m_stringMMX;
        /// <summary>
        /// The intertier ID has its own property and is copied by Clone, but it is not part of
        /// ToString.
        /// </summary>
        ushort m_intertierID;

        ushort m_batteryID;
        ushort m_stringID;
        ushort m_BamCellID;
        float m_voltage;//in mV
        /// <summary>
        /// Holds the value without UserPreferences conversion; Temperature converts it on every
        /// access, and Temperature_Hw does not.
        /// </summary>
        float m_temperature; //in deg C or F
        /// <summary>
        /// Diagnostic values are stored as given with no conversion. The three ushort fields can
        /// only take whole numbers from 0 to 65535 through their properties.
        /// </summary>
        float m_DiagIntercellVoltage;
        ushort m_DiagInternalResistance;
        ushort m_DiagIntercellResistance;
        ushort m_DiagInternalTestCurrent;

        /// <summary>
        /// Typed float, but it only ever holds whole numbers, because the constructor sets 0 and
        /// the CellResistance setter casts to ushort before storing.
        /// </summary>
        float m_CellResistance;
        float m_Historyvoltage;
        float m_Historytemperature;
        float m_CellIntercellResistance;
        /// <summary>
        /// The constructor creates all ten event records, so none is null unless a caller sets a
        /// property to null. Clone calls Clone() on each one, so a null event makes Clone throw a
        /// NullReferenceException.
        /// </summary>
        EventData m_lowCellVoltage;
        EventData m_highCellVoltage;
        EventData m_lowCellTemperature;
        EventData m_highCellTemperature;
        EventData m_lowInternalCellResistance;
        EventData m_highInternalCellResistance;
        EventData m_highInterCellResistance;
        EventData m_highInterTierResistance;
        EventData m_dischargeHighInterCellVoltage;
        EventData m_Event_dischargeLowCellVoltage;
        ushort m_dischargeTimeToGo;
        ushort m_dischargeAmpHrsToGo;
        ushort m_dischargeTime;
        /// <summary>
        /// Like the voltage and resistance thresholds, this value is stored and returned with no
        /// unit conversion.
        /// </summary>
        float m_InterCellVoltageDischargeThreshold;

        /// <summary>
        /// Cell voltage under this threshold will cause cell voltage low alarm
        /// </summary>
        float m_CellVoltageLowThreshold;
        /// <summary>
        /// Cell voltage over this threshold will cause cell voltage high alarm
        /// </summary>
        float m_CellVoltageHighThreshold;
        /// <summary>
        /// Cell temperature under this threshold will cause cell temperature low alarm
        /// </summary>
        float m_CellTemperatureLowThreshold;
        /// <summary>
        /// Cell temperature over this threshold will cause cell temperature high alarm
        /// </summary>
        float m_CellTemperatureHighThreshold;
        /// <summary>
        /// Internal resistance under this threshold will cause internal resistance low alarm
        /// </summary>
        float m_InternalResistanceLowThreshold;
        /// <summary>
        /// Internal resistance over this threshold will cause internal resistance high alarm
        /// </summary>
        float m_InternalResistanceHighThreshold;
        /// <summary>
        /// Intercell resistance over this threshold will cause intercell resistance high alarm
        /// </summary>
        float m_InterCellResistanceHighThreshold;
        /// <summary>
        /// Has no converting property, unlike the temperature thresholds, and Clone copies it like
        /// the others.
        /// </summary>
        float m_IntertierResistanceHighThreshold;

        /// <summary>
        /// Sets every field explicitly to zero, an empty name or a new EventData, so a new cell
        /// holds no null references.
        /// </summary>
        public CellData()
		{
			this.m_BamCellID = 0;
			this.m_name = string.Empty;
			this.m_MMX = 0;
			this.m_batteryID = 0;
			this.m_batteryMMX = 0;
			this.m_stringID = 0;
			this.m_intertierID = 0;
			this.m_stringMMX = 0;
			this.m_voltage = 0f;
			this.m_temperature = 0f;
			this.m_DiagIntercellVoltage = 0f;
			this.m_DiagInternalResistance = 0;
			this.m_DiagIntercellResistance = 0;
			this.m_DiagInternalTestCurrent = 0;
			this.m_Historyvoltage = 0f;
			this.m_Historytemperature = 0f;
			this.m_CellResistance = 0f;
			this.m_CellIntercellResistance = 0f;
			this.m_dischargeTimeToGo = 0;
			this.m_dischargeAmpHrsToGo = 0;
			this.m_dischargeTime = 0;
			this.m_CellTemperatureHighThreshold = 0f;
			this.m_CellTemperatureLowThreshold = 0f;
			this.m_CellVoltageHighThreshold = 0f;
			this.m_CellVoltageLowThreshold = 0f;
			this.m_InterCellResistanceHighThreshold = 0f;
			this.m_InterCellVoltageDischargeThreshold = 0f;
			this.m_InternalResistanceHighThreshold = 0f;
			this.m_InternalResistanceLowThreshold = 0f;
			this.m_IntertierResistanceHighThreshold = 0f;
			this.m_lowCellVoltage = new EventData();
			this.m_highCellVoltage = new EventData();
			this.m_lowCellTemperature = new EventData();
			this.m_highCellTemperature = new EventData();
			this.m_lowInternalCellResistance = new EventData();
			this.m_highInternalCellResistance = new EventData();
			this.m_highInterCellResistance = new EventData();
			this.m_highInterTierResistance = new EventData();
			this.m_dischargeHighInterCellVoltage = new EventData();
			this.m_Event_dischargeLowCellVoltage = new EventData();
		}
        public float DiagIntercellVoltage
        {
            get { return m_DiagIntercellVoltage; }
            set { m_DiagIntercellVoltage = value; }
        }

        public ushort DiagInternalResistance
        {
            get { return m_DiagInternalResistance; }
            set { m_DiagInternalResistance = value; }
        }

        public ushort DiagIntercellResistance
        {
            get { return m_DiagIntercellResistance; }
            set { m_DiagIntercellResistance = value; }
        }

        public ushort DiagInternalTestCurrent
        {
            get { return m_DiagInternalTestCurrent; }
            set { m_DiagInternalTestCurrent = value; }
        }

            /// <summary>
            /// BamCellID and CellNumber read and write the same field, so setting either one
            /// changes both; ToString prints it as CellID.
            /// </summary>
            public ushort BamCellID
        {
        	get { return m_BamCellID; }
        	set { m_BamCellID = value; }
        }

            public ushort CellNumber
            {
                get { return m_BamCellID; }
                set { m_BamCellID = value; }
            }

        public ushort IntertierID
        {
            get { return m_intertierID; }
            set { m_intertierID = value; }
        }

        public string Name
        {
        	get { return m_name; }
        	set { m_name = value; }
        }

        public ushort MMX
        {
        	get { return m_MMX; }
        	set { m_MMX = value; }
        }

        public ushort BatteryID
        {
        	get { return m_batteryID; }
        	set { m_batteryID = value; }
        }

        public ushort BatteryMMX
        {
            get { return m_batteryMMX; }
            set { m_batteryMMX = value; }
        }
        public ushort StringID
        {
        	get { return m_stringID; }
        	set { m_stringID = value; }
        }

        public ushort StringMMX
        {
            get { return m_stringMMX; }
            set { m_stringMMX = value; }
        }

        public float Voltage
        {
        	get { return m_voltage; }
        	set { m_voltage = value; }
        }

        /// <summary>
        /// The getter passes the stored value to GetConvertedTemperature, and the setter stores the
        /// result of SetConvertedTemperature, both with false as the second argument. This property
        /// is not XmlIgnore, so XML output holds the converted value, and reading it back converts
        /// it again through this setter.
        /// </summary>
        public float Temperature
        {
            get { return (float)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(m_temperature, false); }
        	set { m_temperature = (float)BLayer.Misc.UserPreferences.Instance.SetConvertedTemperature(value, false); }
        }
        /// <summary>
        /// Gives the stored temperature without conversion. It is kept out of XML so the same value
        /// is not written twice.
        /// </summary>
        [XmlIgnore]
        public float Temperature_Hw
        {
            get { return m_temperature; }
            set { m_temperature = value; }
        }

        public ushort DischargeTimeToGo
        {
            get { return m_dischargeTimeToGo; }
            set { m_dischargeTimeToGo = value; }
        }

        public ushort DischargeAmpHrsToGo
        {
            get { return m_dischargeAmpHrsToGo; }
            set { m_dischargeAmpHrsToGo = value; }
        }

        public ushort DischargeTime
        {
            get { return m_dischargeTime; }
            set { m_dischargeTime = value; }
        }

        /// <summary>
        /// History voltage has no conversion. It and the history temperature are left out of XML,
        /// and Clone copies both through their properties.
        /// </summary>
        [XmlIgnore]
        public float CellHistoryVoltage
        {
            get { return m_Historyvoltage ; }
            set { m_Historyvoltage = value; }
        }

        /// <summary>
        /// Uses the same conversion as Temperature, but has no unconverted companion property, so
        /// the stored history temperature is only reachable through UserPreferences conversion.
        /// </summary>
        [XmlIgnore]
        public float CellHistoryTemperature
        {
            get { return (float)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(m_Historytemperature, false); }
            set { m_Historytemperature = (float)BLayer.Misc.UserPreferences.Instance.SetConvertedTemperature( value, false); }
        }

        /// <summary>
        /// This and CellTemperatureLowThreshold_Hw are the unconverted companions of the two
        /// temperature thresholds. Comparisons against Temperature_Hw need these, because the
        /// converting properties below return values in the UserPreferences unit.
        /// </summary>
        [XmlIgnore]
        public float CellTemperatureHighThreshold_Hw
        {
            get { return m_CellTemperatureHighThreshold; }
            set { m_CellTemperatureHighThreshold = value; }
        }   
        public float CellTemperatureHighThreshold
        {
            get { return (float)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(m_CellTemperatureHighThreshold, false); }
            set { m_CellTemperatureHighThreshold = (float)BLayer.Misc.UserPreferences.Instance.SetConvertedTemperature(value, false); }
        }

        public float CellTemperatureLowThreshold
        {
            get { return (float)BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature(m_CellTemperatureLowThreshold, false); }
            set { m_CellTemperatureLowThreshold = (float)BLayer.Misc.UserPreferences.Instance.SetConvertedTemperature(value, false); }
        }
        [XmlIgnore]
        public float CellTemperatureLowThreshold_Hw
        {
            
            get { return m_CellTemperatureLowThreshold; }
            set { m_CellTemperatureLowThreshold = value; }
        }
        /// <summary>
        /// Voltage and resistance thresholds are stored and returned with no conversion, in
        /// whatever units the caller supplies.
        /// </summary>
        public float CellVoltageHighThreshold
        {
            get { return m_CellVoltageHighThreshold; }
            set { m_CellVoltageHighThreshold = value; }
        }

        public float CellVoltageLowThreshold
        {
            get { return m_CellVoltageLowThreshold; }
            set { m_CellVoltageLowThreshold = value; }
        }

        public float InterCellResistanceHighThreshold
        {
            get { return m_InterCellResistanceHighThreshold; }
            set { m_InterCellResistanceHighThreshold = value; }
        }

        public float InterCellVoltageDischargeThreshold
        {
            get { return m_InterCellVoltageDischargeThreshold; }
            set { m_InterCellVoltageDischargeThreshold = value; }
        }

        public float InternalResistanceHighThreshold
        {
            get { return m_InternalResistanceHighThreshold; }
            set { m_InternalResistanceHighThreshold = value; }
        }

        public float InternalResistanceLowThreshold
        {
            get { return m_InternalResistanceLowThreshold; }
            set { m_InternalResistanceLowThreshold = value; }
        }

        public float IntertierResistanceHighThreshold
        {
            get { return m_IntertierResistanceHighThreshold; }
            set { m_IntertierResistanceHighThreshold = value; }
        }

        /// <summary>
        /// The event properties are XmlIgnore, so alarm state is not part of XML output. After XML
        /// deserialization, each one holds the new EventData created by the parameterless
        /// constructor.
        /// </summary>
        [XmlIgnore]
        public EventData Event_lowCellVoltage
        {
            get { return m_lowCellVoltage; }
            set { m_lowCellVoltage = value; }
        }

        [XmlIgnore]
        public EventData Event_highCellVoltage
        {
            get { return m_highCellVoltage; }
            set { m_highCellVoltage = value; }
        }

        [XmlIgnore]
        public EventData Event_lowCellTemperature
        {
            get { return m_lowCellTemperature; }
            set { m_lowCellTemperature = value; }
        }

        [XmlIgnore()]
        public EventData Event_highCellTemperature
        {
            get { return m_highCellTemperature; }
            set { m_highCellTemperature = value; }
        }

        [XmlIgnore()]
        public EventData Event_lowInternalCellResistance
        {
            get { return m_lowInternalCellResistance; }
            set { m_lowInternalCellResistance = value; }
        }

        [XmlIgnore()]
        public EventData Event_highInternalCellResistance
        {
            get { return m_highInternalCellResistance; }
            set { m_highInternalCellResistance = value; }
        }

        [XmlIgnore()]
        public EventData Event_highInterCellResistance
        {
            get { return m_highInterCellResistance; }
            set { m_highInterCellResistance = value; }
        }

        [XmlIgnore()]
        public EventData Event_highInterTierResistance
        {
            get { return m_highInterTierResistance; }
            set { m_highInterTierResistance = value; }
        }

        [XmlIgnore()]
        public EventData Event_dischargeHighInterCellVoltage
        {
            get { return m_dischargeHighInterCellVoltage; }
            set { m_dischargeHighInterCellVoltage = value; }
        }

        [XmlIgnore()]
        public EventData Event_dischargeLowCellVoltage
        {
            get { return m_Event_dischargeLowCellVoltage; }
            set { m_Event_dischargeLowCellVoltage = value; }
        }

        /// <summary>
        /// Both the getter and the setter cast to ushort, so only the whole-number part survives.
        /// For example, setting 12.7 stores 12 and reads back 12.
        /// </summary>
        [XmlIgnore]
        public float CellResistance
        {
            get { return (ushort)m_CellResistance; }
            set { m_CellResistance = (ushort)value; }
        }

        /// <summary>
        /// The float casts change nothing; the value is stored and returned as given.
        /// </summary>
        [XmlIgnore]
        public float InterCellResistance
        {
            get { return (float)m_CellIntercellResistance; }
            set { m_CellIntercellResistance = (float)value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Builds a separate CellData. Value fields are copied directly or through properties, and
        /// the event records are replaced by their own clones at the end.
        /// </summary>
        public object Clone()
        {
            CellData clone = new CellData();

            clone.m_BamCellID = this.m_BamCellID;
            clone.m_name = this.m_name;
            clone.m_MMX = this.m_MMX;
            clone.m_batteryID = this.m_batteryID;
            clone.m_batteryMMX = this.m_batteryMMX;
            clone.m_stringID = this.m_stringID;
            clone.m_stringMMX = this.m_stringMMX;
            clone.m_intertierID = this.m_intertierID;
            clone.m_voltage = this.m_voltage;
            clone.m_temperature = this.m_temperature;
            clone.m_dischargeTimeToGo = this.m_dischargeTimeToGo;
            clone.m_dischargeAmpHrsToGo = this.m_dischargeAmpHrsToGo;
            clone.m_dischargeTime = this.m_dischargeTime;
            // Temperature thresholds are copied as fields, so no conversion is applied.
            clone.m_CellTemperatureHighThreshold = this.m_CellTemperatureHighThreshold;
            clone.m_CellTemperatureLowThreshold = this.m_CellTemperatureLowThreshold;
            clone.m_CellVoltageHighThreshold = this.m_CellVoltageHighThreshold;
            clone.m_CellVoltageLowThreshold = this.m_CellVoltageLowThreshold;
            clone.m_InterCellResistanceHighThreshold = this.m_InterCellResistanceHighThreshold;
            clone.m_InterCellVoltageDischargeThreshold = this.m_InterCellVoltageDischargeThreshold;
            clone.m_InternalResistanceHighThreshold = this.m_InternalResistanceHighThreshold;
            clone.m_InternalResistanceLowThreshold = this.m_InternalResistanceLowThreshold;
            clone.m_IntertierResistanceHighThreshold = this.m_IntertierResistanceHighThreshold;
            // These values are copied through properties rather than fields, so each one passes
            // through its getter and setter. CellResistance is truncated to ushort again, which
            // leaves the whole number already stored unchanged.
            clone.CellResistance = CellResistance;
            clone.InterCellResistance = InterCellResistance;
            // CellHistoryTemperature is read in converted units and stored back through
            // SetConvertedTemperature. The clone therefore matches the source only as far as the
            // two UserPreferences conversions undo each other.
            clone.CellHistoryTemperature = CellHistoryTemperature;
            clone.CellHistoryVoltage =CellHistoryVoltage ;
            clone.DiagIntercellVoltage = DiagIntercellVoltage;
            clone.DiagInternalResistance = DiagInternalResistance;
            clone.DiagIntercellResistance = DiagIntercellResistance;
            clone.DiagInternalTestCurrent = DiagInternalTestCurrent;
             // These references are replaced below, so the clone does not share the source's
             // EventData objects.
             clone.m_lowCellVoltage = m_lowCellVoltage;
            clone.m_highCellVoltage = m_highCellVoltage;
            clone.m_lowCellTemperature = m_lowCellTemperature;
            clone.m_highCellTemperature = m_highCellTemperature;
            clone.m_lowInternalCellResistance = m_lowInternalCellResistance;
            clone.m_highInternalCellResistance = m_highInternalCellResistance;
            clone.m_highInterCellResistance = m_highInterCellResistance;            
            clone.m_dischargeHighInterCellVoltage = m_dischargeHighInterCellVoltage;
               // Every event field, including high intertier resistance and discharge low cell
               // voltage, ends up holding the result of EventData.Clone().
               clone.m_lowCellVoltage = (EventData)m_lowCellVoltage.Clone();
            clone.m_highCellVoltage = (EventData)m_highCellVoltage.Clone();
            clone.m_lowCellTemperature = (EventData)m_lowCellTemperature.Clone();
            clone.m_highCellTemperature = (EventData)m_highCellTemperature.Clone();
            clone.m_lowInternalCellResistance = (EventData)m_lowInternalCellResistance.Clone();
            clone.m_highInternalCellResistance = (EventData)m_highInternalCellResistance.Clone();
            clone.m_highInterCellResistance = (EventData)m_highInterCellResistance.Clone();
            clone.m_highInterTierResistance = (EventData)m_highInterTierResistance.Clone();
            clone.m_dischargeHighInterCellVoltage = (EventData)m_dischargeHighInterCellVoltage.Clone();
            clone.m_Event_dischargeLowCellVoltage = (EventData)m_Event_dischargeLowCellVoltage.Clone();
            return clone;
        }

        #endregion
		
        /// <summary>
        /// Formats the stored field values, so temperature appears without the conversion that
        /// Temperature applies, and "Diag CellResistance" shows the diagnostic internal resistance.
        /// Every entry ends with Environment.NewLine, including the last, so the text ends in a
        /// line break.
        /// </summary>
        public override string ToString()
        {
            string data = "";
            data = string.Format(
                "CellID:{0}" + Environment.NewLine +
                " Name:{1}" + Environment.NewLine +
                " MMX:{2}" + Environment.NewLine +
                " BatteryID:{3}" + Environment.NewLine +
                " BatteryMMX:{4}" + Environment.NewLine +
                " StringID:{5}" + Environment.NewLine +
                " StringMMX:{6}" + Environment.NewLine +
                " Voltage:{7}" + Environment.NewLine +
                " Temperature:{8}" + Environment.NewLine +
                " CellResistance:{9}" + Environment.NewLine +
                "Diag CellResistance:{10}" + Environment.NewLine +
                "Diag InterCellResistance:{11}" + Environment.NewLine,
                m_BamCellID,
                m_name,
                m_MMX,
                m_batteryID,
                m_batteryMMX,
                m_stringID,
                m_stringMMX,
                m_voltage,
                m_temperature,
                m_CellResistance,
                m_DiagInternalResistance,
                m_DiagIntercellResistance);
            return data;
        }
    }
}
