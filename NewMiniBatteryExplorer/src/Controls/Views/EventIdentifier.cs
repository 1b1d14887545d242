using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// One event type in the alarm filter lists of the alarm settings view; the lists show its
    /// description.
    /// </summary>
    public class EventIdentifier
    {
        private Enum_EventIdentifier m_eventID;

        public EventIdentifier(Enum_EventIdentifier eventID)
        {
            m_eventID = eventID;
        }

        public Enum_EventIdentifier EventID
        {
            get { return m_eventID; }
        }

        public string Description
        {
            get { return CAlarmInfo.GetAlarmTypeText(m_eventID); }
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
