using System;
using System.Xml.Serialization;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// One 16-bit event word from the monitor, decoded. The bit layout (Set, Active,
    /// Acknowledged, 4-bit Type, 4-bit Severity, Reserved, Test, Unavailable, Notification) is
    /// NordeTra's vHelper_Event; CovParsing.ParseEventBitField fills these fields from it.
    /// </summary>
    [Serializable]
    public class EventData : ICloneable
    {
        /// <summary>
        /// The 4-bit type, 4-bit severity and 1-bit notification codes are the monitor's own;
        /// the code only casts them, so no names are given. Having no names, they stay out of the
        /// site file, which keeps rawData, the word they come from.
        /// </summary>
        public enum Enum_Type : ushort { }
        public enum Enum_Severity : ushort { }
        public enum Enum_Notification : ushort { }

        public ushort rawData;
        public bool isSet;
        public bool isActive;
        public bool isAcknowledged;
        public bool isTest;
        public bool isUnavailable;
        [XmlIgnore]
        public Enum_Type eventType;
        [XmlIgnore]
        public Enum_Severity severity;
        [XmlIgnore]
        public Enum_Notification Notification;
        public DateTime StartTime;

        public EventData()
        {
            StartTime = DateTime.MinValue;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
