/*
 * Request carrying a list of StringDischargeData and a granularity that selects either everything
 * or one group of operational parameters. Every constructor chains to the default one, which
 * creates an empty list and sets the granularity to All. The other constructors then overwrite the
 * list, the granularity, or both.
 */
using System.Collections.Generic;
using BLayer.VOW.Entities;

namespace BLayer.HW.HardwareStartupConfig
{
    public class StringDischargeWriteReq : CAbsHWRequest
    {
        #region "Enums"

        /// <summary>
        /// All is 0 and the other values count up from 1 in the order listed, so a zeroed enum
        /// value means All.
        /// </summary>
        public enum EnumWriteRequestGranularity
        {
            All = 0,
            OperationalParams_AlarmThresholdEnables,
            OperationalParams_DischargeDetectionMethod,
            OperationalParams_TimeToGo,
            OperationalParams_DeviationStorageThresholds,
        }

        #endregion // "Enums"

        private List<StringDischargeData> m_data;
        private EnumWriteRequestGranularity m_granularity;

        public StringDischargeWriteReq()
            : base()
        {
            m_data = new List<StringDischargeData>();
            m_granularity = EnumWriteRequestGranularity.All;
        }

        public StringDischargeWriteReq(EnumWriteRequestGranularity granularity) : this()
        {
            m_granularity = granularity;
        }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later changes to that list show up
        /// in the request; a null argument leaves Data null.
        /// </summary>
        public StringDischargeWriteReq(List<StringDischargeData> data ) : this()
        {
            m_data = data;
        }

        public StringDischargeWriteReq(List<StringDischargeData> data, EnumWriteRequestGranularity granularity)
            : this()
        {
            m_data = data;
            m_granularity = granularity;
        }

        public List<StringDischargeData> Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        public EnumWriteRequestGranularity Granularity
        {
            get { return m_granularity; }
            set { m_granularity = value; }
        }
    }
}
