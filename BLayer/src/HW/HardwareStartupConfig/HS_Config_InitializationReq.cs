using System;
using BLayer.VOW.Entities;

namespace BLayer.HW.HardwareStartupConfig
{
    /// <summary>
    /// Request with no parameters; only the common request fields.
    /// </summary>
    public class ResetConfigReq : CAbsHWRequest
    {
    }

    public class FindNextStringReq : CAbsHWRequest
    {
        /// <summary>
        /// Additional details not necessary. The role of this request is simply to retrieve
        /// what will be the next SAM + its related BAMs in the configured string.
        /// </summary>
    }


    /// <summary>
    /// Sets the linker configuration state; the state starts at the enum's zero value.
    /// </summary>
    public class SetLinkerConfigStateReq : CAbsHWRequest
    {
        private EnumLinkerConfigurationState m_state;

        public EnumLinkerConfigurationState ConfigurationState
        {
            get { return m_state; }
            set { m_state = value; }
        }
    }

    public class SetStartupEngineerInfoReq : CAbsHWRequest
    {
        private System.UInt16 m_stringMMX;
        private VOW.Entities.StringStartupEngineerData m_engineerInfo;


        public SetStartupEngineerInfoReq()
            : base()
        {
            // UInt16.MaxValue marks the string MMX as not yet set.
            m_stringMMX = System.UInt16.MaxValue;
            m_engineerInfo = new VOW.Entities.StringStartupEngineerData();
        }

        public System.UInt16 StringMMX
        {
            get { return m_stringMMX; }
            set { m_stringMMX = value; }
        }

        public BLayer.VOW.Entities.StringStartupEngineerData EngineerInfo
        {
            get { return m_engineerInfo; }
            set { m_engineerInfo = value; }
        }
    }

    /// <summary>
    /// Request with no parameters; only the common request fields.
    /// </summary>
    public class UpdateEntireCacheReq : CAbsHWRequest
    {
    }
}
