/*
 * Holds a string's logging configuration as plain fields: historical and resistance time
 * remaining, log control, day, interval and time of day, plus the resistance test frequency and
 * mode. It implements IVOWNodeData so it can serve as node data, and ICloneable through a
 * field-by-field copy. Unlike StringSetupLoggingClass, its setters raise no events and store
 * values without checks.
 */
using System;

namespace BLayer.VOW.Entities
{
    [Serializable()]
    public class StringLoggingConfigData : IVOWNodeData, ICloneable
    {
        #region Ctr
        /// <summary>
        /// Sets every field explicitly: logging disabled for both kinds, all numeric values 0,
        /// resistance test at Hz60 in Average mode.
        /// </summary>
        public StringLoggingConfigData() 
        {
            m_historicalDataTimeRemaingUntilLog = 0;
            m_resistanceDataTimeRemaingUntilLog = 0;
            m_historicalLogControl = Enum_StringLogControl.Disabled;
            m_historicalLogDay = 0;
            m_historicalLogInterval = 0;
            m_historicalLogTimeOfDay = 0;
            m_resistanceTestFrequency = Enum_StringResistanceTestFrequency.Hz60;
            m_resistanceTestMode = Enum_StringResistanceTestMode.Average;
            m_resistanceTestLogControl = Enum_StringLogControl.Disabled; 
            m_resistanceLogDay = 0;
            m_resistanceLogInterval = 0;
            m_resistanceLogTimeOfDay = 0;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Numeric fields are ushort, 0 to 65535; the class attaches no units to them.
        /// </summary>
        ushort                          m_historicalDataTimeRemaingUntilLog;
        ushort                          m_resistanceDataTimeRemaingUntilLog;
        /// <summary>
        /// Separate log controls let historical and resistance logging be enabled independently.
        /// </summary>
        Enum_StringLogControl           m_historicalLogControl;
        ushort                          m_historicalLogDay;
        ushort                          m_historicalLogInterval;
        ushort                          m_historicalLogTimeOfDay;
        Enum_StringResistanceTestFrequency    m_resistanceTestFrequency;
        Enum_StringResistanceTestMode   m_resistanceTestMode;
        Enum_StringLogControl           m_resistanceTestLogControl;
        ushort                          m_resistanceLogDay;
   	    ushort                          m_resistanceLogInterval;
	    ushort                          m_resistanceLogTimeOfDay;

        #endregion

        #region Public Properties
        /// <summary>
        /// Plain accessor; like the others below, it stores the value as given with no range check
        /// or change notification.
        /// </summary>
        public ushort HistoricalDataTimeRemaingUntilLog
        {
            get
            {
                return m_historicalDataTimeRemaingUntilLog;
            }
            set
            {
                m_historicalDataTimeRemaingUntilLog = value;
            }
        }

        /// <summary>
        /// Time remaining is held as a count, separate from the schedule fields, and is copied by
        /// Clone like any other field.
        /// </summary>
        public ushort ResistanceDataTimeRemaingUntilLog
        {
            get
            {
                return m_resistanceDataTimeRemaingUntilLog;
            }
            set
            {
                m_resistanceDataTimeRemaingUntilLog = value;
            }
        }
        public Enum_StringLogControl HistoricalLogControl
        {
            get
            {
                return m_historicalLogControl;
            }
            set
            {
                m_historicalLogControl = value;
            }
        }
        /// <summary>
        /// Any ushort is accepted, including 0, the constructor default; nothing limits it to days
        /// of a month.
        /// </summary>
        public ushort HistoricalLogDay
        {
            get
            {
                return m_historicalLogDay;
            }
            set
            {
                m_historicalLogDay = value;
            }
        }
        public ushort HistoricalLogInterval
        {
            get
            {
                return m_historicalLogInterval;
            }
            set
            {
                m_historicalLogInterval = value;
            }
        }
        /// <summary>
        /// Time of day is a ushort with no conversion here; its encoding is left to the code that
        /// reads it.
        /// </summary>
        public ushort HistoricalLogTimeOfDay
        {
            get
            {
                return m_historicalLogTimeOfDay;
            }
            set
            {
                m_historicalLogTimeOfDay = value;
            }
        }
        public Enum_StringResistanceTestFrequency ResistanceTestFrequency
        {
            get
            {
                return m_resistanceTestFrequency;
            }
            set
            {
                m_resistanceTestFrequency = value;
            }
        }
        /// <summary>
        /// Resistance mode defaults to Average; the property stores whatever member is assigned.
        /// </summary>
        public Enum_StringResistanceTestMode ResistanceTestMode
        {
            get
            {
                return m_resistanceTestMode;
            }
            set
            {
                m_resistanceTestMode = value;
            }
        }
        public Enum_StringLogControl ResistanceTestLogControl
        {
            get
            {
                return m_resistanceTestLogControl;
            }
            set
            {
                m_resistanceTestLogControl = value;
            }
        }
        public ushort ResistanceLogDay
        {
            get
            {
                return m_resistanceLogDay;
            }
            set
            {
                m_resistanceLogDay = value;
            }
        }
        /// <summary>
        /// Interval and time-of-day fields coexist for each log kind; this class does not enforce
        /// that only one is used.
        /// </summary>
        public ushort ResistanceLogInterval
        {
            get
            {
                return m_resistanceLogInterval;
            }
            set
            {
                m_resistanceLogInterval = value;
            }
        }
        public ushort ResistanceLogTimeOfDay
        {
            get
            {
                return m_resistanceLogTimeOfDay;
            }
            set
            {
                m_resistanceLogTimeOfDay = value;
            }
        }
 
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds a new instance, whose constructor sets defaults, then overwrites all twelve
        /// fields from this one in the object initializer; private fields are reachable there
        /// because the code is inside the same class. Any field added to the class must also be
        /// listed here, or the clone gets the constructor default for it.
        /// </summary>
        public object Clone()
        {
            return (new StringLoggingConfigData 
            {
                m_historicalDataTimeRemaingUntilLog = this.m_historicalDataTimeRemaingUntilLog ,
                m_resistanceDataTimeRemaingUntilLog = this.m_resistanceDataTimeRemaingUntilLog , 
                m_historicalLogControl = this.m_historicalLogControl , 
                m_historicalLogDay = this.m_historicalLogDay , 
                m_historicalLogInterval = this.m_historicalLogInterval , 
                m_historicalLogTimeOfDay = this.m_historicalLogTimeOfDay , 
                m_resistanceTestFrequency = this.m_resistanceTestFrequency , 
                m_resistanceTestMode = this.m_resistanceTestMode , 
                m_resistanceTestLogControl = this.m_resistanceTestLogControl , 
                m_resistanceLogDay = this.m_resistanceLogDay , 
                m_resistanceLogInterval = this.m_resistanceLogInterval , 
                m_resistanceLogTimeOfDay = this.m_resistanceLogTimeOfDay , 
            });
        }

        #endregion
    }
}
