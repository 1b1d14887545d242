using System;

namespace BLayer.HW.HardwareStartupConfig
{
    /// <summary>
    /// Switches the SAM at the given MMX to another frequency index; both fields start at zero.
    /// </summary>
    public class ChangeSAMFrequencyReq : CAbsHWRequest
    {
        #region Members

        /// <summary>
        /// MMX of device on which this command is issued.
        /// </summary>
        private System.UInt16 m_MMX;

        /// <summary>
        /// Frequency index to change to.
        /// </summary>
        private System.UInt16 m_FrequencyIndex;

        #endregion Members

        #region Properties

        /// <summary>
        /// MMX of device on which this command is issued.
        /// </summary>
        public System.UInt16 MMX { get { return m_MMX; } set { m_MMX = value; } }

        /// <summary>
        /// Frequency index to change to.
        /// </summary>
        public System.UInt16 FrequencyIndex { get { return m_FrequencyIndex; } set { m_FrequencyIndex = value; } }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ChangeSAMFrequencyReq() { }

        #endregion Constructor
    }
}
