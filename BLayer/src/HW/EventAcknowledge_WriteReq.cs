/*
 * Request that carries batches of events to acknowledge in two lists, one for cell-level events
 * and one for string-level events. Each entry names the event type, a cellMMX or stringMMX value
 * and pattern bits.
 */
using System;
using System.Collections.Generic;
using BLayer.VOW.Entities;

namespace BLayer.HW
{
    namespace HardwareStartupConfig
    {
        public class EventAcknowledge_WriteReq : CAbsHWRequest
        {
            private List<BatchInfoCell> m_batchCell;
            private List<BatchInfoString> m_batchString;
            
            public struct BatchInfoCell
            {
                public Enum_EventIdentifier eventType;
                public UInt16 cellMMX;
                public UInt16 patternBits;
            }

            /// <summary>
            /// String entries add a resetAcknowledgeOnString value that cell entries lack; both
            /// structs are value types, so changing an element read from a list changes only a
            /// copy.
            /// </summary>
            public struct BatchInfoString
            {
                public Enum_EventIdentifier eventType;
                public UInt16 stringMMX;
                public Enum_ResetAckAlarms resetAcknowledgeOnString;
                public UInt16 patternBits;
            }

            public EventAcknowledge_WriteReq()
            {
                m_batchCell = new List<BatchInfoCell>();
                m_batchString = new List<BatchInfoString>();
            }

            public List<BatchInfoCell> BatchCellEvents
            {
                get { return m_batchCell; }
                set { m_batchCell = value; }
            }

            public List<BatchInfoString> BatchStringEvents
            {
                get { return m_batchString; }
                set { m_batchString = value; }
            }
        }
    } // end namespace
} // end BLayer
