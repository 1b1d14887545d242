/*
 * Holds one hardware node's identity, network, communication, status, diagnostic and file-transfer
 * values as a mutable record of get/set properties over private fields. The constructor gives most
 * fields starting values: the strings it sets become empty, the enums get named states, and the
 * counters become zero. Two date properties convert to UTC on write and back to local time on
 * read, and the file upload and download progress setters cap at 100. A static helper and two
 * instance members turn the stored diagnostic test type into text. Clone builds a fresh record
 * through the constructor and then copies most fields across, so any field it skips keeps the
 * constructor's value.
 */
using System;

namespace BLayer.VOW.Entities
{
	/// <summary>
	/// Serializable so the whole record, including the session-only fields below, can be written
	/// out and read back by the binary formatter.
	/// </summary>
	[Serializable()]
	public class HardwareData : IVOWNodeData, ICloneable
	{
        /// <summary>
        /// Strings start empty rather than null so that callers can read and compare them on a
        /// fresh record without a null check.
        /// </summary>
        public HardwareData()
        {  
            // Each string field the constructor touches starts empty. The two transfer file-name
            // fields are not set here, so they start as null.
            m_modelNumber = String.Empty;
            m_serialNumber = String.Empty;
            m_appFirmwareVersion = String.Empty;
            m_bootloaderFirmwareVersion = String.Empty;
            m_appRadioFirmwareVersion = String.Empty;
            m_hardwareRevision = String.Empty;
            m_networkAddress = String.Empty;
            m_networkMask = String.Empty;
            m_gatewayAddress = String.Empty;

            m_phoneDialOut = String.Empty;
            m_phoneDialIn = String.Empty;

            // The port starts at 0, the connection at Network and both uplink flags off. Nothing
            // in this class ties the port or the uplink flags to the connection type, so each is
            // stored on its own.
            m_portNumber = 0;
            m_connectionType = ConnectionTypeEnum.Network;
            m_useFiberOpticUplink = false;
            m_useWirelessUplink = false;

            // Both compliance levels start at Level1. The server starts as UPS class in the Normal
            // reset state, with a zero timeout and zero OID values.
            m_standardVersion = 0;
            m_stdCompliance = EnumHwLevel.Level1;
            m_errorCompliance = EnumHwLevel.Level1;
            m_serverClass = EnumHwServerClass.UPS;
            m_serverState = EnumHwServerResetState.Normal;
            m_serverTimeout = 0; 
            m_oid1 = 0;
            m_oid2 = 0; 
            // Every listed baud rate starts as UnSupported, so a fresh record marks no speed as
            // supported until a caller sets one.
            m_commBps2400Baud = EnumHwSupported.UnSupported;
            m_commBps4800Baud = EnumHwSupported.UnSupported;
            m_commBps9600Baud = EnumHwSupported.UnSupported;
            m_commBps19200Baud = EnumHwSupported.UnSupported;
            m_commBps38400Baud = EnumHwSupported.UnSupported;

            m_changeOfValuePace = 0;
            m_commBaudRate = 0;
            m_commTimeOut = 0; 
            // m_str_sys_siteIdentifier also has an empty field initializer, which runs before this
            // body, so this line stores the same value again.
            m_srvContact = "";
            m_srvPhNumbr = "";
            m_str_sys_siteIdentifier = "";
            // All status counters start at 0. None of their setters below checks a range, so any
            // UInt16 from 0 to 65535 can be stored.
            m_val_sys_totalActiveAlarms = 0;
            m_val_bmc_numberOfBatteries = 0;
            m_val_bmc_numberOfInterTiers = 0;
            m_val_lnk_heartbeat = 0;
            m_val_lnk_pct_persistentStorageAvailable = 0;
            // Assigned to the field directly, bypassing the setter, so this default keeps Local
            // kind. ToLocalTime in the getter leaves a Local value unchanged, so the default reads
            // back as the construction time.
            m_val_sys_tm_dateTime = DateTime.Now;
            m_str_lnk_equipmentTagNumber = String.Empty;
            // Same direct assignment as above: stored with Local kind, not normalised to UTC.
            m_val_lnk_tm_setDateTime = DateTime.Now;

            // LED status has no property. The only writers shown are this zeroing and the copy in
            // Clone.
            m_val_mon_LEDStatus = 0;

			// The six update-progress counters start at 0. The file upload, download and BAM/SAM
			// fields are not listed, but numeric and bool fields default to 0 and false anyway.
			m_val_dsc_pct_linkerApplicationUpdateProgress = 0;
			m_val_dsc_pct_bamApplicationUpdateProgress = 0;
			m_val_dsc_pct_samApplicationUpdateProgress = 0;
			m_val_dsc_pct_linkerRadioUpdateProgress = 0;
			m_val_dsc_pct_bamRadioUpdateProgress = 0;
			m_val_dsc_pct_samRadioUpdateProgress = 0;
            // A new record is treated as the BDSU linker kind until a caller sets this otherwise.
            m_bIsBdsuLinker = true;

            // The session-only network number and MAC address start at 0. Clone carries them into
            // a copy.
            m_NetworkNumber = 0;
            m_MacAddress = 0;

            // A new record is not configured yet and is in the Normal operating state.
            m_LinkerSetup__st_lnk_configurationState = EnumLinkerConfigurationState.NotConfigured;
            m_LinkerOperatingState = EnumLinkerOperatingState.Normal;

            // Commissioning starts Unchecked and the discover response starts RequestComplete. The
            // diagnostic front panel state, test type and test status are not set here, so they
            // hold the zero value of their enum types.
            m_commissionState = EnumCommissionState.Unchecked;
            m_discoverResponse = EnumDiscoverResponse.RequestComplete;
        }

        #region Class Properties

        /// <summary>
        /// This is the session-only value described at its field. It is stored exactly as given,
        /// anywhere from 0 to 65535.
        /// </summary>
        public UInt16 NetworkNumber
        {
            get { return m_NetworkNumber; }
            set { m_NetworkNumber = value; }
        }

        /// <summary>
        /// Held as one byte, so only 0 to 255 fits. Assigning from a wider integer needs an
        /// explicit cast in the caller.
        /// </summary>
        public byte MacAddress
        {
            get { return m_MacAddress; }
            set { m_MacAddress = value; }
        }
        
        /// <summary>
        /// The string setters accept null. Writing null replaces the empty-string start, so readers
        /// can no longer skip a null check once a caller has done that.
        /// </summary>
        public string ModelNumber
        {
            get { return m_modelNumber; }
            set { m_modelNumber = value; }
        }

        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        public string AppFirmwareVersion
        {
            get { return m_appFirmwareVersion; }
            set { m_appFirmwareVersion = value; }
        }

        public string BootLoaderFirmwareVersion
        {
            get { return m_bootloaderFirmwareVersion; }
            set { m_bootloaderFirmwareVersion = value; }
        }

        public string AppRadioFirmwareVersion
        {
            get { return m_appRadioFirmwareVersion; }
            set { m_appRadioFirmwareVersion = value; }
        }

        public string HardwareRevision
        {
            get { return m_hardwareRevision; }
            set { m_hardwareRevision = value; }
        }

        /// <summary>
        /// The address, mask and gateway are plain text. This class does no parsing or format check
        /// on them.
        /// </summary>
        public string NetworkAddress
        {
            get { return m_networkAddress; }
            set { m_networkAddress = value; }
        }

        public string NetworkMask
        {
            get { return m_networkMask; }
            set { m_networkMask = value; }
        }

        public string GatewayAddress
        {
            get { return m_gatewayAddress; }
            set { m_gatewayAddress = value; }
        }

        public string PhoneDialOut
        {
            get { return m_phoneDialOut; }
            set { m_phoneDialOut = value; }
        }

        public string PhoneDialIn
        {
            get { return m_phoneDialIn; }
            set { m_phoneDialIn = value; }
        }

        public ConnectionTypeEnum ConnectionType
        {
            get { return m_connectionType; }
            set { m_connectionType = value; }
        }

        /// <summary>
        /// Exposes m_portNumber under a different name. It is an int with no range check, so a
        /// negative value or one above 65535 is stored unchanged.
        /// </summary>
        public int IPPortNumber
        {
            get { return m_portNumber; }
            set { m_portNumber = value; }
        }

        /// <summary>
        /// The fiber and wireless uplink flags are independent, and this class lets both be true at
        /// once.
        /// </summary>
        public bool UseFiberOpticUplink
        {
            get { return m_useFiberOpticUplink; }
            set { m_useFiberOpticUplink = value; }
        }

        public bool UseWirelessUplink
        {
            get { return m_useWirelessUplink; }
            set { m_useWirelessUplink = value; }
        }

        public ushort StandardVersion
        {
            get { return m_standardVersion; }
            set { m_standardVersion = value; }
        }

        /// <summary>
        /// Reads and writes m_stdCompliance, the same field behind StdCompliance. Clone copies that
        /// one field, so both names agree on a copy.
        /// </summary>
        public EnumHwLevel StandardCompliance
        {
            get { return m_stdCompliance; }
            set { m_stdCompliance = value; }
        }

        /// <summary>
        /// Second name for the same field as StandardCompliance. Writing through either property
        /// changes both.
        /// </summary>
        public EnumHwLevel StdCompliance
        {
            get { return m_stdCompliance; }
            set { m_stdCompliance = value; }
        }

        public EnumHwLevel ErrorCompliance
        {
            get { return m_errorCompliance; }
            set { m_errorCompliance = value; }
        }

        public EnumHwServerClass ServerClass
        {
            get { return m_serverClass; }
            set { m_serverClass = value; }
        }

        /// <summary>
        /// Backed by m_serverState, which starts at Normal.
        /// </summary>
        public EnumHwServerResetState ServerResetState
        {
            get { return m_serverState; }
            set { m_serverState = value; }
        }

        public ushort ServerTimeout
        {
            get { return m_serverTimeout; }
            set { m_serverTimeout = value; }
        }

        /// <summary>
        /// Oid1 and Oid2 are separate UInt16 values. Nothing here relates one to the other.
        /// </summary>
        public ushort Oid1
        {
            get { return m_oid1; }
            set { m_oid1 = value; }
        }

        public ushort Oid2
        {
            get { return m_oid2; }
            set { m_oid2 = value; }
        }

        /// <summary>
        /// Each baud flag is set on its own. CommBaudRate below is a separate number, and nothing
        /// here checks that it matches a flag marked supported.
        /// </summary>
        public EnumHwSupported CommBps2400Baud
        {
            get { return m_commBps2400Baud; }
            set { m_commBps2400Baud = value; }
        }

        public EnumHwSupported CommBps4800Baud
        {
            get { return m_commBps4800Baud; }
            set { m_commBps4800Baud = value; }
        }

        public EnumHwSupported CommBps9600Baud
        {
            get { return m_commBps9600Baud; }
            set { m_commBps9600Baud = value; }
        }

        public EnumHwSupported CommBps19200Baud
        {
            get { return m_commBps19200Baud; }
            set { m_commBps19200Baud = value; }
        }

        public EnumHwSupported CommBps38400Baud
        {
            get { return m_commBps38400Baud; }
            set { m_commBps38400Baud = value; }
        }

        public UInt16 ChangeOfValuePace
        {
            get { return m_changeOfValuePace; }
            set { m_changeOfValuePace = value; }
        }

        /// <summary>
        /// As a UInt16 this can hold 38400, but not any rate above 65535.
        /// </summary>
        public UInt16 CommBaudRate
        {
            get { return m_commBaudRate; }
            set { m_commBaudRate = value; }
        }

        public UInt16 CommTimeOut
        {
            get { return m_commTimeOut; }
            set { m_commTimeOut = value; }
        }

        public string ServerContact
        {
            get { return m_srvContact; }
            set { m_srvContact = value; }
        }

        public string ServerPhoneNumber
        {
            get { return m_srvPhNumbr; }
            set { m_srvPhNumbr = value; }
        }

        /// <summary>
        /// The backing field is declared right after this property rather than in the fields
        /// region. Its empty initializer runs before the constructor.
        /// </summary>
        public string SiteIdentifier
        {
            get { return m_str_sys_siteIdentifier; }
            set { m_str_sys_siteIdentifier = value; }
        }
        private string m_str_sys_siteIdentifier = "";

        public UInt16 TotalActiveAlarms
        {
            get { return m_val_sys_totalActiveAlarms; }
            set { m_val_sys_totalActiveAlarms = value; }
        }

        public UInt16 NumberOfBatteries
        {
            get { return m_val_bmc_numberOfBatteries; }
            set { m_val_bmc_numberOfBatteries = value; }
        }

        public UInt16 NumberOfInterTiers
        {
            get { return m_val_bmc_numberOfInterTiers; }
            set { m_val_bmc_numberOfInterTiers = value; }
        }

        public UInt16 Heartbeat
        {
            get { return m_val_lnk_heartbeat; }
            set { m_val_lnk_heartbeat = value; }
        }

        /// <summary>
        /// Unlike the file upload and download progress setters, this applies no cap at 100. Any
        /// UInt16 is stored.
        /// </summary>
        public UInt16 PersistentStorageAvailable
        {
            get { return m_val_lnk_pct_persistentStorageAvailable; }
            set { m_val_lnk_pct_persistentStorageAvailable = value; }
        }

        /// <summary>
        /// Stored as UTC and handed back in local time. Callers always read local time whatever
        /// kind they passed in.
        /// </summary>
        public DateTime SystemDateTime
        {
            get
            {
                // ToLocalTime returns a value with Local kind. If a caller writes back what it
                // read, the setter takes the Local branch and the same UTC instant is stored
                // again.
                return m_val_sys_tm_dateTime.ToLocalTime();
            }
            // For example, with a local offset of +02:00, 14:00 Local is stored as 12:00 UTC and
            // reads back as 14:00 Local. A Utc value is stored unchanged.
            set
            {
                // Unspecified kind is taken to be UTC already and is relabelled, not shifted. For
                // example, 12:00 Unspecified is stored as 12:00 UTC and reads back as 12:00 plus
                // the local offset.
                if (value.Kind == System.DateTimeKind.Utc)
                    m_val_sys_tm_dateTime = value;
                else if (value.Kind == System.DateTimeKind.Local)
                    m_val_sys_tm_dateTime = value.ToUniversalTime();
                else
                    m_val_sys_tm_dateTime = DateTime.SpecifyKind(value, System.DateTimeKind.Utc);
            }
        }

        public string EquipmentTagNumber
        {
            get { return m_str_lnk_equipmentTagNumber; }
            set { m_str_lnk_equipmentTagNumber = value; }
        }

        /// <summary>
        /// Same UTC storage and local read-back rule as SystemDateTime.
        /// </summary>
        public DateTime SetDateTime
        {
            get
            {
                // A stored Utc value is shifted to local time here. The constructor's Local
                // default is returned as it is.
                return m_val_lnk_tm_setDateTime.ToLocalTime();
            }
            // For example, with a local offset of -05:00, 08:00 Local is stored as 13:00 UTC and
            // reads back as 08:00 Local.
            set
            {
                // Unspecified kind is relabelled as UTC without any shift, as in SystemDateTime.
                if (value.Kind == System.DateTimeKind.Utc)
                    m_val_lnk_tm_setDateTime = value;
                else if (value.Kind == System.DateTimeKind.Local)
                    m_val_lnk_tm_setDateTime = value.ToUniversalTime();
                else
                    m_val_lnk_tm_setDateTime = DateTime.SpecifyKind(value, System.DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// The constructor does not set this, so it starts at TimeSpan.Zero, and Clone does not
        /// copy it. Nothing in this class works it out from the other date values.
        /// </summary>
        public TimeSpan DeltaDateTime
        {
            get { return m_val_lnk_tm_deltaDateTime; }
            set { m_val_lnk_tm_deltaDateTime = value; }
        }

        /// <summary>
        /// Unlike SystemDateTime and SetDateTime, this value is stored and returned exactly as
        /// given, with no kind conversion.
        /// </summary>
        public DateTime LinkerDateTime
        {
            // The constructor does not set this, so it starts at DateTime.MinValue with
            // Unspecified kind. Clone does not copy it, so a copy holds that default.
            get { return m_val_lnk_tm_linkerDateTime; }
            set { m_val_lnk_tm_linkerDateTime = value; }
        }

        /// <summary>
        /// Maps to m_LinkerSetup__st_lnk_configurationState, which starts at NotConfigured and is
        /// copied by Clone.
        /// </summary>
        public EnumLinkerConfigurationState LinkerConfigurationState
        {
            get { return m_LinkerSetup__st_lnk_configurationState; }
            set { m_LinkerSetup__st_lnk_configurationState = value; }
        }

        public EnumLinkerOperatingState LinkerOperatingState
        {
            get { return m_LinkerOperatingState; }
            set { m_LinkerOperatingState = value; }
        }

        /// <summary>
        /// These six update-progress properties store any UInt16, with no cap at 100 as
        /// FileUploadProgress and FileDownloadProgress have. Clone copies all six.
        /// </summary>
        public UInt16 Progress_LinkerApplicationUpdateProgress
        {
            get { return m_val_dsc_pct_linkerApplicationUpdateProgress; }
            set { m_val_dsc_pct_linkerApplicationUpdateProgress = value; }
        }

        public UInt16 Progress_BamApplicationUpdate
        {
            get { return m_val_dsc_pct_bamApplicationUpdateProgress; }
            set { m_val_dsc_pct_bamApplicationUpdateProgress = value; }
        }

        public UInt16 Progress_SamApplicationUpdate
        {
            get { return m_val_dsc_pct_samApplicationUpdateProgress; }
            set { m_val_dsc_pct_samApplicationUpdateProgress = value; }
        }

        public UInt16 Progress_LinkerRadioUpdate
        {
            get { return m_val_dsc_pct_linkerRadioUpdateProgress; }
            set { m_val_dsc_pct_linkerRadioUpdateProgress = value; }
        }

        public UInt16 Progress_BamRadioUpdate
        {
            get { return m_val_dsc_pct_bamRadioUpdateProgress; }
            set { m_val_dsc_pct_bamRadioUpdateProgress = value; }
        }

        public UInt16 Progress_SamRadioUpdate
        {
            get { return m_val_dsc_pct_samRadioUpdateProgress; }
            set { m_val_dsc_pct_samRadioUpdateProgress = value; }
        }

        // upload setting
        public UInt16 FileUploadProgress
        {
            get
            {
                // Starts at 0 because the constructor leaves the field at its default. Clone does
                // not copy it.
                return m_val_dsc_pct_FileUploadProgress;
            }
            // Values above 100 are clamped, so the stored percentage never exceeds 100. For
            // example, setting 150 stores 100.
            set
            {
                // Values from 0 to 100 pass through unchanged. For example, 42 is stored as 42.
                if (value < 0)
                    m_val_dsc_pct_FileUploadProgress = 0;
                else if (value > 100)
                    m_val_dsc_pct_FileUploadProgress = 100;
                else
                    m_val_dsc_pct_FileUploadProgress = value;
            }
        }
        /// <summary>
        /// Null until a caller assigns it. The constructor never creates one.
        /// </summary>
        private TransferFileCounts _TransferFileCount;
        /// <summary>
        /// The getter returns the object itself, so a caller that changes its counts changes them
        /// for this record too. Clone does not copy this reference, so a clone starts with null.
        /// </summary>
        public TransferFileCounts TransferFileCount
        {
            get { return _TransferFileCount; }
            set { _TransferFileCount = value; }
        }
        /// <summary>
        /// Plain counts with no checks, so FilesTransferred is not held to be at most TotalFiles.
        /// </summary>
        [Serializable()]
        public class TransferFileCounts
        {
            /// <summary>
            /// These public fields have no initializers, so a new instance starts with both counts
            /// at 0.
            /// </summary>
            public int TotalFiles;
            public int FilesTransferred;
        }
        public UInt16 FileDownloadProgress
        {
            get
            {
                return m_val_dsc_pct_FileDownloadProgress;
            }
            // Clamped to 100 the same way as FileUploadProgress. For example, 250 is stored as
            // 100.
            set
            {
                // Values from 0 to 100 pass through unchanged. The cap does not apply to the
                // downloaded-byte count or the file counts.
                if (value < 0)
                    m_val_dsc_pct_FileDownloadProgress = 0;
                else if (value > 100)
                    m_val_dsc_pct_FileDownloadProgress = 100;
                else
                    m_val_dsc_pct_FileDownloadProgress = value;
            }
        }
        /// <summary>
        /// The in-progress flags are separate from the percentages. Reaching 100 does not clear a
        /// flag, and setting a flag does not reset the percentage.
        /// </summary>
        public bool FileDownloadInProgress
        {
            get { return m_val_dsc_pct_FileDownloadInProgress; }
            set { m_val_dsc_pct_FileDownloadInProgress = value; }
        }
        public bool FileUploadInProgress
        {
            get { return m_val_dsc_pct_FileUploadInProgress; }
            set { m_val_dsc_pct_FileUploadInProgress = value; }
        }
        /// <summary>
        /// Null on a new record, because the constructor does not set it. Callers that compare or
        /// measure the name need a null check.
        /// </summary>
        public string FileUploadFileName
        {
            get { return m_val_dsc_pct_FileUploadFileName; }
            set { m_val_dsc_pct_FileUploadFileName = value; }
        }
        public string FileDownloadFileName
        {
            get { return m_val_dsc_pct_FileDownloadFileName; }
            set { m_val_dsc_pct_FileDownloadFileName = value; }
        }
        /// <summary>
        /// Held as UInt16, so the byte count stays within 0 to 65535.
        /// </summary>
        public UInt16 FileDownloadTotalBytesDownloaded
        {
            get { return m_val_dsc_pct_FileDownloadBytesDownloaded; }
            set { m_val_dsc_pct_FileDownloadBytesDownloaded = value; }
        }
        /// <summary>
        /// The file total and the current file index are independent UInt16 values. Nothing here
        /// keeps the index below the total or fixes whether it counts from 0 or 1.
        /// </summary>
        public UInt16 FileDownloadTotalNumberOfFilesInDownload
        {
            get { return m_val_dsc_pct_FileDownloadTotalNumberOfFilesInDownload; }
            set { m_val_dsc_pct_FileDownloadTotalNumberOfFilesInDownload = value; }
        }
        public UInt16 FileDownloadCurrentFileBeingDownloadedIndex
        {
            get { return m_val_dsc_pct_FileDownloadCurrentFileBeingDownloadedIndex; }
            set { m_val_dsc_pct_FileDownloadCurrentFileBeingDownloadedIndex = value; }
        }
        /// <summary>
        /// The total sizes are UInt32, so they can hold up to 4294967295. That is wider than the
        /// UInt16 downloaded-byte count above.
        /// </summary>
        public UInt32 FileUploadTotalSize
        {
            get { return m_val_dsc_pct_FileUploadSize; }
            set { m_val_dsc_pct_FileUploadSize = value; }
        }
        public UInt32 FileDownloadTotalSize
        {
            get { return m_val_dsc_pct_FileDownloadSize; }
            set { m_val_dsc_pct_FileDownloadSize = value; }
        }
        /// <summary>
        /// BAM/SAM strings
        /// </summary>
        public UInt16 BamSamUpgradeProgress
        {
            // Stored with no cap at 100. Clone does not copy this or the in-progress flag, so a
            // clone starts at 0 and not in progress.
            get { return m_val_dsc_pct_BamSamUpgradeProgress; }
            set { m_val_dsc_pct_BamSamUpgradeProgress = value; }
        }
        public bool BamSamUpgradeInProgress
        {
            get { return m_val_dsc_pct_BamSamUpgradeInProgress; }
            set { m_val_dsc_pct_BamSamUpgradeInProgress = value; }
        }
        // ok are you bdsu 2500 or 11 series
        public bool bIsBdsuLinker
        {
            // Set to true by the constructor and copied by Clone.
            get { return m_bIsBdsuLinker; }
            set { m_bIsBdsuLinker = value; }
        }

        /// <summary>
        /// The front panel state, test type and test status start at their enums' zero value. Clone
        /// copies all three.
        /// </summary>
        public EnumDiagnostics_FrontPanelState diagFrontPanelState
        {
            get { return m_diagFrontPanelState; }
            set { m_diagFrontPanelState = value; }
        }

        public EnumDiagnostics_TestType diagTestType
        {
            get { return m_diagTestType; }
            set { m_diagTestType = value; }
        }

        public EnumDiagnostics_TestStatus diagTestStatus
        {
            get { return m_diagTestStatus; }
            set { m_diagTestStatus = value; }
        }

        /// <summary>
        /// Starts as Unchecked and is copied by Clone, as is discoverResponse.
        /// </summary>
        public EnumCommissionState commissionState
        {
            get { return m_commissionState; }
            set { m_commissionState = value; }
        }

        public EnumDiscoverResponse discoverResponse
        {
            get { return m_discoverResponse; }
            set { m_discoverResponse = value; }
        }

        /// <summary>
        /// The text names the current test type, not the one passed in. The argument only decides
        /// the suffix. The flag test is true when every bit of testType is set in the current type,
        /// so a zero testType always gives " on".
        /// </summary>
        public string DiagnosticTestCurrentStateText(EnumDiagnostics_TestType testType)
        {
            // The name comes from the stored test type. If the stored value holds more than one
            // test type, the text is "Unknown Diagnostic Test (n)" followed by the suffix.
            string retMsg = DiagnosticTestTypeText(m_diagTestType);
            string postfix = String.Empty;

            // Bitwise check, so several test types can be set at once in the current value.
            if ((m_diagTestType & testType) == testType)
            {
                // Reached when every bit of testType is set in the stored type. For example, a
                // stored LEDTest queried with LEDTest gives "LED Test on".
                postfix = " on";
            }
            else
            {
                // Reached when testType has a bit the stored type lacks. For example, a stored
                // LEDTest queried with a CriticalRelay value that has such a bit gives "LED Test
                // off".
                postfix = " off";
            }

            // The suffix carries its own leading space, so the result is the name, a space, then
            // on or off.
            return retMsg + postfix;
        }

        public string diagTestTypeText
        {
            // Read-only and recomputed on every read, so it changes only when diagTestType is set.
            get { return DiagnosticTestTypeText(m_diagTestType); }
        }

        /// <summary>
        /// Only the six single test types have names. Any combined or unlisted value falls to the
        /// default case and shows its number. For example, a value of 12 gives "Unknown Diagnostic
        /// Test (12)".
        /// </summary>
        public static string DiagnosticTestTypeText(EnumDiagnostics_TestType testType)
        {
            // This empty start value is always replaced, because the default case catches every
            // value the switch does not name.
            string retMsg = String.Empty;

            switch(testType)
            {
                case EnumDiagnostics_TestType.CriticalRelay:
                    retMsg = "Critical Relay";
                    break;
                case EnumDiagnostics_TestType.MaintenanceRelay:
                    retMsg = "Maintenance Relay";
                    break;
                case EnumDiagnostics_TestType.HWFailureRelay:
                    retMsg = "Hardware Failure Relay";
                    break;
                case EnumDiagnostics_TestType.LEDTest:
                    retMsg = "LED Test";
                    break;
                case EnumDiagnostics_TestType.InitiateNetworkCheck:
                    retMsg = "Initiate Network Check";
                    break;
                case EnumDiagnostics_TestType.TerminateNetworkCheck:
                    retMsg = "Terminate Network Check";
                    break;
                default:
                    // Casting to int shows the raw number rather than an enum name, so unnamed and
                    // combined values all get the same numeric format.
                    retMsg = String.Format("Unknown Diagnostic Test ({0})", (int)testType);
                    break;
            }

            return retMsg;
        }

        #endregion

        #region Class Fields

        private string m_modelNumber;
        private string m_serialNumber;
        private string m_appFirmwareVersion;
        private string m_bootloaderFirmwareVersion;
        private string m_appRadioFirmwareVersion;
        private string m_hardwareRevision;
        private string m_networkAddress;
        /// <summary>
        /// Backing field for IPPortNumber.
        /// </summary>
        private Int32 m_portNumber;
        private string m_networkMask;
        private string m_gatewayAddress;
        private string m_phoneDialOut;
        private string m_phoneDialIn;
        private ConnectionTypeEnum m_connectionType;
        private bool m_useFiberOpticUplink;
        private bool m_useWirelessUplink;
        private UInt16 m_standardVersion;
        private EnumHwLevel m_stdCompliance;
        private EnumHwLevel  m_errorCompliance;
        private EnumHwServerClass m_serverClass;
        private EnumHwServerResetState m_serverState;
        private UInt16 m_serverTimeout;
        private UInt16 m_oid1;
        private UInt16 m_oid2;
        private EnumHwSupported m_commBps2400Baud;
        private EnumHwSupported m_commBps4800Baud;
        private EnumHwSupported m_commBps9600Baud;
        private EnumHwSupported m_commBps19200Baud;
        private EnumHwSupported m_commBps38400Baud;
        private UInt16 m_changeOfValuePace; 
        private UInt16 m_commBaudRate; 
        private UInt16 m_commTimeOut;
        private string m_srvContact;
        private string m_srvPhNumbr;
		private UInt16 m_val_sys_totalActiveAlarms;
		private UInt16 m_val_bmc_numberOfBatteries;
		private UInt16 m_val_bmc_numberOfInterTiers;
		private UInt16 m_val_lnk_heartbeat;
		private UInt16 m_val_lnk_pct_persistentStorageAvailable;
		/// <summary>
		/// After any write through SystemDateTime this holds Utc kind. Before one, it holds the
		/// constructor's Local value.
		/// </summary>
		private DateTime m_val_sys_tm_dateTime;
        private string m_str_lnk_equipmentTagNumber;
		/// <summary>
		/// Follows the same rule as m_val_sys_tm_dateTime, through SetDateTime: Utc kind after a
		/// write, Local before one.
		/// </summary>
		private DateTime m_val_lnk_tm_setDateTime;

        /// <summary>
        /// Has no constructor value and is not copied by Clone.
        /// </summary>
        private DateTime m_val_lnk_tm_linkerDateTime;
        private TimeSpan m_val_lnk_tm_deltaDateTime;
        private EnumLinkerConfigurationState m_LinkerSetup__st_lnk_configurationState;
        private UInt16 m_val_mon_LEDStatus;
        private EnumLinkerOperatingState m_LinkerOperatingState;
        private UInt16 m_val_dsc_pct_linkerApplicationUpdateProgress;
        private UInt16 m_val_dsc_pct_bamApplicationUpdateProgress;
		private UInt16 m_val_dsc_pct_samApplicationUpdateProgress;
        private UInt16 m_val_dsc_pct_linkerRadioUpdateProgress;
        private UInt16 m_val_dsc_pct_bamRadioUpdateProgress;
        private UInt16 m_val_dsc_pct_samRadioUpdateProgress;
        private bool m_bIsBdsuLinker;
        private EnumDiagnostics_FrontPanelState m_diagFrontPanelState;

        // These items are not saved to seal, but have to be kept across 
        //the life of the session.
        private UInt16 m_NetworkNumber;
        private byte m_MacAddress;

        /// <summary>
        /// DiagnosticTestCurrentStateText compares this bitwise, so it may hold several test types
        /// at once. Only single named values get readable text.
        /// </summary>
        private EnumDiagnostics_TestType m_diagTestType;
        private EnumDiagnostics_TestStatus m_diagTestStatus;
        private EnumCommissionState m_commissionState;
        private EnumDiscoverResponse m_discoverResponse;

        //Upload progress
        private UInt16 m_val_dsc_pct_FileUploadProgress;

        /// <summary>
        /// Written only through the capping setter in this class, so it stays within 0 to 100.
        /// </summary>
        private UInt16 m_val_dsc_pct_FileDownloadProgress;
        private UInt16 m_val_dsc_pct_FileDownloadBytesDownloaded;

        private UInt16 m_val_dsc_pct_FileDownloadTotalNumberOfFilesInDownload;
        private UInt16 m_val_dsc_pct_FileDownloadCurrentFileBeingDownloadedIndex;
        private UInt32 m_val_dsc_pct_FileUploadSize;
        private UInt32 m_val_dsc_pct_FileDownloadSize;

        private bool m_val_dsc_pct_FileDownloadInProgress;
        private bool m_val_dsc_pct_FileDownloadIsMultipleFiles;
        private bool m_val_dsc_pct_FileUploadInProgress;
        /// <summary>
        /// The two file-name fields are the only strings the constructor leaves null.
        /// </summary>
        private string m_val_dsc_pct_FileUploadFileName;
        private string m_val_dsc_pct_FileDownloadFileName;

        //BAM/SAM strings firmware transfer items
        private UInt16 m_val_dsc_pct_BamSamUpgradeProgress;
        private bool m_val_dsc_pct_BamSamUpgradeInProgress;
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds a new record field by field. Fields not assigned here keep the values the
        /// constructor gives them, not the source's values. Strings are shared by reference, which
        /// is harmless because strings are immutable.
        /// </summary>
        public object Clone()
        {
            // Starting from the constructor means every field skipped below reads as it would on a
            // brand-new record. The assignments that follow then overwrite the copied fields.
            HardwareData retVal = new HardwareData();
            
            // Private fields are written directly, so the date fields skip the UTC conversion in
            // the setters.
            retVal.m_modelNumber = this.m_modelNumber;
            retVal.m_serialNumber = this.m_serialNumber;
            retVal.m_appFirmwareVersion = this.m_appFirmwareVersion;
            retVal.m_bootloaderFirmwareVersion = this.m_bootloaderFirmwareVersion;
            retVal.m_appRadioFirmwareVersion = this.m_appRadioFirmwareVersion;
            retVal.m_hardwareRevision= this.m_hardwareRevision;
            retVal.m_networkAddress = this.m_networkAddress;
            retVal.m_networkMask = this.m_networkMask;
            retVal.m_gatewayAddress = this.m_gatewayAddress;
            retVal.m_phoneDialOut = this.m_phoneDialOut;
            retVal.m_phoneDialIn = this.m_phoneDialIn;
            retVal.m_portNumber = this.m_portNumber;
            retVal.m_connectionType = this.m_connectionType;
            retVal.m_useFiberOpticUplink = this.m_useFiberOpticUplink;
            retVal.m_useWirelessUplink = this.m_useWirelessUplink;
            // LinkerOperatingState is copied here among the connection fields. Where it sits in
            // the list makes no difference.
            retVal.m_LinkerOperatingState = this.m_LinkerOperatingState;
            retVal.m_standardVersion = this.m_standardVersion;
            retVal.m_stdCompliance = this.m_stdCompliance;
            retVal.m_errorCompliance  = this.m_errorCompliance;
            retVal.m_serverClass = this.m_serverClass;
            retVal.m_serverState= this.m_serverState;
            retVal.m_serverTimeout = this.m_serverTimeout;
            retVal.m_oid1 = this.m_oid1;
            retVal.m_oid2 = this.m_oid2;
            retVal.m_commBps2400Baud = this.m_commBps2400Baud;
            retVal.m_commBps4800Baud = this.m_commBps4800Baud;
            retVal.m_commBps9600Baud = this.m_commBps9600Baud;
            retVal.m_commBps19200Baud = this.m_commBps19200Baud;
            retVal.m_commBps38400Baud = this.m_commBps38400Baud;
            retVal.m_changeOfValuePace = this.m_changeOfValuePace;
            retVal.m_commBaudRate = this.m_commBaudRate;
            retVal.m_commTimeOut = this.m_commTimeOut;
            retVal.m_srvContact = this.m_srvContact;
            retVal.m_srvPhNumbr = this.m_srvPhNumbr;

            retVal.m_str_sys_siteIdentifier = this.m_str_sys_siteIdentifier;
            retVal.m_val_sys_totalActiveAlarms = this.m_val_sys_totalActiveAlarms;
            retVal.m_val_bmc_numberOfBatteries = this.m_val_bmc_numberOfBatteries;
            retVal.m_val_bmc_numberOfInterTiers = this.m_val_bmc_numberOfInterTiers;
            retVal.m_val_lnk_heartbeat = this.m_val_lnk_heartbeat;
            retVal.m_val_lnk_pct_persistentStorageAvailable = this.m_val_lnk_pct_persistentStorageAvailable;
            // The raw field is copied, so the copy keeps the same instant and DateTime kind as the
            // source.
            retVal.m_val_sys_tm_dateTime = this.m_val_sys_tm_dateTime;
            retVal.m_str_lnk_equipmentTagNumber = this.m_str_lnk_equipmentTagNumber;
            // A raw copy, as with the system date above, so the copy has the same instant and kind
            // as the source.
            retVal.m_val_lnk_tm_setDateTime = this.m_val_lnk_tm_setDateTime;
            retVal.m_LinkerSetup__st_lnk_configurationState = this.m_LinkerSetup__st_lnk_configurationState;
            // LED status has no property, so this line and the constructor are its only writers
            // shown.
            retVal.m_val_mon_LEDStatus = this.m_val_mon_LEDStatus;

            retVal.m_val_dsc_pct_linkerApplicationUpdateProgress = this.m_val_dsc_pct_linkerApplicationUpdateProgress;
            retVal.m_val_dsc_pct_bamApplicationUpdateProgress = this.m_val_dsc_pct_bamApplicationUpdateProgress;
            retVal.m_val_dsc_pct_samApplicationUpdateProgress = this.m_val_dsc_pct_samApplicationUpdateProgress;
            retVal.m_val_dsc_pct_linkerRadioUpdateProgress = this.m_val_dsc_pct_linkerRadioUpdateProgress;
            retVal.m_val_dsc_pct_bamRadioUpdateProgress = this.m_val_dsc_pct_bamRadioUpdateProgress;
            retVal.m_val_dsc_pct_samRadioUpdateProgress = this.m_val_dsc_pct_samRadioUpdateProgress;
            retVal.m_bIsBdsuLinker = this.m_bIsBdsuLinker;

            // The session-only network number and MAC address are carried over too.
            retVal.m_NetworkNumber = m_NetworkNumber;
            retVal.m_MacAddress = m_MacAddress;

            // All three diagnostic values are copied, so DiagnosticTestCurrentStateText and
            // diagTestTypeText give the same text on the copy.
            retVal.m_diagFrontPanelState = this.m_diagFrontPanelState;
            retVal.m_diagTestStatus = this.m_diagTestStatus;
            retVal.m_diagTestType = this.m_diagTestType;
            retVal.m_commissionState = this.m_commissionState;
            retVal.m_discoverResponse = this.m_discoverResponse;
            // Not assigned above are LinkerDateTime, DeltaDateTime, the file upload and download
            // fields, TransferFileCount and the BAM/SAM upgrade fields. The copy therefore holds
            // 0, false, null or the default date or TimeSpan for them.
            return retVal;
        }

        #endregion
    }
}
