/*
 * Request object that bundles commission data for one SAM node with a tag ID and an UpdateTagID
 * flag, laid out the same way as the BAM commission request.
 */
using System;
using BLayer.VOW.Entities;

namespace BLayer.HW
{
    namespace HardwareStartupConfig
    {
        public class SAMCommission_WriteReq : CAbsHWRequest
        {
            private SAMCommissionData m_commissionData;
           
            private UInt16 m_SAM_NODE_ID;
            private string m_tagID;
            private bool updateTagID;

            public UInt16 SAM_NODE_ID
            {
                get { return m_SAM_NODE_ID; }
                set { m_SAM_NODE_ID = value; }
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

            public SAMCommissionData CommissionData
            {
                get { return m_commissionData; }
                set { m_commissionData = value; }
            }

            /// <summary>
            /// A new request gets a fresh commission data object, an empty tag ID and node ID 0, so
            /// none of these is null; UpdateTagID starts false.
            /// </summary>
            public SAMCommission_WriteReq() : base()
            {
                m_commissionData = new SAMCommissionData();
                m_tagID = string.Empty;
                m_SAM_NODE_ID = 0;
            }
        } // end class
    } // end namespace
} // end BLayer
