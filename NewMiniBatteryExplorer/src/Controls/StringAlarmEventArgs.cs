/*
 * Holds the same kind of StringBO payload as BatteryStringEventArgs but as a separate type, set
 * once in the constructor and read back through BatteryString.
 */
using System;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// This EventArgs class encapsulates a string.
    /// </summary>
    public class StringAlarmEventArgs : EventArgs
    {
        #region Attributes
        private readonly StringBO m_batteryString;
        #endregion

        #region Constructors
        /// <summary>
        /// A null argument is not rejected and comes back as null.
        /// </summary>
        public StringAlarmEventArgs(StringBO batteryString)
        { m_batteryString = batteryString; }
        #endregion

        #region Properties
        public StringBO BatteryString
        { get { return m_batteryString; } }
        #endregion
    }
}
