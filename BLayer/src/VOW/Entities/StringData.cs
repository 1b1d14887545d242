/*
 * Holds the state of one battery string: identity and cell configuration, live measurements,
 * per-alarm EventData objects, monitoring switches, baseline dates and a flag word of
 * operating-mode attributes. Dates are stored as UTC and read back as local time. Ambient
 * temperatures are stored raw and exposed both raw (the _Hw properties) and through
 * UserPreferences conversion. The nested StringOperatingModeType wraps the string's 16-bit
 * operating-mode bitmap, notifies subscribers when the resistance-test bit changes through
 * ValueBitMap, and resets its VOW-only tracking fields whenever that bitmap changes. The ID and
 * BatteryID setters push the ids into the current mode object, and Clone builds a deep copy whose
 * mode object has no subscribers.
 */
using System;
using System.Linq;
using System.Diagnostics;
using BLayer.Misc;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Binary serialization works on the private fields. XmlSerializer works from the public
    /// read-write properties and the public parameterless constructor, so the XmlIgnore attributes
    /// below decide which values XML carries.
    /// </summary>
    [Serializable]
    public class StringData : IVOWNodeData, ICloneable
    {
        private ushort m_stringID;                      //string ID
        private ushort m_stringMMX;                     //string MMX
        private ushort m_batteryID;                     //battery ID
        private ushort m_batteryMMX;                    //battery MMX
        private String m_name;                          //name of the string. commonly called "Sitename" which is the site it is in.
        private DateTime m_installationDate;            //site installation date
        private String m_cellManufacturer;              //Manufacturer of battery in string    
        private String m_cellModelNumber;               //Model of battery
        /// <summary>
        /// The constructor never assigns this, so a new object holds the enum's default (zero)
        /// value until the property is set.
        /// </summary>
        private EnumSamDeviceType m_SAMDeviceType;      //SAM type that the string is connected to. (B4 or 210)
        private ushort m_cellRating;                    //AmpHour of the battery

        private ushort m_totalMeasurementPoints;        //number of cells on the string

        private ushort m_CellMonoBlockVoltage;            //Cell Voltage of a Monoblock  in volts
        private ushort m_CellMonoBlockbaseLineResistance; //Cell Baseline resistance of a Monoblock in microohms,
        private ushort m_val_bstg_NumberOfAmbientTemperatureProbes; /// actually how many are active when reporting for string readInput

        private float m_AmbientTemp1;                   //first ambient temperature
        private float m_AmbientTemp2;                   //second ambient temperature
        private float m_OverVoltage;                    //overall voltage on the string
        private float m_StringCurrent;                  //Current on the string
        private float m_Floatcurrent;                   //float current on the string
        private float m_RippleCurrent;                  //Ripple current on the string
        /// <summary>
        /// The constructor never assigns this, so it starts at 0. Clone copies it as is.
        /// </summary>
        private int m_FrequencyIndex;                   //Multiplier index into freq table pulled from SAMlib
        private ushort m_st_bstg_historySnapshot;       //history of alarms for the string.
        private EnumStringDischargeState m_st_bstg_dischargeStatus; //discharge status of the string.
        private ushort m_val_bstg_totalActiveAlarmsOnString;        //the number of alarms active on the string
        /// <summary>
        /// This object is owned by this string. It is created last in the constructor, and the ID
        /// and BatteryID setters write through to it, so it must be non-null whenever those setters
        /// run.
        /// </summary>
        private StringOperatingModeType m_st_OperatingMode;         //string operating modes. See enum definition for possible values.
        private uint m_val_bstg_tm_stringTimeToGo;                  //Estimated time left to the completion of the current activity on the string (normalize or discharge)
        private ushort m_val_bstg_ampHoursRemainingOnString;        //the amount of capacity left on the string based on a discharge (#/1000)
        private uint m_val_bstg_tm_discharge;                       //the amount of time the string has been under discharge
        /// <summary>
        /// This and m_val_bstg_tm_dischargeNormalize are not assigned in the constructor and start
        /// at 0.
        /// </summary>
        private ushort m_val_bstg_tm_resistanceTestNormalize;       //the percentage of completion of resistance test normalization  
        private ushort m_val_bstg_tm_dischargeNormalize;            //the percentage of completion of discharge normalization    
        /// <summary>
        /// The constructor gives each EventData field its own instance, and Clone calls Clone() on
        /// every one of them, so none of them may be null when a string is cloned.
        /// </summary>
        private EventData m_Event_lowAmbientTemperature;            //low ambient temperature 1 status.
        private EventData m_Event_highAmbientTemperature;           //high ambient temperature 1 status.
        private EventData m_Event_lowAmbientTemperature2;           //low ambient temperature 2 status.     Yes, 2 is in the name below, but it should be just Event_lowAmbientTemperature.  This is bad.
        private EventData m_Event_highAmbientTemperature2;          //high ambient temperature 2 status.
        private EventData m_Event_lowOverallVoltage;                //low overall voltage status.
        private EventData m_Event_highOverallVoltage;               //high overall voltage status.
        private EventData m_Event_lowFloatCurrent;                  //low float current status.
        private EventData m_Event_highFloatCurrent;                 //high float current status.
        private EventData m_Event_highStringCurrent;                //high string current status.
        private EventData m_Event_highRippleCurrent;                //high ripple current status.
        private EventData m_Event_dischargeDetected;                //discharge detection event.        
        private EventData m_Event_dischargeMaxTimeExceeded;         //discharge max time exceeded event 
        private EventData m_Event_dischargeLowOverallVoltage;       //discharge low overall voltage event. 
        private EventData m_Event_dischargeHighInterCellVoltage;    //discharge high intercell voltage event. 
        private EventData m_Event_dischargeHighStringCurrent;       //discharge high string current event. 
        private EventData m_Event_maxCellToCellTemperatureDeviationExceeded;        //max cell to cell temperature deviation event. 
        private EventData m_Event_maxCellToAmbientTemperatureDeviationExceeded;     //max cell to ambient temperature deviation event. 
        private EventData m_Event_thermalRunawayDetected;           //thermal runaway detection event.    
        private EventData m_Event_thCellToAmbientTemperature;       //Threshold status for Cell-to-Ambient Temperature event
        private EventData m_Event_thCellToCellTemperature;          //Threshold status for Cell-to-Cell Temperature event
        private EventData m_Event_thChargerCurrentLevel1;           //Threshold status for Charger Current Level 1 event
        private EventData m_Event_thChargerCurrentLevel2;           //Threshold status for Charger Current Level 2 event
        private EventData m_Event_equalizeMode;                     //Threshold status for Equalize Mode event
        private EventData m_Event_offlineMode;                      //Threshold status for Offline Mode event


        /// <summary>
        /// All six switches start Disabled. They only hold values and trigger nothing in this
        /// class.
        /// </summary>
        private EnumMonitorEnable m_Enable_StringCurrentMonitoring; //string current monitoring enabled or disabled.
        private EnumMonitorEnable m_Enable_FloatCurrentMonitoring;  //float current monitoring enabled or disabled.
        private EnumMonitorEnable m_Enable_RippleCurrentMonitoring; //ripple current monitoring enabled or disabled.
        private EnumMonitorEnable m_Enable_AmbientTempMonitoring;   //ambient temperature monitoring enabled or disabled.
        private EnumMonitorEnable m_Enable_IndividualCellTempMonitoring;    //individual cell temperature monitoring enabled or disabled.
        private EnumMonitorEnable m_Enable_IntercellResistanceMonitoring;   //intercell resistance monitoring enabled or disabled.
        /// <summary>
        /// The Date_* setters store these ten dates as UTC. The constructor seeds them with
        /// local-kind DateTime.Now values directly, and the getters' ToLocalTime returns those
        /// unchanged until a setter replaces them.
        /// </summary>
        private DateTime m_val_bstg_tm_cellVoltageLowBaselineDate;          //date of the cell voltage low baseline.
        private DateTime m_val_bstg_tm_cellVoltageHighBaselineDate;         //date of the cell voltage high baseline.
        private DateTime m_val_bstg_tm_cellTemperatureLowBaselineDate;      //date of the cell temperature low baseline.
        private DateTime m_val_bstg_tm_cellTemperatureHighBaselineDate;     //date of the cell temperature high baseline.
        private DateTime m_val_bstg_tm_cellResistanceLowBaselineDate;       //date of the cell resistance low baseline.
        private DateTime m_val_bstg_tm_cellResistanceHighBaselineDate;      //date of the cell resistance high baseline.
        private DateTime m_val_bstg_tm_intercellResistanceHighBaselineDate; //date of the intercell resistance high baseline.
        private DateTime m_val_bstg_tm_intertierResistanceHighBaselineDate;     //date of the intertier resistance high baseline.
        private DateTime m_val_bstg_tm_ambientTemperatureLowBaselineDate;       //date of the ambient temperature low baseline.
        private DateTime m_val_bstg_tm_ambientTemperatureHighBaselineDate;      //date of the ambient temperature high baseline.
        /// <summary>
        /// All three multipliers start at 0 and are copied unchanged by Clone.
        /// </summary>
        private ushort m_stringCurrentMulitplier;                               //string current multiplier.
        private ushort m_floatCurrentMultiplier;                                //float current multiplier.
        private ushort m_rippleCurrentMultiplier;                               //ripple current multiplier.
        /// <summary>
        /// This flag word is separate from the bitmap in m_st_OperatingMode. MaintenanceModeEnabled
        /// reads this word, while StringOperatingMode.IsInMaintenanceMode reads the bitmap, and
        /// nothing here keeps the two in step.
        /// </summary>
        private Enum_BatteryStringOperatingModeAttributes m_operatingModeAttributes;   //clone mode attribute: see enum definition for possible values.

        /// <summary>
        /// Sets every field to a defined start value so that a deserializer or Clone starts from a
        /// complete object. The mode object comes last because the ID and BatteryID setters
        /// dereference it.
        /// </summary>
        public StringData()
        {
            m_batteryID = 0;
            m_stringID = 0;
            m_name = String.Empty;
            // DateTime.Now has Local kind and bypasses the InstallationDate setter, so the field
            // is not UTC until that setter runs. The getter's ToLocalTime leaves a Local value
            // unchanged, so reads are still correct.
            m_installationDate = DateTime.Now;
            m_cellManufacturer = String.Empty;
            m_cellModelNumber = String.Empty;
            m_cellRating = 0;
            m_stringMMX = 0;
            m_batteryMMX = 0;
            m_operatingModeAttributes = Enum_BatteryStringOperatingModeAttributes.FDM_NOTDEFINED;
            m_totalMeasurementPoints = 0;
            m_AmbientTemp1 = 0.0001f;
            m_AmbientTemp2 = 0.0001f;
            m_OverVoltage = 0.0001f;
            m_StringCurrent = 0.0001f;
            m_Floatcurrent = 0.0001f;
            m_RippleCurrent = 0.0001f;
            m_CellMonoBlockVoltage = 0;
            m_CellMonoBlockbaseLineResistance = 0;
            m_val_bstg_NumberOfAmbientTemperatureProbes = 0;
            m_val_bstg_totalActiveAlarmsOnString = 0;
            m_st_bstg_historySnapshot = 0;
            m_st_bstg_dischargeStatus = EnumStringDischargeState.NoInProgress;
            m_val_bstg_tm_stringTimeToGo = 0;
            m_val_bstg_ampHoursRemainingOnString = 0;
            m_val_bstg_tm_discharge = 0;
            m_Enable_StringCurrentMonitoring = EnumMonitorEnable.Disabled;
            m_Enable_FloatCurrentMonitoring = EnumMonitorEnable.Disabled;
            m_Enable_RippleCurrentMonitoring = EnumMonitorEnable.Disabled;
            m_Enable_AmbientTempMonitoring = EnumMonitorEnable.Disabled;
            m_Enable_IndividualCellTempMonitoring = EnumMonitorEnable.Disabled;
            m_Enable_IntercellResistanceMonitoring = EnumMonitorEnable.Disabled;
            m_val_bstg_tm_cellVoltageLowBaselineDate = DateTime.Now;
            m_val_bstg_tm_cellVoltageHighBaselineDate = DateTime.Now;
            m_val_bstg_tm_cellTemperatureLowBaselineDate = DateTime.Now;
            m_val_bstg_tm_cellTemperatureHighBaselineDate = DateTime.Now;
            m_val_bstg_tm_cellResistanceLowBaselineDate = DateTime.Now;
            m_val_bstg_tm_cellResistanceHighBaselineDate = DateTime.Now;
            m_val_bstg_tm_intercellResistanceHighBaselineDate = DateTime.Now;
            m_val_bstg_tm_intertierResistanceHighBaselineDate = DateTime.Now;
            m_val_bstg_tm_ambientTemperatureLowBaselineDate = DateTime.Now;
            m_val_bstg_tm_ambientTemperatureHighBaselineDate = DateTime.Now;
            m_stringCurrentMulitplier = 0;
            m_floatCurrentMultiplier = 0;
            m_rippleCurrentMultiplier = 0;
            // Each event gets a separate instance, so changing one alarm's EventData cannot change
            // another's.
            m_Event_lowAmbientTemperature = new EventData();
            m_Event_highAmbientTemperature = new EventData();
            m_Event_lowAmbientTemperature2 = new EventData();
            m_Event_highAmbientTemperature2 = new EventData();
            m_Event_lowOverallVoltage = new EventData();
            m_Event_highOverallVoltage = new EventData();
            m_Event_lowFloatCurrent = new EventData();
            m_Event_highFloatCurrent = new EventData();
            m_Event_highStringCurrent = new EventData();
            m_Event_highRippleCurrent = new EventData();
            m_Event_dischargeDetected = new EventData();
            m_Event_dischargeMaxTimeExceeded = new EventData();
            m_Event_dischargeLowOverallVoltage = new EventData();
            m_Event_dischargeHighInterCellVoltage = new EventData();
            m_Event_dischargeHighStringCurrent = new EventData();
            m_Event_maxCellToCellTemperatureDeviationExceeded = new EventData();
            m_Event_maxCellToAmbientTemperatureDeviationExceeded = new EventData();
            m_Event_thermalRunawayDetected = new EventData();
            m_Event_thCellToAmbientTemperature = new EventData();
            m_Event_thCellToCellTemperature = new EventData();
            m_Event_thChargerCurrentLevel1 = new EventData();
            m_Event_thChargerCurrentLevel2 = new EventData();
            m_Event_equalizeMode = new EventData();
            m_Event_offlineMode = new EventData();
            m_operatingModeAttributes = Enum_BatteryStringOperatingModeAttributes.FDM_NOTDEFINED;
            // BatteryID and ID are still zero at this point. Their setters pass the ids on to
            // the mode object, which carries them in its resistance-test notifications.
            m_st_OperatingMode = new StringOperatingModeType(BatteryID, ID);
        }

        #region public file ID access functions
        public ushort MMX
        {
            get { return m_stringMMX; }
            set { m_stringMMX = value; }
        }

        public ushort BatteryMMX
        {
            get { return m_batteryMMX; }
            set { m_batteryMMX = value; }
        }

        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
	
        /// <summary>
        /// The setter also writes the id into whichever StringOperatingModeType is current,
        /// widening it from ushort to uint, so later ResistanceTestStatusChangeArgs report the new
        /// id. If StringOperatingMode has been set to null, the setter throws
        /// NullReferenceException.
        /// </summary>
        public ushort ID
        {
            get { return m_stringID; }
            set { m_stringID = value; m_st_OperatingMode.StringID = value; }
        }

        /// <summary>
        /// Like ID, the setter mirrors the value into the current mode object, and that object
        /// needs to be non-null.
        /// </summary>
        public ushort BatteryID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; m_st_OperatingMode.BatteryID = value; }
        }

        /// <summary>
        /// The value is stored as UTC and returned as local time. Example: an Unspecified 08:00 is
        /// relabelled as 08:00 UTC without a shift, and on a UTC+2 machine it reads back as 10:00.
        /// A Local 08:00 on the same machine is stored as 06:00 UTC and reads back as 08:00. A Utc
        /// value is kept as given.
        /// </summary>
        public DateTime InstallationDate
        {
            get { return m_installationDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_installationDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_installationDate = value.ToUniversalTime();
                }
                else
                {
                    m_installationDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }
	
        public string CellManufacturer
        {
            get { return m_cellManufacturer; }
            set { m_cellManufacturer = value; }
        }

        public string CellModelNumber
        {
            get { return m_cellModelNumber; }
            set { m_cellModelNumber = value; }
        }

        public EnumSamDeviceType SAMDeviceType
        {
            get { return m_SAMDeviceType; }
            set { m_SAMDeviceType = value; }
        }
        
        public ushort CellRating
        {
            get { return m_cellRating; }
            set { m_cellRating = value; }
        }
        public ushort CellMonoBlockVoltage
        {
            get { return m_CellMonoBlockVoltage; }
            set { m_CellMonoBlockVoltage = value; }
        }
        public ushort CellMonoBlockbaseLineResistance
        {
            get { return m_CellMonoBlockbaseLineResistance; }
            set { m_CellMonoBlockbaseLineResistance = value; }
        }
        #endregion


        #region Mixed file and readString access functions
        public ushort NumberOfAmbientTemperatureProbes
        {
            get { return m_val_bstg_NumberOfAmbientTemperatureProbes; }
            set { m_val_bstg_NumberOfAmbientTemperatureProbes = value; }
        }
        public ushort TotalMeasurementPoints
        {
            get { return m_totalMeasurementPoints; }
            set { m_totalMeasurementPoints = value; }
        }
        #endregion
        #region read ReadInput

        /// <summary>
        /// Reads and writes the stored value with no unit conversion. It is excluded from XML, so
        /// the XML form of this reading goes only through AmbientTemp1.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public float AmbientTemp1_Hw
        {
            get { return m_AmbientTemp1; }
            set { m_AmbientTemp1 = (float)value; }
        }
        /// <summary>
        /// The getter passes the raw stored value through
        /// UserPreferences.Instance.GetConvertedTemperature. The setter reverses that through
        /// SetConvertedTemperature. XML therefore holds whatever the getter returned when it was
        /// written and passes it back through the setter when read.
        /// </summary>
        public float AmbientTemp1
        {
            get
            {
                float retVal = (float)UserPreferences.Instance.GetConvertedTemperature(m_AmbientTemp1,false);
                return retVal;
            }

            // It writes the same field as AmbientTemp1_Hw, so the two properties are two views of
            // one stored number.
            set { m_AmbientTemp1 = (float)UserPreferences.Instance.SetConvertedTemperature(value, false); }
        }


         /// <summary>
         /// Like AmbientTemp1, but this property and AmbientTemp2_Hw both carry XmlIgnore, so
         /// XmlSerializer writes neither of them.
         /// </summary>
         [System.Xml.Serialization.XmlIgnore]
        public float AmbientTemp2
        {
            get
            {
                float retVal = (float)UserPreferences.Instance.GetConvertedTemperature(m_AmbientTemp2,false);
                return retVal;
            }

            set { m_AmbientTemp2 = (float)UserPreferences.Instance.SetConvertedTemperature(value, false); }
        }

        /// <summary>
        /// Raw access to the same field that AmbientTemp2 converts. No UserPreferences call is
        /// made.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public float AmbientTemp2_Hw
        {
            get { return m_AmbientTemp2; }
            set { m_AmbientTemp2 = (float)value; }
        }
        public float OverVoltage
        {
            get { return m_OverVoltage; }
            set { m_OverVoltage = (float)value; }
        }

        public float StringCurrent
        {
            get { return m_StringCurrent; }
            set { m_StringCurrent = (float)value; }
        }

        public int FrequencyIndex
        {
            get { return m_FrequencyIndex; }
            set { m_FrequencyIndex = value; }
        }

        public float FloatCurrent
        {
            get { return m_Floatcurrent; }
            set { m_Floatcurrent = (float)value; }
        }
        
        public float RippleCurrent
        {
            get { return m_RippleCurrent; }
            set { m_RippleCurrent = (float)value; }
        }

        public ushort TotalActiveAlarmsOnString
        {
            get { return m_val_bstg_totalActiveAlarmsOnString; }
            set { m_val_bstg_totalActiveAlarmsOnString = value; }
        }

        /// <summary>
        /// Replacing the mode object drops the subscriptions held by the old one. The new object
        /// keeps the ids it was built with until ID or BatteryID is set again, and those setters
        /// always write into the object that is current at that moment.
        /// </summary>
        public StringOperatingModeType StringOperatingMode
        {
            get { return m_st_OperatingMode; }
            set { m_st_OperatingMode = value; }
        }

        public ushort HistorySnapshot
        {
            get { return m_st_bstg_historySnapshot; }
            set { m_st_bstg_historySnapshot = value; }
        }

        /// <summary>
        /// It starts as NoInProgress. It is separate from the discharge bits in
        /// StringOperatingMode's bitmap, and nothing here links them.
        /// </summary>
        public EnumStringDischargeState DischargeStatus
        {
            get { return m_st_bstg_dischargeStatus; }
            set { m_st_bstg_dischargeStatus = value; }
        }

        public uint StringTimeToGo
        {
            get { return m_val_bstg_tm_stringTimeToGo; }
            set { m_val_bstg_tm_stringTimeToGo = value; }
        }

        public ushort AmpHoursRemainingOnString
        {
            get { return m_val_bstg_ampHoursRemainingOnString; }
            set { m_val_bstg_ampHoursRemainingOnString = value; }
        }

        public uint TimeDischarge
        {
            get { return m_val_bstg_tm_discharge; }
            set { m_val_bstg_tm_discharge = value; }
        }

        public ushort ResistanceTestNormalize
        {
            get { return m_val_bstg_tm_resistanceTestNormalize; }
            set { m_val_bstg_tm_resistanceTestNormalize = value; }
        }

        public ushort DischargeNormalize
        {
            get { return m_val_bstg_tm_dischargeNormalize; }
            set { m_val_bstg_tm_dischargeNormalize = value; }
        }

        #endregion
        #region EVENTS Diable/Enable Alarm Service
        /// <summary>
        /// The setters in this region replace the whole EventData reference with no copy, so the
        /// caller and this string share the instance afterwards. Clone is the place where separate
        /// copies are made.
        /// </summary>
        public EventData Event_lowAmbientTemperature
        {
            get { return m_Event_lowAmbientTemperature; }
            set { m_Event_lowAmbientTemperature = value; }
        }

        public EventData Event_highAmbientTemperature
        {
            get { return m_Event_highAmbientTemperature; }
            set { m_Event_highAmbientTemperature = value; }
        }

        public EventData Event_lowAmbientTemperature2
        {
            get { return m_Event_lowAmbientTemperature2; }
            set { m_Event_lowAmbientTemperature2 = value; }
        }

        public EventData Event_highAmbientTemperature2
        {
            get { return m_Event_highAmbientTemperature2; }
            set { m_Event_highAmbientTemperature2 = value; }
        }

        public EventData Event_lowOverallVoltage
        {
            get { return m_Event_lowOverallVoltage; }
            set { m_Event_lowOverallVoltage = value; }
        }

        public EventData Event_highOverallVoltage
        {
            get { return m_Event_highOverallVoltage; }
            set { m_Event_highOverallVoltage = value; }
        }

        public EventData Event_lowFloatCurrent
        {
            get { return m_Event_lowFloatCurrent; }
            set { m_Event_lowFloatCurrent = value; }
        }

        public EventData Event_highFloatCurrent
        {
            get { return m_Event_highFloatCurrent; }
            set { m_Event_highFloatCurrent = value; }
        }

        public EventData Event_highStringCurrent
        {
            get { return m_Event_highStringCurrent; }
            set { m_Event_highStringCurrent = value; }
        }

        public EventData Event_highRippleCurrent
        {
            get { return m_Event_highRippleCurrent; }
            set { m_Event_highRippleCurrent = value; }
        }

        public EventData Event_dischargeDetected
        {
            get { return m_Event_dischargeDetected; }
            set { m_Event_dischargeDetected = value; }
        }

        public EventData Event_dischargeMaxTimeExceeded
        {
            get { return m_Event_dischargeMaxTimeExceeded; }
            set { m_Event_dischargeMaxTimeExceeded = value; }
        }

        public EventData Event_dischargeLowOverallVoltage
        {
            get { return m_Event_dischargeLowOverallVoltage; }
            set { m_Event_dischargeLowOverallVoltage = value; }
        }

        public EventData Event_dischargeHighInterCellVoltage
        {
            get { return m_Event_dischargeHighInterCellVoltage; }
            set { m_Event_dischargeHighInterCellVoltage = value; }
        }

        public EventData Event_dischargeHighStringCurrent
        {
            get { return m_Event_dischargeHighStringCurrent; }
            set { m_Event_dischargeHighStringCurrent = value; }
        }

        public EventData Event_maxCellToCellTemperatureDeviationExceeded
        {
            get { return m_Event_maxCellToCellTemperatureDeviationExceeded; }
            set { m_Event_maxCellToCellTemperatureDeviationExceeded = value; }
        }

        public EventData Event_maxCellToAmbientTemperatureDeviationExceeded
        {
            get { return m_Event_maxCellToAmbientTemperatureDeviationExceeded; }
            set { m_Event_maxCellToAmbientTemperatureDeviationExceeded = value; }
        }

        public EventData Event_thermalRunawayDetected
        {
            get { return m_Event_thermalRunawayDetected; }
            set { m_Event_thermalRunawayDetected = value; }
        }

        public EventData Event_thCellToAmbientTemperature
        {
            get { return m_Event_thCellToAmbientTemperature; }
            set { m_Event_thCellToAmbientTemperature = value; }
        }

        public EventData Event_thCellToCellTemperature
        {
            get { return m_Event_thCellToCellTemperature; }
            set { m_Event_thCellToCellTemperature = value; }
        }

        public EventData Event_thChargerCurrentLevel1
        {
            get { return m_Event_thChargerCurrentLevel1; }
            set { m_Event_thChargerCurrentLevel1 = value; }
        }

        public EventData Event_thChargerCurrentLevel2
        {
            get { return m_Event_thChargerCurrentLevel2; }
            set { m_Event_thChargerCurrentLevel2 = value; }
        }

        public EventData Event_equalizeMode
        {
            get { return m_Event_equalizeMode; }
            set { m_Event_equalizeMode = value; }
        }

        public EventData Event_offlineMode
        {
            get { return m_Event_offlineMode; }
            set { m_Event_offlineMode = value; }
        }
        #endregion
        #region monitorEnabled variables

        public EnumMonitorEnable Enable_StringCurrentMonitoring
        {
            get { return m_Enable_StringCurrentMonitoring; }
            set { m_Enable_StringCurrentMonitoring = value; }
        }

        public EnumMonitorEnable Enable_FloatCurrentMonitoring
        {
            get { return m_Enable_FloatCurrentMonitoring; }
            set { m_Enable_FloatCurrentMonitoring = value; }
        }

        public EnumMonitorEnable Enable_RippleCurrentMonitoring
        {
            get { return m_Enable_RippleCurrentMonitoring; }
            set { m_Enable_RippleCurrentMonitoring = value; }
        }

        public EnumMonitorEnable Enable_AmbientTempMonitoring
        {
            get { return m_Enable_AmbientTempMonitoring; }
            set { m_Enable_AmbientTempMonitoring = value; }
        }

        public EnumMonitorEnable Enable_IndividualCellTempMonitoring
        {
            get { return m_Enable_IndividualCellTempMonitoring; }
            set { m_Enable_IndividualCellTempMonitoring = value; }
        }

        public EnumMonitorEnable Enable_IntercellResistanceMonitoring
        {
            get { return m_Enable_IntercellResistanceMonitoring; }
            set { m_Enable_IntercellResistanceMonitoring = value; }
        }

        /// <summary>
        /// This uses the same UTC normalization as InstallationDate. Utc is kept, Local is
        /// converted, and Unspecified is relabelled as UTC with no shift. The getter converts back
        /// to local time. The other nine Date_* properties below repeat this pattern on their own
        /// fields.
        /// </summary>
        public DateTime Date_CellVoltageLowBaseline
        {
            get { return m_val_bstg_tm_cellVoltageLowBaselineDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_val_bstg_tm_cellVoltageLowBaselineDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_val_bstg_tm_cellVoltageLowBaselineDate = value.ToUniversalTime();
                }
                else
                {
                    m_val_bstg_tm_cellVoltageLowBaselineDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }

        public DateTime Date_CellVoltageHighBaseline
        {
            get { return m_val_bstg_tm_cellVoltageHighBaselineDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_val_bstg_tm_cellVoltageHighBaselineDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_val_bstg_tm_cellVoltageHighBaselineDate = value.ToUniversalTime();
                }
                else
                {
                    m_val_bstg_tm_cellVoltageHighBaselineDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }

        public DateTime Date_CellTemperatureLowBaseline
        {
            get { return m_val_bstg_tm_cellTemperatureLowBaselineDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_val_bstg_tm_cellTemperatureLowBaselineDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_val_bstg_tm_cellTemperatureLowBaselineDate = value.ToUniversalTime();
                }
                else
                {
                    m_val_bstg_tm_cellTemperatureLowBaselineDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }

        public DateTime Date_CellTemperatureHighBaseline
        {
            get { return m_val_bstg_tm_cellTemperatureHighBaselineDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_val_bstg_tm_cellTemperatureHighBaselineDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_val_bstg_tm_cellTemperatureHighBaselineDate = value.ToUniversalTime();
                }
                else
                {
                    m_val_bstg_tm_cellTemperatureHighBaselineDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }

        public DateTime Date_CellResistanceLowBaseline
        {
            get { return m_val_bstg_tm_cellResistanceLowBaselineDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_val_bstg_tm_cellResistanceLowBaselineDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_val_bstg_tm_cellResistanceLowBaselineDate = value.ToUniversalTime();
                }
                else
                {
                    m_val_bstg_tm_cellResistanceLowBaselineDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }

        public DateTime Date_CellResistanceHighBaseline
        {
            get { return m_val_bstg_tm_cellResistanceHighBaselineDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_val_bstg_tm_cellResistanceHighBaselineDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_val_bstg_tm_cellResistanceHighBaselineDate = value.ToUniversalTime();
                }
                else
                {
                    m_val_bstg_tm_cellResistanceHighBaselineDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }

        public DateTime Date_IntercellResistanceHighBaseline
        {
            get { return m_val_bstg_tm_intercellResistanceHighBaselineDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_val_bstg_tm_intercellResistanceHighBaselineDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_val_bstg_tm_intercellResistanceHighBaselineDate = value.ToUniversalTime();
                }
                else
                {
                    m_val_bstg_tm_intercellResistanceHighBaselineDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }

        public DateTime Date_IntertierResistanceHighBaseline
        {
            get { return m_val_bstg_tm_intertierResistanceHighBaselineDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_val_bstg_tm_intertierResistanceHighBaselineDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_val_bstg_tm_intertierResistanceHighBaselineDate = value.ToUniversalTime();
                }
                else
                {
                    m_val_bstg_tm_intertierResistanceHighBaselineDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }

        public DateTime Date_AmbientTemperatureLowBaseline
        {
            get { return m_val_bstg_tm_ambientTemperatureLowBaselineDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_val_bstg_tm_ambientTemperatureLowBaselineDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_val_bstg_tm_ambientTemperatureLowBaselineDate = value.ToUniversalTime();
                }
                else
                {
                    m_val_bstg_tm_ambientTemperatureLowBaselineDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }

        /// <summary>
        /// As with the other baseline dates, two reads of the same stored value can differ if the
        /// machine's time zone or daylight offset changes between them, because ToLocalTime runs on
        /// every read.
        /// </summary>
        public DateTime Date_AmbientTemperatureHighBaseline
        {
            get { return m_val_bstg_tm_ambientTemperatureHighBaselineDate.ToLocalTime(); }
            set
            {
                if (value.Kind == DateTimeKind.Utc)
                {
                    m_val_bstg_tm_ambientTemperatureHighBaselineDate = value;
                }
                else if (value.Kind == DateTimeKind.Local)
                {
                    m_val_bstg_tm_ambientTemperatureHighBaselineDate = value.ToUniversalTime();
                }
                else
                {
                    m_val_bstg_tm_ambientTemperatureHighBaselineDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                }
            }
        }

        public ushort StringCurrentMultiplier
        {
            get { return m_stringCurrentMulitplier; }
            set { m_stringCurrentMulitplier = value; }
        }

        public ushort FloatCurrentMultiplier
        {
            get { return m_floatCurrentMultiplier; }
            set { m_floatCurrentMultiplier = value; }
        }

        public ushort RippleCurrentMultiplier
        {
            get { return m_rippleCurrentMultiplier; }
            set { m_rippleCurrentMultiplier = value; }
        }
		#endregion

        #region CloneMode attribute
        /// <summary>
        /// Shortcut variable used to avoid unecessary if statements.  
        /// Bit mask that indicates whether this string is enabled for the
        /// batteries clone mode.
        /// </summary>
        public EnumMonitorEnable CloneEnabled
        {
            // The getter reports Enabled only when every bit of CloneEnable is present in the flag
            // word. Other attribute bits do not affect the result.
            get
            {
                EnumMonitorEnable retVal = EnumMonitorEnable.Disabled;

		Enum_BatteryStringOperatingModeAttributes Mask = Enum_BatteryStringOperatingModeAttributes.CloneEnable;

                // The test is (flags & Mask) == Mask rather than a nonzero test, so a mask with
                // several bits needs all of them set.
                if (((this.m_operatingModeAttributes & Mask) == Mask))
                {
                    retVal = EnumMonitorEnable.Enabled;
                }
                return retVal;
            }
            // The setter changes only the CloneEnable bits and leaves the rest of the attribute
            // word as it was.
            set
            {

                // Enabled ORs the bits in. Any other EnumMonitorEnable value, not just Disabled,
                // clears them with AND-NOT.
                if (value == EnumMonitorEnable.Enabled)
                {
                    m_operatingModeAttributes |= Enum_BatteryStringOperatingModeAttributes.CloneEnable;
                }
                else
                {
                    m_operatingModeAttributes &= ~Enum_BatteryStringOperatingModeAttributes.CloneEnable;
                }
            }
        }

        /// <summary>
        /// Bit mask that indicates whether this string is in maintenance mode.
        /// </summary>
        public EnumMonitorEnable MaintenanceModeEnabled
        {
            // This reads m_operatingModeAttributes, not the operating-mode bitmap, so it can
            // differ from StringOperatingMode.IsInMaintenanceMode.
            get
            {
                EnumMonitorEnable retVal = EnumMonitorEnable.Disabled;
                Enum_BatteryStringOperatingModeAttributes Mask = Enum_BatteryStringOperatingModeAttributes.MaintenanceMode;

                if ((m_operatingModeAttributes & Mask) == Mask)
                {
                    retVal = EnumMonitorEnable.Enabled;
                }
                return retVal;
            }
            set
            {
                // As in CloneEnabled, only Enabled sets the bit and every other value clears it.
                // Either way the other attribute bits are untouched.
                if (value == EnumMonitorEnable.Enabled)
                {
                    m_operatingModeAttributes |= Enum_BatteryStringOperatingModeAttributes.MaintenanceMode;
                }
                else
                {
                    m_operatingModeAttributes &= ~Enum_BatteryStringOperatingModeAttributes.MaintenanceMode;
                }
            }
        }

        /// <summary>
        /// String Operating Mode Attributes.  See enum definition for more info.
        /// </summary>
        public Enum_BatteryStringOperatingModeAttributes OperatingModeAttributes
        {
            // Assigning here replaces the whole word, so CloneEnabled and MaintenanceModeEnabled
            // can both change in one assignment.
            get { return m_operatingModeAttributes; }
            set { m_operatingModeAttributes = value; }
        }
        #endregion

        /// <summary>
        /// Builds a deep copy. Value fields and string references are copied directly, each
        /// EventData is cloned, and the copy gets a new mode object that holds the same bitmap but
        /// has no subscribers.
        /// </summary>
        public object Clone()
        {
            // The default constructor already creates events and a mode object for the copy. The
            // assignments below overwrite all of them.
            StringData copy = new StringData();
            // Fields are copied directly, bypassing the setters. Dates keep their stored kind
            // unchanged, and the ID setters do not write into the throwaway mode object.
            copy.m_stringID = m_stringID;
            copy.m_stringMMX = m_stringMMX;
            copy.m_batteryID = m_batteryID;
            copy.m_batteryMMX = m_batteryMMX;
            // The three string fields share references with the source. Strings are immutable, so
            // this is enough.
            copy.m_name = m_name;
            copy.m_installationDate = m_installationDate;
            copy.m_cellManufacturer = m_cellManufacturer;
            copy.m_cellModelNumber = m_cellModelNumber;
            copy.m_cellRating = m_cellRating;
            copy.m_totalMeasurementPoints = m_totalMeasurementPoints;
            copy.m_SAMDeviceType = m_SAMDeviceType;
            copy.m_AmbientTemp1 = m_AmbientTemp1;
            copy.m_AmbientTemp2 = m_AmbientTemp2;
            copy.m_OverVoltage = m_OverVoltage;
            copy.m_StringCurrent = m_StringCurrent;
            copy.m_Floatcurrent = m_Floatcurrent;
            copy.m_RippleCurrent = m_RippleCurrent;
            copy.m_FrequencyIndex = m_FrequencyIndex;
            copy.m_CellMonoBlockVoltage = m_CellMonoBlockVoltage;
            copy.m_CellMonoBlockbaseLineResistance = m_CellMonoBlockbaseLineResistance;
            copy.m_val_bstg_NumberOfAmbientTemperatureProbes = m_val_bstg_NumberOfAmbientTemperatureProbes;
            copy.m_val_bstg_totalActiveAlarmsOnString = m_val_bstg_totalActiveAlarmsOnString;
            copy.m_st_bstg_historySnapshot = m_st_bstg_historySnapshot;
            copy.m_st_bstg_dischargeStatus = m_st_bstg_dischargeStatus;
            copy.m_val_bstg_tm_stringTimeToGo = m_val_bstg_tm_stringTimeToGo;
            copy.m_val_bstg_ampHoursRemainingOnString = m_val_bstg_ampHoursRemainingOnString;
            copy.m_val_bstg_tm_discharge = m_val_bstg_tm_discharge;
            copy.m_val_bstg_tm_resistanceTestNormalize = m_val_bstg_tm_resistanceTestNormalize;
            copy.m_val_bstg_tm_dischargeNormalize = m_val_bstg_tm_dischargeNormalize;
            // Each alarm gets its own clone, so editing an event on the copy leaves the source's
            // event unchanged. A null event field here throws NullReferenceException.
            copy.m_Event_lowAmbientTemperature = (EventData)m_Event_lowAmbientTemperature.Clone();
            copy.m_Event_highAmbientTemperature = (EventData)m_Event_highAmbientTemperature.Clone();
            copy.m_Event_lowAmbientTemperature2 = (EventData)m_Event_lowAmbientTemperature2.Clone();
            copy.m_Event_highAmbientTemperature2 = (EventData)m_Event_highAmbientTemperature2.Clone();
            copy.m_Event_lowOverallVoltage = (EventData)m_Event_lowOverallVoltage.Clone();
            copy.m_Event_highOverallVoltage = (EventData)m_Event_highOverallVoltage.Clone();
            copy.m_Event_lowFloatCurrent = (EventData)m_Event_lowFloatCurrent.Clone();
            copy.m_Event_highFloatCurrent = (EventData)m_Event_highFloatCurrent.Clone();
            copy.m_Event_highStringCurrent = (EventData)m_Event_highStringCurrent.Clone();
            copy.m_Event_highRippleCurrent = (EventData)m_Event_highRippleCurrent.Clone();
            copy.m_Event_dischargeDetected = (EventData)m_Event_dischargeDetected.Clone();
            copy.m_Event_dischargeMaxTimeExceeded = (EventData)m_Event_dischargeMaxTimeExceeded.Clone();
            copy.m_Event_dischargeLowOverallVoltage = (EventData)m_Event_dischargeLowOverallVoltage.Clone();
            copy.m_Event_dischargeHighInterCellVoltage = (EventData)m_Event_dischargeHighInterCellVoltage.Clone();
            copy.m_Event_dischargeHighStringCurrent = (EventData)m_Event_dischargeHighStringCurrent.Clone();
            copy.m_Event_maxCellToCellTemperatureDeviationExceeded = (EventData)m_Event_maxCellToCellTemperatureDeviationExceeded.Clone();
            copy.m_Event_maxCellToAmbientTemperatureDeviationExceeded = (EventData)m_Event_maxCellToAmbientTemperatureDeviationExceeded.Clone();
            copy.m_Event_thermalRunawayDetected = (EventData)m_Event_thermalRunawayDetected.Clone();
            copy.m_Event_thCellToAmbientTemperature = (EventData)m_Event_thCellToAmbientTemperature.Clone();
            copy.m_Event_thCellToCellTemperature = (EventData)m_Event_thCellToCellTemperature.Clone();
            copy.m_Event_thChargerCurrentLevel1 = (EventData)m_Event_thChargerCurrentLevel1.Clone();
            copy.m_Event_thChargerCurrentLevel2 = (EventData)m_Event_thChargerCurrentLevel2.Clone();
            copy.m_Event_equalizeMode = (EventData)m_Event_equalizeMode.Clone();
            copy.m_Event_offlineMode = (EventData)m_Event_offlineMode.Clone();
            copy.m_Enable_StringCurrentMonitoring = m_Enable_StringCurrentMonitoring;
            copy.m_Enable_FloatCurrentMonitoring = m_Enable_FloatCurrentMonitoring;
            copy.m_Enable_RippleCurrentMonitoring = m_Enable_RippleCurrentMonitoring;
            copy.m_Enable_AmbientTempMonitoring = m_Enable_AmbientTempMonitoring;
            copy.m_Enable_IndividualCellTempMonitoring = m_Enable_IndividualCellTempMonitoring;
            copy.m_Enable_IntercellResistanceMonitoring = m_Enable_IntercellResistanceMonitoring;
            copy.m_val_bstg_tm_cellVoltageLowBaselineDate = m_val_bstg_tm_cellVoltageLowBaselineDate;
            copy.m_val_bstg_tm_cellVoltageHighBaselineDate = m_val_bstg_tm_cellVoltageHighBaselineDate;
            copy.m_val_bstg_tm_cellTemperatureLowBaselineDate = m_val_bstg_tm_cellTemperatureLowBaselineDate;
            copy.m_val_bstg_tm_cellTemperatureHighBaselineDate = m_val_bstg_tm_cellTemperatureHighBaselineDate;
            copy.m_val_bstg_tm_cellResistanceLowBaselineDate = m_val_bstg_tm_cellResistanceLowBaselineDate;
            copy.m_val_bstg_tm_cellResistanceHighBaselineDate = m_val_bstg_tm_cellResistanceHighBaselineDate;
            copy.m_val_bstg_tm_intercellResistanceHighBaselineDate = m_val_bstg_tm_intercellResistanceHighBaselineDate;
            copy.m_val_bstg_tm_intertierResistanceHighBaselineDate = m_val_bstg_tm_intertierResistanceHighBaselineDate;
            copy.m_val_bstg_tm_ambientTemperatureLowBaselineDate = m_val_bstg_tm_ambientTemperatureLowBaselineDate;
            copy.m_val_bstg_tm_ambientTemperatureHighBaselineDate = m_val_bstg_tm_ambientTemperatureHighBaselineDate;
            copy.m_stringCurrentMulitplier = m_stringCurrentMulitplier;
            copy.m_floatCurrentMultiplier = m_floatCurrentMultiplier;
            copy.m_rippleCurrentMultiplier = m_rippleCurrentMultiplier;
            copy.m_operatingModeAttributes = m_operatingModeAttributes;
            // copy.BatteryID and copy.ID were already copied above, so the new mode object is
            // built with the right ids for its notifications.
            copy.StringOperatingMode = new StringOperatingModeType(copy.BatteryID, copy.ID);
            // Example: with a source bitmap of 0x0003, assigning it over the new object's 0 is a
            // change, so the copy's VOW-only fields are reset, and its timestamps become
            // DateTime.MaxValue. With a source bitmap of 0 nothing changes, and the timestamps
            // keep their DateTime.MinValue defaults.
            if (null != StringOperatingMode)
            {
                // The copy's VOW-only fields keep their initial values, so its resistance-test
                // timing and read counters start fresh. No event fires, because the new object
                // has no subscribers.
                copy.StringOperatingMode.ValueBitMap = StringOperatingMode.ValueBitMap;
            }
            return copy;
        }

        /// <summary>
        /// Wraps the string's 16-bit operating-mode word. Read-only flags are decoded from single
        /// bits. Assigning ValueBitMap raises Start/Stop notifications when bit 1 changes and
        /// resets the VOW-side tracking fields whenever the word changes. It also holds the ids
        /// used in those notifications.
        /// </summary>
        public class StringOperatingModeType
        {

            #region Bitmask Constants

            /// <summary>
            /// Each mask is a single bit, so (word &amp; mask) == mask is the same as testing that
            /// bit. Bits 8 to 15 have no mask here, but they still count against IsInNormalState.
            /// </summary>
            private const ushort MaintenanceModeMask = 0x0001; // bit position 0
            private const ushort ResistancetestModeMask = 0x0002; // bit position 1
            private const ushort ResistanceTestNormalizationModeMask = 0x0004; // bit position 2
            private const ushort DischargeModeMask = 0x0008; // bit position 3
            private const ushort DischargeNormalizationModeMask = 0x0010; // bit position 4
            private const ushort MaintenanceAlarmActive = 0x0020; // bit position 5
            private const ushort CriticalAlarmActive = 0x0040; // bit position 6
            private const ushort TemperatureMonitorAlertModeMask = 0x0080;  // bit position 7

            #endregion

            #region class private members

            /// <summary>
            /// These are written by the owning StringData's ID and BatteryID setters, widened from
            /// ushort, and read only when building ResistanceTestStatusChangeArgs.
            /// </summary>
            internal uint BatteryID;
            internal uint StringID;
            /// <summary>
            /// All bitmask properties read this one word. Only the ValueBitMap setter and the
            /// IsInResistanceTestRunningMode setter write it after construction.
            /// </summary>
            private ushort m_valueBitMap;  //battLastCOVData[j].val_battString[i].st_bstg_operatingModes

            #endregion

            /// <summary>
            /// Handlers receive this mode object as sender, and the args carry the battery id, the
            /// string id and Start or Stop.
            /// </summary>
            public delegate void ResistanceEventHandler(object sender, ResistanceTestStatusChangeArgs e);

            /// <summary>
            /// The event is private, so handlers can be added only through
            /// SubscribeToResistanceTestStatusChangeEvent, and this class offers no method to
            /// remove them.
            /// </summary>
            private event ResistanceEventHandler resistanceTestStatusChangeEvent;

            /// <summary>
            /// The ids are copied in here, follow the owning string's BatteryID and ID setters,
            /// and are reported in every ResistanceTestStatusChangeArgs this object raises.
            /// </summary>
            public StringOperatingModeType(uint batteryID, uint stringID)
            {
                BatteryID = batteryID;
                StringID = stringID ;
                m_valueBitMap = 0;
            }

            public StringOperatingModeType()
            {
                //use this constructor when the batteryID and the StringID
                //isn't relevant to the uses of the StringOperatingMode, such
                //as when read with StationState Type
                BatteryID = 0;
                StringID = 0;
                m_valueBitMap = 0;
            }

            /// <summary>
            /// Assigning a changed bitmap is the only path that raises resistance-test notifications
            /// and resets the VOW-only fields.
            /// </summary>
            public ushort ValueBitMap
            {
                get { return m_valueBitMap; }
                // Compares bit 1 of the old and new word. Example: 0x0001 to 0x0003 raises Start
                // and then resets. 0x0003 to 0x0001 raises Stop and then resets. 0x0001 to 0x0009
                // raises nothing but still resets. Assigning 0x0003 over 0x0003 does neither.
                set
                {
                    // The old word is kept so that both comparisons below can see it after the
                    // field is overwritten.
                    ushort oldOpMode = m_valueBitMap;
                    // The field is updated before any handler runs, so a handler reading sender
                    // sees the new bitmap. ClearVowOnlyData runs after the handlers, so anything a
                    // handler writes to the VOW-only fields is reset straight away.
                    m_valueBitMap = value;

                    //set up the event handler
                    bool oldModeIsInResTestMode = (oldOpMode & ResistancetestModeMask) == ResistancetestModeMask;
                    bool newModeIsInResTestMode = (m_valueBitMap & ResistancetestModeMask) == ResistancetestModeMask;

                    //if there is an event handler, AND if the state changed
                    if (oldModeIsInResTestMode != newModeIsInResTestMode && null != resistanceTestStatusChangeEvent)
                    {
                        //launch an event
                        if (oldModeIsInResTestMode)
                        {
                            //went out of resistance test mode
                            ResistanceTestStatusChangeArgs args = new ResistanceTestStatusChangeArgs(BatteryID, StringID, EnumStringResistanceTestContact.Stop);
                            // The handler runs synchronously inside the setter. If it throws, the
                            // exception leaves the setter before ClearVowOnlyData, with the new
                            // bitmap already stored.
                            resistanceTestStatusChangeEvent(this, args);
                        }
                        else
                        {
                            //went into resistance test mode
                            ResistanceTestStatusChangeArgs args = new ResistanceTestStatusChangeArgs(BatteryID, StringID, EnumStringResistanceTestContact.Start);
                            resistanceTestStatusChangeEvent(this, args);
                        }
                    }

                    //clean up any data that existed on the VOW which
                    //doesn't exist in the string, which is if the
                    //value has indeed changed.
                    if (oldOpMode != m_valueBitMap)
                        ClearVowOnlyData();

               }
            }

            /// <summary>
            /// The same handler is removed and then added, so calling this twice with one handler
            /// still leaves a single subscription. Removing a handler that is not present does
            /// nothing, so the first call simply adds it.
            /// </summary>
            public void SubscribeToResistanceTestStatusChangeEvent(ResistanceEventHandler handler)
            {
                resistanceTestStatusChangeEvent -= handler;
                resistanceTestStatusChangeEvent += handler;
            }

            
            #region BITMASKED VALUES

            /// <summary>
            /// Bit 7 (0x0080).
            /// </summary>
            public Boolean IsInTemperatureMonitorAlertMode
            {
                get { return ((m_valueBitMap & TemperatureMonitorAlertModeMask) == TemperatureMonitorAlertModeMask); }
            }

            /// <summary>
            /// True only when the whole word is 0. Alarm bits and unnamed high bits also make it
            /// false. Example: 0x0040 (critical alarm only) or 0x0100 both give false.
            /// </summary>
            public Boolean IsInNormalState
            {
                get { return m_valueBitMap == 0; }
            }

            public Boolean IsInMaintenanceMode
            {
                // Bit 0 (0x0001), taken from the string's reported bitmap.
                get { return ((m_valueBitMap & MaintenanceModeMask) == MaintenanceModeMask); }
            }

            public Boolean IsInResistanceTestRunningMode
            {
                // Bit 1 (0x0002). This is the same bit whose changes through ValueBitMap raise the
                // Start and Stop notifications.
                get { return ((m_valueBitMap & ResistancetestModeMask) == ResistancetestModeMask); }
                // This setter edits the field directly, bypassing ValueBitMap, so it raises no
                // notification and does not reset the VOW-only fields. Example: 0x0003 set to
                // false gives 0x0003 & ~0x0002 = 0x0001. The ushort cast is needed because ~
                // promotes to int.
                set { if (value) { m_valueBitMap |= ResistancetestModeMask; } else { m_valueBitMap = (ushort)(m_valueBitMap & ~ResistancetestModeMask); } }
            }

            public Boolean IsInResistanceTestNormalizationMode
            {
                // Bit 2 (0x0004).
                get { return ((m_valueBitMap & ResistanceTestNormalizationModeMask) == ResistanceTestNormalizationModeMask); }
            }

            public Boolean IsInDischargeMode
            {
                // Bit 3 (0x0008).
                get { return ((m_valueBitMap & DischargeModeMask) == DischargeModeMask); }
            }

            public Boolean IsInDischargeNormalizationMode
            {
                // Bit 4 (0x0010).
                get { return ((m_valueBitMap & DischargeNormalizationModeMask) == DischargeNormalizationModeMask); }
            }

            public Boolean IsMaintenanceAlarmActive
            {
                // Bit 5 (0x0020). The alarm bits are decoded the same way as the mode bits.
                get { return ((m_valueBitMap & MaintenanceAlarmActive) == MaintenanceAlarmActive); }
            }

            public Boolean IsCriticalAlarmActive
            {
                // Bit 6 (0x0040).
                get { return ((m_valueBitMap & CriticalAlarmActive) == CriticalAlarmActive); }
            }
            #endregion

            #region Fields only for the VOW

            #region properties for Cell Resistance testing

            /// <summary>
            /// VOW-side state that the string itself does not report. It is reset to false when
            /// ValueBitMap is assigned a changed bitmap.
            /// </summary>
            public Boolean IsInResistanceTestStoppingMode
            {
                get { return m_IsInResistanceTestStoppingMode; }
                set { m_IsInResistanceTestStoppingMode = value; }
            }

            public Boolean IsInResistanceTestStartingMode
            {
                // Like the stopping flag, this is false at construction and is set back to false
                // on every bitmap change.
                get { return m_IsInResistanceTestStartingMode; }
                set { m_IsInResistanceTestStartingMode = value; }
            }

            public DateTime TimeEnteredResistanceTestStoppingMode
            {
                // Before the first reset this holds DateTime.MinValue, the field default. After
                // any bitmap change it holds DateTime.MaxValue until a caller stores a real time.
                get { return m_TimeEnteredResistanceTestStoppingMode; }
                set { m_TimeEnteredResistanceTestStoppingMode = value; }
            }

            public DateTime TimeEnteredResistanceTestStartingMode
            {
                get { return m_TimeEnteredResistanceTestStartingMode; }
                set { m_TimeEnteredResistanceTestStartingMode = value; }
            }

            public DateTime TimeEnteredResistanceTestRunningMode
            {
                // This timestamp is also reset to DateTime.MaxValue whenever the bitmap changes,
                // including a change that turns bit 1 on. Any value a Start handler stores here is
                // overwritten by that reset.
                get { return m_TimeEnteredResistanceTestRunningMode; }
                set { m_TimeEnteredResistanceTestRunningMode = value; }
            }

            /// <summary>
            /// Number of successful Reads of the String
            /// </summary>
            public uint ReadStringReportSuccessCount
            {
                // This class only ever resets the count to 0, which happens on each bitmap change.
                // Counting is left to whoever sets this property.
                get { return m_ReadStringReportSuccessCount; }
                set { m_ReadStringReportSuccessCount = value; }
            }

            /// <summary>
            /// How many times a Read string report timed out.
            /// </summary>
            public uint ReadStringReportTimeoutCount
            {
                // Like the success count, it is reset to 0 whenever ValueBitMap receives a
                // different value.
                get { return m_ReadStringReportTimeoutCount; }
                set { m_ReadStringReportTimeoutCount = value; }
            }

            public Boolean TimedOutWaitingForCOV
            {
                // It starts false and is reset to false on each bitmap change.
                get { return m_TimedOutWaitingForCOV; }
                set { m_TimedOutWaitingForCOV = value; }
            }

            #endregion

            /// <summary>
            /// This function clears any data on the VOW that doesn't exist
            /// on the battery, for instance, the VOW identifying a "CantStopReason".
            /// <para />
            /// This function is used when new data is about to be assigned to this object.
            /// </summary>
            private void ClearVowOnlyData()
            {
                // The reset goes through the properties, which only assign their backing fields,
                // so the order of these steps does not matter.
                IsInResistanceTestStoppingMode = false;
                IsInResistanceTestStartingMode = false;
                // DateTime.MaxValue is used so that they are unlikely to jump in the range of other DateTime Variables if
                //there is an issue with the assignment
                TimeEnteredResistanceTestStoppingMode = DateTime.MaxValue;
                TimeEnteredResistanceTestStartingMode = DateTime.MaxValue;
                TimeEnteredResistanceTestRunningMode = DateTime.MaxValue;
                // Example: after 5 successes and 2 timeouts, a bitmap change from 0x0000 to 0x0002
                // sets both counts back to 0, so the counts cover only the current mode word.
                ReadStringReportSuccessCount = 0;
                ReadStringReportTimeoutCount = 0;
                TimedOutWaitingForCOV = false;

            }


            /// <summary>
            /// Displays the status of this StringOperatingMode to the debugger window.
            /// </summary>
            public void DisplayStatusToDebug()
            {
                // Debug.WriteLine calls are compiled in only when DEBUG is defined, so in release
                // builds this method writes nothing.
                Debug.WriteLine("----------------StringOperatingMode--------------------");
                // The word is printed in decimal, binary and lowercase hex. Example: 0x000A prints
                // as "10 / 1010 / a".
                Debug.WriteLine("m_valueBitMap=" + m_valueBitMap + " / " + Convert.ToString(m_valueBitMap, 2 /* for binary */) +
                    " / " + Convert.ToString(m_valueBitMap, 16 /* for hex */));
                // The two alarm flags (bits 5 and 6) get no line of their own. They show only in
                // the raw word above.
                Debug.WriteLine("IsInNormalState                       :" + this.IsInNormalState);
                Debug.WriteLine("IsInMaintenanceMode                   :" + this.IsInMaintenanceMode);
                Debug.WriteLine("IsInResistanceTestRunningMode         :" + this.IsInResistanceTestRunningMode);
                Debug.WriteLine("IsInResistanceTestNormalizationMode   :" + this.IsInResistanceTestNormalizationMode);
                Debug.WriteLine("IsInDischargeMode                     :" + this.IsInDischargeMode);
                Debug.WriteLine("IsInDischargeNormalizationMode        :" + this.IsInDischargeNormalizationMode);
                Debug.WriteLine("IsInTemperatureMonitorAlertMode       :" + this.IsInTemperatureMonitorAlertMode);
                Debug.WriteLine("-------------------------------------------------------");

            }

            #region members Fields Only for the VOW
            /// <summary>
            /// This and the fields below are tracking state kept on the VOW side. They are reset by
            /// ClearVowOnlyData and copied by nothing in Clone.
            /// </summary>
            private Boolean m_IsInResistanceTestStoppingMode;  //battLastCOVData[j].val_battString[i].isInResistanceTestStoppingMode
            private Boolean m_IsInResistanceTestStartingMode;  //battLastCOVData[j].val_battString[i].isInResistanceTestStartingMode
            private DateTime m_TimeEnteredResistanceTestStoppingMode;
            private DateTime m_TimeEnteredResistanceTestStartingMode;
            private DateTime m_TimeEnteredResistanceTestRunningMode; //battLastCOVData[j].val_battString[i].tm_timestampOfWhenBstg_StringOperatingModeEnteredResistanceTestingModeZERO  
            /// <summary>
            /// The initializers give 0 on construction.
            /// </summary>
            private uint m_ReadStringReportSuccessCount = 0;  //battLastCOVData[j].val_battString[i].readStringNumberOfSuccesses
            private uint m_ReadStringReportTimeoutCount = 0;  //battLastCOVData[j].val_battString[i].readStringNumberOfTimeouts
            private Boolean m_TimedOutWaitingForCOV;                                        //!battLastCOVData[j].val_battString[i].hasBeenUpdated

            #endregion

            #endregion
        }

        /// <summary>
        /// Immutable notification payload. Its values are fixed in the constructor and exposed
        /// read-only.
        /// </summary>
        public class ResistanceTestStatusChangeArgs : EventArgs
        {
            private uint _Battery;
            public uint Battery { get { return _Battery; } }

            private uint _String;
            public uint String { get { return _String; } }

            private EnumStringResistanceTestContact  _TestContact;
            public EnumStringResistanceTestContact  TestContact { get { return _TestContact; } }

            /// <summary>
            /// The ValueBitMap setter chooses Start when bit 1 turns on and Stop when it turns off,
            /// passing the mode object's current BatteryID and StringID.
            /// </summary>
            public ResistanceTestStatusChangeArgs(uint Battery, uint Str, EnumStringResistanceTestContact TestContact)
            {
                this._Battery = Battery;
                this._String = Str;
                this._TestContact = TestContact;
            }
        }
    } // END class StringData
} // END namespace BLayer.VOW.
