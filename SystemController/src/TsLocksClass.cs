using System;

using System.Threading;


namespace SystemController
{
    /// <summary>
    /// Wraps a ReaderWriterLock that several instances may share. Each acquire must be matched by
    /// the release of the same kind on the same thread. A wait longer than nMsTimeout (1000 ms)
    /// makes the lock throw ApplicationException.
    /// </summary>
    public class TsLocksClass
    {
        /** @brief Synch object for  thread-safe locking.   */
        protected ReaderWriterLock m_ReadWriteLock;

        /** @brief Timeout in ms for acquiring locks.   */
        protected int nMsTimeout = 1000;

        /** @brief Constructor setting the RW lock used for thread safety   */
        public TsLocksClass(ref ReaderWriterLock NewLock)
        {
            // Keeps the caller's lock object, so instances built from the same lock exclude one
            // another.
            m_ReadWriteLock = NewLock;
        }

        /** @brief Call to acquire a write lock.   */
        public void WriteLock()
        {
            // AcquireWriterLock on a thread that already holds a reader lock would wait on itself
            // until the timeout, so this fails at once.
            if (m_ReadWriteLock.IsReaderLockHeld)
            {
                throw new ApplicationException("read write lock collision");
            }

            m_ReadWriteLock.AcquireWriterLock(nMsTimeout);
        }

        /** @brief release a held write lock   */
        public void WriteRelease()
        {
            m_ReadWriteLock.ReleaseWriterLock();
        }

        /** @brief Acquire a read lock. Read locking is shared with other threads.   */
        public void ReadLock()
        {
            m_ReadWriteLock.AcquireReaderLock(nMsTimeout);
        }

        /** @brief Release a held read lock.   */
        public void ReadRelease()
        {
            m_ReadWriteLock.ReleaseReaderLock();
        }

        /**
         * Returns the referenced object, read under a read lock.
         *
         * @param ObjIn Reference in memory to be returned under the lock.
         * @return Reference to a memory object.
         */
        protected object LockedCopy(ref object ObjIn)
        {
            ReadLock();
            object oRetVal  = ObjIn;
            ReadRelease();

            return oRetVal;
        }

        /**
         * Sets the referenced variable to the given value under a write lock.
         *
         * @param  var The reference to the variable
         * @param  val The value we which to store 
         */
        protected void LockedSet(ref object var, ref object val)
        {
            WriteLock();
            // Writes through the ref parameter into the caller's variable.
            var = val;
            WriteRelease();
        }
    }
}
