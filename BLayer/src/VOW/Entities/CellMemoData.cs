/*
 * Holds one memo's author and text together with the time it was recorded and the battery, string
 * and cell numbers it belongs to. It can be serialized, and Clone copies all six values into a new
 * independent instance.
 */
using System;

namespace BLayer.VOW.Entities
{
    [Serializable()]
    public class CellMemoData : IVOWNodeData, ICloneable
    {
        private DateTime m_RecordTime;
        private UInt16 m_BatteryID;
        private UInt16 m_StringID;
        private UInt16 m_CellNumber;
        private string m_memoAuthor;
        private string m_memoText;

        /// <summary>
        /// The record time is not set here, so a new memo keeps the default DateTime value
        /// (DateTime.MinValue) until RecordTime is assigned.
        /// </summary>
        public CellMemoData()
        {
            m_CellNumber = 0;
            m_BatteryID = 0;
            m_StringID = 0;
            m_memoAuthor = String.Empty;
            m_memoText = String.Empty;
        }

        #region Class Properties

        public UInt16 CellNumber
        {
            get { return m_CellNumber; }
            set { m_CellNumber = value; }
        }
        
        public DateTime RecordTime
        {
            get { return m_RecordTime; }
            set { m_RecordTime = value; }
        }

        public UInt16 BatteryID
        {
            get { return m_BatteryID; }
            set { m_BatteryID = value; }
        }

        public UInt16 StringID
        {
            get { return m_StringID; }
            set { m_StringID = value; }
        }

        public string MemoAuthor
        {
          get { return m_memoAuthor; }
          set { m_memoAuthor = value; }
        }

        public string MemoText
        {
            get { return m_memoText; }
            set { m_memoText = value; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The copy shares the same string instances as the original. Strings are immutable, so
        /// setting MemoText on the clone replaces its reference and leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            CellMemoData retVal = new CellMemoData();

            retVal.m_RecordTime = m_RecordTime;
            retVal.m_BatteryID = m_BatteryID;
            retVal.m_StringID = m_StringID;
            retVal.m_memoAuthor = m_memoAuthor;
            retVal.m_memoText = m_memoText;
            // This copies through the property rather than the field, which has the same effect
            // because the setter only assigns.
            retVal.CellNumber = this.CellNumber; 
            return retVal;
        }

        #endregion
    }
}
