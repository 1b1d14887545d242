/*
 * Holds one schedule entry made of a day number, a time and a logging mode, with a ToString that
 * gives a display name for the mode.
 */
using System;
using Gigasoft.ProEssentials;
using BLayer.VOW.Entities;
using BLayer.HW.HardwareStartupConfig;

namespace NewMiniBatteryExplorer.Controls.Views
{
    #region Logging

    /// <summary>
    /// This class 
    /// defines logging setup day and time... 
    /// and logging mode.
    /// </summary>
    public class LoggingSetup
    {
        public UInt16 Day;
        public DateTime Time;
        public Enum_LoggingMode LoggingMode;

        #region Public Methods

        #region ToString

        /// <summary>
        /// Only the mode is described; Day and Time never appear. Example: enDailyInterval gives
        /// "Daily Interval", and a mode outside the three cases gives an empty string.
        /// </summary>
        public override string ToString()
        {
            string description = string.Empty;

            switch (this.LoggingMode)
            {
                case Enum_LoggingMode.enDisabled:
                    description = "Disabled";
                    break;

                case Enum_LoggingMode.enAbsolute:
                    description = "Absolute Day/Time";
                    break;

                case Enum_LoggingMode.enDailyInterval:
                    description = "Daily Interval";
                    break;
            }
            return description;
        }

        #endregion ToString

        #endregion Public Methods
    }

    #endregion Logging
}
