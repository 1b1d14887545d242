/*
 * Passes one CustomerBO as event data, set once in the constructor and read back through the
 * Customer property.
 */
using System;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// This EventArgs class encapsulates a customer.
    /// </summary>
    public class CustomerRegionEventArgs : EventArgs
    {
        #region Attributes
        private readonly CustomerBO m_customer;
        #endregion

        #region Constructors
        /// <summary>
        /// There is no null check, so a null customer is stored and later returned as null.
        /// </summary>
        public CustomerRegionEventArgs(CustomerBO cust)
        { m_customer = cust; }
        #endregion

        #region Properties
        public CustomerBO Customer
        { get { return m_customer; } }
        #endregion
    }
}
