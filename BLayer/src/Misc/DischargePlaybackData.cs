/*
 * A serializable snapshot for one moment of discharge playback: a timestamp plus arrays of
 * per-cell voltages and temperatures. Both array setters reject arrays longer than
 * Constants.MaxCellsInSystem, and they accept null.
 */
using System;

namespace BLayer.Misc
{
    [Serializable]
    public class DischargePlaybackData
    {
        private DateTime _TimeStamp;
        private float[] _VoltagesForDate;
        private float[] _TemperaturesForDate;

        #region Constructors

        public DischargePlaybackData()
        {
        }

        #endregion

        #region Properties

        public float[] DischargeVoltagesForDate
        {
            get { return this._VoltagesForDate; }
            set
            {
                // The array is stored before its length is checked. If the setter throws, the
                // oversized array has already replaced the previous value.
                this._VoltagesForDate = value;
                // A null array skips the check entirely. GetLength(0) on a one-dimensional array
                // equals its Length, so for example a limit of 24 accepts 24 values and throws on
                // 25.
                if (this._VoltagesForDate != null)
                    if (this._VoltagesForDate.GetLength(0) > Constants.MaxCellsInSystem)
                        throw new SystemException("Cells(V) exceeded max System Capacity in Disharges");
            }
        }

        public float[] DischargeTemperaturesForDate
        {
            get { return this._TemperaturesForDate; }
            set
            {
                this._TemperaturesForDate = value;
                if (this._TemperaturesForDate != null)
                    if (this._TemperaturesForDate.GetLength(0) > Constants.MaxCellsInSystem)
                        throw new SystemException("Cells(T) exceeded max System Capacity in Disharges");
            }
        }

        public DateTime TimeStamp
        {
            get { return this._TimeStamp; }
            set { this._TimeStamp = value; }
        }

        #endregion
    }
}
