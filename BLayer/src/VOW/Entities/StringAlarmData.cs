/*
 * Holds one battery string's alarm settings as private fields behind public get/set properties:
 * enable, latch, reporting and contact choices per alarm, threshold values, string-wide controls
 * and a thermal-runaway trigger. Most properties pass values straight through. Temperature
 * thresholds call UserPreferences.Instance on every read and write, so callers work in the user's
 * unit while the field keeps the device value. Four read-only properties derive trigger selection
 * from the bits of one stored trigger value. The constructor fills defaults, and Clone starts from
 * a constructed object and then copies every field. Adding a setting therefore means updating the
 * field list, the constructor if it needs a default, the properties and Clone together.
 */
using System;
using BLayer.Misc;
using System.Xml.Serialization;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Settings for one battery string's alarms. XmlSerializer writes every public read/write
    /// property, so each public temperature threshold is saved in the user's unit at save time. Its
    /// _Hw twin is marked XmlIgnore where shown, so the raw device value is not written a second
    /// time.
    /// </summary>
    [Serializable]
    public class StringAlarmData : IVOWNodeData, ICloneable
    {
        /// <summary>
        /// Backs BatteryID. The setter stores any ushort from 0 to 65535 without a check, and Clone
        /// copies it, so a copy carries the same value.
        /// </summary>
        private ushort m_batteryID;
        /// <summary>
        /// Backs BatteryMMX. It is independent of m_stringMMX and m_stringAlarmMMX, and nothing in
        /// this class keeps the three in step.
        /// </summary>
        private ushort m_batteryMMX;
        /// <summary>
        /// Backs StringID. Like the other identifiers, it is stored without a check.
        /// </summary>
        private ushort m_stringID;
        /// <summary>
        /// Backs StringMMX only. Writing StringMMX never changes what MMX returns, and writing MMX
        /// never changes StringMMX.
        /// </summary>
        private ushort m_stringMMX;
        /// <summary>
        /// Backs the interface-level MMX property.
        /// </summary>
        private ushort m_stringAlarmMMX;

        /// <summary>
        /// String-wide switches kept next to the per-alarm settings. This class only stores them
        /// and applies none of them to other fields, so turning reporting control off here leaves
        /// every per-alarm Reporting value as it was.
        /// </summary>
        private EnumStringAlarmConfigState m_StringAlarmReportingControl;
        private EnumStringAlarmConfigState m_AcknowledgeAlarms;
        private EnumStringAlarmConfigState m_EnableGlobalThresholdsOnString;

        /// <summary>
        /// Per-alarm enable flags for the twelve string-level alarms. The same twelve alarms appear
        /// in the same order in the Latch, Reporting and Contact groups below, and again in the
        /// constructor and Clone, which makes a missing entry easy to spot.
        /// </summary>
        private EnumStringAlarmConfigState m_HighInterTierResistanceAlarmEnable;
        private EnumStringAlarmConfigState m_LowAmbientTemperatureAlarmEnable;
        private EnumStringAlarmConfigState m_HighAmbientTemperatureAlarmEnable;
        private EnumStringAlarmConfigState m_LowOverallVoltageAlarmEnable;
        private EnumStringAlarmConfigState m_HighOverallVoltageAlarmEnable;
        private EnumStringAlarmConfigState m_HighStringCurrentAlarmEnable;
        private EnumStringAlarmConfigState m_LowFloatCurrentAlarmEnable;
        private EnumStringAlarmConfigState m_HighFloatCurrentAlarmEnable;
        private EnumStringAlarmConfigState m_HighRippleCurrentAlarmEnable;
        private EnumStringAlarmConfigState m_ThermalRunawayAlarmEnable;
        private EnumStringAlarmConfigState m_StringVoltageEqualizeAlarmEnable;
        private EnumStringAlarmConfigState m_StringOfflineAlarmEnable;

        /// <summary>
        /// Latch fields use their own enum type. A value of EnumStringAlarmConfigState therefore
        /// cannot be assigned here without an explicit cast.
        /// </summary>
        private EnumStringAlarmConfigLatching m_HighInterTierResistanceAlarmLatch;
        private EnumStringAlarmConfigLatching m_LowAmbientTemperatureAlarmLatch;
        private EnumStringAlarmConfigLatching m_HighAmbientTemperatureAlarmLatch;
        private EnumStringAlarmConfigLatching m_LowOverallVoltageAlarmLatch;
        private EnumStringAlarmConfigLatching m_HighOverallVoltageAlarmLatch;
        private EnumStringAlarmConfigLatching m_HighStringCurrentAlarmLatch;
        private EnumStringAlarmConfigLatching m_LowFloatCurrentAlarmLatch;
        private EnumStringAlarmConfigLatching m_HighFloatCurrentAlarmLatch;
        private EnumStringAlarmConfigLatching m_HighRippleCurrentAlarmLatch;
        private EnumStringAlarmConfigLatching m_ThermalRunawayAlarmLatch;
        private EnumStringAlarmConfigLatching m_StringVoltageEqualizeAlarmLatch;
        private EnumStringAlarmConfigLatching m_StringOfflineAlarmLatch;

        /// <summary>
        /// Reporting flags use EnumStringAlarmConfigState, the same type as the enable flags. The
        /// compiler will not catch an enable value written into a reporting field or the reverse,
        /// so match field names with care.
        /// </summary>
        private EnumStringAlarmConfigState m_HighInterTierResistanceAlarmReporting;
        private EnumStringAlarmConfigState m_LowAmbientTemperatureAlarmReporting;
        private EnumStringAlarmConfigState m_HighAmbientTemperatureAlarmReporting;
        private EnumStringAlarmConfigState m_LowOverallVoltageAlarmReporting;
        private EnumStringAlarmConfigState m_HighOverallVoltageAlarmReporting;
        private EnumStringAlarmConfigState m_HighStringCurrentAlarmReporting;
        private EnumStringAlarmConfigState m_LowFloatCurrentAlarmReporting;
        private EnumStringAlarmConfigState m_HighFloatCurrentAlarmReporting;
        private EnumStringAlarmConfigState m_HighRippleCurrentAlarmReporting;
        private EnumStringAlarmConfigState m_ThermalRunawayAlarmReporting;
        private EnumStringAlarmConfigState m_StringVoltageEqualizeAlarmReporting;
        /// <summary>
        /// The only threshold declared inside this block. The constructor does not assign it, so it
        /// starts at the float default of 0.
        /// </summary>
        private float m_StringVoltageEqualizeAlarmThreshold;
        private EnumStringAlarmConfigState m_StringOfflineAlarmReporting;

        /// <summary>
        /// Contact settings for the twelve string-level alarms. They use a third enum type, so they
        /// cannot be swapped with enable, latch or reporting fields without a cast.
        /// </summary>
        private EnumStringAlarmMaintenance m_HighInterTierResistanceAlarmContact;
        private EnumStringAlarmMaintenance m_LowAmbientTemperatureAlarmContact;
        private EnumStringAlarmMaintenance m_HighAmbientTemperatureAlarmContact;
        private EnumStringAlarmMaintenance m_LowOverallVoltageAlarmContact;
        private EnumStringAlarmMaintenance m_HighOverallVoltageAlarmContact;
        private EnumStringAlarmMaintenance m_HighStringCurrentAlarmContact;
        private EnumStringAlarmMaintenance m_LowFloatCurrentAlarmContact;
        private EnumStringAlarmMaintenance m_HighFloatCurrentAlarmContact;
        private EnumStringAlarmMaintenance m_HighRippleCurrentAlarmContact;
        private EnumStringAlarmMaintenance m_ThermalRunawayAlarmContact;
        private EnumStringAlarmMaintenance m_StringVoltageEqualizeAlarmContact;
        private EnumStringAlarmMaintenance m_StringOfflineAlarmContact;

        /// <summary>
        /// Cell-level alarms: nine alarms, repeated in the same order across the enable, latch,
        /// reporting and contact groups. The two deviation fields carry a Max prefix that their
        /// properties drop, so a search by property name will not find these fields.
        /// </summary>
        private EnumStringAlarmConfigState m_HighInterCellResistanceAlarmEnable;
        private EnumStringAlarmConfigState m_LowCellVoltageAlarmEnable;
        private EnumStringAlarmConfigState m_HighCellVoltageAlarmEnable;
        private EnumStringAlarmConfigState m_LowCellTemperatureAlarmEnable;
        private EnumStringAlarmConfigState m_HighCellTemperatureAlarmEnable;
        private EnumStringAlarmConfigState m_LowCellResistanceAlarmEnable;
        private EnumStringAlarmConfigState m_HighCellResistanceAlarmEnable;
        private EnumStringAlarmConfigState m_MaxCellToCellTemperatureDeviationEnable;
        private EnumStringAlarmConfigState m_MaxCellToAmbientTemperatureDeviationEnable;

        /// <summary>
        /// Cell-level latch for each of the nine alarms. The two deviation entries are reached
        /// through CellToCellTemperatureDeviationLatch and CellToAmbientTemperatureDeviationLatch.
        /// </summary>
        private EnumStringAlarmConfigLatching m_HighInterCellResistanceAlarmLatch;
        private EnumStringAlarmConfigLatching m_LowCellVoltageAlarmLatch;
        private EnumStringAlarmConfigLatching m_HighCellVoltageAlarmLatch;
        private EnumStringAlarmConfigLatching m_LowCellTemperatureAlarmLatch;
        private EnumStringAlarmConfigLatching m_HighCellTemperatureAlarmLatch;
        private EnumStringAlarmConfigLatching m_LowCellResistanceAlarmLatch;
        private EnumStringAlarmConfigLatching m_HighCellResistanceAlarmLatch;
        private EnumStringAlarmConfigLatching m_MaxCellToCellTemperatureDeviationLatch;
        private EnumStringAlarmConfigLatching m_MaxCellToAmbientTemperatureDeviationLatch;

        /// <summary>
        /// Cell-level reporting flags. Each is independent of its enable flag, and setting one does
        /// not change the other.
        /// </summary>
        private EnumStringAlarmConfigState m_HighInterCellResistanceAlarmReporting;
        private EnumStringAlarmConfigState m_LowCellVoltageAlarmReporting;
        private EnumStringAlarmConfigState m_HighCellVoltageAlarmReporting;
        private EnumStringAlarmConfigState m_LowCellTemperatureAlarmReporting;
        private EnumStringAlarmConfigState m_HighCellTemperatureAlarmReporting;
        private EnumStringAlarmConfigState m_LowCellResistanceAlarmReporting;
        private EnumStringAlarmConfigState m_HighCellResistanceAlarmReporting;
        private EnumStringAlarmConfigState m_MaxCellToCellTemperatureDeviationReporting;
        private EnumStringAlarmConfigState m_MaxCellToAmbientTemperatureDeviationReporting;

        /// <summary>
        /// Cell-level contact settings. Clone copies all nine, so a cloned configuration keeps
        /// every contact choice.
        /// </summary>
        private EnumStringAlarmMaintenance m_HighInterCellResistanceAlarmContact;
        private EnumStringAlarmMaintenance m_LowCellVoltageAlarmContact;
        private EnumStringAlarmMaintenance m_HighCellVoltageAlarmContact;
        private EnumStringAlarmMaintenance m_LowCellTemperatureAlarmContact;
        private EnumStringAlarmMaintenance m_HighCellTemperatureAlarmContact;
        private EnumStringAlarmMaintenance m_LowCellResistanceAlarmContact;
        private EnumStringAlarmMaintenance m_HighCellResistanceAlarmContact;
        private EnumStringAlarmMaintenance m_MaxCellToCellTemperatureDeviationContact;
        private EnumStringAlarmMaintenance m_MaxCellToAmbientTemperatureDeviationContact;

        /// <summary>
        /// Ten individual-threshold switches: seven for cell alarms and three for string alarms.
        /// They are stored flags only. The only individual threshold values held in this class are
        /// the two ambient pairs declared further down.
        /// </summary>
        private EnumStringAlarmConfigState m_HighInterCellResistanceIndividualThresholdEnable;
        private EnumStringAlarmConfigState m_LowCellVoltageIndividualThresholdEnable;
        private EnumStringAlarmConfigState m_HighCellVoltageIndividualThresholdEnable;
        private EnumStringAlarmConfigState m_LowCellTemperatureIndividualThresholdEnable;
        private EnumStringAlarmConfigState m_HighCellTemperatureIndividualThresholdEnable;
        private EnumStringAlarmConfigState m_LowCellResistanceIndividualThresholdEnable;
        private EnumStringAlarmConfigState m_HighCellResistanceIndividualThresholdEnable;
        private EnumStringAlarmConfigState m_HighIntertierResistanceIndividualThresholdEnable;
        private EnumStringAlarmConfigState m_LowAmbientTemperatureIndividualThresholdEnable;
        /// <summary>
        /// The field and its property keep the spelling Temprature. The property name is also the
        /// XML element name, so code and saved files must use it exactly.
        /// </summary>
        private EnumStringAlarmConfigState m_HighAmbientTempratureIndividualThresholdEnable;

        /// <summary>
        /// Absolute temperature thresholds, held in device units. Each has a converting property
        /// and a _Hw property over the same field, and only the converting one calls
        /// UserPreferences.
        /// </summary>
        private float m_LowAmbientTemperatureGlobalThreshold;
        private float m_HighAmbientTemperatureGlobalThreshold;
        /// <summary>
        /// Two individual values for each ambient direction, numbered 1 and 2, each converted like
        /// the global ones. Nothing here relates them to each other or to the global value, so no
        /// ordering such as low below high is enforced.
        /// </summary>
        private float m_LowAmbientTemperatureIndividualThreshold1;
        private float m_LowAmbientTemperatureIndividualThreshold2;
        private float m_HighAmbientTemperatureIndividualThreshold1;
        private float m_HighAmbientTemperatureIndividualThreshold2;
        /// <summary>
        /// Voltage and current thresholds, stored in whatever unit the caller uses. No check ties a
        /// low threshold to its high partner: a low of 60 and a high of 50 are both stored as
        /// given.
        /// </summary>
        private float m_BatteryStringOverallVoltageLowThreshold;
        private float m_BatteryStringOverallVoltageHighThreshold;
        private float m_BatteryStringCurrentHighThreshold;
        private float m_BatteryStringFloatCurrentHighThreshold;
        private float m_BatteryStringFloatCurrentLowThreshold;
        private float m_BatteryStringRippleCurrentHighThreshold;
        /// <summary>
        /// Cell-level global thresholds. Voltage and resistance values pass through unchanged,
        /// while the two temperature values are converted by their properties.
        /// </summary>
        private float m_CellVoltageLowGlobalThreshold;
        private float m_CellVoltageHighGlobalThreshold;
        private float m_CellTemperatureLowGlobalThreshold;
        private float m_CellTemperatureHighGlobalThreshold;
        private float m_InternalResistanceLowGlobalThreshold;
        private float m_InternalResistanceHighGlobalThreshold;
        private float m_IntercellResistanceHighGlobalThreshold;
        /// <summary>
        /// Stored and exposed without conversion, like the resistance thresholds around it.
        /// </summary>
        private float m_DischargeIntercellVoltageHighGlobalThreshold;
        private float m_IntertierResistanceHighGlobalThreshold;
        /// <summary>
        /// Deviation thresholds, stored in device units like the absolute temperatures. Both the
        /// converting deviation properties and their _Hw twins read and write these same two
        /// fields.
        /// </summary>
        private float m_CellToCellTemperatureDeviationThreshold;
        private float m_CellToAmbientTemperatureDeviationThreshold;

        // thermal runaway
        private float m_thermalRunaway_CellToAmbientTemperatureDeviationThreshold;
        /// <summary>
        /// Thermal-runaway settings, grouped per trigger source as threshold, enable, contact,
        /// latch and reporting. The constructor assigns none of them, so the floats start at 0 and
        /// each enum starts at its zero value, whichever member that is.
        /// </summary>
        private EnumStringAlarmConfigState m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmEnable;
        private EnumStringAlarmMaintenance m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmContact;
        private EnumStringAlarmConfigLatching m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmLatch;
        private EnumStringAlarmConfigState m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmReporting;
        private EnumStringAlarmConfigState m_thermalRunaway_CellToAmbientTemperatureDeviationSelectedAsTrigger;
        private float m_thermalRunaway_CellToCellTemperatureDeviationThreshold;
        private EnumStringAlarmConfigState m_thermalRunaway_CellToCellTemperatureDeviationAlarmEnable;
        private EnumStringAlarmMaintenance m_thermalRunaway_CellToCellTemperatureDeviationAlarmContact;
        private EnumStringAlarmConfigLatching m_thermalRunaway_CellToCellTemperatureDeviationAlarmLatch;
        private EnumStringAlarmConfigState m_thermalRunaway_CellToCellTemperatureDeviationAlarmReporting;
        /// <summary>
        /// Charger current levels 1 and 2 have plain float thresholds. Only the two temperature
        /// sources go through unit conversion.
        /// </summary>
        private float m_thermalRunaway_ChargerCurrentLevel1Threshold;
        private EnumStringAlarmConfigState m_thermalRunaway_ChargerCurrentLevel1AlarmEnable;
        private EnumStringAlarmMaintenance m_thermalRunaway_ChargerCurrentLevel1AlarmContact;
        private EnumStringAlarmConfigLatching m_thermalRunaway_ChargerCurrentLevel1AlarmLatch;
        private EnumStringAlarmConfigState m_thermalRunaway_ChargerCurrentLevel1AlarmReporting;
        private float m_thermalRunaway_ChargerCurrentLevel2Threshold;
        private EnumStringAlarmConfigState m_thermalRunaway_ChargerCurrentLevel2AlarmEnable;
        private EnumStringAlarmMaintenance m_thermalRunaway_ChargerCurrentLevel2AlarmContact;
        private EnumStringAlarmConfigLatching m_thermalRunaway_ChargerCurrentLevel2AlarmLatch;
        private EnumStringAlarmConfigState m_thermalRunaway_ChargerCurrentLevel2AlarmReporting;
        /// <summary>
        /// Holds every selected trigger source as bits in one value. On a new object it is the
        /// enum's zero value, so each bitwise test in the SelectedAsTrigger properties finds no
        /// overlap and reports Disabled.
        /// </summary>
        private EnumThermalRunawayTrigger m_thermalRunaway_Trigger;


        /// <summary>
        /// Sets defaults for a new object, and Clone also starts from these defaults before it
        /// copies every field. String-level alarms start UnLatched and cell-level alarms start
        /// Latched. Every contact starts as Maintenance, every enable and reporting flag starts
        /// Disabled, and every threshold starts at 0.
        /// </summary>
        public StringAlarmData()
        {
            // String Alarm Config
            // controls
            m_batteryID = 0;
            // Each ID and MMX value starts at 0 until the owner of this object assigns it.
            m_batteryMMX = 0; 
            // XmlSerializer needs this public parameterless constructor. On load it runs these
            // assignments first and then sets only the properties present in the XML, so any
            // element missing from a file keeps the default written here.
            m_stringID = 0; 
            m_stringMMX = 0; 
            m_stringAlarmMMX = 0; 
            // The three string-wide controls start Disabled, so a new object reports nothing until
            // they are set.
            m_StringAlarmReportingControl = EnumStringAlarmConfigState.Disabled; 
            // AcknowledgeAlarms is stored like any other state flag, and this class never resets
            // it.
            m_AcknowledgeAlarms = EnumStringAlarmConfigState.Disabled; 
            m_EnableGlobalThresholdsOnString = EnumStringAlarmConfigState.Disabled; 

            // enable
            m_HighInterTierResistanceAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            // The order matches the field declarations, which makes it easy to confirm that all
            // twelve string-level alarms receive a default.
            m_LowAmbientTemperatureAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_HighAmbientTemperatureAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_LowOverallVoltageAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_HighOverallVoltageAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_HighStringCurrentAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_LowFloatCurrentAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_HighFloatCurrentAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_HighRippleCurrentAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_ThermalRunawayAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_StringVoltageEqualizeAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_StringOfflineAlarmEnable = EnumStringAlarmConfigState.Disabled;

            // latch
            m_HighInterTierResistanceAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            // Writing UnLatched out explicitly makes the default independent of how
            // EnumStringAlarmConfigLatching is numbered. Leaving it out would give whatever member
            // has the value 0.
            m_LowAmbientTemperatureAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            m_HighAmbientTemperatureAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            m_LowOverallVoltageAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            m_HighOverallVoltageAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            m_HighStringCurrentAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            m_LowFloatCurrentAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            m_HighFloatCurrentAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            m_HighRippleCurrentAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            m_ThermalRunawayAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            m_StringVoltageEqualizeAlarmLatch = EnumStringAlarmConfigLatching.UnLatched; 
            m_StringOfflineAlarmLatch = EnumStringAlarmConfigLatching.UnLatched;

            // reporting
            m_HighInterTierResistanceAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_LowAmbientTemperatureAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_HighAmbientTemperatureAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_LowOverallVoltageAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_HighOverallVoltageAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_HighStringCurrentAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_LowFloatCurrentAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_HighFloatCurrentAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_HighRippleCurrentAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_ThermalRunawayAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_StringVoltageEqualizeAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_StringOfflineAlarmReporting = EnumStringAlarmConfigState.Disabled;

            // contact
            m_HighInterTierResistanceAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_LowAmbientTemperatureAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_HighAmbientTemperatureAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_LowOverallVoltageAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_HighOverallVoltageAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_HighStringCurrentAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_LowFloatCurrentAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_HighFloatCurrentAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_HighRippleCurrentAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_ThermalRunawayAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_StringVoltageEqualizeAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_StringOfflineAlarmContact = EnumStringAlarmMaintenance.Maintenance;


            // cell enable
            m_HighInterCellResistanceAlarmEnable = EnumStringAlarmConfigState.Disabled;
            // The cell block repeats the enable, latch, reporting and contact sequence for nine
            // alarms. A new cell alarm needs a line in each of the four groups, both here and in
            // Clone.
            m_LowCellVoltageAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_HighCellVoltageAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_LowCellTemperatureAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_HighCellTemperatureAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_LowCellResistanceAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_HighCellResistanceAlarmEnable = EnumStringAlarmConfigState.Disabled; 
            m_MaxCellToCellTemperatureDeviationEnable = EnumStringAlarmConfigState.Disabled; 
            m_MaxCellToAmbientTemperatureDeviationEnable = EnumStringAlarmConfigState.Disabled;
            // cell latch
            m_HighInterCellResistanceAlarmLatch = EnumStringAlarmConfigLatching.Latched;
            m_LowCellVoltageAlarmLatch = EnumStringAlarmConfigLatching.Latched; 
            m_HighCellVoltageAlarmLatch = EnumStringAlarmConfigLatching.Latched; 
            m_LowCellTemperatureAlarmLatch = EnumStringAlarmConfigLatching.Latched; 
            m_HighCellTemperatureAlarmLatch = EnumStringAlarmConfigLatching.Latched; 
            m_LowCellResistanceAlarmLatch = EnumStringAlarmConfigLatching.Latched; 
            m_HighCellResistanceAlarmLatch = EnumStringAlarmConfigLatching.Latched; 
            m_MaxCellToCellTemperatureDeviationLatch = EnumStringAlarmConfigLatching.Latched;
            m_MaxCellToAmbientTemperatureDeviationLatch = EnumStringAlarmConfigLatching.Latched;
            // cell reporting
            m_HighInterCellResistanceAlarmReporting = EnumStringAlarmConfigState.Disabled;
            m_LowCellVoltageAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_HighCellVoltageAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_LowCellTemperatureAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_HighCellTemperatureAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_LowCellResistanceAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_HighCellResistanceAlarmReporting = EnumStringAlarmConfigState.Disabled; 
            m_MaxCellToCellTemperatureDeviationReporting = EnumStringAlarmConfigState.Disabled; 
            m_MaxCellToAmbientTemperatureDeviationReporting = EnumStringAlarmConfigState.Disabled;
            // cell contact
            m_HighInterCellResistanceAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_LowCellVoltageAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_HighCellVoltageAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_LowCellTemperatureAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_HighCellTemperatureAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_LowCellResistanceAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_HighCellResistanceAlarmContact = EnumStringAlarmMaintenance.Maintenance; 
            m_MaxCellToCellTemperatureDeviationContact = EnumStringAlarmMaintenance.Maintenance; 
            m_MaxCellToAmbientTemperatureDeviationContact = EnumStringAlarmMaintenance.Maintenance;

            // cell individual enable
            m_HighInterCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            m_LowCellVoltageIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            m_HighCellVoltageIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            m_LowCellTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            m_HighCellTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            m_LowCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            m_HighCellResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            m_HighIntertierResistanceIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            m_LowAmbientTemperatureIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;
            m_HighAmbientTempratureIndividualThresholdEnable = EnumStringAlarmConfigState.Disabled;

            // Thresholds:
            m_LowAmbientTemperatureGlobalThreshold = 0.0f;
            m_HighAmbientTemperatureGlobalThreshold = 0.0f;
            m_LowAmbientTemperatureIndividualThreshold1 = 0.0f;
            m_LowAmbientTemperatureIndividualThreshold2 = 0.0f;
            m_HighAmbientTemperatureIndividualThreshold1 = 0.0f;
            m_HighAmbientTemperatureIndividualThreshold2 = 0.0f;
            m_BatteryStringOverallVoltageLowThreshold = 0.0f;
            m_BatteryStringOverallVoltageHighThreshold = 0.0f;
            m_BatteryStringCurrentHighThreshold = 0.0f;
            m_BatteryStringFloatCurrentHighThreshold = 0.0f;
            m_BatteryStringFloatCurrentLowThreshold = 0.0f;
            m_BatteryStringRippleCurrentHighThreshold = 0.0f;
            // Cell voltage and resistance defaults are plain zeros. The cell temperature defaults
            // are zeros in device units.
            m_CellVoltageLowGlobalThreshold = 0.0f;
            m_CellVoltageHighGlobalThreshold = 0.0f;
            m_CellTemperatureLowGlobalThreshold = 0.0f;
            m_CellTemperatureHighGlobalThreshold = 0.0f;
            m_InternalResistanceLowGlobalThreshold = 0.0f;
            m_InternalResistanceHighGlobalThreshold = 0.0f;
            m_IntercellResistanceHighGlobalThreshold = 0.0f;
            m_DischargeIntercellVoltageHighGlobalThreshold = 0.0f;
            m_IntertierResistanceHighGlobalThreshold = 0.0f;
            // The deviation thresholds also start at a raw 0, which the converting getters pass to
            // UserPreferences with true on every read.
            m_CellToCellTemperatureDeviationThreshold = 0.0f;
            // The equalize threshold and the thermal-runaway fields get no line here. They keep
            // the language defaults, which for the floats is also 0.
            m_CellToAmbientTemperatureDeviationThreshold = 0.0f;
        }

        #region IVOWNodeData Members

        /// <summary>
        /// The IVOWNodeData members are plain accessors with no validation or change notification,
        /// so callers can write any ushort at any time.
        /// </summary>
        public ushort BatteryID
        {
            get
            {
                return m_batteryID;
            }

            set
            {
                m_batteryID = value;
            }
        }

        public ushort BatteryMMX
        {
            get
            {
                return m_batteryMMX;
            }

            set
            {
                m_batteryMMX = value;
            }
        }

        public ushort StringID
        {
            get
            {
                return m_stringID;
            }

            set
            {
                m_stringID = value;
            }
        }

        public ushort StringMMX
        {
            get
            {
                return m_stringMMX;
            }

            set
            {
                m_stringMMX = value;
            }
        }

        /// <summary>
        /// MMX is backed by m_stringAlarmMMX, not by the string's own m_stringMMX, which belongs to
        /// StringMMX.
        /// </summary>
        public ushort MMX
        {
            get
            {
                return m_stringAlarmMMX;
            }

            set
            {
                m_stringAlarmMMX = value;
            }
        }

        #endregion

        #region StringAlarmReportingControl Properties

        /// <summary>
        /// String-wide reporting control. Its value says nothing about the per-alarm Reporting
        /// flags, so code that depends on both must read both.
        /// </summary>
        public EnumStringAlarmConfigState StringAlarmReportingControl
        {
            get 
            { 
                return m_StringAlarmReportingControl; 
            }
            set 
            { 
                m_StringAlarmReportingControl = value; 
            }
        }
        #endregion

        #region AcknowledgeAlarms Properties
        
        /// <summary>
        /// Stores the acknowledgement state only. Nothing inside this class acts on it.
        /// </summary>
        public EnumStringAlarmConfigState AcknowledgeAlarms
        {
            get 
            { 
                return m_AcknowledgeAlarms; 
            }
            set 
            {
                m_AcknowledgeAlarms = value; 
            }
        }
        
        #endregion

        #region EnableGlobalThresholds Properties
        
        /// <summary>
        /// XmlSerializer writes this under the property name EnableGlobalThresholdsOnString, not
        /// the shorter region label above it.
        /// </summary>
        public EnumStringAlarmConfigState EnableGlobalThresholdsOnString
        {
            get 
            { 
                return m_EnableGlobalThresholdsOnString; 
            }
            set 
            { 
                m_EnableGlobalThresholdsOnString = value; 
            }
        }
        
        #endregion 

        #region Additional Properties

        /// <summary>
        /// String-level enable accessors. Each reads and writes exactly one field named after it,
        /// except the Equalize accessors, which map to StringVoltageEqualize fields.
        /// </summary>
        public EnumStringAlarmConfigState HighInterTierResistanceAlarmEnable
        {
            get { return m_HighInterTierResistanceAlarmEnable; }
            set { m_HighInterTierResistanceAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState LowAmbientTemperatureAlarmEnable
        {
            get { return m_LowAmbientTemperatureAlarmEnable; }
            set { m_LowAmbientTemperatureAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState HighAmbientTemperatureAlarmEnable 
        { 
            get { return m_HighAmbientTemperatureAlarmEnable; } 
            set { m_HighAmbientTemperatureAlarmEnable = value; } 
        }

        public EnumStringAlarmConfigState LowOverallVoltageAlarmEnable
        {
            get { return m_LowOverallVoltageAlarmEnable; }
            set { m_LowOverallVoltageAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState HighOverallVoltageAlarmEnable
        {
            get { return m_HighOverallVoltageAlarmEnable; }
            set { m_HighOverallVoltageAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState HighStringCurrentAlarmEnable
        {
            get { return m_HighStringCurrentAlarmEnable; }
            set { m_HighStringCurrentAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState LowFloatCurrentAlarmEnable
        {
            get { return m_LowFloatCurrentAlarmEnable; }
            set { m_LowFloatCurrentAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState HighFloatCurrentAlarmEnable
        {
            get { return m_HighFloatCurrentAlarmEnable; }
            set { m_HighFloatCurrentAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState HighRippleCurrentAlarmEnable
        {
            get { return m_HighRippleCurrentAlarmEnable; }
            set { m_HighRippleCurrentAlarmEnable = value; }
        }
        
        /// <summary>
        /// Separate from the four ThermalRunaway_ AlarmEnable properties further down. Setting one
        /// does not change the others.
        /// </summary>
        public EnumStringAlarmConfigState ThermalRunawayAlarmEnable
        {
            get { return m_ThermalRunawayAlarmEnable; }
            set { m_ThermalRunawayAlarmEnable = value; }
        }
        
        /// <summary>
        /// The property is named Equalize, but the field is m_StringVoltageEqualize. XML element
        /// names follow the property name, so renaming this property changes the saved format.
        /// </summary>
        public EnumStringAlarmConfigState EqualizeAlarmEnable
        {
            get { return m_StringVoltageEqualizeAlarmEnable; }
            set { m_StringVoltageEqualizeAlarmEnable = value; }
        }
        
        public EnumStringAlarmConfigState StringOfflineAlarmEnable
        {
            get { return m_StringOfflineAlarmEnable; }
            set { m_StringOfflineAlarmEnable = value; }
        }

        /// <summary>
        /// Latch accessors follow the same one-field-each pattern. Any
        /// EnumStringAlarmConfigLatching value is accepted, including numbers that match no named
        /// member, because C# does not range-check enum assignments.
        /// </summary>
        public EnumStringAlarmConfigLatching HighInterTierResistanceAlarmLatch
        {
            get { return m_HighInterTierResistanceAlarmLatch; }
            set { m_HighInterTierResistanceAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching LowAmbientTemperatureAlarmLatch
        {
            get { return m_LowAmbientTemperatureAlarmLatch; }
            set { m_LowAmbientTemperatureAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching HighAmbientTemperatureAlarmLatch 
        { 
            get { return m_HighAmbientTemperatureAlarmLatch; } 
            set { m_HighAmbientTemperatureAlarmLatch = value; } 
        }

        public EnumStringAlarmConfigLatching LowOverallVoltageAlarmLatch
        {
            get { return m_LowOverallVoltageAlarmLatch; }
            set { m_LowOverallVoltageAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching HighOverallVoltageAlarmLatch
        {
            get { return m_HighOverallVoltageAlarmLatch; }
            set { m_HighOverallVoltageAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching HighStringCurrentAlarmLatch
        {
            get { return m_HighStringCurrentAlarmLatch; }
            set { m_HighStringCurrentAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching LowFloatCurrentAlarmLatch
        {
            get { return m_LowFloatCurrentAlarmLatch; }
            set { m_LowFloatCurrentAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching HighFloatCurrentAlarmLatch
        {
            get { return m_HighFloatCurrentAlarmLatch; }
            set { m_HighFloatCurrentAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching HighRippleCurrentAlarmLatch
        {
            get { return m_HighRippleCurrentAlarmLatch; }
            set { m_HighRippleCurrentAlarmLatch = value; }
        }
        
        public EnumStringAlarmConfigLatching ThermalRunawayAlarmLatch
        {
            get { return m_ThermalRunawayAlarmLatch; }
            set { m_ThermalRunawayAlarmLatch = value; }
        }
        
        /// <summary>
        /// Like EqualizeAlarmEnable, this maps to a StringVoltageEqualize field, and its XML
        /// element is EqualizeAlarmLatch.
        /// </summary>
        public EnumStringAlarmConfigLatching EqualizeAlarmLatch
        {
            get { return m_StringVoltageEqualizeAlarmLatch; }
            set { m_StringVoltageEqualizeAlarmLatch = value; }
        }
        
        public EnumStringAlarmConfigLatching StringOfflineAlarmLatch
        {
            get { return m_StringOfflineAlarmLatch; }
            set { m_StringOfflineAlarmLatch = value; }
        }

        /// <summary>
        /// Reporting accessors. A value written here is kept even while the matching enable flag is
        /// Disabled.
        /// </summary>
        public EnumStringAlarmConfigState HighInterTierResistanceAlarmReporting
        {
            get { return m_HighInterTierResistanceAlarmReporting; }
            set { m_HighInterTierResistanceAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState LowAmbientTemperatureAlarmReporting
        {
            get { return m_LowAmbientTemperatureAlarmReporting; }
            set { m_LowAmbientTemperatureAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState HighAmbientTemperatureAlarmReporting 
        { 
            get { return m_HighAmbientTemperatureAlarmReporting; } 
            set { m_HighAmbientTemperatureAlarmReporting = value; } 
        }

        public EnumStringAlarmConfigState LowOverallVoltageAlarmReporting
        {
            get { return m_LowOverallVoltageAlarmReporting; }
            set { m_LowOverallVoltageAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState HighOverallVoltageAlarmReporting
        {
            get { return m_HighOverallVoltageAlarmReporting; }
            set { m_HighOverallVoltageAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState HighStringCurrentAlarmReporting
        {
            get { return m_HighStringCurrentAlarmReporting; }
            set { m_HighStringCurrentAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState LowFloatCurrentAlarmReporting
        {
            get { return m_LowFloatCurrentAlarmReporting; }
            set { m_LowFloatCurrentAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState HighFloatCurrentAlarmReporting
        {
            get { return m_HighFloatCurrentAlarmReporting; }
            set { m_HighFloatCurrentAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState HighRippleCurrentAlarmReporting
        {
            get { return m_HighRippleCurrentAlarmReporting; }
            set { m_HighRippleCurrentAlarmReporting = value; }
        }
        
        public EnumStringAlarmConfigState ThermalRunawayAlarmReporting
        {
            get { return m_ThermalRunawayAlarmReporting; }
            set { m_ThermalRunawayAlarmReporting = value; }
        }
        
        /// <summary>
        /// Maps to m_StringVoltageEqualizeAlarmReporting and is saved under the shorter Equalize
        /// name.
        /// </summary>
        public EnumStringAlarmConfigState EqualizeAlarmReporting
        {
            get { return m_StringVoltageEqualizeAlarmReporting; }
            set { m_StringVoltageEqualizeAlarmReporting = value; }
        }
        
        /// <summary>
        /// Stored and returned as given, with no unit conversion.
        /// </summary>
        public float EqualizeAlarmThreshold
        {
            get { return m_StringVoltageEqualizeAlarmThreshold; }
            set { m_StringVoltageEqualizeAlarmThreshold = value; }
        }
        
        public EnumStringAlarmConfigState StringOfflineAlarmReporting
        {
            get { return m_StringOfflineAlarmReporting; }
            set { m_StringOfflineAlarmReporting = value; }
        }

        /// <summary>
        /// Contact accessors, a plain get and set each. A contact setting has no link to the
        /// alarm's latch or reporting flag.
        /// </summary>
        public EnumStringAlarmMaintenance HighInterTierResistanceAlarmContact
        {
            get { return m_HighInterTierResistanceAlarmContact; }
            set { m_HighInterTierResistanceAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance LowAmbientTemperatureAlarmContact
        {
            get { return m_LowAmbientTemperatureAlarmContact; }
            set { m_LowAmbientTemperatureAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance HighAmbientTemperatureAlarmContact 
        { 
            get { return m_HighAmbientTemperatureAlarmContact; } 
            set { m_HighAmbientTemperatureAlarmContact = value; } 
        }

        public EnumStringAlarmMaintenance LowOverallVoltageAlarmContact
        {
            get { return m_LowOverallVoltageAlarmContact; }
            set { m_LowOverallVoltageAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance HighOverallVoltageAlarmContact
        {
            get { return m_HighOverallVoltageAlarmContact; }
            set { m_HighOverallVoltageAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance HighStringCurrentAlarmContact
        {
            get { return m_HighStringCurrentAlarmContact; }
            set { m_HighStringCurrentAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance LowFloatCurrentAlarmContact
        {
            get { return m_LowFloatCurrentAlarmContact; }
            set { m_LowFloatCurrentAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance HighFloatCurrentAlarmContact
        {
            get { return m_HighFloatCurrentAlarmContact; }
            set { m_HighFloatCurrentAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance HighRippleCurrentAlarmContact
        {
            get { return m_HighRippleCurrentAlarmContact; }
            set { m_HighRippleCurrentAlarmContact = value; }
        }
        
        public EnumStringAlarmMaintenance ThermalRunawayAlarmContact
        {
            get { return m_ThermalRunawayAlarmContact; }
            set { m_ThermalRunawayAlarmContact = value; }
        }
        
        /// <summary>
        /// Equalize contact, stored in m_StringVoltageEqualizeAlarmContact.
        /// </summary>
        public EnumStringAlarmMaintenance EqualizeAlarmContact
        {
            get { return m_StringVoltageEqualizeAlarmContact; }
            set { m_StringVoltageEqualizeAlarmContact = value; }
        }
        
        public EnumStringAlarmMaintenance StringOfflineAlarmContact
        {
            get { return m_StringOfflineAlarmContact; }
            set { m_StringOfflineAlarmContact = value; }
        }


        /// <summary>
        /// Cell-level enable accessors, one field each, with no link to the matching
        /// individual-threshold switch further down.
        /// </summary>
        public EnumStringAlarmConfigState HighInterCellResistanceAlarmEnable
        {
            get { return m_HighInterCellResistanceAlarmEnable; }
            set { m_HighInterCellResistanceAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState LowCellVoltageAlarmEnable
        {
            get { return m_LowCellVoltageAlarmEnable; }
            set { m_LowCellVoltageAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState HighCellVoltageAlarmEnable
        {
            get { return m_HighCellVoltageAlarmEnable; }
            set { m_HighCellVoltageAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState LowCellTemperatureAlarmEnable
        {
            get { return m_LowCellTemperatureAlarmEnable; }
            set { m_LowCellTemperatureAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState HighCellTemperatureAlarmEnable
        {
            get { return m_HighCellTemperatureAlarmEnable; }
            set { m_HighCellTemperatureAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState LowCellResistanceAlarmEnable
        {
            get { return m_LowCellResistanceAlarmEnable; }
            set { m_LowCellResistanceAlarmEnable = value; }
        }

        public EnumStringAlarmConfigState HighCellResistanceAlarmEnable
        {
            get { return m_HighCellResistanceAlarmEnable; }
            set { m_HighCellResistanceAlarmEnable = value; }
        }

        /// <summary>
        /// Drops the Max prefix of its field, m_MaxCellToCellTemperatureDeviationEnable. The saved
        /// XML uses the property name.
        /// </summary>
        public EnumStringAlarmConfigState CellToCellTemperatureDeviationEnable
        {
            get { return m_MaxCellToCellTemperatureDeviationEnable; }
            set { m_MaxCellToCellTemperatureDeviationEnable = value; }
        }

        /// <summary>
        /// Same renaming: this is backed by m_MaxCellToAmbientTemperatureDeviationEnable.
        /// </summary>
        public EnumStringAlarmConfigState CellToAmbientTemperatureDeviationEnable
        {
            get { return m_MaxCellToAmbientTemperatureDeviationEnable; }
            set { m_MaxCellToAmbientTemperatureDeviationEnable = value; }
        }

        /// <summary>
        /// Cell-level latch accessors. These start Latched, so a caller that wants unlatched cell
        /// alarms must set each one.
        /// </summary>
        public EnumStringAlarmConfigLatching HighInterCellResistanceAlarmLatch
        {
            get { return m_HighInterCellResistanceAlarmLatch; }
            set { m_HighInterCellResistanceAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching LowCellVoltageAlarmLatch
        {
            get { return m_LowCellVoltageAlarmLatch; }
            set { m_LowCellVoltageAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching HighCellVoltageAlarmLatch
        {
            get { return m_HighCellVoltageAlarmLatch; }
            set { m_HighCellVoltageAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching LowCellTemperatureAlarmLatch
        {
            get { return m_LowCellTemperatureAlarmLatch; }
            set { m_LowCellTemperatureAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching HighCellTemperatureAlarmLatch
        {
            get { return m_HighCellTemperatureAlarmLatch; }
            set { m_HighCellTemperatureAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching LowCellResistanceAlarmLatch
        {
            get { return m_LowCellResistanceAlarmLatch; }
            set { m_LowCellResistanceAlarmLatch = value; }
        }

        public EnumStringAlarmConfigLatching HighCellResistanceAlarmLatch
        {
            get { return m_HighCellResistanceAlarmLatch; }
            set { m_HighCellResistanceAlarmLatch = value; }
        }
        /// <summary>
        /// Backed by m_MaxCellToCellTemperatureDeviationLatch.
        /// </summary>
        public EnumStringAlarmConfigLatching CellToCellTemperatureDeviationLatch
        {
            get { return m_MaxCellToCellTemperatureDeviationLatch; }
            set { m_MaxCellToCellTemperatureDeviationLatch = value; }
        }

        public EnumStringAlarmConfigLatching CellToAmbientTemperatureDeviationLatch
        {
            get { return m_MaxCellToAmbientTemperatureDeviationLatch; }
            set { m_MaxCellToAmbientTemperatureDeviationLatch = value; }
        }

        /// <summary>
        /// Cell-level reporting accessors, independent of the cell enable flags.
        /// </summary>
        public EnumStringAlarmConfigState HighInterCellResistanceAlarmReporting
        {
            get { return m_HighInterCellResistanceAlarmReporting; }
            set { m_HighInterCellResistanceAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState LowCellVoltageAlarmReporting
        {
            get { return m_LowCellVoltageAlarmReporting; }
            set { m_LowCellVoltageAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState HighCellVoltageAlarmReporting
        {
            get { return m_HighCellVoltageAlarmReporting; }
            set { m_HighCellVoltageAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState LowCellTemperatureAlarmReporting
        {
            get { return m_LowCellTemperatureAlarmReporting; }
            set { m_LowCellTemperatureAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState HighCellTemperatureAlarmReporting
        {
            get { return m_HighCellTemperatureAlarmReporting; }
            set { m_HighCellTemperatureAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState LowCellResistanceAlarmReporting
        {
            get { return m_LowCellResistanceAlarmReporting; }
            set { m_LowCellResistanceAlarmReporting = value; }
        }

        public EnumStringAlarmConfigState HighCellResistanceAlarmReporting
        {
            get { return m_HighCellResistanceAlarmReporting; }
            set { m_HighCellResistanceAlarmReporting = value; }
        }

        /// <summary>
        /// Backed by m_MaxCellToCellTemperatureDeviationReporting, following the same prefix rule
        /// as the enable and latch properties.
        /// </summary>
        public EnumStringAlarmConfigState CellToCellTemperatureDeviationReporting
        {
            get { return m_MaxCellToCellTemperatureDeviationReporting; }
            set { m_MaxCellToCellTemperatureDeviationReporting = value; }
        }

        public EnumStringAlarmConfigState CellToAmbientTemperatureDeviationReporting
        {
            get { return m_MaxCellToAmbientTemperatureDeviationReporting; }
            set { m_MaxCellToAmbientTemperatureDeviationReporting = value; }
        }


        /// <summary>
        /// Cell-level contact accessors. Each is a plain pass-through to its own field.
        /// </summary>
        public EnumStringAlarmMaintenance HighInterCellResistanceAlarmContact
        {
            get { return m_HighInterCellResistanceAlarmContact; }
            set { m_HighInterCellResistanceAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance LowCellVoltageAlarmContact
        {
            get { return m_LowCellVoltageAlarmContact; }
            set { m_LowCellVoltageAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance HighCellVoltageAlarmContact
        {
            get { return m_HighCellVoltageAlarmContact; }
            set { m_HighCellVoltageAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance LowCellTemperatureAlarmContact
        {
            get { return m_LowCellTemperatureAlarmContact; }
            set { m_LowCellTemperatureAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance HighCellTemperatureAlarmContact
        {
            get { return m_HighCellTemperatureAlarmContact; }
            set { m_HighCellTemperatureAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance LowCellResistanceAlarmContact
        {
            get { return m_LowCellResistanceAlarmContact; }
            set { m_LowCellResistanceAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance HighCellResistanceAlarmContact
        {
            get { return m_HighCellResistanceAlarmContact; }
            set { m_HighCellResistanceAlarmContact = value; }
        }

        public EnumStringAlarmMaintenance CellToCellTemperatureDeviationContact
        {
            get { return m_MaxCellToCellTemperatureDeviationContact; }
            set { m_MaxCellToCellTemperatureDeviationContact = value; }
        }

        public EnumStringAlarmMaintenance CellToAmbientTemperatureDeviationContact
        {
            get { return m_MaxCellToAmbientTemperatureDeviationContact; }
            set { m_MaxCellToAmbientTemperatureDeviationContact = value; }
        }


        /// <summary>
        /// Individual-threshold switches are plain flags. Switching one on does not copy, clear or
        /// convert any threshold value.
        /// </summary>
        public EnumStringAlarmConfigState HighInterCellResistanceIndividualThresholdEnable
        {
            get { return m_HighInterCellResistanceIndividualThresholdEnable; }
            set { m_HighInterCellResistanceIndividualThresholdEnable = value; }
        }

        public EnumStringAlarmConfigState LowCellVoltageIndividualThresholdEnable
        {
            get { return m_LowCellVoltageIndividualThresholdEnable; }
            set { m_LowCellVoltageIndividualThresholdEnable = value; }
        }

        public EnumStringAlarmConfigState HighCellVoltageIndividualThresholdEnable
        {
            get { return m_HighCellVoltageIndividualThresholdEnable; }
            set { m_HighCellVoltageIndividualThresholdEnable = value; }
        }

        public EnumStringAlarmConfigState LowCellTemperatureIndividualThresholdEnable
        {
            get { return m_LowCellTemperatureIndividualThresholdEnable; }
            set { m_LowCellTemperatureIndividualThresholdEnable = value; }
        }

        public EnumStringAlarmConfigState HighCellTemperatureIndividualThresholdEnable
        {
            get { return m_HighCellTemperatureIndividualThresholdEnable; }
            set { m_HighCellTemperatureIndividualThresholdEnable = value; }
        }

        public EnumStringAlarmConfigState LowCellResistanceIndividualThresholdEnable
        {
            get { return m_LowCellResistanceIndividualThresholdEnable; }
            set { m_LowCellResistanceIndividualThresholdEnable = value; }
        }

        public EnumStringAlarmConfigState HighCellResistanceIndividualThresholdEnable
        {
            get { return m_HighCellResistanceIndividualThresholdEnable; }
            set { m_HighCellResistanceIndividualThresholdEnable = value; }
        }

        /// <summary>
        /// Spelled Intertier here but InterTier in HighInterTierResistanceAlarmEnable. Both
        /// spellings are part of the saved element names.
        /// </summary>
        public EnumStringAlarmConfigState HighIntertierResistanceIndividualThresholdEnable
        {
            get { return m_HighIntertierResistanceIndividualThresholdEnable; }
            set { m_HighIntertierResistanceIndividualThresholdEnable = value; }
        }

        public EnumStringAlarmConfigState LowAmbientTemperatureIndividualThresholdEnable
        {
            get { return m_LowAmbientTemperatureIndividualThresholdEnable; }
            set { m_LowAmbientTemperatureIndividualThresholdEnable = value; }
        }

        public EnumStringAlarmConfigState HighAmbientTempratureIndividualThresholdEnable
        {
            get { return m_HighAmbientTempratureIndividualThresholdEnable; }
            set { m_HighAmbientTempratureIndividualThresholdEnable = value; }
        }



        
        /// <summary>
        /// The raw device-unit value, for code that talks to the hardware. XmlIgnore keeps it out
        /// of the saved XML, so only the converted twin below is written.
        /// </summary>
        [XmlIgnore]
        public float LowAmbientTemperatureGlobalThreshold_Hw
        {
            get { return m_LowAmbientTemperatureGlobalThreshold; }
            set { m_LowAmbientTemperatureGlobalThreshold = value; }
        }

        /// <summary>
        /// Reads convert the device value to the user's unit, and writes convert back. During XML
        /// load the setter converts with whatever unit is active at that moment. A file saved under
        /// one unit and loaded under another is therefore read in the wrong unit.
        /// </summary>
        public float LowAmbientTemperatureGlobalThreshold
        {
            get
            {
                // Absolute temperatures pass false as the second argument, while the deviation
                // thresholds further down pass true. Keep that split when adding a threshold.
                float temperature = (float)UserPreferences.Instance.GetConvertedTemperature(m_LowAmbientTemperatureGlobalThreshold, false);
                return temperature;
            }
            set
            {
                // Writes the converted result back to the field. Reading this value again may
                // differ slightly from what was set, because the value goes through a cast to
                // float.
                m_LowAmbientTemperatureGlobalThreshold = (float)UserPreferences.Instance.SetConvertedTemperature(value, false);
            }
        }

        /// <summary>
        /// The high ambient pair repeats the low pair: a raw twin marked XmlIgnore and a converting
        /// property over the same field.
        /// </summary>
        [XmlIgnore]
        public float HighAmbientTemperatureGlobalThreshold_Hw
        {
            get { return m_HighAmbientTemperatureGlobalThreshold; }
            set { m_HighAmbientTemperatureGlobalThreshold = value; }
        }

        /// <summary>
        /// Converts on every access. Two reads on either side of a change to the user's unit give
        /// different numbers for the same stored field.
        /// </summary>
        public float HighAmbientTemperatureGlobalThreshold
        {
            get
            {
                // Same conversion as the low ambient getter, and the result is narrowed to float
                // before it is returned.
                float temperature = (float)UserPreferences.Instance.GetConvertedTemperature(m_HighAmbientTemperatureGlobalThreshold, false);
                return temperature;
            }
            set
            {
                // Only the converted result is kept. The value passed in is not stored anywhere,
                // so a later read converts again from the field.
                m_HighAmbientTemperatureGlobalThreshold = (float)UserPreferences.Instance.SetConvertedTemperature(value, false);
            }
        }

        /// <summary>
        /// The individual thresholds follow the same twin pattern. The twin and the converting
        /// property share one field, so a write through either changes what both return.
        /// </summary>
        [XmlIgnore]
        public float LowAmbientTemperatureIndividualThreshold1_Hw
        {
            get { return m_LowAmbientTemperatureIndividualThreshold1; }
            set { m_LowAmbientTemperatureIndividualThreshold1 = value; }
        }

        /// <summary>
        /// Converted with false, like the other absolute temperatures.
        /// </summary>
        public float LowAmbientTemperatureIndividualThreshold1
        {
            get
            {
                float temperature = (float)UserPreferences.Instance.GetConvertedTemperature(m_LowAmbientTemperatureIndividualThreshold1, false);
                return temperature;
            }
            set
            {
                m_LowAmbientTemperatureIndividualThreshold1 = (float)UserPreferences.Instance.SetConvertedTemperature(value, false);
            }
        }

        [XmlIgnore]
        public float LowAmbientTemperatureIndividualThreshold2_Hw
        {
            get { return m_LowAmbientTemperatureIndividualThreshold2; }
            set { m_LowAmbientTemperatureIndividualThreshold2 = value; }
        }

        public float LowAmbientTemperatureIndividualThreshold2
        {
            get
            {
                float temperature = (float)UserPreferences.Instance.GetConvertedTemperature(m_LowAmbientTemperatureIndividualThreshold2, false);
                return temperature;
            }
            set
            {
                m_LowAmbientTemperatureIndividualThreshold2 = (float)UserPreferences.Instance.SetConvertedTemperature(value, false);
            }
        }

        [XmlIgnore]
        public float HighAmbientTemperatureIndividualThreshold1_Hw
        {
            get { return m_HighAmbientTemperatureIndividualThreshold1; }
            set { m_HighAmbientTemperatureIndividualThreshold1 = value; }
        }

        public float HighAmbientTemperatureIndividualThreshold1
        {
            get
            {
                float temperature = (float)UserPreferences.Instance.GetConvertedTemperature(m_HighAmbientTemperatureIndividualThreshold1, false);
                return temperature;
            }
            set
            {
                m_HighAmbientTemperatureIndividualThreshold1 = (float)UserPreferences.Instance.SetConvertedTemperature(value, false);
            }
        }

        [XmlIgnore]
        public float HighAmbientTemperatureIndividualThreshold2_Hw
        {
            get { return m_HighAmbientTemperatureIndividualThreshold2; }
            set { m_HighAmbientTemperatureIndividualThreshold2 = value; }
        }

        public float HighAmbientTemperatureIndividualThreshold2
        {
            get
            {
                float temperature = (float)UserPreferences.Instance.GetConvertedTemperature(m_HighAmbientTemperatureIndividualThreshold2, false);
                return temperature;
            }
            set
            {
                m_HighAmbientTemperatureIndividualThreshold2 = (float)UserPreferences.Instance.SetConvertedTemperature(value, false);
            }
        }

        /// <summary>
        /// Voltage and current thresholds have no unit conversion. They are stored exactly as set.
        /// </summary>
        public float BatteryStringOverallVoltageLowThreshold
        {
            get { return m_BatteryStringOverallVoltageLowThreshold; }
            set { m_BatteryStringOverallVoltageLowThreshold = value; }
        }

        public float BatteryStringOverallVoltageHighThreshold
        {
            get { return m_BatteryStringOverallVoltageHighThreshold; }
            set { m_BatteryStringOverallVoltageHighThreshold = value; }
        }

        public float BatteryStringCurrentHighThreshold
        {
            get { return m_BatteryStringCurrentHighThreshold; }
            set { m_BatteryStringCurrentHighThreshold = value; }
        }

        /// <summary>
        /// Float current has both a high and a low threshold, while string current and ripple
        /// current have only a high one.
        /// </summary>
        public float BatteryStringFloatCurrentHighThreshold
        {
            get { return m_BatteryStringFloatCurrentHighThreshold; }
            set { m_BatteryStringFloatCurrentHighThreshold = value; }
        }

        public float BatteryStringFloatCurrentLowThreshold
        {
            get { return m_BatteryStringFloatCurrentLowThreshold; }
            set { m_BatteryStringFloatCurrentLowThreshold = value; }
        }

        public float BatteryStringRippleCurrentHighThreshold
        {
            get { return m_BatteryStringRippleCurrentHighThreshold; }
            set { m_BatteryStringRippleCurrentHighThreshold = value; }
        }

        /// <summary>
        /// Cell voltage thresholds are plain floats with no conversion, unlike the cell
        /// temperatures just below.
        /// </summary>
        public float CellVoltageLowGlobalThreshold
        {
            get { return m_CellVoltageLowGlobalThreshold; }
            set { m_CellVoltageLowGlobalThreshold = value; }
        }

        public float CellVoltageHighGlobalThreshold
        {
            get { return m_CellVoltageHighGlobalThreshold; }
            set { m_CellVoltageHighGlobalThreshold = value; }
        }

        /// <summary>
        /// Cell temperatures follow the same pattern as ambient temperatures: a raw _Hw twin plus a
        /// converting property that uses false.
        /// </summary>
        [XmlIgnore]
        public float CellTemperatureLowGlobalThreshold_Hw
        {
            get { return m_CellTemperatureLowGlobalThreshold; }
            set { m_CellTemperatureLowGlobalThreshold = value; }
        }
        /// <summary>
        /// Converting getter and setter. The _Hw twin above reads the same field without
        /// conversion.
        /// </summary>
        public float CellTemperatureLowGlobalThreshold
        {
            get
            {
                float temperature = (float)UserPreferences.Instance.GetConvertedTemperature(m_CellTemperatureLowGlobalThreshold, false);
                return temperature;
            }
            set
            {
                m_CellTemperatureLowGlobalThreshold = (float)UserPreferences.Instance.SetConvertedTemperature(value, false);
            }
        }

        [XmlIgnore]
        public float CellTemperatureHighGlobalThreshold_Hw
        {
            get { return m_CellTemperatureHighGlobalThreshold; }
            set { m_CellTemperatureHighGlobalThreshold = value; }
        }
        public float CellTemperatureHighGlobalThreshold
        {
            get 
            {
                float temperature = (float)UserPreferences.Instance.GetConvertedTemperature(m_CellTemperatureHighGlobalThreshold, false);
                return temperature;
            }
            set
            {
                m_CellTemperatureHighGlobalThreshold = (float)UserPreferences.Instance.SetConvertedTemperature(value, false);
            }
        }

        /// <summary>
        /// Internal resistance has a low and a high global threshold, both stored without
        /// conversion.
        /// </summary>
        public float InternalResistanceLowGlobalThreshold
        {
            get { return m_InternalResistanceLowGlobalThreshold; }
            set { m_InternalResistanceLowGlobalThreshold = value; }
        }

        public float InternalResistanceHighGlobalThreshold
        {
            get { return m_InternalResistanceHighGlobalThreshold; }
            set { m_InternalResistanceHighGlobalThreshold = value; }
        }

        /// <summary>
        /// Intercell resistance, discharge intercell voltage and intertier resistance each have
        /// only a high threshold.
        /// </summary>
        public float IntercellResistanceHighGlobalThreshold
        {
            get { return m_IntercellResistanceHighGlobalThreshold; }
            set { m_IntercellResistanceHighGlobalThreshold = value; }
        }

        public float DischargeIntercellVoltageHighGlobalThreshold
        {
            get { return m_DischargeIntercellVoltageHighGlobalThreshold; }
            set { m_DischargeIntercellVoltageHighGlobalThreshold = value; }
        }

        /// <summary>
        /// Plain float. The individual switch for this alarm is
        /// HighIntertierResistanceIndividualThresholdEnable.
        /// </summary>
        public float IntertierResistanceHighGlobalThreshold
        {
            get { return m_IntertierResistanceHighGlobalThreshold; }
            set { m_IntertierResistanceHighGlobalThreshold = value; }
        }

        /// <summary>
        /// Deviation thresholds are differences between two temperatures. They pass true to the
        /// converter, unlike the absolute thresholds, which pass false.
        /// </summary>
        public float CellToCellTemperatureDeviationThreshold
        {
            // Reads the same field as CellToCellTemperatureDeviationThreshold_Hw, so the two
            // differ only by the conversion applied here.
            get
            {
                float temperature = (float) UserPreferences.Instance.GetConvertedTemperature(m_CellToCellTemperatureDeviationThreshold, true);
                return temperature;
            }
            set
            {
                // Stores the converted difference. A negative input is converted and kept like any
                // other, because nothing here checks the sign.
                m_CellToCellTemperatureDeviationThreshold = (float) UserPreferences.Instance.SetConvertedTemperature(value, true);
            }
        }

        /// <summary>
        /// Raw device-unit twin of the deviation threshold. It writes the field directly, with no
        /// conversion.
        /// </summary>
        public float CellToCellTemperatureDeviationThreshold_Hw
        {
            // A value set through this twin and read through the converting property comes back
            // converted. Keep writes and reads on the same side to get back the number that was
            // stored.
            get { return m_CellToCellTemperatureDeviationThreshold; }
            set { m_CellToCellTemperatureDeviationThreshold = value; }
        }

        /// <summary>
        /// Works the same way as the cell-to-cell deviation, with its own field.
        /// </summary>
        public float CellToAmbientTemperatureDeviationThreshold
        {
            get 
            {
                float temperature = (float) UserPreferences.Instance.GetConvertedTemperature(m_CellToAmbientTemperatureDeviationThreshold, true);
                return temperature;
            }
            set
            {
                m_CellToAmbientTemperatureDeviationThreshold = (float) UserPreferences.Instance.SetConvertedTemperature(value, true);
            }
        }

        /// <summary>
        /// Raw twin over m_CellToAmbientTemperatureDeviationThreshold, mirroring the cell-to-cell
        /// pair above.
        /// </summary>
        public float CellToAmbientTemperatureDeviationThreshold_Hw
        {
            get { return m_CellToAmbientTemperatureDeviationThreshold; }
            set { m_CellToAmbientTemperatureDeviationThreshold = value; }
        }

        // thermal Runaway
        public float ThermalRunaway_CellToAmbientTemperatureDeviationThreshold
        {
            // The thermal-runaway deviation thresholds are separate fields from the alarm
            // deviation thresholds above. Setting one pair leaves the other unchanged, even though
            // both use the same conversion.
            get
            {
                float temperature = (float)UserPreferences.Instance.GetConvertedTemperature(m_thermalRunaway_CellToAmbientTemperatureDeviationThreshold, true);
                return temperature;
            }
            set
            {
                // Like the other converting setters, this keeps only the converted result.
                m_thermalRunaway_CellToAmbientTemperatureDeviationThreshold = (float)UserPreferences.Instance.SetConvertedTemperature(value, true);
            }
        }

        /// <summary>
        /// Raw device-unit access to the thermal-runaway cell-to-ambient threshold, without
        /// conversion.
        /// </summary>
        public float ThermalRunaway_CellToAmbientTemperatureDeviationThreshold_Hw
        {
            get { return m_thermalRunaway_CellToAmbientTemperatureDeviationThreshold; }
            set { m_thermalRunaway_CellToAmbientTemperatureDeviationThreshold = value; }
        }


        /// <summary>
        /// The enable, contact, latch and reporting accessors for each thermal-runaway source are
        /// plain pass-through. None of them reads or changes m_thermalRunaway_Trigger.
        /// </summary>
        public EnumStringAlarmConfigState ThermalRunaway_CellToAmbientTemperatureDeviationAlarmEnable
        {
            get { return m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmEnable; }
            set { m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmEnable = value; }
        }

        /// <summary>
        /// The constructor does not assign this, so a new object holds the enum's zero value here.
        /// </summary>
        public EnumStringAlarmMaintenance ThermalRunaway_CellToAmbientTemperatureDeviationAlarmContact
        {
            get { return m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmContact; }
            set { m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmContact = value; }
        }

        /// <summary>
        /// Also unassigned in the constructor, so it starts at the zero value of
        /// EnumStringAlarmConfigLatching.
        /// </summary>
        public EnumStringAlarmConfigLatching ThermalRunaway_CellToAmbientTemperatureDeviationAlarmLatch
        {
            get { return m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmLatch; }
            set { m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmLatch = value; }
        }

        public EnumStringAlarmConfigState ThermalRunaway_CellToAmbientTemperatureDeviationAlarmReporting
        {
            get { return m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmReporting; }
            set { m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmReporting = value; }
        }

        /// <summary>
        /// Get-only, so XmlSerializer does not write it. The value is derived only from the bits in
        /// m_thermalRunaway_Trigger. For example, a trigger with both the CellToCellTempDeviation
        /// and ChargerCurrentLevel1 bits set reports Enabled here only if
        /// CellToAmbientTempDeviation is also set.
        /// </summary>
        public EnumStringAlarmConfigState ThermalRunaway_CellToAmbientTemperatureDeviationSelectedAsTrigger
        {
            get
            {
                // Any nonzero overlap with this flag counts as selected. Other bits in the trigger
                // do not affect the result.
                if (0 != ((int)m_thermalRunaway_Trigger & (int)EnumThermalRunawayTrigger.CellToAmbientTemperature))
                    return EnumStringAlarmConfigState.Enabled;
                // Reached when the masked result is 0, which includes every case where the trigger
                // itself is 0.
                return EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// Cell-to-cell thermal-runaway threshold, converted with true like the other deviation
        /// values.
        /// </summary>
        public float ThermalRunaway_CellToCellTemperatureDeviationThreshold
        {
            get
            {
                float temperature = (float)UserPreferences.Instance.GetConvertedTemperature(m_thermalRunaway_CellToCellTemperatureDeviationThreshold, true);
                return temperature;
            }
            set
            {
                m_thermalRunaway_CellToCellTemperatureDeviationThreshold = (float)UserPreferences.Instance.SetConvertedTemperature(value, true);
            }
        }

        public float ThermalRunaway_CellToCellTemperatureDeviationThreshold_Hw
        {
            get { return m_thermalRunaway_CellToCellTemperatureDeviationThreshold; }
            set { m_thermalRunaway_CellToCellTemperatureDeviationThreshold = value; }
        }


        /// <summary>
        /// Enabling this source does not select it as a trigger. Selection comes only from
        /// ThermalRunaway_Trigger.
        /// </summary>
        public EnumStringAlarmConfigState ThermalRunaway_CellToCellTemperatureDeviationAlarmEnable
        {
            get { return m_thermalRunaway_CellToCellTemperatureDeviationAlarmEnable; }
            set { m_thermalRunaway_CellToCellTemperatureDeviationAlarmEnable = value; }
        }

        public EnumStringAlarmMaintenance ThermalRunaway_CellToCellTemperatureDeviationAlarmContact
        {
            get { return m_thermalRunaway_CellToCellTemperatureDeviationAlarmContact; }
            set { m_thermalRunaway_CellToCellTemperatureDeviationAlarmContact = value; }
        }

        public EnumStringAlarmConfigLatching ThermalRunaway_CellToCellTemperatureDeviationAlarmLatch
        {
            get { return m_thermalRunaway_CellToCellTemperatureDeviationAlarmLatch; }
            set { m_thermalRunaway_CellToCellTemperatureDeviationAlarmLatch = value; }
        }

        public EnumStringAlarmConfigState ThermalRunaway_CellToCellTemperatureDeviationAlarmReporting
        {
            get { return m_thermalRunaway_CellToCellTemperatureDeviationAlarmReporting; }
            set { m_thermalRunaway_CellToCellTemperatureDeviationAlarmReporting = value; }
        }

        /// <summary>
        /// Same bit test as above, against CellToCellTempDeviation.
        /// </summary>
        public EnumStringAlarmConfigState ThermalRunaway_CellToCellTemperatureDeviationSelectedAsTrigger
        {
            get
            {
                // Worked case: a trigger combining CellToCellTemperature with ChargerCurrentLevel2
                // gives a nonzero AND here, so this returns Enabled while the cell-to-ambient test
                // returns Disabled, provided those members use separate bits.
                if (0 != ((int)m_thermalRunaway_Trigger & (int)EnumThermalRunawayTrigger.CellToCellTemperature))
                    return EnumStringAlarmConfigState.Enabled;
                return EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// The charger current levels are stored as given, with no unit conversion.
        /// </summary>
        public float ThermalRunaway_ChargerCurrentLevel1Threshold
        {
            get { return m_thermalRunaway_ChargerCurrentLevel1Threshold; }
            set { m_thermalRunaway_ChargerCurrentLevel1Threshold = value; }
        }

        public EnumStringAlarmConfigState ThermalRunaway_ChargerCurrentLevel1AlarmEnable
        {
            get { return m_thermalRunaway_ChargerCurrentLevel1AlarmEnable; }
            set { m_thermalRunaway_ChargerCurrentLevel1AlarmEnable = value; }
        }

        public EnumStringAlarmMaintenance ThermalRunaway_ChargerCurrentLevel1AlarmContact
        {
            get { return m_thermalRunaway_ChargerCurrentLevel1AlarmContact; }
            set { m_thermalRunaway_ChargerCurrentLevel1AlarmContact = value; }
        }

        public EnumStringAlarmConfigLatching ThermalRunaway_ChargerCurrentLevel1AlarmLatch
        {
            get { return m_thermalRunaway_ChargerCurrentLevel1AlarmLatch; }
            set { m_thermalRunaway_ChargerCurrentLevel1AlarmLatch = value; }
        }

        public EnumStringAlarmConfigState ThermalRunaway_ChargerCurrentLevel1AlarmReporting
        {
            get { return m_thermalRunaway_ChargerCurrentLevel1AlarmReporting; }
            set { m_thermalRunaway_ChargerCurrentLevel1AlarmReporting = value; }
        }

        /// <summary>
        /// Enabled only when the ChargerCurrentLevel1 bit is set in the trigger.
        /// </summary>
        public EnumStringAlarmConfigState ThermalRunaway_ChargerCurrentLevel1SelectedAsTrigger
        {
            get
            {
                // Tests the ChargerCurrentLevel1 member against the trigger. The level 1 threshold
                // and enable flag play no part in the result.
                if (0 != ((int)m_thermalRunaway_Trigger & (int)EnumThermalRunawayTrigger.ChargerCurrentLevel1))
                    return EnumStringAlarmConfigState.Enabled;
                return EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// The level 2 threshold is stored as given. Nothing requires it to be above or below level
        /// 1.
        /// </summary>
        public float ThermalRunaway_ChargerCurrentLevel2Threshold
        {
            get { return m_thermalRunaway_ChargerCurrentLevel2Threshold; }
            set { m_thermalRunaway_ChargerCurrentLevel2Threshold = value; }
        }

        public EnumStringAlarmConfigState ThermalRunaway_ChargerCurrentLevel2AlarmEnable
        {
            get { return m_thermalRunaway_ChargerCurrentLevel2AlarmEnable; }
            set { m_thermalRunaway_ChargerCurrentLevel2AlarmEnable = value; }
        }

        public EnumStringAlarmMaintenance ThermalRunaway_ChargerCurrentLevel2AlarmContact
        {
            get { return m_thermalRunaway_ChargerCurrentLevel2AlarmContact; }
            set { m_thermalRunaway_ChargerCurrentLevel2AlarmContact = value; }
        }

        public EnumStringAlarmConfigLatching ThermalRunaway_ChargerCurrentLevel2AlarmLatch
        {
            get { return m_thermalRunaway_ChargerCurrentLevel2AlarmLatch; }
            set { m_thermalRunaway_ChargerCurrentLevel2AlarmLatch = value; }
        }

        public EnumStringAlarmConfigState ThermalRunaway_ChargerCurrentLevel2AlarmReporting
        {
            get { return m_thermalRunaway_ChargerCurrentLevel2AlarmReporting; }
            set { m_thermalRunaway_ChargerCurrentLevel2AlarmReporting = value; }
        }

        /// <summary>
        /// Enabled only when the ChargerCurrentLevel2 bit is set in the trigger.
        /// </summary>
        public EnumStringAlarmConfigState ThermalRunaway_ChargerCurrentLevel2SelectedAsTrigger
        {
            get
            {
                // Same test using ChargerCurrentLevel2. Any other bits in the trigger are ignored.
                if (0 != ((int)m_thermalRunaway_Trigger & (int)EnumThermalRunawayTrigger.ChargerCurrentLevel2))
                    return EnumStringAlarmConfigState.Enabled;
                return EnumStringAlarmConfigState.Disabled;
            }
        }

        /// <summary>
        /// The single stored source for all four SelectedAsTrigger properties. Setting it changes
        /// what each of them reports, since their values are tested bitwise against it.
        /// </summary>
        public EnumThermalRunawayTrigger ThermalRunaway_Trigger
        {
            // Because the getters test by AND rather than by equality, a combined value can select
            // several sources at once. Writing a single member clears every other selection.
            get { return m_thermalRunaway_Trigger; }
            set { m_thermalRunaway_Trigger = value; }
        }



        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies fields directly rather than going through the properties, so temperatures are not
        /// converted again and come out unchanged. All fields are value types, so the copy shares
        /// nothing with the original. IDs and MMX values are copied too, which means the clone
        /// identifies the same battery and string. A field added to the class must also be copied
        /// here, or the clone keeps the constructor default.
        /// </summary>
        public object Clone()
        {
            // The constructor sets defaults first. Every line below then overwrites one of them.
            StringAlarmData clonedObject = new StringAlarmData();

            // Private fields of another instance can be read and written here because C# checks
            // access per type, not per object.
            clonedObject.m_batteryID = this.m_batteryID;
            clonedObject.m_batteryMMX = this.m_batteryMMX;
            clonedObject.m_stringID = this.m_stringID;
            clonedObject.m_stringMMX = this.m_stringMMX;
            clonedObject.m_stringAlarmMMX = this.m_stringAlarmMMX;
            clonedObject.m_StringAlarmReportingControl = this.m_StringAlarmReportingControl;
            clonedObject.m_AcknowledgeAlarms = this.m_AcknowledgeAlarms;
            clonedObject.m_EnableGlobalThresholdsOnString = this.m_EnableGlobalThresholdsOnString;

            // The string-level groups are copied in the order they are declared and defaulted, so
            // the four blocks can be checked side by side.
            clonedObject.m_HighInterTierResistanceAlarmEnable = this.m_HighInterTierResistanceAlarmEnable;
            clonedObject.m_LowAmbientTemperatureAlarmEnable = this.m_LowAmbientTemperatureAlarmEnable;
            clonedObject.m_HighAmbientTemperatureAlarmEnable = this.m_HighAmbientTemperatureAlarmEnable;
            clonedObject.m_LowOverallVoltageAlarmEnable = this.m_LowOverallVoltageAlarmEnable;
            clonedObject.m_HighOverallVoltageAlarmEnable = this.m_HighOverallVoltageAlarmEnable;
            clonedObject.m_HighStringCurrentAlarmEnable = this.m_HighStringCurrentAlarmEnable;
            clonedObject.m_LowFloatCurrentAlarmEnable = this.m_LowFloatCurrentAlarmEnable;
            clonedObject.m_HighFloatCurrentAlarmEnable = this.m_HighFloatCurrentAlarmEnable;
            clonedObject.m_HighRippleCurrentAlarmEnable = this.m_HighRippleCurrentAlarmEnable;
            clonedObject.m_ThermalRunawayAlarmEnable = this.m_ThermalRunawayAlarmEnable;
            clonedObject.m_StringVoltageEqualizeAlarmEnable = m_StringVoltageEqualizeAlarmEnable;
            clonedObject.m_StringOfflineAlarmEnable = this.m_StringOfflineAlarmEnable;

            clonedObject.m_HighInterTierResistanceAlarmLatch = this.m_HighInterTierResistanceAlarmLatch;
            clonedObject.m_LowAmbientTemperatureAlarmLatch = this.m_LowAmbientTemperatureAlarmLatch;
            clonedObject.m_HighAmbientTemperatureAlarmLatch = this.m_HighAmbientTemperatureAlarmLatch;
            clonedObject.m_LowOverallVoltageAlarmLatch = this.m_LowOverallVoltageAlarmLatch;
            clonedObject.m_HighOverallVoltageAlarmLatch = this.m_HighOverallVoltageAlarmLatch;
            clonedObject.m_HighStringCurrentAlarmLatch = this.m_HighStringCurrentAlarmLatch;
            clonedObject.m_LowFloatCurrentAlarmLatch = this.m_LowFloatCurrentAlarmLatch;
            clonedObject.m_HighFloatCurrentAlarmLatch = this.m_HighFloatCurrentAlarmLatch;
            clonedObject.m_HighRippleCurrentAlarmLatch = this.m_HighRippleCurrentAlarmLatch;
            clonedObject.m_ThermalRunawayAlarmLatch = this.m_ThermalRunawayAlarmLatch;
            clonedObject.m_StringVoltageEqualizeAlarmLatch = m_StringVoltageEqualizeAlarmLatch;
            clonedObject.m_StringOfflineAlarmLatch = this.m_StringOfflineAlarmLatch;

            clonedObject.m_HighInterTierResistanceAlarmReporting = this.m_HighInterTierResistanceAlarmReporting;
            clonedObject.m_LowAmbientTemperatureAlarmReporting = this.m_LowAmbientTemperatureAlarmReporting;
            clonedObject.m_HighAmbientTemperatureAlarmReporting = this.m_HighAmbientTemperatureAlarmReporting;
            clonedObject.m_LowOverallVoltageAlarmReporting = this.m_LowOverallVoltageAlarmReporting;
            clonedObject.m_HighOverallVoltageAlarmReporting = this.m_HighOverallVoltageAlarmReporting;
            clonedObject.m_HighStringCurrentAlarmReporting = this.m_HighStringCurrentAlarmReporting;
            clonedObject.m_LowFloatCurrentAlarmReporting = this.m_LowFloatCurrentAlarmReporting;
            clonedObject.m_HighFloatCurrentAlarmReporting = this.m_HighFloatCurrentAlarmReporting;
            clonedObject.m_HighRippleCurrentAlarmReporting = this.m_HighRippleCurrentAlarmReporting;
            clonedObject.m_ThermalRunawayAlarmReporting = this.m_ThermalRunawayAlarmReporting;
            clonedObject.m_StringVoltageEqualizeAlarmReporting = m_StringVoltageEqualizeAlarmReporting;
            clonedObject.m_StringOfflineAlarmReporting = this.m_StringOfflineAlarmReporting;


            clonedObject.m_HighInterTierResistanceAlarmContact = this.m_HighInterTierResistanceAlarmContact;
            clonedObject.m_LowAmbientTemperatureAlarmContact = this.m_LowAmbientTemperatureAlarmContact;
            clonedObject.m_HighAmbientTemperatureAlarmContact = this.m_HighAmbientTemperatureAlarmContact;
            clonedObject.m_LowOverallVoltageAlarmContact = this.m_LowOverallVoltageAlarmContact;
            clonedObject.m_HighOverallVoltageAlarmContact = this.m_HighOverallVoltageAlarmContact;
            clonedObject.m_HighStringCurrentAlarmContact = this.m_HighStringCurrentAlarmContact;
            clonedObject.m_LowFloatCurrentAlarmContact = this.m_LowFloatCurrentAlarmContact;
            clonedObject.m_HighFloatCurrentAlarmContact = this.m_HighFloatCurrentAlarmContact;
            clonedObject.m_HighRippleCurrentAlarmContact = this.m_HighRippleCurrentAlarmContact;
            clonedObject.m_ThermalRunawayAlarmContact = this.m_ThermalRunawayAlarmContact;
            clonedObject.m_StringVoltageEqualizeAlarmContact = m_StringVoltageEqualizeAlarmContact;
            clonedObject.m_StringOfflineAlarmContact = this.m_StringOfflineAlarmContact;



            // The cell-level blocks, including the Max-prefixed deviation fields that the
            // properties expose without the prefix.
            clonedObject.m_HighInterCellResistanceAlarmEnable = this.m_HighInterCellResistanceAlarmEnable;
            clonedObject.m_LowCellVoltageAlarmEnable = this.m_LowCellVoltageAlarmEnable;
            clonedObject.m_HighCellVoltageAlarmEnable = this.m_HighCellVoltageAlarmEnable;
            clonedObject.m_LowCellTemperatureAlarmEnable = this.m_LowCellTemperatureAlarmEnable;
            clonedObject.m_HighCellTemperatureAlarmEnable = this.m_HighCellTemperatureAlarmEnable;
            clonedObject.m_LowCellResistanceAlarmEnable = this.m_LowCellResistanceAlarmEnable;
            clonedObject.m_HighCellResistanceAlarmEnable = this.m_HighCellResistanceAlarmEnable;
            clonedObject.m_MaxCellToCellTemperatureDeviationEnable = this.m_MaxCellToCellTemperatureDeviationEnable;
            clonedObject.m_MaxCellToAmbientTemperatureDeviationEnable = this.m_MaxCellToAmbientTemperatureDeviationEnable;

            clonedObject.m_HighInterCellResistanceAlarmLatch = this.m_HighInterCellResistanceAlarmLatch;
            clonedObject.m_LowCellVoltageAlarmLatch = this.m_LowCellVoltageAlarmLatch;
            clonedObject.m_HighCellVoltageAlarmLatch = this.m_HighCellVoltageAlarmLatch;
            clonedObject.m_LowCellTemperatureAlarmLatch = this.m_LowCellTemperatureAlarmLatch;
            clonedObject.m_HighCellTemperatureAlarmLatch = this.m_HighCellTemperatureAlarmLatch;
            clonedObject.m_LowCellResistanceAlarmLatch = this.m_LowCellResistanceAlarmLatch;
            clonedObject.m_HighCellResistanceAlarmLatch = this.m_HighCellResistanceAlarmLatch;
            clonedObject.m_MaxCellToCellTemperatureDeviationLatch = this.m_MaxCellToCellTemperatureDeviationLatch;
            clonedObject.m_MaxCellToAmbientTemperatureDeviationLatch = this.m_MaxCellToAmbientTemperatureDeviationLatch;

            clonedObject.m_HighInterCellResistanceAlarmReporting = this.m_HighInterCellResistanceAlarmReporting;
            clonedObject.m_LowCellVoltageAlarmReporting = this.m_LowCellVoltageAlarmReporting;
            clonedObject.m_HighCellVoltageAlarmReporting = this.m_HighCellVoltageAlarmReporting;
            clonedObject.m_LowCellTemperatureAlarmReporting = this.m_LowCellTemperatureAlarmReporting;
            clonedObject.m_HighCellTemperatureAlarmReporting = this.m_HighCellTemperatureAlarmReporting;
            clonedObject.m_LowCellResistanceAlarmReporting = this.m_LowCellResistanceAlarmReporting;
            clonedObject.m_HighCellResistanceAlarmReporting = this.m_HighCellResistanceAlarmReporting;
            clonedObject.m_MaxCellToCellTemperatureDeviationReporting = this.m_MaxCellToCellTemperatureDeviationReporting;
            clonedObject.m_MaxCellToAmbientTemperatureDeviationReporting = this.m_MaxCellToAmbientTemperatureDeviationReporting;

            clonedObject.m_HighInterCellResistanceAlarmContact = this.m_HighInterCellResistanceAlarmContact;
            clonedObject.m_LowCellVoltageAlarmContact = this.m_LowCellVoltageAlarmContact;
            clonedObject.m_HighCellVoltageAlarmContact = this.m_HighCellVoltageAlarmContact;
            clonedObject.m_LowCellTemperatureAlarmContact = this.m_LowCellTemperatureAlarmContact;
            clonedObject.m_HighCellTemperatureAlarmContact = this.m_HighCellTemperatureAlarmContact;
            clonedObject.m_LowCellResistanceAlarmContact = this.m_LowCellResistanceAlarmContact;
            clonedObject.m_HighCellResistanceAlarmContact = this.m_HighCellResistanceAlarmContact;
            clonedObject.m_MaxCellToCellTemperatureDeviationContact = this.m_MaxCellToCellTemperatureDeviationContact;
            clonedObject.m_MaxCellToAmbientTemperatureDeviationContact = this.m_MaxCellToAmbientTemperatureDeviationContact;

            // All ten individual-threshold switches, in declaration order.
            clonedObject.m_HighInterCellResistanceIndividualThresholdEnable = this.m_HighInterCellResistanceIndividualThresholdEnable;
            clonedObject.m_LowCellVoltageIndividualThresholdEnable = this.m_LowCellVoltageIndividualThresholdEnable;
            clonedObject.m_HighCellVoltageIndividualThresholdEnable = this.m_HighCellVoltageIndividualThresholdEnable;
            clonedObject.m_LowCellTemperatureIndividualThresholdEnable = this.m_LowCellTemperatureIndividualThresholdEnable;
            clonedObject.m_HighCellTemperatureIndividualThresholdEnable = this.m_HighCellTemperatureIndividualThresholdEnable;
            clonedObject.m_LowCellResistanceIndividualThresholdEnable = this.m_LowCellResistanceIndividualThresholdEnable;
            clonedObject.m_HighCellResistanceIndividualThresholdEnable = this.m_HighCellResistanceIndividualThresholdEnable;
            clonedObject.m_HighIntertierResistanceIndividualThresholdEnable = this.m_HighIntertierResistanceIndividualThresholdEnable;
            clonedObject.m_LowAmbientTemperatureIndividualThresholdEnable = this.m_LowAmbientTemperatureIndividualThresholdEnable;
            clonedObject.m_HighAmbientTempratureIndividualThresholdEnable = this.m_HighAmbientTempratureIndividualThresholdEnable;


            // Temperature fields are copied as stored device values. Worked case: if the
            // original's LowAmbientTemperatureGlobalThreshold_Hw is 25, the clone's also reads 25,
            // whatever unit the user has chosen.
            clonedObject.m_LowAmbientTemperatureGlobalThreshold = this.m_LowAmbientTemperatureGlobalThreshold;
            clonedObject.m_HighAmbientTemperatureGlobalThreshold = this.m_HighAmbientTemperatureGlobalThreshold;
            clonedObject.m_LowAmbientTemperatureIndividualThreshold1 = this.m_LowAmbientTemperatureIndividualThreshold1;
            clonedObject.m_LowAmbientTemperatureIndividualThreshold2 = this.m_LowAmbientTemperatureIndividualThreshold2;
            clonedObject.m_HighAmbientTemperatureIndividualThreshold1 = this.m_HighAmbientTemperatureIndividualThreshold1;
            clonedObject.m_HighAmbientTemperatureIndividualThreshold2 = this.m_HighAmbientTemperatureIndividualThreshold2;
            clonedObject.m_BatteryStringOverallVoltageLowThreshold = this.m_BatteryStringOverallVoltageLowThreshold;
            clonedObject.m_BatteryStringOverallVoltageHighThreshold = this.m_BatteryStringOverallVoltageHighThreshold;
            clonedObject.m_BatteryStringCurrentHighThreshold = this.m_BatteryStringCurrentHighThreshold;
            clonedObject.m_BatteryStringFloatCurrentHighThreshold = this.m_BatteryStringFloatCurrentHighThreshold;
            clonedObject.m_BatteryStringFloatCurrentLowThreshold = this.m_BatteryStringFloatCurrentLowThreshold;
            clonedObject.m_BatteryStringRippleCurrentHighThreshold = this.m_BatteryStringRippleCurrentHighThreshold;
            clonedObject.m_CellVoltageLowGlobalThreshold = this.m_CellVoltageLowGlobalThreshold;
            clonedObject.m_CellVoltageHighGlobalThreshold = this.m_CellVoltageHighGlobalThreshold;
            // Cell temperature fields are copied as device values too, so the clone and the
            // original convert identically under the same user unit.
            clonedObject.m_CellTemperatureLowGlobalThreshold = this.m_CellTemperatureLowGlobalThreshold;
            clonedObject.m_CellTemperatureHighGlobalThreshold = this.m_CellTemperatureHighGlobalThreshold;
            clonedObject.m_InternalResistanceLowGlobalThreshold = this.m_InternalResistanceLowGlobalThreshold;
            clonedObject.m_InternalResistanceHighGlobalThreshold = this.m_InternalResistanceHighGlobalThreshold;
            clonedObject.m_IntercellResistanceHighGlobalThreshold = this.m_IntercellResistanceHighGlobalThreshold;
            clonedObject.m_DischargeIntercellVoltageHighGlobalThreshold = this.m_DischargeIntercellVoltageHighGlobalThreshold;
            clonedObject.m_IntertierResistanceHighGlobalThreshold = this.m_IntertierResistanceHighGlobalThreshold;
            // Deviation fields are copied raw as well, with no conversion using true applied along
            // the way.
            clonedObject.m_CellToCellTemperatureDeviationThreshold = this.m_CellToCellTemperatureDeviationThreshold;
            clonedObject.m_CellToAmbientTemperatureDeviationThreshold = this.m_CellToAmbientTemperatureDeviationThreshold;
            // The equalize threshold is declared among the reporting fields but copied here
            // together with the other thresholds.
            clonedObject.m_StringVoltageEqualizeAlarmThreshold = this.m_StringVoltageEqualizeAlarmThreshold;


            // thermal runaway:
            clonedObject.m_thermalRunaway_CellToAmbientTemperatureDeviationThreshold = this.m_thermalRunaway_CellToAmbientTemperatureDeviationThreshold;
            // Every thermal-runaway field is copied, including those the constructor leaves at
            // their language defaults.
            clonedObject.m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmEnable = this.m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmEnable;
            clonedObject.m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmContact = this.m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmContact;
            clonedObject.m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmLatch = this.m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmLatch;
            clonedObject.m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmReporting = this.m_thermalRunaway_CellToAmbientTemperatureDeviationAlarmReporting;
            clonedObject.m_thermalRunaway_CellToAmbientTemperatureDeviationSelectedAsTrigger = this.m_thermalRunaway_CellToAmbientTemperatureDeviationSelectedAsTrigger;
            clonedObject.m_thermalRunaway_CellToCellTemperatureDeviationThreshold = this.m_thermalRunaway_CellToCellTemperatureDeviationThreshold;
            clonedObject.m_thermalRunaway_CellToCellTemperatureDeviationAlarmEnable = this.m_thermalRunaway_CellToCellTemperatureDeviationAlarmEnable;
            clonedObject.m_thermalRunaway_CellToCellTemperatureDeviationAlarmContact = this.m_thermalRunaway_CellToCellTemperatureDeviationAlarmContact;
            clonedObject.m_thermalRunaway_CellToCellTemperatureDeviationAlarmLatch = this.m_thermalRunaway_CellToCellTemperatureDeviationAlarmLatch;
            clonedObject.m_thermalRunaway_CellToCellTemperatureDeviationAlarmReporting = this.m_thermalRunaway_CellToCellTemperatureDeviationAlarmReporting;
            // The charger current levels are plain floats and copy exactly.
            clonedObject.m_thermalRunaway_ChargerCurrentLevel1Threshold = this.m_thermalRunaway_ChargerCurrentLevel1Threshold;
            clonedObject.m_thermalRunaway_ChargerCurrentLevel1AlarmEnable = this.m_thermalRunaway_ChargerCurrentLevel1AlarmEnable;
            clonedObject.m_thermalRunaway_ChargerCurrentLevel1AlarmContact = this.m_thermalRunaway_ChargerCurrentLevel1AlarmContact;
            clonedObject.m_thermalRunaway_ChargerCurrentLevel1AlarmLatch = this.m_thermalRunaway_ChargerCurrentLevel1AlarmLatch;
            clonedObject.m_thermalRunaway_ChargerCurrentLevel1AlarmReporting = this.m_thermalRunaway_ChargerCurrentLevel1AlarmReporting;
            clonedObject.m_thermalRunaway_ChargerCurrentLevel2Threshold = this.m_thermalRunaway_ChargerCurrentLevel2Threshold;
            clonedObject.m_thermalRunaway_ChargerCurrentLevel2AlarmEnable = this.m_thermalRunaway_ChargerCurrentLevel2AlarmEnable;
            clonedObject.m_thermalRunaway_ChargerCurrentLevel2AlarmContact = this.m_thermalRunaway_ChargerCurrentLevel2AlarmContact;
            clonedObject.m_thermalRunaway_ChargerCurrentLevel2AlarmLatch = this.m_thermalRunaway_ChargerCurrentLevel2AlarmLatch;
            clonedObject.m_thermalRunaway_ChargerCurrentLevel2AlarmReporting = this.m_thermalRunaway_ChargerCurrentLevel2AlarmReporting;
            // Copying the trigger is enough to carry over all four SelectedAsTrigger results,
            // because they are computed from it.
            clonedObject.m_thermalRunaway_Trigger = this.m_thermalRunaway_Trigger;

            // Returned as object, as ICloneable requires, so callers cast the result back to
            // StringAlarmData.
            return clonedObject;
        }

        #endregion
    }
}
