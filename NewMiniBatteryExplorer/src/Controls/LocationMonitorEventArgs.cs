/*
 * Passes one HardwareBO as event data, set once in the constructor and read back through the
 * Hardware property.
 */
using System;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// This EventArgs class encapsulates a monitor.
    /// </summary>
    public class LocationMonitorEventArgs : EventArgs
    {
        #region Attributes
        private readonly HardwareBO m_hardware;
        #endregion

        #region Constructors
        /// <summary>
        /// There is no null check, so a null hardware object is stored and later returned as null.
        /// </summary>
        public LocationMonitorEventArgs(HardwareBO hw)
        { m_hardware = hw; }
        #endregion

        #region Properties
        public HardwareBO Hardware
        { get { return m_hardware; } }
        #endregion
    }
}
