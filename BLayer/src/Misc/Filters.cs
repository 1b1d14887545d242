/*
 * Defines the filter values attached to a file download request: battery, string, discharge, cell
 * and event IDs, day and interval counts, a requested record, start and end times, and two-element
 * date arrays. The two subclasses add nothing to the base class and differ from it only by type.
 */
using System;

namespace BLayer.Misc
{
    public class FilterBaseClass
    {
        public UInt16 BatteryID;
        public UInt16 StringID;
        public UInt16 DischargeID;
        public UInt16 CellNumber;
        public UInt16 EventID;
        public UInt16 NumOfDays;
        public UInt16 FilterInterval;
        public UInt16 RequestedRecord;
        private DateTime _tmStartTime;
        private DateTime _tmEndTime;
        /// <summary>
        /// Both arrays are fixed at two elements and start out zero-filled.
        /// </summary>
        public UInt16[] StartDate = new UInt16[2];
        public UInt16[] EndDate = new UInt16[2];


        public FilterBaseClass()
        {
            // FromBinary(0) gives tick 0 with Unspecified kind, which is the same value as
            // DateTime.MinValue and default(DateTime).
            this._tmStartTime = DateTime.FromBinary(0);
            this._tmEndTime = DateTime.FromBinary(0);

        }

        #region Properties

        public DateTime TmStartTime
        {
            get { return this._tmStartTime; }
            set { this._tmStartTime = value; }
        }

        public DateTime TmEndTime
        {
            get { return this._tmEndTime; }
            set { this._tmEndTime = value; }

        }
        #endregion
    }

    public class StringMemoFilter : FilterBaseClass
    {
        public StringMemoFilter()
        {
        }


    }

    public class CellMemoFilter : FilterBaseClass
    {
        public CellMemoFilter()
        {
        }
    }
}
