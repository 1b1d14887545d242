/*
 * Request object that bundles commission data for one BAM node with a tag ID and an UpdateTagID
 * flag that travels alongside it.
 */
using System;
using BLayer.VOW.Entities;

namespace BLayer.HW
{
    namespace HardwareStartupConfig
    {
        public class BAMCommission_WriteReq : CAbsHWRequest
        {
            private BAMCommissionData m_commissionData;
            
            private UInt16 m_BAM_NODE_ID;
            private string m_tagID;
            private bool updateTagID;

            public UInt16 BAM_NODE_ID
            {
                get { return m_BAM_NODE_ID; }
                set { m_BAM_NODE_ID = value; }
            }

            public bool UpdateTagID
            {
                get { return updateTagID; }
                set { updateTagID = value; }
            }

            public string TagID
            {
                get { return m_tagID; }
                set { m_tagID = value; }
            }

            public BAMCommissionData CommissionData
            {
                get { return m_commissionData; }
                set { m_commissionData = value; }
            }

            /// <summary>
            /// A new request gets an empty commission data object, an empty tag ID and node ID 0,
            /// so none of these defaults is null; UpdateTagID starts false.
            /// </summary>
            public BAMCommission_WriteReq()
                : base()
            {
                m_commissionData = new BAMCommissionData();
                m_tagID = string.Empty;
                m_BAM_NODE_ID = 0;
            }
        } // end class
    } // end namespace
} // end BLayer
