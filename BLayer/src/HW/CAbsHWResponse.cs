using System;

namespace BLayer.HW
{
    /// <summary>
    /// Base of every hardware response; zero in both codes means success.
    /// </summary>
    public class CAbsHWResponse
    {
        #region Definitions
        /// <summary>
        /// Return codes that handlers write into ReturnCode.
        /// </summary>
        public const UInt16 RETURN_CODE_OK = 0;
        public const UInt16 RETURN_CODE_NOT_OK = 1;

        /// <summary>
        /// Return codes that callers compare ReturnCode with: OK, failed (for an upgrade status:
        /// still upgrading), complete (upgrade status: no device upgrading), and TimedOut, which
        /// HALSetupMode writes as 5 when the command timed out.
        /// </summary>
        public static class ResponseReturnCode
        {
            public const UInt16 Ok = RETURN_CODE_OK;
            public const UInt16 GeneralOperationFailure = RETURN_CODE_NOT_OK;
            public const UInt16 OperationComplete = 2;
            public const UInt16 Unknown = 3;
            public const UInt16 TimedOut = 5;
        }

        private UInt16 m_returnCode;
        private String m_returnCodeDescription;
        private UInt16 m_commErrorCode;
        private String m_commErrorDescription;

        public CAbsHWResponse()
        {
            m_returnCode = 0;
            m_returnCodeDescription = String.Empty;
            m_commErrorCode = (UInt16)0;
            m_commErrorDescription = String.Empty;
        }

        public UInt16 ReturnCode { get { return m_returnCode; } set { m_returnCode = value; } }
        public string ReturnCodeDescription { get { return m_returnCodeDescription; } set { m_returnCodeDescription = value; } }
        public UInt16 CommErrorCode { get { return m_commErrorCode; } set { m_commErrorCode = value; } }
        public string CommErrorDescription { get { return m_commErrorDescription; } set { m_commErrorDescription = value; } }

        #endregion

        /// <summary>
        /// Returns an empty string on success so callers can show the result directly. Example:
        /// comm 0, return 3 "busy" gives "0: 3:busy".
        /// </summary>
        public override String ToString()
        {
            String modifiedText = String.Empty; // let's place some meaningful error text here only
            if (m_commErrorCode != (UInt16)0 || m_returnCode != (UInt16)0)
            {
                modifiedText = String.Format("{0}:{1} {2}:{3}",
                    m_commErrorCode, m_commErrorDescription,
                    m_returnCode, m_returnCodeDescription);
            }
            return modifiedText;
        }
    }
}
