/*
 * Request pairing a device node ID with an EnumManageDevice action. The only constructor requires
 * both values, so there is no parameterless form, although both properties stay settable
 * afterwards.
 */
using System;
using BLayer.VOW.Entities;
namespace BLayer.HW.HardwareStartupConfig
{
    public class ManageDevicesReq : CAbsHWRequest
    {
        private EnumManageDevice m_manageDevice;
        private UInt16 m_NODE_ID;

        /// <summary>
        /// Constructor
        /// </summary>
        public ManageDevicesReq(EnumManageDevice manageDevice, UInt16 deviceNodeID)
        {
            m_manageDevice = manageDevice;
            m_NODE_ID = deviceNodeID;
        }

        #region Property Definitions
        public EnumManageDevice ManageDevice
        {
            get { return m_manageDevice; }
            set { m_manageDevice = value; }
        }
        
        public UInt16 NODE_ID
        {
            get { return m_NODE_ID; }
            set { m_NODE_ID = value; }
        }
        
        #endregion
    }
}
