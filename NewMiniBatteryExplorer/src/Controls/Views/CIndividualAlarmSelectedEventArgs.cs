using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Raised when the user asks to assign individual thresholds for an alarm type.
    /// </summary>
    public class CIndividualAlarmSelectedEventArgs : EventArgs
    {
        private Enum_AlarmType m_alarmType;

        public CIndividualAlarmSelectedEventArgs(Enum_AlarmType alarmType)
        {
            m_alarmType = alarmType;
        }

        public Enum_AlarmType AlarmType
        {
            get { return m_alarmType; }
        }
    }
}
