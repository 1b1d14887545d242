using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Settings of one discharge alarm of a string: enable, report, contact, latch and threshold.
    /// </summary>
    public class CDischargeAlarmSettings
    {
        private Enum_DischargeAlarmType m_alarmType;
        private bool m_alarmEnabled;
        private bool m_reportEnabled;
        private bool m_criticalContact;
        private bool m_maintenanceContact;
        private bool m_latchEvent;
        private float m_thresholdValue;
        private bool m_isDisabled;

        public CDischargeAlarmSettings()
        {
            m_alarmType = Enum_DischargeAlarmType.invalid;
        }

        public CDischargeAlarmSettings(Enum_DischargeAlarmType alarmType)
        {
            m_alarmType = alarmType;
        }

        public Enum_DischargeAlarmType AlarmType
        {
            get { return m_alarmType; }
            set { m_alarmType = value; }
        }

        public bool AlarmEnabled
        {
            get { return m_alarmEnabled; }
            set { m_alarmEnabled = value; }
        }

        public bool ReportEnabled
        {
            get { return m_reportEnabled; }
            set { m_reportEnabled = value; }
        }

        public bool CriticalContact
        {
            get { return m_criticalContact; }
            set { m_criticalContact = value; }
        }

        public bool MaintenanceContact
        {
            get { return m_maintenanceContact; }
            set { m_maintenanceContact = value; }
        }

        public bool LatchEvent
        {
            get { return m_latchEvent; }
            set { m_latchEvent = value; }
        }

        public float ThresholdValue
        {
            get { return m_thresholdValue; }
            set { m_thresholdValue = value; }
        }

        /// <summary>
        /// True when the string's configuration makes this alarm unavailable (for example string
        /// current monitoring switched off); the view then shows the row disabled.
        /// </summary>
        public bool IsDisabled
        {
            get { return m_isDisabled; }
            set { m_isDisabled = value; }
        }
    }
}
