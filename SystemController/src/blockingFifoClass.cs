/*
 * A first-in, first-out queue of arbitrary objects plus a one-shot text message, with every access
 * made under one private lock object. Nothing waits: GetDataFromHead and PeekHead return false at
 * once on an empty queue and leave newdata unchanged, so callers must poll.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices ;

namespace SystemController
{
    public class blockingFifoClass
    {
        private object m_rwLock = new object();
        protected Queue m_dataQueue = new Queue();
        protected string sMsg = "";
        
        /// <summary>
        /// Reading consumes the message: after it is set to "x", the first read returns "x" and the
        /// next returns an empty string.
        /// </summary>
        public string Message
        {
            get {
                string sTemp = "";
                lock (m_rwLock)
                {
                    sTemp = String.Copy(sMsg);
                    sMsg = String.Empty;              
                }
                return sTemp;
            }
            set {
                lock (m_rwLock)
                    sMsg = value;
            }
        }

        /// <summary>
        /// Snapshot in head-to-tail order; later queue changes do not affect the returned array.
        /// </summary>
        public System.Object [] ToArray()
        {
            System.Object [] retval ;
        
            lock (m_rwLock)
                retval = m_dataQueue.ToArray();
        
            return retval; 
        }
        /// <summary>
        /// Returns the head without removing it.
        /// </summary>
        public bool PeekHead(ref System.Object newdata)
        {
            bool retval = false;
            lock (m_rwLock)
            {
                if (m_dataQueue.Count > 0)
                {
                    retval = true;
                    newdata = m_dataQueue.Peek();
                }
            }
            return retval;
        }
        /// <summary>
        /// A null item that was queued comes back with true and null, so callers tell an empty
        /// queue apart by the return value.
        /// </summary>
        public bool GetDataFromHead(ref System.Object newdata)
        {
            bool retval = false;
            System.Object tempdata;

            try
            {
                lock (m_rwLock)
                {
                    if (m_dataQueue.Count > 0)
                    {
                        retval = true;
                        tempdata = null;
                        tempdata = m_dataQueue.Dequeue();
                        newdata = tempdata;
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("blockingFifoClass - GetDataFromHead Exception {0}",e.Message);
                return retval;
            }
            return retval;
        }
        public void AddToTail(System.Object dataIn)
        {
            lock (m_rwLock)
                m_dataQueue.Enqueue(dataIn);
        }
        public void AddToTail(System.Object dataIn, ref int Count)
        {
            lock (m_rwLock)
            {
                m_dataQueue.Enqueue(dataIn);
                // Read under the same lock as the enqueue, so the count includes this item: a
                // queue of 2 reports 3.
                Count = m_dataQueue.Count;
            }
        }

        public void ClearFifoData()
        {
            // A new queue replaces the old one instead of clearing it, and arrays taken earlier
            // with ToArray keep their items.
            lock (m_rwLock)
                m_dataQueue = new Queue();
        }
        
        public int FifoSize
        {
            get 
            {
                int retval = 0;
                try
                {
                    lock (m_rwLock)
                    {
                        if (m_dataQueue.Count < 0)
                            return retval ;
                    
                        retval = m_dataQueue.Count;
                    }
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("blockingFifoClass - FifoSize Exception {0}",e.Message);
                    return retval;
                }
                return retval; 
            }
        }
    }
}
