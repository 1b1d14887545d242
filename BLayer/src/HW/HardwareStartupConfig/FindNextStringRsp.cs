/*
 * Response carrying a SAM node ID and sequence ID plus a list of BAM node and sequence ID pairs.
 * The constructor creates an empty list, so BAMs is non-null unless a caller assigns null.
 */
using System;
using System.Collections.Generic;

namespace BLayer.HW.HardwareStartupConfig
{
    public class FindNextStringRsp : CAbsHWResponse
    {
        /// <summary>
        /// Equal to 1, the same number as RETURN_CODE_NOT_OK and GeneralOperationFailure in
        /// CAbsHWResponse; nothing in this class compares against it.
        /// </summary>
        public const System.UInt16 NO_MORE_DEVICES_FOUND = 0x0001;

        private ushort m_samNodeId;
        private ushort m_samSeqId;
        private List<BAMXRef> m_BAMs;
        
        public class BAMXRef
        {
            ushort m_bamNodeId;
            ushort m_bamSeqId;

            public ushort BAMNodeID
            {
                get { return m_bamNodeId; }
                set { m_bamNodeId = value; }
            }

            public ushort BAMSeqID
            {
                get { return m_bamSeqId; }
                set { m_bamSeqId = value; }
            } 
        }

        public FindNextStringRsp()
            : base()
        {
            m_BAMs = new List<BAMXRef>();
        }

        public ushort SAMNodeID
        {
            get { return m_samNodeId; }
            set { m_samNodeId = value; }
        }

        public ushort SAMSeqID
        {
            get { return m_samSeqId; }
            set { m_samSeqId = value; }
        }

        public List<BAMXRef> BAMs
        {
            get { return m_BAMs; }
            set { m_BAMs = value; }
        }
    }
}
