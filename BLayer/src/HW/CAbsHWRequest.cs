/*
 * Base class for hardware request objects: it holds a dispatcher transition string and a display
 * text. Both start as String.Empty rather than null, and callers can replace either one at any
 * time.
 */
using System;

namespace BLayer.HW
{
    public abstract class CAbsHWRequest
    {
        /// <summary>
        /// Read and written only through DispatcherTranstitionString; nothing in this class
        /// interprets its contents.
        /// </summary>
        private String m_dispatcherTranstitionString;
        private String m_displayText;   // to show in labels what is actually being done to HW, 
                                        // for user information
        public CAbsHWRequest()
        {
            m_dispatcherTranstitionString = String.Empty;
            m_displayText = String.Empty;
        }

        public String DispatcherTranstitionString
        {
            get { return m_dispatcherTranstitionString; }
            set { m_dispatcherTranstitionString = value; }
        }

        public String DisplayText
        {
            get { return m_displayText; }
            set { m_displayText = value; }
        }
    }
}
