/*
 * Passes one BatteryBO as event data, set once in the constructor and read back through the
 * Battery property.
 */
using System;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// This EventArgs class encapsulates a battery.
    /// </summary>
    public class MainBatteryEventArgs : EventArgs
    {
        #region Attributes
        private readonly BatteryBO m_batteryBO;
        #endregion

        #region Constructors
        /// <summary>
        /// No validation is done, so a null battery is stored and later returned as null.
        /// </summary>
        public MainBatteryEventArgs(BatteryBO battery)
        { m_batteryBO = battery;}
        #endregion

        #region Properties
        public BatteryBO Battery
        { get { return m_batteryBO; } }
        #endregion
    }
}
