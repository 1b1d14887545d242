using System;

namespace BLayer.HW.HardwareStartupConfig
{
    /// <summary>
    /// Switches the SAM at the given MMX to another configuration number; both fields start at
    /// zero.
    /// </summary>
    public class ChangeSAMConfigurationReq : CAbsHWRequest
    {
        #region Members

        /// <summary>
        /// MMX of device on which this command is issued.
        /// </summary>
        private System.UInt16 m_MMX;

        /// <summary>
        /// Configuration number to change to.
        /// </summary>
        private System.UInt16 m_ConfigNumber;

        #endregion Members

        #region Properties

        /// <summary>
        /// MMX of device on which this command is issued.
        /// </summary>
        public System.UInt16 MMX { get { return m_MMX; } set { m_MMX = value; } }

        /// <summary>
        /// Configuration number to change to.
        /// </summary>
        public System.UInt16 ConfigNumber { get { return m_ConfigNumber; } set { m_ConfigNumber = value; } }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Defult Constructor
        /// </summary>
        public ChangeSAMConfigurationReq() { }

        #endregion Constructor
    }
}
