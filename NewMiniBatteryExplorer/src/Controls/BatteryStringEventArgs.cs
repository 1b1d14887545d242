/*
 * Passes one StringBO as event data, set once here and read back through BatteryString.
 */
using System;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// This EventArgs class encapsulates a string.
    /// </summary>
    public class BatteryStringEventArgs : EventArgs
    {
        #region Attributes
        private readonly StringBO m_string;
        #endregion

        #region Constructors
        /// <summary>
        /// A null argument is accepted without a check and is returned as null.
        /// </summary>
        public BatteryStringEventArgs(StringBO str)
        { m_string = str; }
        #endregion

        #region Properties
        public StringBO BatteryString
        { get { return m_string; } }
        #endregion
    }
}
