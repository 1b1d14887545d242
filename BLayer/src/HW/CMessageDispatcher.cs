using System;
using System.Collections.Generic;

namespace BLayer.HW
{
    /// <summary>
    /// Routes a CHWMessage to the handler registered for its message ID. The post handler, when
    /// one is registered, runs after a handler that succeeded.
    /// </summary>
    public class CMessageDispatcher<T>
    {
        private class HandlerEntry
        {
            public fnMessageHandler<T> Handler;
            public fnPostMessageHandler<T> PostHandler;
        }

        private readonly Dictionary<string, HandlerEntry> m_handlers = new Dictionary<string, HandlerEntry>();
        private readonly object m_lock = new object();

        /// <summary>
        /// A second registration of the same ID replaces the first.
        /// </summary>
        public void Register(string messageID, fnMessageHandler<T> handler, fnPostMessageHandler<T> postHandler)
        {
            lock (m_lock)
            {
                m_handlers[messageID] = new HandlerEntry() { Handler = handler, PostHandler = postHandler };
            }
        }

        public Enum_MessageResultCode ProcessMessage(T commClient, CHWMessage msg)
        {
            if (msg == null || msg.MessageID == null)
                return Enum_MessageResultCode.enInvalidMessage;

            HandlerEntry entry;
            lock (m_lock)
            {
                if (!m_handlers.TryGetValue(msg.MessageID, out entry) || entry.Handler == null)
                    return Enum_MessageResultCode.enNoHandler;
            }

            DispatcherHandlerContext ctx = new DispatcherHandlerContext(msg.MessageID, msg.Request, msg.Response);
            if (!entry.Handler(commClient, ctx))
                return Enum_MessageResultCode.enResponseError;

            if (entry.PostHandler != null)
                entry.PostHandler(commClient, ctx);
            return Enum_MessageResultCode.enResponseSuccess;
        }
    }
}
