/*
 * Holds string logging settings: whether historical and resistance logging are on, the logging
 * mode, day of month, log times and time remaining. Every property setter stores its value and
 * then raises OnValueChanged, even when the new value equals the old one. OnCommitButton is raised
 * separately, only when FireOnCommitButton is called. App creates one instance and exposes it as
 * LoggingHistRes.
 */
using System;
using BLayer.VOW.Entities;

namespace BLayer.Misc
{
    public class StringSetupLoggingClass
    {
        public StringSetupLoggingClass()
        {
        }
        #region Delegate

        /// <summary>
        /// Public delegate fields, not events, so any holder can replace or invoke them; assigning
        /// with = drops handlers added earlier.
        /// </summary>
        public EventHandler OnCommitButton;
        public EventHandler OnValueChanged;
        #endregion
        #region Fields

        bool _bEnableHistoricalLog = false;
        bool _bEnableResistanceLog = false;
        EnumLoggingMode _LoggingMode = EnumLoggingMode.AbsoluteDateTime;
        /// <summary>
        /// Days of month start at 1; setters accept any int without a range check.
        /// </summary>
        int _HistoricalLogDayofMonth = 1;
        int _ResistanceLogDayofMonth = 1;

        #endregion
        #region Properties
        public bool bEnableHistoricalLog
        {
            get
            {
                return _bEnableHistoricalLog;
            }
            set
            {
                _bEnableHistoricalLog = value;
                FireOnValueChanged();
            }
        }

        public bool bEnableResistanceLog
        {
            get
            {
                return _bEnableResistanceLog;
            }
            set
            {
                _bEnableResistanceLog = value;
                FireOnValueChanged();
            }
        }

        public EnumLoggingMode LoggingMode
        {
            get
            {
                return _LoggingMode;
            }
            set
            {
                _LoggingMode = value;
                FireOnValueChanged();
            }
        }

        public int HistoricalLogDayofMonth
        {
            get
            {
                return _HistoricalLogDayofMonth;
            }
            set
            {
                _HistoricalLogDayofMonth = value;
                FireOnValueChanged();
            }
        }
        public int ResistanceLogDayofMonth
        {
            get
            {
                return _ResistanceLogDayofMonth;
            }
            set
            {
                _ResistanceLogDayofMonth = value;
                FireOnValueChanged();
            }
        }


        /// <summary>
        /// DateTime fields start at DateTime.MinValue until a setter runs.
        /// </summary>
        private DateTime _HistoricalLogTime;
        public DateTime HistoricalLogTime
        {
            get
            {
                return _HistoricalLogTime;
            }
            set
            {
                _HistoricalLogTime = value;
                FireOnValueChanged();
            }
        }

        
        DateTime _ResistanceLogTime;
        public DateTime ResistanceLogTime
        {
            get
            {
                return _ResistanceLogTime;
            }
            set
            {
                _ResistanceLogTime = value;
                FireOnValueChanged();
            }
        }

        /// <summary>
        /// Stored as a DateTime; the setter does no conversion, so the caller chooses how remaining
        /// time maps onto it.
        /// </summary>
        DateTime _TimeRemainHistorical;
        public DateTime TimeRemainHistorical
        {
            get
            {
                return _TimeRemainHistorical;
            }
            set
            {
                _TimeRemainHistorical = value;
                FireOnValueChanged();
            }
        }

        DateTime _TimeRemainResistance;
        public DateTime TimeRemainResistance
        {
            get
            {
                return _TimeRemainResistance;
            }
            set
            {
                _TimeRemainResistance = value;
                FireOnValueChanged();
            }
        }
        #endregion
        #region Types
        /// <summary>
        /// Nested type, so outside code refers to it as StringSetupLoggingClass.EnumLoggingMode;
        /// the default is AbsoluteDateTime.
        /// </summary>
        public enum EnumLoggingMode
        {
            AbsoluteDateTime, DayInterval
        }
        #endregion
        #region Callbacks

        /// <summary>
        /// Public so the commit action can be triggered from outside; does nothing when no handler
        /// is assigned.
        /// </summary>
        public void FireOnCommitButton()
        {
            if (OnCommitButton != null)
            {
                OnCommitButton(this, new EventArgs());
            }
        }

        /// <summary>
        /// Private: raised only from the setters above, each time with a new EventArgs and this as
        /// sender.
        /// </summary>
        private void FireOnValueChanged()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged(this, new EventArgs());
            }
        }
        #endregion
    }}
