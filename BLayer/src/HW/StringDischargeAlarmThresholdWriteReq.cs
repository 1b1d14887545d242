/*
 * Request that writes string discharge alarm threshold settings for one string of one battery,
 * identified by BatteryID and StringID. A granularity value picks either all settings or one group
 * of operational parameters, and a write type travels with it. Every constructor chains to the
 * default one, which creates an empty data object and selects All. Any data or granularity passed
 * to the other constructors then replaces those defaults.
 */
using System;
using BLayer.VOW.Entities;

namespace BLayer.HW
{
    namespace HardwareStartupConfig
    {
        public class StringDischargeAlarmThresholdWriteReq : CAbsHWRequest
        {
            /// <summary>
            /// All is 0, so it is also the value an unset field of this enum type holds.
            /// </summary>
            public enum EnumWriteRequestGranularity
            {
                All = 0,
                OperationalParams_AlarmThresholdEnables = 1,
                OperationalParams_DischargeDetectionMethod = 2,
                OperationalParams_TimeToGo = 3,
                OperationalParams_DeviationStorageThresholds = 4
            }

            EnumWriteRequestGranularity m_granularity;
            Enum_WriteType m_writeType;
            /// <summary>
            /// No constructor sets BatteryID, StringID or WriteType, so all three start at zero.
            /// </summary>
            UInt16 m_batteryID;
            UInt16 m_stringID;
            StringDischargeData m_data;

            public StringDischargeAlarmThresholdWriteReq()
            {
                m_data = new StringDischargeData();
                m_granularity = EnumWriteRequestGranularity.All;
            }

            public StringDischargeAlarmThresholdWriteReq(EnumWriteRequestGranularity granularity)
                : this()
            {
                m_granularity = granularity;
            }

            /// <summary>
            /// Passing null here replaces the default data object and leaves Data null.
            /// </summary>
            public StringDischargeAlarmThresholdWriteReq(StringDischargeData data)
                : this()
            {
                m_data = data;
            }

            public StringDischargeAlarmThresholdWriteReq(StringDischargeData data, EnumWriteRequestGranularity granularity)
                : this()
            {
                m_data = data;
                m_granularity = granularity;
            }

            public Enum_WriteType WriteType
            {
                get { return m_writeType; }
                set { m_writeType = value; }
            }

            public EnumWriteRequestGranularity Granularity
            {
                get { return m_granularity; }
                set { m_granularity = value; }
            }

            public UInt16 BatteryID
            {
                get { return m_batteryID; }
                set { m_batteryID = value; }
            }

            public UInt16 StringID
            {
                get { return m_stringID; }
                set { m_stringID = value; }
            }

            public StringDischargeData Data
            {
                get { return m_data; }
                set { m_data = value; }
            }
        }
    }
}
