using System;
using System.Collections.Generic;
using System.Diagnostics;
using BLayer.VOW.Entities;

namespace BLayer.Misc
{
    /// <summary>
    /// Queue of string resistance-test requests from the GUI, taken one at a time by the
    /// controller, and the test status of each string (by string MMX).
    /// </summary>
    public class RTestProgress
    {
        public enum EnumRTestStatus
        {
            Not_Initiated,
            ProcessingStartStopMsg,
            Running,
            InProgress,
            Cancelling,
            Complete
        }

        /// <summary>
        /// Start (contact Closed) or stop (contact Open) of the test on one string.
        /// </summary>
        public class StringResTestReq
        {
            public StringResTestReq(EnumStringResistanceTestContact contactState, ushort mmx)
            {
                ContactState = contactState;
                MMX = mmx;
            }

            public ushort BatteryID { get; set; }
            public ushort StringID { get; set; }
            public ushort MMX { get; set; }
            public EnumStringResistanceTestContact ContactState { get; set; }
        }

        public class RTestStatusChangedArgs : EventArgs
        {
            public ushort StringMMX;
            public EnumRTestStatus NewStatus = EnumRTestStatus.Not_Initiated;
        }

        public EventHandler<RTestStatusChangedArgs> OnRTestStatusChanged;

        private readonly Queue<StringResTestReq> m_requests = new Queue<StringResTestReq>();
        private readonly Dictionary<int, EnumRTestStatus> m_status = new Dictionary<int, EnumRTestStatus>();
        private readonly object m_lock = new object();
        private int m_marqueTime = 30;

        /// <summary>
        /// Animation speed (ms) of the progress bar shown while a test runs.
        /// </summary>
        public int MarqueTime
        {
            get { return m_marqueTime; }
            set { m_marqueTime = value; }
        }

        public void QueueUp_Rtests(StringResTestReq req)
        {
            lock (m_lock)
            {
                m_requests.Enqueue(req);
            }
        }

        public int QueueReqSize()
        {
            lock (m_lock)
            {
                return m_requests.Count;
            }
        }

        /// <summary>
        /// Takes the oldest request from the queue; null when it is empty.
        /// </summary>
        public StringResTestReq QueueGetStatus()
        {
            lock (m_lock)
            {
                return (m_requests.Count > 0) ? m_requests.Dequeue() : null;
            }
        }

        public void SetUIStatus(int stringMMX, EnumRTestStatus status)
        {
            lock (m_lock)
            {
                m_status[stringMMX] = status;
            }
        }

        /// <summary>
        /// As App's Fire methods: a failing handler is traced.
        /// </summary>
        public void FireOnRTestStatusChanged(object Sender, RTestStatusChangedArgs args)
        {
            try
            {
                if (OnRTestStatusChanged != null)
                {
                    OnRTestStatusChanged(Sender, args);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
    }
}
