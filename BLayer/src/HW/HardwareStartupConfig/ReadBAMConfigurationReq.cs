using System;

namespace BLayer.HW.HardwareStartupConfig
{
    /// <summary>
    /// Reads BAM configuration from the device with the given MMX; MMX starts at zero until set.
    /// </summary>
    public class ReadBAMConfigurationReq : CAbsHWRequest
    {
        #region Members

        /// <summary>
        /// MMX of device on which this command is issued.
        /// </summary>
        private System.UInt16 m_MMX;

        #endregion Members

        #region Properties

        /// <summary>
        /// MMX of device on which this command is issued.
        /// </summary>
        public System.UInt16 MMX { get { return m_MMX; } set { m_MMX = value; } }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ReadBAMConfigurationReq() { }

        #endregion Constructor
    }
}
