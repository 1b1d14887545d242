/*
 * Holds one sensor node's data as private fields behind plain get/set properties that store
 * whatever they are given, with no range or null checks. The constructor is empty, so every
 * default comes from the field initializers. Two read-only properties work out the low and high
 * bytes of the node ID on each read, so they always match the current ID. Clone builds a new
 * instance through the constructor and then assigns every field from this one, so the copy's
 * number and enum fields can change without touching the source.
 */
using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// One sensor node's identity, firmware versions, operating states and current-monitor
    /// switches. [Serializable] makes the fields themselves the serialized form, so renaming or
    /// retyping a field changes that form.
    /// </summary>
    [Serializable]
    public class SAMData : IVOWNodeData, System.ICloneable
    {
        /// <summary>
        /// Numeric fields start at 0, and none of their setters checks a range, so any ushort from
        /// 0 to 65535 is kept as given.
        /// </summary>
        private ushort m_MMX = 0;
        private ushort m_sequenceNumber = 0;
        /// <summary>
        /// Holds the full 16-bit node ID. SAM_NODE_ID_LowerByte and SAM_NODE_ID_UpperByte read this
        /// field each time, so setting SAM_NODE_ID is enough to update both.
        /// </summary>
        private ushort m_val_sam_SAM_NODE_ID = 0;
        /// <summary>
        /// No property reads or writes this field, so on an instance made with the constructor it
        /// stays 0.
        /// </summary>
        private ushort m_val_sam_SAM_Unit_ID = 0;
        private ushort m_val_sam_deviceConfigurationType = 0;
        /// <summary>
        /// Exposed as RippleFrequencyIndex. The serialized form records this field name, not the
        /// property name.
        /// </summary>
        private ushort m_val_sam_deviceFrequencyIndex = 0;
        /// <summary>
        /// String fields start as String.Empty rather than null. Their setters accept null, though,
        /// so a reader can't count on a non-null value after an assignment.
        /// </summary>
        private String m_str_sam_modelNumber = String.Empty;
        private String m_str_sam_serialNumber = String.Empty;
        private String m_str_sam_equipmentTagNumber = String.Empty;
        private String m_str_sam_applicationFirmwareVersion = String.Empty;
        private String m_str_sam_bootloaderFirmwareVersion = String.Empty;
        private String m_str_sam_radioFirmwareVersion = String.Empty;
        private String m_str_sam_hardwareRevision = String.Empty;
        private ushort m_val_sam_assignedStringID = 0;
        /// <summary>
        /// Like the other counters, this count has no upper limit here beyond the ushort range.
        /// </summary>
        private ushort m_val_sam_ambientTemperatureCount = 0;
        private ushort m_val_sam_assignedBatteryID = 0;
        /// <summary>
        /// No initializer, so this starts at the enum's zero value; the same holds for
        /// m_st_bam_operatingState below.
        /// </summary>
        private EnumSamDeviceType m_val_sam_deviceType;
        /// <summary>
        /// Holds an explicit not-defined state until something assigns one.
        /// </summary>
        private EnumSamOperatingState m_st_sam_operatingState = EnumSamOperatingState.FDM_NOTDEFINED;
        private EnumBamOperatingState m_st_bam_operatingState;
        /// <summary>
        /// All three current monitors start disabled.
        /// </summary>
        private EnumSamCfgAction m_StringCurrentControlMonitor = EnumSamCfgAction.Disabled;
        private EnumSamCfgAction m_RippleCurrentControlMonitor = EnumSamCfgAction.Disabled;
        private EnumSamCfgAction m_FloatCurrentControlMonitor = EnumSamCfgAction.Disabled;

        /// <summary>
        /// Does nothing itself. The field initializers run before this body, and Clone uses this
        /// constructor to get a fresh instance before it overwrites the fields.
        /// </summary>
        public SAMData() {}

        public ushort MMX
        {
            get { return this.m_MMX; }
            set { this.m_MMX = value; }
        }

        public ushort SequenceNumber
        {
            get { return this.m_sequenceNumber; }
            set { this.m_sequenceNumber = value; }
        }

        /// <summary>
        /// The setter accepts any value. The two byte properties below need no extra step because
        /// they work out their result from this field on every read.
        /// </summary>
        public ushort SAM_NODE_ID
        {
            get { return this.m_val_sam_SAM_NODE_ID; }
            set { this.m_val_sam_SAM_NODE_ID = value; }
        }

        /// <summary>
        /// For example, SAM_NODE_ID 0x1234 gives 0x34 here and 0x12 from SAM_NODE_ID_UpperByte.
        /// </summary>
        public ushort SAM_NODE_ID_LowerByte
        {
            get { return (ushort)(this.m_val_sam_SAM_NODE_ID & 0x00FF); }
        }

        public ushort SAM_NODE_ID_UpperByte
        {
            // The mask keeps the high byte and the shift moves it down, so the result is always 0
            // to 255.
            get { return (ushort)((this.m_val_sam_SAM_NODE_ID & 0xFF00) >> 8); }
        }

        public String ModelNumber
        {
            get { return this.m_str_sam_modelNumber; }
            set { this.m_str_sam_modelNumber = value; }
        }

        public EnumSamDeviceType SAMDeviceType
        {
            get { return this.m_val_sam_deviceType; }
            set { this.m_val_sam_deviceType = value; }
        }

        public ushort DeviceConfigurationType
        {
            get { return this.m_val_sam_deviceConfigurationType; }
            set { this.m_val_sam_deviceConfigurationType = value; }
        }

        public ushort RippleFrequencyIndex
        {
            get { return this.m_val_sam_deviceFrequencyIndex; }
            set { this.m_val_sam_deviceFrequencyIndex = value; }
        }

        public String SerialNumber
        {
            get { return this.m_str_sam_serialNumber; }
            set { this.m_str_sam_serialNumber = value; }
        }

        public String EquipmentTagNumber
        {
            get { return this.m_str_sam_equipmentTagNumber; }
            set { this.m_str_sam_equipmentTagNumber = value; }
        }

        /// <summary>
        /// Firmware and hardware versions are kept as free text, and nothing here parses or
        /// compares them.
        /// </summary>
        public String ApplicationFirmwareVersion
        {
            get { return this.m_str_sam_applicationFirmwareVersion; }
            set { this.m_str_sam_applicationFirmwareVersion = value; }
        }

        public String BootloaderFirmwareVersion
        {
            get { return this.m_str_sam_bootloaderFirmwareVersion; }
            set { this.m_str_sam_bootloaderFirmwareVersion = value; }
        }

        public String RadioFirmwareVersion
        {
            get { return this.m_str_sam_radioFirmwareVersion; }
            set { this.m_str_sam_radioFirmwareVersion = value; }
        }

        public String HardwareRevision
        {
            get { return this.m_str_sam_hardwareRevision; }
            set { this.m_str_sam_hardwareRevision = value; }
        }

        public ushort AssignedStringID
        {
            get { return m_val_sam_assignedStringID; }
            set { m_val_sam_assignedStringID = value; }
        }

        public ushort AmbientTemperatureCount
        {
            get { return m_val_sam_ambientTemperatureCount; }
            set { m_val_sam_ambientTemperatureCount = value; }
        }

        public ushort AssignedBatteryID
        {
            get { return m_val_sam_assignedBatteryID; }
            set { m_val_sam_assignedBatteryID = value; }
        }

        /// <summary>
        /// Each monitor setter stores any EnumSamCfgAction value without a check, including a
        /// number cast to the enum that names no member.
        /// </summary>
        public EnumSamCfgAction Monitor_StringCurrentControlMonitor
        {
            get { return this.m_StringCurrentControlMonitor; }
            set { this.m_StringCurrentControlMonitor = value; }
        }

        public EnumSamCfgAction Monitor_RippleCurrentControlMonitor
        {
            get { return this.m_RippleCurrentControlMonitor; }
            set { this.m_RippleCurrentControlMonitor = value; }
        }

        public EnumSamCfgAction Monitor_FloatCurrentControlMonitor
        {
            get { return this.m_FloatCurrentControlMonitor; }
            set { this.m_FloatCurrentControlMonitor = value; }
        }

        /// <summary>
        /// Replaces the FDM_NOTDEFINED starting value. No rule here limits which state may follow
        /// which.
        /// </summary>
        public EnumSamOperatingState SamOperatingState
        {
            get { return m_st_sam_operatingState; }
            set { m_st_sam_operatingState = value; }
        }

        public EnumBamOperatingState BamOperatingState
        {
            get { return m_st_bam_operatingState; }
            set { m_st_bam_operatingState = value; }
        }

        #region Implementation of ICloneable

        /// <summary>
        /// Copies each field by assignment. Strings end up shared between the copies; String is
        /// immutable, so a setter on either copy replaces the reference rather than altering shared
        /// text. A field added to the class reaches the copy only if it is also assigned here.
        /// </summary>
        public object Clone()
        {
            // The constructor runs the field initializers first, so the copy starts from the same
            // defaults as any new instance before the assignments below.
            SAMData ret = new SAMData();

            ret.m_MMX = this.m_MMX;
            ret.m_sequenceNumber = this.m_sequenceNumber;

            ret.m_val_sam_SAM_NODE_ID = this.m_val_sam_SAM_NODE_ID;
            // m_val_sam_SAM_Unit_ID has no property, so this assignment is the only place its
            // value moves to another instance.
            ret.m_val_sam_SAM_Unit_ID = this.m_val_sam_SAM_Unit_ID;

            ret.m_val_sam_deviceConfigurationType = this.m_val_sam_deviceConfigurationType;
            ret.m_val_sam_deviceFrequencyIndex = this.m_val_sam_deviceFrequencyIndex;
            ret.m_val_sam_deviceType = this.m_val_sam_deviceType;

            ret.m_str_sam_modelNumber = this.m_str_sam_modelNumber;
            ret.m_str_sam_serialNumber = this.m_str_sam_serialNumber;
            ret.m_str_sam_equipmentTagNumber = this.m_str_sam_equipmentTagNumber;
            ret.m_str_sam_applicationFirmwareVersion = this.m_str_sam_applicationFirmwareVersion;
            ret.m_str_sam_bootloaderFirmwareVersion = this.m_str_sam_bootloaderFirmwareVersion;
            ret.m_str_sam_radioFirmwareVersion = this.m_str_sam_radioFirmwareVersion;
            ret.m_str_sam_hardwareRevision = this.m_str_sam_hardwareRevision;

            ret.m_val_sam_assignedStringID = this.m_val_sam_assignedStringID;
            ret.m_val_sam_ambientTemperatureCount = this.m_val_sam_ambientTemperatureCount;
            ret.m_val_sam_assignedBatteryID = this.m_val_sam_assignedBatteryID;

            ret.m_val_sam_assignedStringID = this.m_val_sam_assignedStringID;

            // Both states are copied as enum values, so changing a state on the copy leaves the
            // source unchanged.
            ret.m_st_sam_operatingState = this.m_st_sam_operatingState;
            ret.m_st_bam_operatingState = this.m_st_bam_operatingState;

            ret.m_val_sam_deviceType = this.m_val_sam_deviceType;

            // The monitor switches are value types too, so the copy's switches can be changed on
            // their own.
            ret.m_StringCurrentControlMonitor = this.m_StringCurrentControlMonitor;
            ret.m_RippleCurrentControlMonitor = this.m_RippleCurrentControlMonitor;
            ret.m_FloatCurrentControlMonitor = this.m_FloatCurrentControlMonitor;

            // Returned as object to satisfy ICloneable, so callers have to cast it back to
            // SAMData.
            return ret;
        }        

        #endregion
    }
}
