/*
 * Tracks the items laid out in one storage file and handles reading them, writing new ones and
 * rewriting the file. StorageKey records where an item sits (disk, offset, header, data and footer
 * sizes), and the same object is the item's key in the sorted item list that Storage keeps.
 * ReadItems fills that list by parsing headers until a header of size zero. OpenRead and OpenWrite
 * return wrapped streams whose close handlers put the underlying stream into a one-slot cache and
 * release a handler reference. When the file cannot be written in place, OpenWrite sends items to
 * slave storages, and Update later either patches the file in place or copies all items, slave
 * items included, into a commit file.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Xceed.Utils.Exceptions;
using Xceed.Utils.Streams;
using Xceed.FileSystem;

namespace Xceed.Utils.Storage
{
    /// <summary>
    /// Location record for one item, also used as the item's key in Storage's sorted list. Changing
    /// its fields while the item is listed can leave the list keyed by stale values, so the code
    /// removes an item before changing its location and adds it back afterwards.
    /// </summary>
    internal class StorageKey
    {
        /// <summary>
        /// Disk index of the item; unlike the offset and size setters, this accepts any uint.
        /// </summary>
        public virtual uint DiskNumber
        {
            get { return m_disk; }
            set { m_disk = value; }
        }

        /// <summary>
        /// Start of the item's header in the storage file; negative values throw, and zero is a
        /// valid position.
        /// </summary>
        public virtual long Offset
        {
            get { return m_offset; }
            set
            {
                if( value < 0 )
                    ThrowException.ThrowArgumentOutOfRangeException( "Offset", value, "The offset cannot be negative." );
                m_offset = value;
            }
        }

        /// <summary>
        /// Header byte count; a zero right after ReadHeader tells ReadItem that no further item
        /// exists, and RequiresUpdate treats zero as a header not yet written.
        /// </summary>
        public long HeaderSize
        {
            get { return m_headerSize; }
            set
            {
                if( value < 0 )
                    ThrowException.ThrowArgumentOutOfRangeException( "HeaderSize", value, "The header size cannot be negative." );
                m_headerSize = value;
            }
        }

        /// <summary>
        /// Payload length between header and footer; OpenRead limits read streams to exactly this
        /// many bytes.
        /// </summary>
        public long DataSize
        {
            get { return m_dataSize; }
            set
            {
                if( value < 0 )
                    ThrowException.ThrowArgumentOutOfRangeException( "DataSize", value, "The data size cannot be negative." );
                m_dataSize = value;
            }
        }

        /// <summary>
        /// Bytes after the data; UpdateItems rewrites the footer only when this is above zero.
        /// </summary>
        public long FooterSize
        {
            get { return m_footerSize; }
            set
            {
                if( value < 0 )
                    ThrowException.ThrowArgumentOutOfRangeException( "FooterSize", value, "The footer size cannot be negative." );
                m_footerSize = value;
            }
        }

        /// <summary>
        /// Full footprint of the item, for example header 30, data 1000 and footer 16 give 1046; a
        /// sum past long.MaxValue throws OverflowException because of checked. A total of zero
        /// marks an item with no bytes in the file yet.
        /// </summary>
        public long TotalSize
        {
            get { return checked( m_headerSize + m_dataSize + m_footerSize ); }
        }

        /// <summary>
        /// Resets the location to an unplaced state with no storage; AddItem and OpenWrite call
        /// this before assigning a new offset.
        /// </summary>
        public void Clear()
        {
            m_storage = null;
            m_disk = 0;
            m_offset = 0;
            m_headerSize = 0;
            m_dataSize = 0;
            m_footerSize = 0;
        }

        /// <summary>
        /// Owning storage; null means the item is in no storage's list, which RequiresUpdate uses
        /// to decide whether to add it and OpenWrite checks against this storage.
        /// </summary>
        public Storage Storage
        {
            get
            {
                return m_storage;
            }
            set
            {
                m_storage = value;
            }
        }

        /// <summary>
        /// Backing fields; the setters keep offset and sizes non-negative, and Clear zeroes all of
        /// them.
        /// </summary>
        private Storage m_storage;
        private uint m_disk;
        private long m_offset;
        private long m_headerSize;
        private long m_dataSize;
        private long m_footerSize;
    }

    /// <summary>
    /// Base for a concrete storage format: derived classes supply CreateItem and may override the
    /// On hooks, HasEndingHeader, Complete and the offset logic, while this class keeps the item
    /// list, the cached streams and the slave storages.
    /// </summary>
    internal abstract class Storage : IBatchUpdateable
    {
        /// <summary>
        /// Factory for an empty item of the derived format, used by ReadItem before it parses a
        /// header.
        /// </summary>
        protected abstract StorageItem CreateItem();
        public Storage( StorageHandler handler, AbstractFile storageFile )
        {
            if( handler == null )
                throw new ArgumentNullException( "handler" );
            if( storageFile == null )
                throw new ArgumentNullException( "storageFile" );

            // The item list is ordered by the shared key comparer, and in-place updates are
            // allowed until RequiresUpdate or RemoveItem rules them out.
            m_items = new SortedList<StorageKey, StorageItem>( mg_keyComparer );
            m_canUpdateInPlace = true;
            m_slaveStorages = new Queue<Storage>();

            m_handler = handler;
            m_storageFile = storageFile;

            // Looks for a non-public instance property named BatchUpdateable on the runtime type
            // of the file and uses its value as the batch target. If the property or its getter is
            // missing or the call throws, the root folder is used instead; a value that is not
            // IBatchUpdateable becomes null with no fallback.
            try
            {
                System.Reflection.PropertyInfo propInfo = storageFile.GetType().GetProperty( "BatchUpdateable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance );
                m_storageBatch = propInfo.GetGetMethod( true ).Invoke( storageFile, null ) as IBatchUpdateable;
            }
            catch
            {
                m_storageBatch = ( storageFile.RootFolder as IBatchUpdateable );
            }
        }

        /// <summary>
        /// Live values view of the sorted list in comparer order; it reflects later additions and
        /// removals.
        /// </summary>
        public IList<StorageItem> Items
        {
            get { return m_items.Values; }
        }

        /// <summary>
        /// Queue of slave storages in creation order.
        /// </summary>
        public IEnumerable<Storage> Slaves
        {
            get { return m_slaveStorages; }
        }

        /// <summary>
        /// True only for storages created by FindSlaveStorage.
        /// </summary>
        public bool Slave
        {
            get { return m_slave; }
        }

        /// <summary>
        /// Available when no write stream is outstanding and no read stream is open;
        /// FindSlaveStorage reuses only available slaves.
        /// </summary>
        public bool Available
        {
            get
            {
                if( m_busyWriteStream != null )
                    return false;
                return ( m_busyReadStreams == 0 );
            }
        }

        public bool CanUpdateInPlace
        {
            get { return m_canUpdateInPlace; }
        }

        /// <summary>
        /// Returns the first listed item when its offset is 0, and null when the list is empty or
        /// the first listed item starts after 0; the loop never replaces the first item it keeps.
        /// </summary>
        public StorageItem FirstItem
        {
            get
            {
                StorageItem firstItem = null;
                foreach( StorageItem item in m_items.Values )
                {
                    if( item.Location.Offset > 0 )
                        break;
                    if( firstItem == null )
                        firstItem = item;
                    if( item.Location.TotalSize > 0 )
                        break;
                }

                return firstItem;
            }
        }

        /// <summary>
        /// Owning handler that supplies the lock, reference counting, the temp folder, the main
        /// storage and new slave storages.
        /// </summary>
        public StorageHandler Handler
        {
            get { return m_handler; }
        }

        /// <summary>
        /// Parses items one after another from the current position of source until ReadItem
        /// reports the end.
        /// </summary>
        public virtual void ReadItems( FileSystemEventsSession session, Stream source )
        {
            if( source == null )
                throw new ArgumentNullException( "source" );

            bool endOfStorage = false;
            while( !endOfStorage )
            {
                // ReadItem returns null with endOfStorage set when it reads a header of size zero;
                // a derived ReadItem may also return an item together with endOfStorage, and that
                // item is registered without skipping data or reading a footer.
                StorageItem item = this.ReadItem( session, source, ref endOfStorage );
                if( item != null )
                {
                    // Skipping the data leaves source at the footer, and reading the footer leaves
                    // it at the next header, so the sizes must be filled in this order.
                    if( !endOfStorage )
                    {
                        item.Location.DiskNumber = item.DiskNumber();

                        item.Location.DataSize = item.SkipData( source );
                        item.Location.FooterSize = item.ReadFooter( source );
                    }

                    // The location is complete before it becomes the key; SortedList.Add throws
                    // when the comparer finds an equal key, and each added item is also registered
                    // with the handler.
                    item.Location.Storage = this;
                    m_items.Add( item.Location, item );
                    this.Handler.AddItem( item );
                }
            }
        }

        /// <summary>
        /// Overload without session or context.
        /// </summary>
        public Stream OpenRead( StorageItem item )
        {
            return this.OpenRead( null, item, null );
        }

        /// <summary>
        /// Returns a stream limited to the item's data bytes. Each successful call takes one
        /// handler reference and one busy-read count, which NotifyStream_ClosingReadStream gives
        /// back on close; on failure both are given back here.
        /// </summary>
        public Stream OpenRead( FileSystemEventsSession session, StorageItem item, object context )
        {
            // The lookup uses the item's current location as key, so an item whose location
            // changed after it was added is reported as not found.
            if( !m_items.ContainsKey( item.Location ) )
                throw new FileSystemInternalException( "Item not found." );

            // Example: offset 100 and header 30 put the data at 130; these values are computed
            // again after the hooks run.
            uint itemDisk = item.Location.DiskNumber;
            long itemOffset = checked( item.Location.Offset + item.Location.HeaderSize );
            long itemSize = item.Location.DataSize;

            // Increment the the count between OpenRead and updating busy stream to avoid possible deadlocks.
            m_handler.AddReference();

            // Any cached write stream is completed and closed before a read handle is taken.
            this.CloseCachedStreams( true );

            try
            {
                Stream stream = null;

                using( m_handler.AcquireLockToken() )
                {
                    // Counted under the handler lock, so Available reports false while the stream
                    // is open.
                    m_busyReadStreams = checked( m_busyReadStreams + 1 );

                    // The single cached read stream is taken out of the cache; a forward-only
                    // stream already past the target cannot go back, so it is closed and a new
                    // handle opened, for example cached at 500 with target 130.
                    if( m_cachedReadStream != null )
                    {
                        stream = m_cachedReadStream;
                        m_cachedReadStream = null;

                        if( stream is ForwardSeekableStream && itemOffset < stream.Position )
                        {
                            stream.Close();
                            stream = null;
                        }
                    }
                }

                // A new handle tries stricter sharing modes in turn.
                if( stream == null )
                    stream = this.OnOpenReadOpenStorageFile();

                try
                {
                    // Hooks may wrap or replace the stream; a result that cannot seek is wrapped
                    // so it can at least skip forward.
                    stream = this.OnReadStreamOpened( session, item, stream, context );
                    if( !stream.CanSeek && !( stream is ForwardSeekableStream ) )
                        stream = new ForwardSeekableStream( stream );

                    stream = this.OnPreparingReadStream( session, item, stream, context );

                    // In an eventhandler, the user may reset the length of the item so that it won't read more than intended.
                    itemOffset = checked( item.Location.Offset + item.Location.HeaderSize );
                    // Example: if a handler cut DataSize from 1000 to 400, the window below
                    // exposes only 400 bytes.
                    itemSize = item.Location.DataSize;

                    // Seeking is done on seekable streams, or forward when the target lies ahead;
                    // a forward-only stream already past the offset is an internal error.
                    if( stream.Position != itemOffset )
                    {
                        if( stream.CanSeek || ( stream.Position < itemOffset ) )
                            stream.Seek( itemOffset, SeekOrigin.Begin );
                        else
                            throw new FileSystemInternalException( "A non-seekable stream was open on a file, with a position already behind the target offset." );
                    }

                    // The window exposes itemSize bytes from itemOffset, and the unwrapped stream
                    // travels as user data so the close handler can cache it.
                    WindowStream limitedStream = new WindowStream( stream, itemOffset, itemSize );

                    NotifyStream notifyStream = new NotifyStream( limitedStream, stream );
                    notifyStream.Transient = true;
                    // Closing the returned stream runs NotifyStream_ClosingReadStream, which
                    // releases the reference and the count taken above.
                    notifyStream.ClosingStream += new DisposeFromInternalMethodHandler( this.NotifyStream_ClosingReadStream );

                    return notifyStream;
                }
                catch
                {
                    // Only the stream obtained here is closed; the outer handler then restores the
                    // counters.
                    stream.Close();
                    throw;
                }

            }
            catch
            {
                // Note: Decrement the count whithout accessing the storage.
                using( m_handler.AcquireLockToken() )
                {
                    m_busyReadStreams = checked( m_busyReadStreams - 1 );
                }
                m_handler.ReleaseReference();

                throw;
            }
        }

        /// <summary>
        /// Opens the storage file for reading with ReadWrite sharing, then Read, then None; only
        /// FileSystemNotSupportedException leads to the next attempt, and other exceptions
        /// propagate.
        /// </summary>
        public Stream OnOpenReadOpenStorageFile()
        {
            Stream stream = null;

            try
            {
                stream = m_storageFile.OpenRead( FileShare.ReadWrite );
            }
            catch( FileSystemNotSupportedException )
            {
                try
                {
                    stream = m_storageFile.OpenRead( FileShare.Read );
                }
                catch( FileSystemNotSupportedException )
                {
                    stream = m_storageFile.OpenRead( FileShare.None );
                }
            }

            return stream;
        }

        /// <summary>
        /// Records that the storage must be rewritten because of item and narrows whether that can
        /// still happen in place. States other than Discarded and NeedUpdate only set the flag and
        /// notify the handler.
        /// </summary>
        public void RequiresUpdate( StorageItem item )
        {
            m_handler.AddReference();
            try
            {
                m_requiresUpdate = true;

                switch( item.State )
                {
                    case StorageItemState.Discarded:
                        // A discarded item that held bytes leaves a gap, so in-place update is
                        // ruled out before RemoveItem takes it out of the list.
                        m_canUpdateInPlace &= ( item.Location.TotalSize == 0 );
                        this.RemoveItem( item );
                        break;
                    case StorageItemState.NeedUpdate:
                        // An item in no storage is appended at the next free offset.
                        if( item.Location.Storage == null )
                            this.AddItem( item );
                        // In-place stays allowed only if the item permits it and its header was
                        // never written or has the same size now, since UpdateItems rewrites
                        // headers at their old offset and size; for example a stored header of 30
                        // with a current size of 34 rules it out.
                        m_canUpdateInPlace = m_canUpdateInPlace && item.AllowsUpdateInPlace;
                        m_canUpdateInPlace = m_canUpdateInPlace && ( ( item.Location.HeaderSize == 0 ) || ( item.Location.HeaderSize == item.CurrentHeaderSize ) );
                        break;
                }

                m_handler.RequiresUpdate();
            }
            finally
            {
                m_handler.ReleaseReference();
            }
        }

        /// <summary>
        /// Overload without session or context.
        /// </summary>
        public virtual Stream OpenWrite( StorageItem item )
        {
            return this.OpenWrite( null, item, null );
        }

        /// <summary>
        /// Returns a stream through which the item's data is written; the header is written here,
        /// and the data size and footer are set when the returned stream is closed. The item must
        /// already belong to this storage.
        /// </summary>
        public virtual Stream OpenWrite( FileSystemEventsSession session, StorageItem item, object context )
        {
            if( item.Location.Storage != this )
                throw new FileSystemInternalException( "Opening invalid storage for writing." );

            m_handler.AddReference();

            try
            {
                Stream stream = null;
                // The item leaves the list because its location is about to change; if it already
                // held bytes, RemoveItem also turns off in-place update, so the branch below is
                // skipped and a slave is used.
                this.RemoveItem( item );

                // We can use in-place updateding if this storage is updateable in-place and there is no other process using it.
                if( m_canUpdateInPlace && ( m_busyWriteStream == null ) )
                {
                    try
                    {
                        // Use the cached stream if we have one.
                        if( m_cachedWriteStream != null )
                        {
                            stream = m_cachedWriteStream;
                            m_cachedWriteStream = null;
                        }
                        else
                        {
                            // Get the latest update file for the storage file.
                            m_storageFile = OnOpenWriteOpeningStorageFile( item, m_storageFile, context );

                            // If diskSpanning, this storage can now be a slave for a while.
                            if( !m_handler.CanSplit || this.Slave )
                            {
                                // OnOpenWriteOpenStorageFile may return null, which skips the hook
                                // and sends the item to a slave.
                                stream = this.OnOpenWriteOpenStorageFile();
                                if( stream != null )
                                    stream = this.OnOpenWriteStreamOpened( session, item, stream, context );
                            }
                        }
                    }
                    catch
                    {
                        // Any failure while opening falls back to a slave storage instead of
                        // propagating.
                        stream = null;
                    }
                }

                if( stream == null )
                {
                    // We could not get an exclusive steam for this storage, so we use a slave storage instead.
                    Storage slaveStorage = this.FindSlaveStorage();

                    // We need to update the item, write the new storage and skip to then next item.
                    item.Location.Clear();
                    // With NeedUpdate set and no owning storage, RequiresUpdate on the slave adds
                    // the item at the slave's next offset; the slave's OpenWrite then returns the
                    // stream and may in turn use its own slaves.
                    item.State = StorageItemState.NeedUpdate;
                    slaveStorage.RequiresUpdate( item );
                    stream = slaveStorage.OpenWrite( session, item, context );

                    return stream;
                }

                // Next free byte after the last listed item, or 0 when the list is empty; the item
                // itself is no longer listed.
                long offset = this.NextOffset;

                // Make sure the position is correct.
                if( stream.CanSeek )
                    stream.Seek( offset, SeekOrigin.Begin );
                else if( stream is PositionedStream )
                {
                    // A positioned stream that cannot seek must already stand at the offset; a
                    // plain non-seekable stream is wrapped with the offset as its starting
                    // position.
                    if( offset != stream.Position )
                        throw new FileSystemInternalException( "Invalid position while writing item to a non-seekable stream." );
                }
                else
                    stream = new PositionedStream( stream, offset );

                // Save the stream for latter use.
                m_busyWriteStream = stream;

                // Wrap it inside a transient stream so that it can be closed and reopened latter when other steam are opened.
                stream = new TransientStream( stream );

                // Update all the empty items that need update before writing the new item.
                IList<StorageItem> emptyItems = new List<StorageItem>();
                // Items marked for update with no bytes yet are written ahead of the new item, and
                // the returned offset is where the new item begins; for example next offset 200
                // and two empty items of 40 bytes put it at 280.
                foreach( StorageItem si in m_items.Values )
                {
                    if( ( si.State == StorageItemState.NeedUpdate ) && ( si.Location.TotalSize == 0 ) )
                        emptyItems.Add( si );
                }

                offset = this.UpdateEmptyItems( emptyItems, stream, offset );

                // Write the item
                item.Location.Clear();
                // Offset and header size are set before any data is written, so the close handler
                // can derive the data size from the stream position.
                item.Location.Offset = offset;
                item.Location.HeaderSize = item.WriteHeader( stream );

                stream = this.OnPreparingWriteStream( stream );

                // The item travels as user data; closing runs NotifyStream_ClosingWriteStream,
                // which sets the sizes, writes the footer, lists the item again and caches the raw
                // stream.
                NotifyStream notifyStream = new NotifyStream( stream, item );
                notifyStream.Transient = true;
                notifyStream.WritingToStream += new WritingToStreamEventHandler( this.NotifyStream_WritingToStream );
                notifyStream.ClosingStream += new DisposeFromInternalMethodHandler( this.NotifyStream_ClosingWriteStream );

                // Increment the handler's refcount not to close the storage until the stream is closed.
                m_handler.AddReference();

                return notifyStream;
            }
            finally
            {
                // Releases only the reference taken at the start; the one added for the returned
                // stream stays until it is closed.
                m_handler.ReleaseReference();
            }
        }

        /// <summary>
        /// Opens the storage file for writing; an existing non-empty file is opened with false as
        /// first argument, while an absent or empty file is created if needed and opened with true.
        /// May return null.
        /// </summary>
        public Stream OnOpenWriteOpenStorageFile()
        {
            Stream stream = null;
            if( m_storageFile.Exists && ( m_storageFile.Size != 0 ) )
            {
                stream = m_storageFile.OpenWrite( false, System.IO.FileShare.Read );

                // A null result here makes OpenWrite use a slave storage.
                if( this.HasEndingHeader && !stream.CanSeek )
                {
                    // We don't support writing to a non-seekable file with an ending header.
                    stream.Close();
                    stream = null;
                }
            }
            else
            {
                // Creating and opening the file happen inside one batch update on the storage's
                // batch target.
                using( new AutoBatchUpdate( m_storageBatch ) )
                {
                    if( !m_storageFile.Exists )
                        m_storageFile.Create();

                    // Read sharing is asked for only when the file has no host file; if that open
                    // fails, an exclusive open is tried once.
                    FileShare share = ( m_storageFile.HostFile == null ) ? FileShare.Read : FileShare.None;
                    try
                    {
                        stream = m_storageFile.OpenWrite( true, share );
                    }
                    catch
                    {
                        if( share == FileShare.None )
                            throw;

                        // If the file cannot be shared, try again without sharing.
                        stream = m_storageFile.OpenWrite( true, FileShare.None );
                    }
                    finally
                    {
                        // When no stream was obtained, including when the open threw, the file is
                        // deleted and any error from the delete is ignored, even if the file
                        // existed but was empty.
                        if( stream == null )
                        {
                            try { m_storageFile.Delete(); }
                            catch { }
                        }
                    }
                }
            }

            return stream;
        }

        /// <summary>
        /// Overload without session.
        /// </summary>
        public void Update()
        {
            this.Update( null );
        }

        /// <summary>
        /// Writes pending changes, in place through the existing file when possible, otherwise by
        /// copying all items and slave items into a commit file. The finally block closes the
        /// stream and resets both update flags even when the update throws.
        /// </summary>
        public virtual void Update( FileSystemEventsSession session )
        {
            CommitFile commitFile = null;
            Stream stream = null;

            try
            {
                // If one of the item needs update, we try to do it in place.
                if( m_canUpdateInPlace )
                {
                    // Queued slaves alone call for an update. An item marked for update that
                    // already holds bytes sets needsSlaves, because UpdateItems seeks back to such
                    // items, and a non-seekable stream is then dropped below.
                    bool needsUpdate = ( m_slaveStorages.Count > 0 );
                    bool needsSlaves = false;

                    foreach( StorageItem si in m_items.Values )
                    {
                        if( si.State == StorageItemState.NeedUpdate )
                        {
                            needsUpdate = true;

                            if( si.Location.TotalSize > 0 )
                            {
                                needsSlaves = true;
                                break;
                            }
                        }
                    }

                    // If there is nothing to do, cache the read stream and we are done.
                    if( !needsUpdate )
                    {
                        // Nothing to write: a cached write stream is still completed and closed.
                        this.CloseCachedStreams( true );
                        return;
                    }

                    // If we have a cached write stream, use that.
                    if( m_cachedWriteStream != null )
                    {
                        stream = m_cachedWriteStream;
                        m_cachedWriteStream = null;
                    }
                    else
                    {
                        // originalSize stays 0 when the file is created, so a wrapping
                        // PositionedStream then starts at position 0.
                        long originalSize = 0;

                        // If the underlying file exists we open it for writting.
                        if( m_storageFile.Exists )
                        {
                            originalSize = m_storageFile.Size;
                            try
                            {
                                // A failed open leaves stream null, which leads to the commit file
                                // path.
                                stream = m_storageFile.OpenWrite( false );
                            }
                            catch
                            {
                                stream = null;
                            }
                        }
                        else
                        {
                            // else we create it.
                            stream = m_storageFile.CreateWrite();
                        }

                        if( stream != null )
                            stream = this.OnUpdateStreamOpened( session, stream, null );

                        if( stream != null )
                        {
                            // If the stream is not seekable can only update in-place if the item size does not change, so we drop the stream.
                            if( !stream.CanSeek )
                            {
                                // A non-seekable stream is kept only to append at the current file
                                // size; it is dropped when the size is -1 or when a non-empty file
                                // has an ending header. Example: size 4096 without an ending
                                // header gives a wrapper reporting position 4096.
                                if( ( originalSize == -1 ) || ( ( originalSize > 0 ) && this.HasEndingHeader ) )
                                {
                                    stream.Close();
                                    stream = null;
                                }
                                else
                                {
                                    stream = new PositionedStream( stream, originalSize );
                                }
                            }
                        }
                    }

                    // This check also covers a reused cached write stream.
                    if( ( stream != null ) && !stream.CanSeek )
                    {
                        if( needsSlaves )
                        {
                            stream.Close();
                            stream = null;
                        }
                    }
                }

                // Create a new fat file if we could not do it in-place.
                if( stream == null )
                {
                    // The cached write stream is completed with this session and closed before the
                    // commit file is opened.
                    this.CloseCachedStreams( session, true );

                    // The commit file is made for the storage file in the handler's temp folder,
                    // and its stream goes through the same hook as the in-place stream, with
                    // commitFile passed.
                    commitFile = new CommitFile( m_storageFile, this.Handler.TempFolder );
                    stream = commitFile.OpenWrite( true );

                    stream = this.OnUpdateStreamOpened( session, stream, commitFile );
                    if( !stream.CanSeek )
                        stream = new PositionedStream( stream );

                    // This storage is both source and destination; MoveItems rebuilds the list
                    // with new offsets and then brings in slave items too.
                    this.MoveItems( session, stream, this );
                }
                else
                {
                    if( !stream.CanSeek && !( stream is PositionedStream ) )
                        stream = new PositionedStream( stream );

                    // In-place path: patch headers and footers, append empty items, then append
                    // slave items.
                    this.UpdateItems( session, stream );
                }

                // Complete receives the final stream before the finally block closes it.
                this.Complete( session, stream );
            }
            finally
            {
                if( stream != null )
                    stream.Close();
                m_requiresUpdate = false;
                m_canUpdateInPlace = true;
            }
        }

        /// <summary>
        /// Closes the cached read stream here and, recursively, in each slave, without taking the
        /// handler lock; cached write streams are left open.
        /// </summary>
        public void FinalRelease()
        {
            if( m_cachedReadStream != null )
            {
                m_cachedReadStream.Close();
                m_cachedReadStream = null;
            }

            foreach( Storage slave in m_slaveStorages )
                slave.FinalRelease();
        }

        /// <summary>
        /// Empties the slave queue depth-first: each slave first cleans up its own slaves, then
        /// closes its cached write stream without completing it, and its file is deleted.
        /// </summary>
        public void CleanUpSlaveStorages()
        {
            while( m_slaveStorages.Count > 0 )
            {
                Storage slave = m_slaveStorages.Dequeue();

                slave.CleanUpSlaveStorages();
                slave.CloseCachedStreams( false );
                slave.m_storageFile.Delete();
            }
        }

        /// <summary>
        /// Switches to the file for the given disk, records the disk number that MoveItems stamps
        /// on rewritten items, and closes the cached read stream of the previous file.
        /// </summary>
        public virtual void DiskChanged( bool writing, uint diskNumber, AbstractFile storageFile )
        {
            m_storageFile = storageFile;
            m_currentDisk = diskNumber;
            this.CloseCachedReadStreams();
        }

        /// <summary>
        /// The batch calls forward to the target found in the constructor and do nothing when there
        /// is none.
        /// </summary>
        public void BeginUpdate( FileSystemEvents events, object userData )
        {
            if( m_storageBatch != null )
                m_storageBatch.BeginUpdate( events, userData );
        }

        public void BeginUpdate()
        {
            if( m_storageBatch != null )
                m_storageBatch.BeginUpdate();
        }

        public void EndUpdate( FileSystemEvents events, object userData )
        {
            if( m_storageBatch != null )
                m_storageBatch.EndUpdate( events, userData );
        }

        public void EndUpdate()
        {
            if( m_storageBatch != null )
                m_storageBatch.EndUpdate();
        }

        /// <summary>
        /// When true, non-seekable write streams are refused for existing non-empty files in
        /// OnOpenWriteOpenStorageFile and Update.
        /// </summary>
        protected virtual bool HasEndingHeader
        {
            get { return false; }
        }

        /// <summary>
        /// Current storage file; OpenWrite and DiskChanged can replace it.
        /// </summary>
        protected AbstractFile StorageFile
        {
            get { return m_storageFile; }
        }

        /// <summary>
        /// Appends item at the next free offset after clearing its old location; its sizes stay
        /// zero until it is written.
        /// </summary>
        protected virtual void AddItem( StorageItem item )
        {
            m_handler.AddReference();
            try
            {
                item.Location.Clear();
                item.Location.Offset = this.NextOffset;
                item.Location.Storage = this;
                m_items.Add( item.Location, item );
            }
            finally
            {
                m_handler.ReleaseReference();
            }
        }

        /// <summary>
        /// Takes item out of the list. If it held bytes, a DiscardedStorageItem built from it is
        /// listed in its place and in-place update is turned off; item ends Unassigned with no
        /// storage, with offset and sizes otherwise kept.
        /// </summary>
        protected virtual void RemoveItem( StorageItem item )
        {
            m_handler.AddReference();
            try
            {
                // Removal uses the current location as key, which must match the key used when the
                // item was added.
                m_items.Remove( item.Location );

                if( item.Location.TotalSize > 0 )
                {
                    DiscardedStorageItem discarded = new DiscardedStorageItem( item );
                    m_items.Add( discarded.Location, discarded );

                    m_canUpdateInPlace = false;
                }

                item.State = StorageItemState.Unassigned;
                item.Location.Storage = null;
            }
            finally
            {
                m_handler.ReleaseReference();
            }
        }

        /// <summary>
        /// Creates an item and reads its header at the current source position; a header size of
        /// zero ends reading and returns null.
        /// </summary>
        protected virtual StorageItem ReadItem( FileSystemEventsSession session, Stream source, ref bool endOfStorage )
        {
            StorageItem item = this.CreateItem();

            item.Location.Offset = source.Position;
            item.Location.HeaderSize = item.ReadHeader( source );

            if( item.Location.HeaderSize == 0 )
            {
                endOfStorage = true;
                return null;
            }

            return item;
        }

        /// <summary>
        /// Same as the session overload, with an empty events session.
        /// </summary>
        protected virtual void CloseCachedStreams( bool complete )
        {
            FileSystemEventsSession session = FileSystemEvents.Empty.CreateSession( null, null );
            this.CloseCachedStreams( session, complete );
        }

        /// <summary>
        /// Only the cached write stream is closed here, after the Complete hook when complete is
        /// true; the cached read stream is handled by CloseCachedReadStreams.
        /// </summary>
        protected virtual void CloseCachedStreams( FileSystemEventsSession session, bool complete )
        {
            using( m_handler.AcquireLockToken() )
            {
                if( m_cachedWriteStream != null )
                {
                    if( complete )
                        this.Complete( session, m_cachedWriteStream );

                    m_cachedWriteStream.Close();
                    m_cachedWriteStream = null;
                }
            }
        }

        protected virtual void CloseCachedReadStreams()
        {
            using( m_handler.AcquireLockToken() )
            {
                if( m_cachedReadStream != null )
                {
                    m_cachedReadStream.Close();
                    m_cachedReadStream = null;
                }
            }
        }

        /// <summary>
        /// Receives the final stream from Update and each cached write stream closed with complete
        /// set.
        /// </summary>
        protected virtual void Complete( FileSystemEventsSession session, Stream stream )
        {
            // Nothing to do by default.
        }

        /// <summary>
        /// Zero for an empty list, otherwise OnGetNextOffset, which by default is the end of the
        /// last listed item.
        /// </summary>
        private long NextOffset
        {
            get
            {
                IList<StorageItem> itemsList = m_items.Values;
                int count = itemsList.Count;
                if( count == 0 )
                    return 0;

                return this.OnGetNextOffset( itemsList, count );
            }
        }

        // Allow classes to add empty items and have default behaviors for updating them and getting the next offset.
        protected virtual long UpdateEmptyItems( IEnumerable<StorageItem> emptyItems, Stream destStream, long offset )
        {
            // Each NeedUpdate item is written as header, empty data and footer at offset, which
            // grows by its total size; discarded entries are dropped from the list without being
            // added again, and any other state throws. Example: offset 280, header 30, no data and
            // footer 10 give 320.
            foreach( StorageItem emptyItem in emptyItems )
            {
                // Removed by the key may have changed since the item was added if an item was modified.
                m_items.Remove( emptyItem.Location );

                if( emptyItem.State == StorageItemState.NeedUpdate )
                {
                    emptyItem.Location.Offset = offset;
                    emptyItem.Location.HeaderSize = emptyItem.WriteHeader( destStream );
                    emptyItem.Location.DataSize = emptyItem.WriteEmptyData( destStream );
                    emptyItem.Location.FooterSize = emptyItem.WriteFooter( destStream );

                    offset = checked( offset + emptyItem.Location.TotalSize );
                    // Adding again is is the key has changed.
                    m_items.Add( emptyItem.Location, emptyItem );
                }
                else if( emptyItem.State != StorageItemState.Discarded )
                {
                    throw new FileSystemInternalException( "Unexpected item state." );
                }
            }

            return offset;
        }

        /// <summary>
        /// In-place update: listed items marked for update that hold bytes get their header and
        /// footer rewritten over the old bytes while their data stays put; empty and discarded
        /// entries are handled after the last item holding bytes.
        /// </summary>
        protected virtual void UpdateItems( FileSystemEventsSession session, Stream destStream )
        {
            IList<StorageItem> emptyItems = new List<StorageItem>();
            long offset = 0;

            // Move all the new items to their destination location
            foreach( StorageItem storageItem in m_items.Values )
            {
                if( storageItem.State == StorageItemState.NeedUpdate )
                {
                    if( storageItem.Location.TotalSize == 0 )
                    {
                        emptyItems.Add( storageItem );
                    }
                    else
                    {
                        // The hook gets the bytes about to be rewritten, for example header 30
                        // plus footer 16 gives 46.
                        if( session != null )
                            this.OnPrepartingItemUpdate( session, storageItem, checked( storageItem.Location.HeaderSize + storageItem.Location.FooterSize ), destStream );

                        // Update the header.
                        destStream.Seek( storageItem.Location.Offset, SeekOrigin.Begin );

                        // The header is written with its stored size, so the data after it stays
                        // where it is.
                        storageItem.WriteHeader( destStream, storageItem.Location.HeaderSize );

                        if( session != null )
                            this.OnUpdatingItem( session, storageItem, storageItem.Location.HeaderSize );

                        // Update the footer.
                        if( storageItem.Location.FooterSize > 0 )
                        {
                            // After the header the stream stands at the data, so skipping DataSize
                            // bytes reaches the footer.
                            destStream.Seek( storageItem.Location.DataSize, SeekOrigin.Current );
                            storageItem.WriteFooter( destStream, storageItem.Location.FooterSize );

                            if( session != null )
                                this.OnUpdatingItem( session, storageItem, storageItem.Location.FooterSize );
                        }

                        if( session != null )
                            this.OnItemUpdated( session, storageItem, destStream );
                    }
                }
                else if( storageItem.State == StorageItemState.Discarded )
                {
                    emptyItems.Add( storageItem );
                }

                // offset ends as the end of the last item with bytes in list order, for example an
                // item at 500 with 120 bytes gives 620.
                if( storageItem.Location.TotalSize > 0 )
                    offset = checked( storageItem.Location.Offset + storageItem.Location.TotalSize );
            }

            // Make sure the position is correct.
            if( offset > 0 )
            {
                // Empty items are appended at offset; a non-seekable stream must already stand
                // there. When no item has bytes, offset stays 0 and the stream position is not
                // checked.
                if( destStream.CanSeek )
                    destStream.Seek( offset, SeekOrigin.Begin );
                else
                {
                    if( destStream.Position != offset )
                        throw new FileSystemInternalException( "A non-seekable stream was used to update an archive in-place." );
                }
            }

            offset = this.UpdateEmptyItems( emptyItems, destStream, offset );
            // Slave items are copied after this storage's items into the same stream and list.
            this.MoveSlaveStorages( session, destStream, this );
        }

        /// <summary>
        /// Copies this storage's items to destStream with new offsets taken from the destination
        /// position and lists them in destStorage. Consecutive unchanged items form runs copied in
        /// one piece; changed items get a new header, their data and a new footer; items in any
        /// other state end a run and are not carried over.
        /// </summary>
        protected virtual void MoveItems( FileSystemEventsSession session, Stream destStream, Storage destStorage )
        {
            // The source is opened with read sharing, and the hook gets a null item and the
            // session as context.
            Stream sourceStream = m_storageFile.OpenRead( FileShare.Read );
            sourceStream = this.OnReadStreamOpened( session, null, sourceStream, session );

            try
            {
                if( !sourceStream.CanSeek )
                    sourceStream = new ForwardSeekableStream( sourceStream );

                // Copy the storage items into the copy destination.
                SortedList<StorageKey, StorageItem> itemsList = new SortedList<StorageKey, StorageItem>( m_items, mg_keyComparer );

                // First clear all the item in the storage.
                m_items.Clear();

                // A run is a stretch of consecutive unchanged items: copyOffset is its start in
                // the source, jumpRequired its start in the destination and copySize its length so
                // far.
                long jumpRequired = 0;
                long copyOffset = 0;
                long copySize = 0;

                foreach( StorageItem item in itemsList.Values )
                {
                    bool needsUpdate = item.RequiresUpdateOnMove;

                    // Update the item if needed, or skip to the next item if we both need to change the underlying file and there is no data to copy.
                    if( ( item.State == StorageItemState.NoChange ) && ( !needsUpdate ) )
                    {
                        if( session != null )
                            this.OnPreparingItemMove( session, item, 0, destStream );

                        // We need to jump if the item is not currently positioned at the destination stream.
                        if( copySize == 0 )
                        {
                            copyOffset = item.Location.Offset;
                            jumpRequired = destStream.Position;
                        }

                        // Example: a run starting at destination 1000 with 300 bytes gathered
                        // gives this item offset 1300; its bytes are copied when the run is
                        // drained.
                        item.Location.Offset = checked( jumpRequired + copySize );
                        item.Location.Storage = destStorage;
                        destStorage.m_items.Add( item.Location, item );

                        copySize = checked( copySize + item.Location.TotalSize );

                        if( session != null )
                            this.OnItemMoved( session, item, destStream );
                    }
                    else
                    {
                        bool hasChanged = ( ( item.State == StorageItemState.NeedUpdate ) || ( ( item.State == StorageItemState.NoChange ) && needsUpdate ) );

                        if( session != null )
                        {
                            // The progress size is the pending run plus, for a changed item, its
                            // new header and footer and its data.
                            long itemSize = copySize;
                            if( hasChanged )
                                itemSize = checked( itemSize + item.CurrentHeaderSize + item.CurrentFooterSize + item.Location.DataSize );

                            this.OnPreparingItemMove( session, item, itemSize, destStream );
                        }

                        // We need to drain what we could copy so far.
                        if( copySize != 0 )
                        {
                            // The source is moved to the run start unless it already stands there.
                            if( sourceStream.Position != copyOffset )
                                sourceStream.Seek( copyOffset, SeekOrigin.Begin );

                            // As the item may move around while we update the storage, we need to update the item's position on each write.
                            if( session == null )
                            {
                                StreamCopy.Copy( sourceStream, destStream, copySize, 65536 );
                            }
                            else
                            {
                                StreamCopy.Copy( sourceStream, destStream, copySize, 65536, delegate( long bytesWritten )
                                {
                                    this.OnMovingItem( session, bytesWritten );
                                } );
                            }
                            copySize = 0;
                        }

                        // Update the item if it has changed.
                        if( hasChanged )
                        {
                            // The source is moved to the old data only when there is data; an item
                            // without data gets empty data written, and DataSize takes the size of
                            // that write.
                            if( item.Location.DataSize > 0 )
                                this.OnMoveItemsSeekToData( session, sourceStream, item );

                            // Rewritten items get the disk number last passed to DiskChanged on
                            // the main storage.
                            item.Location.DiskNumber = this.Handler.MainStorage.m_currentDisk;
                            // The new offset is the destination position, right after any drained
                            // run.
                            item.Location.Offset = destStream.Position;
                            item.Location.HeaderSize = item.WriteHeader( destStream );

                            if( session != null )
                                this.OnMovingItem( session, item.Location.HeaderSize );

                            if( item.Location.DataSize > 0 )
                            {
                                if( session == null )
                                {
                                    StreamCopy.Copy( sourceStream, destStream, item.Location.DataSize );
                                }
                                else
                                {
                                    StreamCopy.Copy( sourceStream, destStream, item.Location.DataSize, 65536, delegate( long bytesWritten )
                                    {
                                        this.OnMovingItem( session, bytesWritten );
                                    } );
                                }
                            }
                            else
                                item.Location.DataSize = item.WriteEmptyData( destStream );


                            item.Location.FooterSize = item.WriteFooter( destStream );

                            if( session != null )
                                this.OnMovingItem( session, item.Location.FooterSize );

                            item.Location.Storage = destStorage;
                            destStorage.m_items.Add( item.Location, item );

                            if( session != null )
                                this.OnItemMoved( session, item, destStream );
                        }

                    }
                }

                // A run still open after the last item is copied here, with no progress reported
                // to the session.
                if( copySize != 0 )
                {
                    if( sourceStream.Position != copyOffset )
                        sourceStream.Seek( copyOffset, SeekOrigin.Begin );
                    StreamCopy.Copy( sourceStream, destStream, copySize );
                }
            }
            finally
            {
                // The source is closed even on failure; slave items are moved only after a
                // successful copy.
                sourceStream.Close();
            }

            this.MoveSlaveStorages( session, destStream, destStorage );
        }

        /// <summary>
        /// Default positions the source at the item's old data, offset plus header size, and
        /// returns that position.
        /// </summary>
        protected virtual long OnMoveItemsSeekToData( FileSystemEventsSession session, Stream sourceStream, StorageItem item )
        {
            return sourceStream.Seek( checked( item.Location.Offset + item.Location.HeaderSize ), SeekOrigin.Begin );
        }

        /// <summary>
        /// Returns the first slave in creation order with no open streams that still allows
        /// in-place updates; otherwise the handler creates a storage, which is marked as a slave
        /// and queued.
        /// </summary>
        protected virtual Storage FindSlaveStorage()
        {
            // Reuse a storage we can lock.
            foreach( Storage slave in m_slaveStorages )
            {
                if( slave.Available && slave.CanUpdateInPlace )
                    return slave;
            }

            // If all the storages are busy, create a new one.
            Storage newSlave = m_handler.CreateNewStorage();
            newSlave.m_slave = true;
            m_slaveStorages.Enqueue( newSlave );
            return newSlave;
        }

        /// <summary>
        /// In queue order, each slave's cached write stream is closed without Complete and its
        /// items are copied to the destination; the slaves stay queued.
        /// </summary>
        protected virtual void MoveSlaveStorages( FileSystemEventsSession session, Stream destStream, Storage destStorage )
        {
            foreach( Storage slave in m_slaveStorages )
            {
                slave.CloseCachedStreams( false );
                slave.MoveItems( session, destStream, destStorage );
            }
        }

        /// <summary>
        /// Progress hook for MoveItems; itemSize is the pending run plus the changed item, or 0 for
        /// an item joined to a run.
        /// </summary>
        protected virtual void OnPreparingItemMove( FileSystemEventsSession session, StorageItem item, long itemSize, Stream destStream )
        {
            // Nothing to do by default.
        }

        /// <summary>
        /// Called with header and footer sizes and with the counts StreamCopy passes back while
        /// copying.
        /// </summary>
        protected virtual void OnMovingItem( FileSystemEventsSession session, long bytesWritten )
        {
            // Nothing to do by default.
        }

        protected virtual void OnItemMoved( FileSystemEventsSession session, StorageItem item, Stream destStream )
        {
            // Nothing to do by default.
        }

        /// <summary>
        /// UpdateItems calls this and the next two hooks only when a session is given.
        /// </summary>
        protected virtual void OnPrepartingItemUpdate( FileSystemEventsSession session, StorageItem item, long itemSize, Stream destStream )
        {
            // Nothing to do by default.
        }

        protected virtual void OnUpdatingItem( FileSystemEventsSession session, StorageItem item, long bytesWritten )
        {
            // Nothing to do by default.
        }

        protected virtual void OnItemUpdated( FileSystemEventsSession session, StorageItem item, Stream destStream )
        {
            // Nothing to do by default.
        }

        /// <summary>
        /// Called with a null item from MoveItems, where the session is also passed as context.
        /// </summary>
        protected virtual Stream OnReadStreamOpened( FileSystemEventsSession session, StorageItem item, Stream stream, object context )
        {
            // Nothing to do by default.
            return stream;
        }

        protected virtual Stream OnPreparingReadStream( FileSystemEventsSession session, StorageItem item, Stream stream, object context )
        {
            // Nothing to do by default.
            return stream;
        }

        /// <summary>
        /// May return a different file, which OpenWrite keeps as the storage file.
        /// </summary>
        protected virtual AbstractFile OnOpenWriteOpeningStorageFile( StorageItem item, AbstractFile storageFile, object context )
        {
            return storageFile;
        }

        protected virtual Stream OnOpenWriteStreamOpened( FileSystemEventsSession session, StorageItem item, Stream stream, object context )
        {
            // Nothing to do by default.
            return stream;
        }

        /// <summary>
        /// Gets the unwrapped read stream on close; the returned stream is the one cached or
        /// closed.
        /// </summary>
        protected virtual Stream OnClosingReadStream( NotifyStream notifyStream, Stream stream )
        {
            // Nothing to do by default.
            return stream;
        }

        /// <summary>
        /// Called after the header is written; the returned stream receives the item's data.
        /// </summary>
        protected virtual Stream OnPreparingWriteStream( Stream stream )
        {
            // Nothing to do by default.
            return stream;
        }

        protected virtual void OnWritingToStream( NotifyStream stream, DataNotifyStreamArgs args )
        {
            // Nothing to do by default.
        }

        /// <summary>
        /// Runs after DataSize is set and before the footer is written.
        /// </summary>
        protected virtual void OnClosingWriteStream( NotifyStream notifyStream, Stream destStream, StorageItem item )
        {
            // Nothing to do by default.
        }

        /// <summary>
        /// commitFile is null on the in-place path and set on the commit path.
        /// </summary>
        protected virtual Stream OnUpdateStreamOpened( FileSystemEventsSession session, Stream stream, CommitFile commitFile )
        {
            // Nothing to do by default.
            return stream;
        }

        /// <summary>
        /// Default is the end of the last listed item, for example offset 400 with total 150 gives
        /// 550; NextOffset calls this only when the list has at least one item.
        /// </summary>
        protected virtual long OnGetNextOffset( IList<StorageItem> items, int count )
        {
            StorageItem item = items[ checked( count - 1 ) ];
            return checked( item.Location.Offset + item.Location.TotalSize );
        }

        /// <summary>
        /// Closes both cached streams, without running Complete on the write stream.
        /// </summary>
        protected virtual void ChangeDisk( FileSystemEventsSession session, uint diskNumber, Stream stream, StorageItem item )
        {
            this.CloseCachedStreams( false );
            this.CloseCachedReadStreams();
        }

        /// <summary>
        /// Close handler for streams from OpenRead: after the hook, the stream fills the empty
        /// cache slot or is closed when one is already cached. The busy count drops under the lock,
        /// and the OpenRead reference is released even if this fails.
        /// </summary>
        private void NotifyStream_ClosingReadStream( object sender, NotifyStreamArgs args )
        {
            Stream stream = ( args.UserData as Stream );
            stream = this.OnClosingReadStream( sender as NotifyStream, stream );

            try
            {
                using( m_handler.AcquireLockToken() )
                {
                    if( m_cachedReadStream == null )
                    {
                        m_cachedReadStream = stream;
                        stream = null;
                    }
                    else
                    {
                        stream.Close();
                    }

                    m_busyReadStreams = checked( m_busyReadStreams - 1 );
                }
            }
            finally
            {
                m_handler.ReleaseReference();
            }
        }

        private void NotifyStream_WritingToStream( object sender, DataNotifyStreamArgs args )
        {
            this.OnWritingToStream( sender as NotifyStream, args );
        }

        /// <summary>
        /// Close handler for streams from OpenWrite; it runs once the caller has written the item's
        /// data.
        /// </summary>
        private void NotifyStream_ClosingWriteStream( object sender, NotifyStreamArgs args )
        {
            try
            {
                NotifyStream notifyStream = ( sender as NotifyStream );

                Stream destStream = notifyStream.InnerStream;
                try
                {
                    // We don't want to dispose the item since it is already managed as a part of the archive.
                    StorageItem item = ( args.UserData as StorageItem );

                    // Data size is how far the stream moved past the header, for example offset
                    // 280, header 30 and position 1310 give 1000.
                    item.Location.DataSize = checked( destStream.Position - item.Location.Offset - item.Location.HeaderSize );
                    this.OnClosingWriteStream( notifyStream, destStream, item );

                    item.Location.FooterSize = item.WriteFooter( destStream );

                    // The item is listed again under its final key once its footer size is known.
                    item.Location.Storage = this;
                    m_items.Add( item.Location, item );
                }
                finally
                {
                    // The stream closed here is the one NotifyStream wrapped, while the raw stream
                    // recorded at open becomes the cached write stream, so a later OpenWrite or
                    // Update continues on it.
                    destStream.Close();

                    // Keep the stream a live for latter use.
                    m_cachedWriteStream = m_busyWriteStream;
                    m_busyWriteStream = null;
                }
            }
            finally
            {
                // Releases the reference added for the returned stream in OpenWrite.
                m_handler.ReleaseReference();
            }
        }

        private StorageHandler m_handler;
        private AbstractFile m_storageFile;
        private IBatchUpdateable m_storageBatch;

        /// <summary>
        /// One-slot cache of a read stream for the next OpenRead; m_busyReadStreams counts read
        /// streams handed out and not yet closed.
        /// </summary>
        private Stream m_cachedReadStream;
        private int m_busyReadStreams;

        /// <summary>
        /// m_busyWriteStream holds the raw stream behind the open write stream; on close it becomes
        /// m_cachedWriteStream for reuse by OpenWrite or Update.
        /// </summary>
        private Stream m_cachedWriteStream;
        private Stream m_busyWriteStream;

        /// <summary>
        /// Shared comparer that orders every storage's item list.
        /// </summary>
        private static StorageKeyComparer mg_keyComparer = new StorageKeyComparer();

        private SortedList<StorageKey, StorageItem> m_items;
        /// <summary>
        /// Set by RequiresUpdate and cleared at the end of Update.
        /// </summary>
        private bool m_requiresUpdate;

        /// <summary>
        /// Starts true and is set back to true after each Update; in between, RequiresUpdate and
        /// RemoveItem can only lower it.
        /// </summary>
        private bool m_canUpdateInPlace;

        private Queue<Storage> m_slaveStorages;

        /// <summary>
        /// Disk number last passed to DiskChanged; MoveItems reads it from the main storage.
        /// </summary>
        private uint m_currentDisk;
        /// <summary>
        /// Set only by FindSlaveStorage.
        /// </summary>
        private bool m_slave;
    }
}
