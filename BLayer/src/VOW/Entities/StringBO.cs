/*
 * A business object for one battery string, built on BaseBO over StringData. It adds alarm,
 * startup/engineer and logging-configuration sub-data, state flags, a parent battery reference,
 * history date lists and discharge history sets. The BAM/SAM add and remove properties and the
 * alarm-reset and history-capture properties act as one pending server request. Each setter clears
 * the competing values and records its own kind in m_ServerRequest, which callers read back
 * through GetServerRequest. Clone gives the copy a fresh node ID and cloned sub-data, but it does
 * not carry over runtime-only state.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BLayer.VOW.Entities;

namespace BLayer.VOW.Entities
{
    [Serializable()]
    public class StringBO : BaseBO<StringData>
    {
        /// <summary>
        /// Each of the four BAM/SAM request setters zeroes the other three, so at most one of these
        /// fields is non-zero. For example, setting Add_BamRequest = 3 and then RemoveSamRequest =
        /// 2 leaves Add_BamRequest at 0 and RemoveSamRequest at 2, with RemoveSam as the request.
        /// </summary>
        private ushort m_Add_BamRequest = 0;
        private ushort m_Add_SamRequest = 0;
        private ushort m_Remove_BamRequest = 0;
        private ushort m_Remove_SamRequest = 0;
        private bool m_batteryStringAlarmReset = false;
        /// <summary>
        /// Records which request setter ran last. Only Initialize puts it back to None.
        /// </summary>
        private EnumStringServerRequest m_ServerRequest = EnumStringServerRequest.None;
        private EnumStringCaptureHistory m_CaptureStrHistValues = EnumStringCaptureHistory.NoRequest;
        private StringAlarmData m_alarmData = null;
        private StringStartupEngineerData m_stringStartupEngData = null;
        private StringLoggingConfigData m_loggingConfigData = null;
        private Enum_BatteryStringStateFlags m_stateFlags = Enum_BatteryStringStateFlags.Unknown;
        private List<DateTime> m_StringHistoryDates = null;
        private List<DateTime> m_StringResistanceHistoryDates = null;
        /// <summary>
        /// Neither constructor sets this, so it stays null until BatteryBOParent is assigned.
        /// </summary>
        BatteryBO m_parent = null;
        public StringBO()
        {
            // Both constructors run Initialize, so the sub-data objects and lists are non-null as
            // soon as construction finishes.
            Initialize();
        }
        /// <summary>
        /// The base constructor runs first with the manager and data. Initialize then resets this
        /// class's own state.
        /// </summary>
        public StringBO(IVOWMgr vowMgr, StringData data)
            : base(vowMgr, data)
        {
            Initialize();
        }

        /// <summary>
        /// Creates fresh, empty sub-data objects and lists and resets the scalar state. The setters
        /// accept any value, including null, so these getters return non-null only until a caller
        /// replaces them.
        /// </summary>
        void Initialize()
        {
            m_stateFlags = Enum_BatteryStringStateFlags.Unknown;
            m_ServerRequest = EnumStringServerRequest.None;
            m_Add_BamRequest = 0;
            m_Add_SamRequest = 0;
            m_Remove_BamRequest = 0;
            m_Remove_SamRequest = 0;
            m_batteryStringAlarmReset = false;
            m_CaptureStrHistValues = EnumStringCaptureHistory.NoRequest;
            m_alarmData = new StringAlarmData();
            m_stringStartupEngData = new StringStartupEngineerData();
            m_loggingConfigData = new StringLoggingConfigData();
            m_StringHistoryDates = new List<DateTime>();
            m_StringResistanceHistoryDates = new List<DateTime>();
            // The auto-property has no initializer, so this is where it first gets a list.
            DischargeHistoryDetailCollection = new List<DischargeHistoryDetailDataSet>();
        }

        /// <summary>
        /// the string's alarm data.
        /// </summary>
        public StringAlarmData AlarmData
        {
            get
            {
                return m_alarmData;
            }
            set
            {
                m_alarmData = value;
            }
        }

        /// <summary>
        /// the string's startup and engineer display  data.
        /// </summary>
        public StringStartupEngineerData StartupEngineerData
        {
            get
            {
                return m_stringStartupEngData;
            }
            set
            {
                m_stringStartupEngData = value;
            }
        }

        /// <summary>
        /// the string's logging configuration data.
        /// </summary>
        public StringLoggingConfigData LoggingConfigData
        {
            get
            {
                return m_loggingConfigData;
            }
            set
            {
                m_loggingConfigData = value;
            }
        }

        /// <summary>
        /// the state flags of the string.
        /// </summary>
        [XmlIgnore]
        public Enum_BatteryStringStateFlags StateFlags
        {
            get
            {
                return m_stateFlags;
            }
            set
            {
                m_stateFlags = value;
            }
        }

        /// <summary>
        /// the string's battery  bo.
        /// </summary>
        [XmlIgnore]
        public BatteryBO BatteryBOParent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
            }
        }

        /// <summary>
        /// Request for an additional BAM to the battery string.
        /// The value is in BAM position: there is no added BAM with 0.
        /// </summary>
        [XmlIgnore]
        public ushort Add_BamRequest
        {
            get
            {
                return m_Add_BamRequest;
            }
            // Whatever value is passed, including 0, AddBam is recorded as the pending request.
            // The alarm-reset flag and the capture setting are left unchanged.
            set
            {
                m_Add_SamRequest = 0;
                m_Remove_BamRequest = 0;
                m_Remove_SamRequest = 0;
                m_Add_BamRequest = value;
                m_ServerRequest = EnumStringServerRequest.AddBam;
            }
        }

        /// <summary>
        /// Request for an additional SAM to the battery string.
        /// The value is the new SAM number.
        /// </summary>
        [XmlIgnore]
        public ushort Add_SamRequest
        {
            get
            {
                return m_Add_SamRequest;
            }
            // Same pattern as Add_BamRequest: the other three counts are cleared and AddSam is
            // recorded.
            set
            {
                m_Add_BamRequest = 0;
                m_Remove_BamRequest = 0;
                m_Remove_SamRequest = 0;
                m_Add_SamRequest = value;
                m_ServerRequest = EnumStringServerRequest.AddSam;
            }
        }

        /// <summary>
        /// Request for removing a BAM to the battery string.
        /// The value is in BAM position: there is no removed BAM with 0.
        /// </summary>
        [XmlIgnore]
        public ushort RemoveBamRequest
        {
            get
            {
                return m_Remove_BamRequest;
            }
            // Clears the add requests and the SAM removal, then records RemoveBam.
            set
            {
                m_Add_BamRequest = 0;
                m_Add_SamRequest = 0;
                m_Remove_SamRequest = 0;
                m_Remove_BamRequest = value;
                m_ServerRequest = EnumStringServerRequest.RemoveBam;
            }
        }

        /// <summary>
        /// Request for removing a Sam to the battery string.
        /// The value is the remove SAM number: there is no removed SAM with 0.
        /// </summary>
        [XmlIgnore]
        public ushort RemoveSamRequest
        {
            get
            {
                return m_Remove_SamRequest;
            }
            // Clears the other three counts, then records RemoveSam.
            set
            {
                m_Add_BamRequest = 0;
                m_Add_SamRequest = 0;
                m_Remove_BamRequest = 0;
                m_Remove_SamRequest = value;
                m_ServerRequest = EnumStringServerRequest.RemoveSam;
            }
        }

        /// <summary>
        /// Clears all four BAM/SAM counts and records batteryStringAlarmReset as the request, even
        /// when the value is false. The BAM/SAM setters do not clear this flag.
        /// </summary>
        [XmlIgnore]
        public bool BatteryStringAlarmReset
        {
            get
            {
                return m_batteryStringAlarmReset;
            }
            set
            {
                m_Add_BamRequest = 0;
                m_Add_SamRequest = 0;
                m_Remove_BamRequest = 0;
                m_Remove_SamRequest = 0;
                m_batteryStringAlarmReset = value;
                m_ServerRequest = EnumStringServerRequest.batteryStringAlarmReset;
            }
        }

        /// <summary>
        /// Clears the four counts and the alarm-reset flag, then records
        /// AllowManualStrValHistCapture as the request for any value passed.
        /// </summary>
        [XmlIgnore]
        public EnumStringCaptureHistory CaptureStingrHistoryValues
        {
            get
            {
                return m_CaptureStrHistValues;
            }
            set
            {
                m_Add_BamRequest = 0;
                m_Add_SamRequest = 0;
                m_Remove_BamRequest = 0;
                m_Remove_SamRequest = 0;
                m_batteryStringAlarmReset = false;
                m_ServerRequest = EnumStringServerRequest.AllowManualStrValHistCapture;
                m_CaptureStrHistValues = value;
            }
        }

        /// <summary>
        /// Read-only. It reflects the most recent request setter, or None if none has been called
        /// since Initialize.
        /// </summary>
        [XmlIgnore]
        public EnumStringServerRequest GetServerRequest
        {
            get
            {
                return m_ServerRequest;
            }
        }
        /// <summary>
        /// Marked XmlIgnore, so XML serialization does not write these dates. The same applies to
        /// the resistance history dates below.
        /// </summary>
        [XmlIgnore]
        public List<DateTime> StringHistoryDates
        {
            get
            {
                return m_StringHistoryDates;
            }
            set
            {
                m_StringHistoryDates = value;
            }
        }
        [XmlIgnore]
        public List<DateTime> StringResistanceHistoryDates
        {
            get
            {
                return m_StringResistanceHistoryDates;
            }
            set
            {
                m_StringResistanceHistoryDates = value;
            }
        }
        /// <summary>
        /// Returns a Deep Clone of this instance
        /// </summary>
        public override object Clone()
        {

            // The object initializer runs after the parameterless constructor, so these cloned
            // values replace the objects Initialize created. The copy gets a new NodeID through
            // Guid.NewGuid and shares the same VOWMgr reference. State flags, pending requests,
            // the parent, the history date lists and the discharge sets are not copied, so they
            // keep their Initialize defaults.
            return new StringBO()
                       {
                           NodeID = Guid.NewGuid(),
                           NodeName = NodeName,
                           NodeCaption = NodeCaption,
                           VOWMgr = VOWMgr,
                           Data = (StringData)Data.Clone(),
                           AlarmData = (StringAlarmData)AlarmData.Clone(),
                           StartupEngineerData = (StringStartupEngineerData)StartupEngineerData.Clone(),
                           LoggingConfigData = (StringLoggingConfigData)LoggingConfigData.Clone()
                       };
        }
        /// <summary>
        /// Set to an empty list by Initialize. Marked XmlIgnore, so XML serialization skips it.
        /// </summary>
        [XmlIgnore]
        public List<DischargeHistoryDetailDataSet> DischargeHistoryDetailCollection { get; set; }
       
    }
}
