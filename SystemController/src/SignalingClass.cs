/*
 * Shared signals for a worker thread: unsignaled manual-reset events for stop request, stop
 * acknowledgement and pause, which stay set until Reset, plus the last status.
 */
using System.Threading;

namespace SystemController
{
    public delegate void StatusHandler(object sender, ThreadStatusArgs args);

    public class SignalingEventsClass
    {
        public ManualResetEvent m_evSignalStopAck       = new ManualResetEvent(false);
        public ManualResetEvent m_evSignalStopRequest   = new ManualResetEvent(false);
        public ManualResetEvent m_evSignalPauseRequest  = new ManualResetEvent(false);
        /// <summary>
        /// Holds StartNormal until another status is stored.
        /// </summary>
        public ThreadStatusArgs m_LastStatus            = new ThreadStatusArgs( ThreadStatusArgs.States.StartNormal);
    }
}
