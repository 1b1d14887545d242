/*
 * A serializable value object for one discharge event summary row: an event ID, a start date, a
 * duration, a lowest OV value and a highest current. The constructor fills all five fields, and
 * each field can be changed afterwards through its property. DischargeEventsDataSets builds these
 * objects and stamps them with its own event ID and start date.
 */
using System;

namespace BLayer.Misc
{
    [Serializable]
    public class DischargeEventsDataRecord
    {
        /// <summary>
        /// These initializers give 0, the default DateTime and 0.0f, and the only constructor
        /// overwrites all five of them.
        /// </summary>
        private Int32 _EventID = new Int32();
        private DateTime _StartDate = new DateTime();
        private Int32 _Duration = new Int32();
        private float _LowestOV = new float();
        private float _HighestCurrent = new float();

        public DischargeEventsDataRecord(Int32 EventID, DateTime StartDate, Int32 Duration,
            float LowestOV, float HighestCurrent)
        {
            this._EventID = EventID;
            this._StartDate = StartDate;
            this._Duration = Duration;
            this._LowestOV = LowestOV;
            this._HighestCurrent = HighestCurrent;
        }

        #region Properties

        public Int32 EventID
        {
            get { return this._EventID; }
            set { this._EventID = value; }
        }

        public DateTime StartDate
        {
            get { return this._StartDate; }
            set { this._StartDate = value; }
        }

        public Int32 Duration
        {
            get { return this._Duration; }
            set { this._Duration = value; }
        }

        public float LowestOV
        {
            get { return this._LowestOV; }
            set { this._LowestOV = value; }
        }

        public float HighestCurrent
        {
            get { return this._HighestCurrent; }
            set { this._HighestCurrent = value; }
        }

        #endregion

    }
}
