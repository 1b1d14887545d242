namespace BLayer.HW.HardwareStartupConfig
{
    /// <summary>
    /// Asks the device with the given MMX to rediscover; MMX starts at zero until set.
    /// </summary>
    public class RediscoverUXCTReq : CAbsHWRequest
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
        public RediscoverUXCTReq() { }

        #endregion Constructor
    }
}
