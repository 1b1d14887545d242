/*
 * Request that identifies a string only by its MMX value, which is zero until set.
 */
using System;
using System.Xml.Serialization;

namespace BLayer.HW.HardwareStartupConfig
{
    public class StringUpdateOperatingModeReq : CAbsHWRequest
    {
        private UInt16 m_stringMMX;

        public UInt16 StringMMX
        {
            get { return m_stringMMX; }
            set { m_stringMMX = value; }
        }
    }
}
