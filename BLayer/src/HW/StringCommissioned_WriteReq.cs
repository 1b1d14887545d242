/*
 * Request naming one battery string by its StringMMX value, together with the commissioned status
 * to write for that string.
 */
using System;
using BLayer.VOW.Entities;

namespace BLayer.HW
{
    namespace HardwareStartupConfig
    {
        public class StringCommissioned_WriteReq : CAbsHWRequest
        {
            private UInt16 m_stringMMX;
            private EnumStringCommissionedStatus m_stringCommissionedStatus; 

            public UInt16 StringMMX 
            {
                get { return m_stringMMX; }
                set { m_stringMMX = value; }
            }

            public EnumStringCommissionedStatus StringCommissionedStatus 
            {
                get { return m_stringCommissionedStatus; }
                set { m_stringCommissionedStatus = value; }
            }

            /// <summary>
            /// The constructor sets nothing, so StringMMX starts at 0 and the status starts at the
            /// enum's zero value.
            /// </summary>
            public StringCommissioned_WriteReq()
            {
            }
        }
    } // end namespace
} // end BLayer
