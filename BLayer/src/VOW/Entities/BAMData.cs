/*
 * Keeps the identity, firmware, monitor settings and temperature-sensor details of one module as a
 * plain mutable record. The constructor puts a known default in every field except the sequence
 * number. Each public property then reads or writes one field with no checks or side effects. The
 * SAM node id is stored once and split into its two bytes only when read. Clone copies each field
 * into a fresh instance, and a field added later is carried by Clone only if it is listed there.
 */
using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Identity, firmware and monitor configuration for one monitor module, including the attached
    /// temperature-sensor (BTM) details.
    /// </summary>
    [Serializable]
    public class BAMData :IVOWNodeData,ICloneable
    {
        ushort m_MMX;
        /// <summary>
        /// The constructor does not set this field, so a new instance holds the C# default of 0
        /// until SequenceNumber is assigned. Clone copies it like the others.
        /// </summary>
        ushort m_sequenceNumber;

        ushort m_val_bam_BAM_NODE_ID;
        ushort m_val_bam_SAM_NODE_ID;
        ushort m_val_bam_BAM_Unit_ID;
        string m_str_bam_modelNumber;
        string m_str_bam_serialNumber;
        string m_str_bam_equipmentTagNumber;
        string m_str_bam_applicationFirmwareVersion;
        string m_str_bam_bootloaderFirmwareVersion;
        string m_str_bam_radioFirmwareVersion;
        string m_str_bam_hardwareRevision;
        ushort m_val_bam_cellCountMonitored;
        ushort m_val_bam_assignedBatteryID;
        ushort m_val_bam_assignedStringID;
        EnumBamOperatingState m_st_bam_operatingState;
        EnumBamResistanceTestResults m_resistanceTestResults;
        EnumBamCfgAction m_BamTemperatureMonitor;
        EnumBamCfgAction m_BamInternalResistanceMonitor;
        EnumBamCfgAction m_BamInterCellResistanceMonitor;
        EnumBamCfgAction m_BamInterTierResistanceMonitor;
        // BTM Related data
        private bool m_CellTempMonPresent;
        private EnumBamBTMOperatingState m_BTMOperatingState;
        private string m_BTMSensorCode;
        private string m_BTMModelNumber;
        private string m_BTMSerialNumber;
        private string m_BTMEquipmentTagNumber;
        private string m_BTMAppFirmwareVersion;
        private string m_BTMBootloaderFirmwareVersion;
        private string m_BTMHardwareRevision;
        /// <summary>
        /// Held as an int, unlike the ushort counts above, so BTMSensorCount accepts any int value,
        /// negatives included.
        /// </summary>
        private int m_BTMSensorCount;

       /// <summary>
       /// MMX starts at ushort.MaxValue (65535) rather than 0. All strings start empty, never null,
       /// and every monitor option starts Disabled.
       /// </summary>
       public BAMData()
		{
			this.m_MMX = 65535;
			this.m_val_bam_BAM_NODE_ID = 0;
			this.m_val_bam_SAM_NODE_ID = 0;
			this.m_val_bam_BAM_Unit_ID = 0;
			this.m_str_bam_modelNumber = string.Empty;
			this.m_str_bam_serialNumber = string.Empty;
			this.m_str_bam_equipmentTagNumber = string.Empty;
			this.m_str_bam_applicationFirmwareVersion = string.Empty;
			this.m_str_bam_bootloaderFirmwareVersion = string.Empty;
			this.m_str_bam_radioFirmwareVersion = string.Empty;
			this.m_str_bam_hardwareRevision = string.Empty;
			this.m_val_bam_cellCountMonitored = 0;
			this.m_val_bam_assignedBatteryID = 0;
			this.m_val_bam_assignedStringID = 0;
			// Operating state and resistance test results start at FDM_NOTDEFINED, the same
			// starting member that BTMOperatingState gets below.
			this.m_st_bam_operatingState = EnumBamOperatingState.FDM_NOTDEFINED;
			this.m_resistanceTestResults = EnumBamResistanceTestResults.FDM_NOTDEFINED;
			this.m_BamTemperatureMonitor = EnumBamCfgAction.Disabled;
			this.m_BamInternalResistanceMonitor = EnumBamCfgAction.Disabled;
			this.m_BamInterCellResistanceMonitor = EnumBamCfgAction.Disabled;
			this.m_BamInterTierResistanceMonitor = EnumBamCfgAction.Disabled;
			// The BTM fields are set through their properties, but the effect is the same as
			// assigning the fields directly.
			this.CellTempMonPresent = false;
			this.BTMOperatingState = EnumBamBTMOperatingState.FDM_NOTDEFINED;
			this.BTMSensorCode = string.Empty;
			this.BTMModelNumber = string.Empty;
			this.BTMSerialNumber = string.Empty;
			this.BTMEquipmentTagNumber = string.Empty;
			this.BTMAppFirmwareVersion = string.Empty;
			this.BTMBootloaderFirmwareVersion = string.Empty;
			this.BTMHardwareRevision = string.Empty;
			// A sensor count of 0 and CellTempMonPresent set to false describe an instance with no
			// sensor data set. The class does not link the two, so either can change without the
			// other.
			this.BTMSensorCount = 0;
		}


       /// <summary>
       /// The setter takes any ushort, 65535 included, so a value of 65535 does not by itself show
       /// that MMX was never assigned.
       /// </summary>
       public ushort MMX
       {
           get { return m_MMX; }
           set { m_MMX = value; }
       }


        public ushort BAM_NODE_ID
		{
            get { return m_val_bam_BAM_NODE_ID; }
            set { m_val_bam_BAM_NODE_ID = value; }
		}

        public ushort SequenceNumber
        {
            get { return m_sequenceNumber; }
            set { m_sequenceNumber = value; }
        }

        /// <summary>
        /// Setting this also changes what SAM_NODE_ID_LowerByte and SAM_NODE_ID_UpperByte return.
        /// Both are computed from this field on every read and keep no copy of their own.
        /// </summary>
        public ushort SAM_NODE_ID
        {
            get { return m_val_bam_SAM_NODE_ID; }
            set { m_val_bam_SAM_NODE_ID = value; }
        }

        /// <summary>
        /// Low 8 bits of the SAM node id. For example, 0x1234 gives 0x34.
        /// </summary>
        public ushort SAM_NODE_ID_LowerByte
        {
            get { return (ushort)(m_val_bam_SAM_NODE_ID & 0x00FF); }
        }

        /// <summary>
        /// High 8 bits shifted down. For example, 0x1234 gives 0x12.
        /// </summary>
        public ushort SAM_NODE_ID_UpperByte
        {
            // Masking with 0xFF00 keeps only the high byte before the shift. Recombining
            // (UpperByte << 8) | LowerByte gives back the full id, e.g. (0x12 << 8) | 0x34 =
            // 0x1234. For an id of 0x00FF the upper byte is 0.
            get { return (ushort)((m_val_bam_SAM_NODE_ID & 0xFF00)>>8); }
        }

        /// <summary>
        /// Like every string property here, the setter stores whatever it is given, so assigning
        /// null replaces the empty-string default and Clone then copies that null.
        /// </summary>
        public string ModelNumber
        {
            get { return m_str_bam_modelNumber; }
            set { m_str_bam_modelNumber = value; }
        }

        public string SerialNumber
        {
            get { return m_str_bam_serialNumber; }
            set { m_str_bam_serialNumber = value; }
        }

        public string EquipmentTagNumber
        {
            get { return m_str_bam_equipmentTagNumber; }
            set { m_str_bam_equipmentTagNumber = value; }
        }

        public string ApplicationFirmwareVersion
        {
            get { return m_str_bam_applicationFirmwareVersion; }
            set { m_str_bam_applicationFirmwareVersion = value; }
        }

        public string BootloaderFirmwareVersion
        {
            get { return m_str_bam_bootloaderFirmwareVersion; }
            set { m_str_bam_bootloaderFirmwareVersion = value; }
        }

        public string RadioFirmwareVersion
        {
            get { return m_str_bam_radioFirmwareVersion; }
            set { m_str_bam_radioFirmwareVersion = value; }
        }

        public string HardwareRevision
        {
            get { return m_str_bam_hardwareRevision; }
            set { m_str_bam_hardwareRevision = value; }
        }

        /// <summary>
        /// Any ushort from 0 to 65535 is accepted, and the class does not compare it with
        /// BTMSensorCount or any other count.
        /// </summary>
        public ushort CellCountMonitored
        {
            get { return m_val_bam_cellCountMonitored; }
            set { m_val_bam_cellCountMonitored = value; }
        }

        /// <summary>
        /// AssignedBatteryID and AssignedStringID are independent fields that both start at 0 and
        /// are set separately.
        /// </summary>
        public ushort AssignedBatteryID
        {
            get { return m_val_bam_assignedBatteryID; }
            set { m_val_bam_assignedBatteryID = value; }
        }


        /// <summary>
        /// Stored apart from the other BTM fields, so setting it does not clear or fill the sensor
        /// code, model, firmware or count.
        /// </summary>
        public bool CellTempMonPresent
        {
            get { return this.m_CellTempMonPresent; }
            set { this.m_CellTempMonPresent = value; }
        }

        public EnumBamBTMOperatingState BTMOperatingState
		{
            get { return this.m_BTMOperatingState; }
            set { this.m_BTMOperatingState = value; }
		}

        public string BTMSensorCode
        {
            get { return this.m_BTMSensorCode; }
            set { this.m_BTMSensorCode = value; }
        }

        public string BTMModelNumber
        {
            get { return this.m_BTMModelNumber; }
            set { this.m_BTMModelNumber = value; }
        }

        public string BTMSerialNumber
        {
            get { return this.m_BTMSerialNumber; }
            set { this.m_BTMSerialNumber = value; }
        }

        public string BTMEquipmentTagNumber
        {
            get { return this.m_BTMEquipmentTagNumber; }
            set { this.m_BTMEquipmentTagNumber = value; }
        }

        public string BTMAppFirmwareVersion
        {
            get { return this.m_BTMAppFirmwareVersion; }
            set { this.m_BTMAppFirmwareVersion = value; }
        }

        public string BTMBootloaderFirmwareVersion
        {
            get { return this.m_BTMBootloaderFirmwareVersion; }
            set { this.m_BTMBootloaderFirmwareVersion = value; }
        }

        public string BTMHardwareRevision
        {
            get { return this.m_BTMHardwareRevision; }
            set { this.m_BTMHardwareRevision = value; }
        }

        public int BTMSensorCount
        {
            get { return this.m_BTMSensorCount; }
            set { this.m_BTMSensorCount = value; }
        }


        public ushort AssignedStringID
        {
            get { return m_val_bam_assignedStringID; }
            set { m_val_bam_assignedStringID = value; }
        }

        /// <summary>
        /// The four monitor settings are separate fields of the same EnumBamCfgAction type, each
        /// starting Disabled. Setting one leaves the others unchanged.
        /// </summary>
        public EnumBamCfgAction BamTemperatureMonitor
        {
            get { return m_BamTemperatureMonitor; }
            set { m_BamTemperatureMonitor = value; }
        }

        public EnumBamCfgAction BamInternalResistanceMonitor
        {
            get { return m_BamInternalResistanceMonitor; }
            set { m_BamInternalResistanceMonitor = value; }
        }

        public EnumBamCfgAction BamInterCellResistanceMonitor
        {
            get { return m_BamInterCellResistanceMonitor; }
            set { m_BamInterCellResistanceMonitor = value; }
        }

        public EnumBamCfgAction BamInterTierResistanceMonitor
        {
            get { return m_BamInterTierResistanceMonitor; }
            set { m_BamInterTierResistanceMonitor = value; }
        }

        /// <summary>
        /// Returns the field that the constructor sets to FDM_NOTDEFINED. Nothing in this class
        /// moves it between states, so every change comes from a caller.
        /// </summary>
        public EnumBamOperatingState BamOperatingState
        {
            get { return m_st_bam_operatingState; }
            set { m_st_bam_operatingState = value; }
        }
        
        public EnumBamResistanceTestResults BamResistanceTestResults
        {
            get { return m_resistanceTestResults; }
            set { m_resistanceTestResults = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// All members are value types, enums or strings. Since strings are immutable, this
        /// field-by-field copy shares no mutable state with the source.
        /// </summary>
        public object Clone()
        {
            // The object initializer runs after the parameterless constructor, so each default set
            // there is overwritten by the source's value. Private fields can be assigned here
            // because the code is inside BAMData. In lines such as BTMSerialNumber =
            // BTMSerialNumber, the left side names the new object's property while the right side
            // reads this instance's, so values flow from source to copy. The result is returned as
            // object, so callers must cast it back to BAMData.
            return new BAMData()
            {
                m_MMX=m_MMX,
                m_sequenceNumber = m_sequenceNumber,
                m_val_bam_BAM_NODE_ID = m_val_bam_BAM_NODE_ID,
                m_val_bam_SAM_NODE_ID = m_val_bam_SAM_NODE_ID,
                m_val_bam_BAM_Unit_ID = m_val_bam_BAM_Unit_ID,
                m_str_bam_modelNumber = m_str_bam_modelNumber,
                m_str_bam_serialNumber = m_str_bam_serialNumber,
                m_str_bam_equipmentTagNumber = m_str_bam_equipmentTagNumber,
                m_str_bam_applicationFirmwareVersion = m_str_bam_applicationFirmwareVersion,
                m_str_bam_bootloaderFirmwareVersion = m_str_bam_bootloaderFirmwareVersion,
                m_str_bam_radioFirmwareVersion = m_str_bam_radioFirmwareVersion,
                m_str_bam_hardwareRevision = m_str_bam_hardwareRevision,
                m_val_bam_cellCountMonitored = m_val_bam_cellCountMonitored,
                m_val_bam_assignedBatteryID = m_val_bam_assignedBatteryID,
                m_val_bam_assignedStringID = m_val_bam_assignedStringID,
                m_st_bam_operatingState = m_st_bam_operatingState,
                m_resistanceTestResults = m_resistanceTestResults,
                m_BamTemperatureMonitor = this.m_BamTemperatureMonitor,
                m_BamInternalResistanceMonitor = this.m_BamInternalResistanceMonitor,
                m_BamInterCellResistanceMonitor = this.m_BamInterCellResistanceMonitor,
                m_BamInterTierResistanceMonitor = this.m_BamInterTierResistanceMonitor,
                BTMAppFirmwareVersion = BTMAppFirmwareVersion,
                BTMBootloaderFirmwareVersion = BTMBootloaderFirmwareVersion,
                BTMEquipmentTagNumber = BTMEquipmentTagNumber,
                BTMHardwareRevision = BTMHardwareRevision,
                BTMModelNumber = BTMModelNumber,
                BTMOperatingState = BTMOperatingState,
                BTMSensorCode = BTMSensorCode,
                BTMSensorCount = BTMSensorCount,
                BTMSerialNumber = BTMSerialNumber,
                CellTempMonPresent = CellTempMonPresent
            };
        }

        #endregion
    }
}
