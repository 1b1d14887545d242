/*
 * Tracks one run of an operation over pairs of current and target file system items. It collects
 * the pairs, hands them out one at a time, and raises scanning, item progression, byte progression
 * and item exception events through a FileSystemEvents object, each only when the matching Wants
 * flag is set. Pending pairs sit in a FIFO queue until AssignComparer moves them into a sorted
 * list, which is used from then on. OnNewItemToProcess grows the item and byte totals;
 * GetNextItemPair and OnBytesProcessed advance the processed counts. User data is copied into each
 * event args object before a handler runs and read back afterwards, so a handler's change carries
 * to the next event. Any exception thrown by a handler is rethrown wrapped in a
 * TargetInvocationException.
 */
using System;
using System.Collections.Generic;

namespace Xceed.FileSystem
{
    public class FileSystemEventsSession
    {
        public FileSystemEvents Events
        {
            get
            {
                return m_events;
            }
        }

        public object UserData
        {
            get
            {
                return m_userData;
            }
        }

        public FileSystemItem CurrentItem
        {
            get
            {
                return m_currentItem;
            }
            set
            {
                m_currentItem = value;
            }
        }

        public FileSystemItem TargetItem
        {
            get
            {
                return m_targetItem;
            }
            set
            {
                m_targetItem = value;
            }
        }

        /// <summary>
        /// Checks whichever container is active: the queue until a comparer has been assigned, and
        /// the sorted list afterwards.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if( m_itemPairList == null )
                    return ( m_itemPairQueue.Count == 0 );

                return ( m_itemPairList.Count == 0 );
            }
        }

        /// <summary>
        /// Reuses a single args object for every scanning event instead of allocating one per
        /// folder.
        /// </summary>
        public void OnScanningFolder( AbstractFolder currentFolder )
        {
            if( m_events.WantsScanningFolder )
            {
                m_scanningFolderArgs.CurrentItem = currentFolder;
                m_scanningFolderArgs.UserData = m_userData;

                try
                {
                    m_events.OnScanningFolder( m_sender, m_scanningFolderArgs );
                }
                catch( Exception ex )
                {
                    throw new System.Reflection.TargetInvocationException( ex );
                }

                m_userData = m_scanningFolderArgs.UserData;
            }
        }

        /// <summary>
        /// Queues a pair only when at least one side is non-null. The byte total grows only for an
        /// existing file with a positive size.
        /// </summary>
        public void OnNewItemToProcess(FileSystemItem currentItem,
          FileSystemItem targetItem)
        {
            if( currentItem != null || targetItem != null)
            {
                ItemPair newPair = new ItemPair( currentItem, targetItem );

                if( m_itemPairList == null )
                    m_itemPairQueue.Enqueue( newPair );
                else
                    m_itemPairList.Add( newPair, newPair );
            }

            // Increment the size of the bytes to process
            if(m_events.WantsByteProgression && currentItem is AbstractFile &&
              currentItem.Exists)
            {
                long itemSize = ((AbstractFile)currentItem).Size;

                if( itemSize > 0 )
                    m_allFilesBytes.Total += itemSize;
            }

            // Increment the size of items to process
            if(m_events.WantsItemProgression)
                ++m_allItems.Total;
        }

        /// <summary>
        /// Stores current and target so that a later OnException reports them. The item event is
        /// raised before Processed is incremented, so the handler for the first item sees 0
        /// processed, and the count becomes 1 afterwards.
        /// </summary>
        public void OnProcessingNewItem( FileSystemItem current,
          FileSystemItem target, bool raiseBytesProgression )
        {
            CurrentItem = current;
            TargetItem = target;

            if( m_events.WantsItemProgression )
            {
                m_itemProgressionArgs.CurrentItem = CurrentItem;
                m_itemProgressionArgs.TargetItem = TargetItem;
                m_itemProgressionArgs.UserData = m_userData;

                try
                {
                    m_events.OnItemProgression( m_sender, m_itemProgressionArgs );
                }
                catch( Exception ex )
                {
                    throw new System.Reflection.TargetInvocationException( ex );
                }

                m_userData = m_itemProgressionArgs.UserData;
                ++m_allItems.Processed;
            }
            if(m_events.WantsByteProgression )
            {
                if( raiseBytesProgression )
                {
                    m_byteProgressionArgs.CurrentItem = CurrentItem;
                    m_byteProgressionArgs.TargetItem = TargetItem;

                    // Resets the per-file counter so the threshold checks in OnBytesProcessed
                    // start from zero for this file. Total stays 0 for a folder or a missing file.
                    m_currentFileBytes.Total = 0;
                    m_currentFileBytes.Processed = 0;

                    if( current is AbstractFile && current.Exists )
                    {
                        long itemSize = ((AbstractFile)current).Size;

                        if( itemSize > 0 )
                            m_currentFileBytes.Total += itemSize;
                    }

                    m_byteProgressionArgs.UserData = m_userData;

                    try
                    {
                        // Raised once at the start of the file, with its Processed count still 0.
                        m_events.OnByteProgression( m_sender, m_byteProgressionArgs );
                    }
                    catch( Exception ex )
                    {
                        throw new System.Reflection.TargetInvocationException( ex );
                    }

                    m_userData = m_byteProgressionArgs.UserData;
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is pending. OnCompletion runs only if all counted items have
        /// been processed. The null check covers sessions built with the two-argument constructor,
        /// which leaves m_allItems unset.
        /// </summary>
        public ItemPair GetNextItemPair( bool raiseBytesProgression )
        {
            if( IsEmpty )
            {
                if( m_allItems == null || m_allItems.Processed == m_allItems.Total )
                {
                    // Close the progression by calling OnCompletion
                    OnCompletion();
                }

                return null;
            }

            ItemPair item = null;

            if( m_itemPairList == null )
            {
                item = m_itemPairQueue.Dequeue();
            }
            else
            {
                // Takes the pair the comparer ranks lowest. RemoveAt(0) then shifts the remaining
                // entries down.
                item = m_itemPairList.Values[ 0 ];
                m_itemPairList.RemoveAt( 0 );
            }

            // Byte progression is requested only for files; any other item always passes false.
            if( item.current is AbstractFile )
                OnProcessingNewItem( item.current, item.target, raiseBytesProgression );
            else
                OnProcessingNewItem( item.current, item.target, false );

            return item;
        }

        /// <summary>
        /// Raises a byte event only when the per-file count crosses a multiple of 65536 or the
        /// per-file Percent reports 100. For example, going from 60000 to 70000 moves the quotient
        /// from 0 to 1, so an event is raised; going from 0 to 1000 leaves it at 0, so no event is
        /// raised unless Percent is 100.
        /// </summary>
        public void OnBytesProcessed(long increment)
        {
            if(m_events.WantsByteProgression)
            {
                int current = (int)(m_currentFileBytes.Processed / c_bytesEventThreshold);
                m_currentFileBytes.Processed += increment;
                m_allFilesBytes.Processed += increment;
                m_byteProgressionArgs.UserData = m_userData;

                if((m_currentFileBytes.Processed / c_bytesEventThreshold > current) ||
                  (m_currentFileBytes.Percent == 100))
                {
                    try
                    {
                        m_events.OnByteProgression(m_sender, m_byteProgressionArgs);
                    }
                    catch(Exception ex)
                    {
                        throw new System.Reflection.TargetInvocationException(ex);
                    }
                }

                // Read back even when no event was raised, in which case the value is unchanged.
                m_userData = m_byteProgressionArgs.UserData;
            }
        }

        /// <summary>
        /// Pushes the remaining difference through OnBytesProcessed so both counters reach the file
        /// size. With Total 100000 and Processed 90000, it adds 10000.
        /// </summary>
        public void OnBytesCompleted()
        {
            if(m_events.WantsByteProgression &&
              (m_currentFileBytes.Total - m_currentFileBytes.Processed) > 0)
                OnBytesProcessed(m_currentFileBytes.Total -
                  m_currentFileBytes.Processed);
        }

        /// <summary>
        /// Removes the current file's processed bytes from the overall count. The per-file counter
        /// itself is left as is until the next OnProcessingNewItem resets it.
        /// </summary>
        public void OnUndoBytesProcessed()
        {
            if(m_events.WantsByteProgression)
                m_allFilesBytes.Processed -= m_currentFileBytes.Processed;
        }

        /// <summary>
        /// An exception that is neither a FileSystemException nor classified as public by
        /// ExceptionFilter is wrapped in a FileSystemInternalException first. With no handler, that
        /// exception is thrown directly.
        /// </summary>
        public bool OnException(Exception except)
        {
            if( !( except is FileSystemException ) &&
              !Utils.Exceptions.ExceptionFilter.IsPublicException( except ) )
            {
                except = new FileSystemInternalException( except );
            }

            if(m_events.WantsItemException)
            {
                m_itemExceptionArgs.CurrentItem = CurrentItem;
                m_itemExceptionArgs.TargetItem = TargetItem;
                // Defaults to Abort, so a handler that does not set an action ends the operation.
                m_itemExceptionArgs.Action = ItemExceptionAction.Abort;
                m_itemExceptionArgs.Exception = except;
                m_itemExceptionArgs.UserData = m_userData;

                try { m_events.OnItemException(m_sender, m_itemExceptionArgs);}
                catch(Exception ex)
                {
                    throw new System.Reflection.TargetInvocationException(ex);
                }

                m_userData = m_itemExceptionArgs.UserData;

                // Throws the exception held in the args, which the handler may have replaced.
                // Otherwise it returns true only for Retry and false for any other action.
                if( m_itemExceptionArgs.Action == ItemExceptionAction.Abort )
                    throw m_itemExceptionArgs.Exception;

                return m_itemExceptionArgs.Action == ItemExceptionAction.Retry;
            }
            else
                throw except;
        }

        /// <summary>
        /// Raises a final item event using the args left by the last item, and only if at least one
        /// item was processed. It then clears the current and target items.
        /// </summary>
        public void OnCompletion()
        {
            if( m_events.WantsItemProgression && m_itemProgressionArgs.AllItems.Processed > 0 )
            {
                m_itemProgressionArgs.UserData = m_userData;

                try
                {
                    m_events.OnItemProgression( m_sender, m_itemProgressionArgs );
                }
                catch( Exception ex )
                {
                    throw new System.Reflection.TargetInvocationException( ex );
                }

                m_itemProgressionArgs.CurrentItem = null;
                m_itemProgressionArgs.TargetItem = null;

                m_userData = m_itemProgressionArgs.UserData;
            }
        }

        /// <summary>
        /// Switches pending pairs from the queue to a sorted list. It returns true on the first
        /// assignment and false if the same comparer instance is assigned again; a different
        /// instance throws. Pairs already queued are moved into the list in their queue order.
        /// </summary>
        public bool AssignComparer( IComparer<ItemPair> comparer )
        {
            if( comparer == null )
                throw new ArgumentNullException( @"comparer" );

            if( m_itemPairList != null )
            {
                if( m_itemPairListComparer != comparer )
                    throw new FileSystemInternalException(
                      @"Already using a different comparer." );

                return false;
            }

            m_itemPairList = new System.Collections.Generic.SortedList<ItemPair, ItemPair>( comparer );
            m_itemPairListComparer = comparer;

            while( m_itemPairQueue.Count > 0 )
            {
                ItemPair pair = m_itemPairQueue.Dequeue();

                m_itemPairList.Add( pair, pair );
            }

            return true;
        }

        /// <summary>
        /// Creates the counters and hands the same objects to the args, so handlers see counter
        /// updates through the args without any copying. The byte args hold both the per-file and
        /// the all-files counters.
        /// </summary>
        protected internal FileSystemEventsSession( FileSystemEvents events,
          object sender, object userData)
        {
            m_events = events;
            m_sender = sender;
            m_userData = userData;
            m_currentFileBytes = new ProgressionInfo();
            m_allFilesBytes = new ProgressionInfo();
            m_allItems = new ProgressionInfo();
            m_scanningFolderArgs = new ScanningFolderEventArgs();
            m_byteProgressionArgs = new ByteProgressionEventArgs( m_currentFileBytes,
                m_allFilesBytes );
            m_itemProgressionArgs = new ItemProgressionEventArgs( m_allItems );
            m_itemExceptionArgs = new ItemExceptionEventArgs();
        }

        /// <summary>
        /// Leaves the counters, the args objects and the user data null.
        /// </summary>
        internal FileSystemEventsSession(FileSystemEvents events, object sender)
        {
            m_events = events;
            m_sender = sender;
        }

        /// <summary>
        /// Drops the pending pairs and the comparer so that AssignComparer accepts a new comparer;
        /// the progression counters are not reset.
        /// </summary>
        internal void Reset()
        {
            m_itemPairQueue.Clear();
            m_itemPairList = null;
            m_itemPairListComparer = null;
        }

        private const long c_bytesEventThreshold = 65536;

        protected ProgressionInfo m_currentFileBytes;
        protected ProgressionInfo m_allFilesBytes;
        protected ProgressionInfo m_allItems;
        protected ScanningFolderEventArgs m_scanningFolderArgs;
        protected ByteProgressionEventArgs m_byteProgressionArgs;
        protected ItemProgressionEventArgs m_itemProgressionArgs;
        protected ItemExceptionEventArgs m_itemExceptionArgs;
        protected FileSystemItem m_currentItem;
        protected FileSystemItem m_targetItem;
        protected FileSystemEvents m_events;
        protected object m_sender;
        protected object m_userData;
        /// <summary>
        /// Initialized at its declaration, so sessions built by both constructors have a queue.
        /// </summary>
        protected Queue<ItemPair> m_itemPairQueue = new Queue<ItemPair>();
        protected SortedList<ItemPair, ItemPair> m_itemPairList;

        private IComparer<ItemPair> m_itemPairListComparer;
    }
}
