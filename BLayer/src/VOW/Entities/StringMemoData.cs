/*
 * StringMemoFilterData is a set of unsigned IDs, a date range, a day count, a cell number, an
 * interval and a record index, with no logic of its own. StringMemoData is one memo record: its
 * record time, battery and string IDs, author and text. Neither class checks its values; every ID
 * and count is a 16-bit unsigned number from 0 to 65535. Only StringMemoData implements
 * IVOWNodeData and ICloneable.
 */
using System;

namespace BLayer.VOW.Entities
{
    [Serializable]
    public class StringMemoFilterData
    {
        /// <summary>
        /// All numeric fields start at 0 and both dates at DateTime.MinValue until set.
        /// </summary>
        private UInt16 m_BatteryID;
        private UInt16 m_StringID;
        private UInt16 m_DischargeID;
        private UInt16 m_EventID;

        /// <summary>
        /// Nothing ties StartDate, EndDate and NumOfDays together, so an end before the start or
        /// both a range and a day count can be set at once.
        /// </summary>
        private DateTime m_StartDate;
        private DateTime m_EndDate;
        private UInt16 m_NumOfDays;

        private UInt16 m_CellNumber;

        private UInt16 m_Interval;

        /// <summary>
        /// UInt16, so record indexes above 65535 cannot be expressed.
        /// </summary>
        private UInt16 m_RequestedRecord;

        public StringMemoFilterData()
        {

        }

        public UInt16 BatteryID
        {
            get
            {
                return m_BatteryID;
            }
            set
            {
                m_BatteryID = value;
            }
        }

        public UInt16 StringID
        {
            get
            {
                return m_StringID;
            }
            set
            {
                m_StringID = value;
            }
        }

        public UInt16 DischargeID
        {
            get
            {
                return m_DischargeID;
            }
            set
            {
                m_DischargeID = value;
            }
        }

        public UInt16 EventID
        {
            get
            {
                return m_EventID;
            }
            set
            {
                m_EventID = value;
            }
        }


        public DateTime StartDate
        {
            get
            {
                return m_StartDate;
            }
            set
            {
                m_StartDate = value;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return m_EndDate;
            }
            set
            {
                m_EndDate = value;
            }
        }

        public UInt16 NumOfDays
        {
            get
            {
                return m_NumOfDays;
            }
            set
            {
                m_NumOfDays = value;
            }
        }

        public UInt16 CellNumber
        {
            get
            {
                return m_CellNumber;
            }
            set
            {
                m_CellNumber = value;
            }
        }


        public UInt16 Interval
        {
            get
            {
                return m_Interval;
            }
            set
            {
                m_Interval = value;
            }
        }


        public UInt16 RequestedRecord
        {
            get
            {
                return m_RequestedRecord;
            }
            set
            {
                m_RequestedRecord = value;
            }
        }
    }

    /// <summary>
    /// Unlike the filter class, it implements IVOWNodeData and ICloneable.
    /// </summary>
    [Serializable]
    public class StringMemoData : IVOWNodeData, ICloneable
    {
        /// <summary>
        /// Not set by the constructor, so it stays DateTime.MinValue until assigned.
        /// </summary>
        private DateTime m_RecordTime;
        private UInt16 m_BatteryID;
        private UInt16 m_StringID;
        private String m_memoAuthor;
        private String m_memoText;


        public DateTime RecordTime
        {
            get
            {
                return m_RecordTime;
            }
            set
            {
                m_RecordTime = value;
            }
        }

        public UInt16 BatteryID
        {
            get
            {
                return m_BatteryID;
            }
            set
            {
                m_BatteryID = value;
            }
        }

        public UInt16 StringID
        {
            get
            {
                return m_StringID;
            }
            set
            {
                m_StringID = value;
            }
        }

        public String MemoAuthor
        {
            get { return m_memoAuthor; }
            set { m_memoAuthor = value; }
        }
        public String MemoText
        {
            get { return m_memoText; }
            set { m_memoText = value; }
        }

        /// <summary>
        /// Strings start empty rather than null, so MemoAuthor and MemoText need no null checks
        /// unless a caller assigns null.
        /// </summary>
        public StringMemoData()
        {
            m_BatteryID = 0;
            m_StringID = 0;
            m_memoAuthor = String.Empty;
            m_memoText = String.Empty;
        }
        #region ICloneable Members

        /// <summary>
        /// Copies every field. The string references are shared, which is equivalent since strings
        /// are immutable, and the IDs and RecordTime are copied as values.
        /// </summary>
        public object Clone()
        {
            StringMemoData d = new StringMemoData();

            d.m_RecordTime = this.m_RecordTime;
            d.m_BatteryID = this.m_BatteryID;
            d.m_StringID = this.m_StringID;
            d.m_memoAuthor = this.m_memoAuthor;
            d.m_memoText = this.m_memoText;

            return d;
        }

        #endregion
    }

  
}
