using System;

namespace BLayer.HW
{
    /// <summary>
    /// A hardware request sent from the GUI to the controller: the message ID that selects the
    /// handler, the request, and the response object that the handler fills in for the caller.
    /// </summary>
    public class CHWMessage
    {
        private string m_messageID;
        private object m_request;
        private object m_response;

        public CHWMessage(string messageID, object request, object response)
        {
            m_messageID = messageID;
            m_request = request;
            m_response = response;
        }

        public string MessageID
        {
            get { return m_messageID; }
        }

        public object Request
        {
            get { return m_request; }
        }

        public object Response
        {
            get { return m_response; }
        }
    }

    /// <summary>
    /// What a handler gets: the message ID and the caller's own request and response objects.
    /// </summary>
    public class DispatcherHandlerContext
    {
        private string m_messageID;
        private object m_request;
        private object m_response;

        public DispatcherHandlerContext(string messageID, object request, object response)
        {
            m_messageID = messageID;
            m_request = request;
            m_response = response;
        }

        public string MessageID
        {
            get { return m_messageID; }
        }

        public TReq GetRequestCtx<TReq>()
        {
            return (TReq)m_request;
        }

        public TRsp GetResponseCtx<TRsp>()
        {
            return (TRsp)m_response;
        }
    }
}
