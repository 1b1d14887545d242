/*
 * Passes one LocationBO as event data, set once in the constructor and read back through the
 * Location property.
 */
using System;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// This EventArgs class encapsulates a location.
    /// </summary>
    public class RegionLocationEventArgs : EventArgs
    {
        #region Attributes
        private readonly LocationBO m_location;
        #endregion
        
        #region Constructors
        /// <summary>
        /// There is no null check, so a null location is stored and later returned as null.
        /// </summary>
        public RegionLocationEventArgs(LocationBO loc)
        { m_location = loc; }
        #endregion

        #region Properties
        public LocationBO Location
        { get { return m_location; } }
        #endregion
    }
}
