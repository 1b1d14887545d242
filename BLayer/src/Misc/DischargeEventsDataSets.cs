/*
 * Collects discharge event records that share one event ID and start date, both fixed when the
 * object is constructed. AddRecord builds each new record from those shared values plus the
 * duration, lowest OV and highest current that it is given.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BLayer.Misc
{
    public class DischargeEventsDataSets
    {
        private DateTime _StartDate;
        private Int32 _EventID;
        private List<DischargeEventsDataRecord> _ListRecords;

        public DischargeEventsDataSets(Int32 EventID, DateTime StartDate)
        {
            this._EventID = EventID;
            this._StartDate = StartDate;
            this._ListRecords = new List<DischargeEventsDataRecord>();
        }

        /// <summary>
        /// HighestCurrent is declared as Single, which is the same type as float.
        /// </summary>
        public void AddRecord(int Duration, float LowestOV, Single HighestCurrent)
        {
            DischargeEventsDataRecord D = new DischargeEventsDataRecord(this._EventID, 
                this._StartDate, Duration, LowestOV, HighestCurrent);
            this._ListRecords.Add(D);
        }

        public void RemoveAllRecords()
        {
            this._ListRecords.Clear();
        }

        public void AddDataSet(DataSet Dataset)
        {
        }


    }
}
