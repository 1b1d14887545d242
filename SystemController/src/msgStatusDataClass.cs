/*
 * Carries one request or status message between components: text, an optional ID, an object
 * payload, a CommandType request kind and an MMX value. Each of these is exposed through a
 * read-write property. The constructors differ only in which of them they fill in, and the rest
 * stay at their defaults.
 */
using System;

namespace SystemController
{
    public class msgStatusDataClass
    {
        /// <summary>
        /// Implicit values 0 to 9 in order, so GET (0) is what an unset RequestType reads as.
        /// </summary>
        public enum CommandType
        {
            GET,
            SET,
            POLL,
            UpdateCOV,
            UPDATE,
            ADD,
            DELETE,
            STARTTEST,
            STOPTEST,
            GETRTDATA

        }
        private CommandType _RequestType;

        private string m_Msg;
        private object _payload;
        private string m_MsgID;
        /// <summary>
        /// 0 unless set through MMX; no constructor fills it.
        /// </summary>
        private UInt16 _mmx;

        public msgStatusDataClass(object Payload, string Message, 
            CommandType RequestType)
        {
            m_Msg = Message;
            _payload = Payload;
            _RequestType = RequestType;
        }

        /// <summary>
        /// Constructors without a RequestType argument leave it at GET.
        /// </summary>
        public msgStatusDataClass(string Message)
        {
            m_Msg = Message;
            _payload = null;
        }

        public msgStatusDataClass(object Payload, string Message)
        {
            m_Msg = Message;
            _payload = Payload;
        }

        /// <summary>
        /// The only constructor that sets MessageID; with the others it stays null until the setter
        /// is used.
        /// </summary>
        public msgStatusDataClass(string Message, string MsgID)
        {
            m_Msg = Message;
            m_MsgID = MsgID;
            _payload = null;
        }

        public CommandType RequestType
        {
            get { return _RequestType;}
            set { _RequestType = value;}
        }

        public string Message
        {
            get { return m_Msg; }
            set { m_Msg = value; }
        }

        public string MessageID
        {
            get { return m_MsgID; }
            set { m_MsgID = value; }
        }

        public object Payload
        {
            get { return _payload; }
            set { _payload = value; }
        }

        public UInt16 MMX
        {
            get { return _mmx;}
            set { _mmx = value;  }
        }
        
        /// <summary>
        /// Returns this same instance typed as object, not a copy, so changes made through either
        /// reference are visible through both.
        /// </summary>
        public object ToObject()
        {
            return this;
        }
    }
}
