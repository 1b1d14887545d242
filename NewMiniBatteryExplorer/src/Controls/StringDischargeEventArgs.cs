/*
 * Passes one StringDischargeBO as event data, and because the field is readonly and assigned only
 * in the constructor, StringDischarge returns the same reference for the object's whole lifetime.
 */
using System;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// This EventArgs class encapsulates a StringDischargeBO.
    /// </summary>
    public class StringDischargeEventArgs : EventArgs
    {
        #region Attributes
        private readonly StringDischargeBO m_stringDischarge;
        #endregion

        #region Constructors
        /// <summary>
        /// A null argument is not rejected and comes back as null from StringDischarge.
        /// </summary>
        public StringDischargeEventArgs(StringDischargeBO stringDischarge)
        { m_stringDischarge = stringDischarge; }
        #endregion

        #region Properties
        public StringDischargeBO StringDischarge
        { get { return m_stringDischarge; } }
        #endregion
    }
}
