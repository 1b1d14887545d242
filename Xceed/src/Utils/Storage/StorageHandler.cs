/*
 * Keeps an index of item handlers for the contents of one main file, keyed by full name with
 * case-insensitive ordinal comparison, and decides when that file is read again and written back.
 * Refresh reloads the index through a Storage only when no reference is held and the file's size
 * or last-write time differs from what the last read recorded. AddItem and GetItem register
 * handlers and attach each one to its parent, creating missing parents along the way. Callers
 * bracket their work with AddReference/ReleaseReference or BeginUpdate/EndUpdate. When the count
 * drops to zero after RequiresUpdate has marked the contents modified, Rebuild writes the storage
 * out, and a rebuilding flag rejects new references until it ends. Subclasses supply the storage
 * and handler types through the abstract factory methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xceed.FileSystem;
using Xceed.Utils.Streams;

namespace Xceed.Utils.Storage
{
	internal abstract class StorageHandler
	{
		/// <summary>
		/// Shared default: each new handler copies it into m_tempFolder when it is constructed, and
		/// TempFolder falls back to it when set to null.
		/// </summary>
		private static AbstractFolder mg_defaultTempFolder = new DiskFolder( Path.GetTempPath() );

		protected StorageHandler( AbstractFile mainFile )
		{
			if ( mainFile == null )
				throw new ArgumentNullException( "mainFile" );

			m_mainFile = mainFile;
		}

		public static AbstractFolder DefaultTempFolder
		{
			get
			{
				return mg_defaultTempFolder;
			}

			set
			{
				// Null restores the system temp path instead of storing null, so the shared
				// default is never null.
				if ( value == null )
				{
					mg_defaultTempFolder = new DiskFolder( Path.GetTempPath() );
				}
				else
				{
					mg_defaultTempFolder = value;
				}
			}
		}

		public AbstractFile MainFile
		{
			get
			{
				return m_mainFile;
			}

			set
			{
				m_mainFile = value;
			}
		}

		public Storage MainStorage
		{
			get
			{
				return m_mainStorage;
			}
		}

		public AbstractFolder TempFolder
		{
			get
			{
				return m_tempFolder;
			}

			set
			{
				// The shared default is copied at this moment, so later changes to
				// DefaultTempFolder do not reach this handler.
				if ( value == null )
				{
					m_tempFolder = mg_defaultTempFolder;
				}
				else
				{
					m_tempFolder = value;
				}
			}
		}

		public IList<StorageItemHandler> ItemHandlers
		{
			get
			{
				// The values come back in key order, which is case-insensitive ordinal order of
				// the full names.
				return m_itemHandlers.Values;
			}
		}

		public virtual bool CanSplit
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// An exact name clash with a non-persistent new handler is ignored. When both handlers are
		/// persistent, OnDuplicateItem decides: Replace continues and takes over the old entry,
		/// Skip drops the item, and Rename starts again from the top so the changed name is checked
		/// once more.
		/// </summary>
		public virtual void AddItem( StorageItem item )
		{
			StorageItemHandler itemHandler = CreateItemHandler( item );
			string fullName = itemHandler.FullName;

			if ( m_itemHandlers.ContainsKey( fullName ) )
			{
				if ( itemHandler.Persistent )
				{
					StorageItemHandler originalHandler = m_itemHandlers[ fullName ];

					if ( originalHandler.Persistent )
					{
						DuplicateItemAction action = this.OnDuplicateItem( originalHandler, itemHandler, false );

						switch ( action )
						{
							case DuplicateItemAction.Replace:
								break;

							case DuplicateItemAction.Skip:
								return;

							case DuplicateItemAction.Rename:
								this.AddItem( item );
								return;

							default:
								throw new FileSystemInternalException( "Unknown DuplicateItemAction value." );
						}
					}

					// The new handler inherits the old one's children, so items already attached
					// under a folder stay reachable after the replacement.
					m_itemHandlers.Remove( fullName );
					itemHandler.ReplaceChildren( originalHandler );
				}
				else
					return;
			}
			else
			{
				// test for folder
				if ( itemHandler.IsFolder )
				{
					// A new folder such as "a\b\" can clash with an existing entry "a\b" that has
					// no trailing separator. Passing true lets the default policy move the
					// existing item out of the way and return Rename, after which the folder is
					// added under its own name. Replace is rejected on this path.
					string fullNameNoSep = fullName.Substring( 0, fullName.Length - 1 );

					if ( m_itemHandlers.ContainsKey( fullNameNoSep ) )
					{
						StorageItemHandler originalHandlerNoSep = m_itemHandlers[ fullNameNoSep ];

						if ( originalHandlerNoSep.Persistent )
						{
							DuplicateItemAction action = this.OnDuplicateItem( originalHandlerNoSep, itemHandler, true );

							switch ( action )
							{
								case DuplicateItemAction.Rename:
									break;

								case DuplicateItemAction.Skip:
									return;

								case DuplicateItemAction.Replace:
									throw new FileSystemInternalException( "Invalid operation on duplicate item." );

								default:
									throw new FileSystemInternalException( "Unknown DuplicateItemAction value." );
							}
						}
					}
				}
				else
				{
					// A new file such as "a\b" can clash with an existing folder "a\b\". This is
					// handled like an exact duplicate, so by default the new file is the one that
					// gets renamed.
					string fullNameEndSlash = string.Concat( fullName, Path.DirectorySeparatorChar );

					if ( m_itemHandlers.ContainsKey( fullNameEndSlash ) )
					{
						StorageItemHandler originalHandlerEndSlash = m_itemHandlers[ fullNameEndSlash ];

						if ( originalHandlerEndSlash.Persistent )
						{
							DuplicateItemAction action = this.OnDuplicateItem( originalHandlerEndSlash, itemHandler, false );

							switch ( action )
							{
								case DuplicateItemAction.Replace:
									break;

								case DuplicateItemAction.Skip:
									return;

								case DuplicateItemAction.Rename:
									this.AddItem( item );
									return;

								default:
									throw new FileSystemInternalException( "Unknown DuplicateItemAction value." );
							}
						}
					}
				}
			}

			m_itemHandlers.Add( fullName, itemHandler );

			// Passing exists true means any missing ancestor is created as existing.
			StorageItemHandler parent = this.GetItem( itemHandler.ParentFullName, true );
			parent.AddChild( itemHandler );
		}

		/// <summary>
		/// Returns the indexed handler when there is one. Otherwise it creates, registers and
		/// attaches a handler, then recurses on the parent name. For example, asking for "a\b\c"
		/// also creates "a\b\" and "a\" until an indexed entry is reached.
		/// </summary>
		public virtual StorageItemHandler GetItem( string fullName, bool exists )
		{
			if ( fullName == null )
				throw new ArgumentNullException( "fullName" );

			if ( fullName.Length == 0 )
				throw new ArgumentException( "The fullName cannot be empty.", "fullName" );

			// Taking a reference makes this throw while a rebuild is running. Releasing it in
			// finally can itself start a rebuild if it was the last reference and the contents
			// were marked modified.
			this.AddReference();
			try
			{
				if ( m_itemHandlers.ContainsKey( fullName ) )
				{
					return m_itemHandlers[ fullName ];
				}
				else
				{
					StorageItemHandler item = CreateItemHandler( fullName, exists );
					m_itemHandlers.Add( fullName, item );

					StorageItemHandler parent = this.GetItem( item.ParentFullName, exists );
					parent.AddChild( item );

					return item;
				}
			}
			finally
			{
				this.ReleaseReference();
			}
		}

		public StorageItemHandler GetFirstItem()
		{
			// Relies on Refresh having created the main storage.
			StorageItem item = m_mainStorage.FirstItem;

			if ( item == null )
				return null;

			return this.GetItem( item.FullName, false );
		}

		/// <summary>
		/// The target name may already be indexed only by a handler that no longer exists, and that
		/// handler is then dropped. Only the index key moves here; the item's name and the parent's
		/// child list are updated by the callers.
		/// </summary>
		public virtual void RenameItem( StorageItemHandler itemHandler, string currentFullName, string newFullName )
		{
			if ( m_itemHandlers.ContainsKey( newFullName ) )
			{
				StorageItemHandler oldItem = m_itemHandlers[ newFullName ];
				if ( oldItem.Exists )
					throw new ItemAlreadyExistsException( "The new filename already exists.", null );

				m_itemHandlers.Remove( newFullName );
			}

			m_itemHandlers.Remove( currentFullName );
			m_itemHandlers.Add( newFullName, itemHandler );
		}

		public virtual void AddReference()
		{
			lock ( m_lock )
			{
				this.CheckRebuilding();
				// The checked block makes the increment throw OverflowException instead of
				// wrapping.
				checked
				{
					++m_references;
				}
			}
		}

		public virtual void RequiresUpdate()
		{
			lock ( m_lock )
			{
				// Only sets the flag; the write happens when the last reference is released.
				m_modified = true;
			}
		}

		public virtual void ReleaseReference()
		{
			// Uses an empty events session for callers that have none.
			FileSystemEventsSession eventsSession = FileSystemEvents.Empty.CreateSession( this, null );
			ReleaseReference( eventsSession );
		}

		public virtual void ReleaseReference( FileSystemEventsSession session )
		{
			lock ( m_lock )
			{
				checked
				{
					m_references--;
				}

				// When the last reference goes away, the storage is finally released, and pending
				// modifications switch the handler into rebuilding. From then on AddReference
				// throws.
				if ( m_references == 0 )
				{
					m_mainStorage.FinalRelease();

					if ( m_modified )
						m_rebuilding = true;
				}
			}

			if ( m_rebuilding )
			{
				bool hasError = false;

				try
				{
					// If Rebuild fails, the flags are still cleared below and the index is
					// forcibly reloaded from the file. Any error from that reload is swallowed so
					// the original exception reaches the caller.
					this.Rebuild( session );
				}
				catch
				{
					hasError = true;
					throw;
				}
				finally
				{
					lock ( m_lock )
					{
						m_rebuilding = false;
						m_modified = false;
					}

					try
					{
						if ( hasError )
							this.Refresh( session, true );
					}
						// ReSharper disable once EmptyGeneralCatchClause
					catch
					{
					}
				}
			}
		}

		public virtual Storage CreateNewStorage()
		{
			// The new storage is backed by a fresh temporary file in TempFolder.
			AbstractFile tempFile = TempFolder.CreateTempFile();
			return CreateStorage( tempFile );
		}

		/// <summary>
		/// A name counts as free only if neither it nor its form with a trailing separator is
		/// indexed. For example, "a\b" checks both "a\b" and "a\b\", so a file cannot take a
		/// folder's name and the other way round.
		/// </summary>
		public virtual bool NewFileNameUnique( string fileName )
		{
			if ( !m_itemHandlers.ContainsKey( fileName ) )
			{
				fileName = string.Concat( fileName, Path.DirectorySeparatorChar );
				if ( !m_itemHandlers.ContainsKey( fileName ) )
					return true;
			}

			return false;
		}

		public void Refresh( FileSystemEventsSession session )
		{
			this.Refresh( session, false );
		}

		public virtual void Refresh( FileSystemEventsSession session, bool forceRefresh )
		{
			lock ( m_lock )
			{
				// While any reference is held, nothing is reloaded, so the index is not replaced
				// under active users.
				if ( m_references > 0 )
					return;
			}

			// This default holds when the checks below fail or the file does not exist. It starts
			// at -1, so the first refresh always reloads. After a missing or empty file has been
			// read, the recorded size is 0, so a later call does not reload.
			bool needInitialization = ( m_refreshedSize != 0 )
				|| forceRefresh;

			try
			{
				if ( m_mainFile.Exists == true )
				{
					m_mainFile.Refresh();

					if ( !forceRefresh )
					{
						if ( m_mainFile.HasLastWriteDateTime )
						{
							// An existing file is reloaded only when its write time or size
							// differs from what the last successful read recorded.
							needInitialization = ( ( m_refreshedLastWriteDateTime != m_mainFile.LastWriteDateTime )
								|| ( m_refreshedSize != m_mainFile.Size ) );
						}
						else
						{
							needInitialization = ( m_refreshedSize != m_mainFile.Size );
						}
					}
				}
			}
				// ReSharper disable once EmptyGeneralCatchClause
			catch
			{
			}

			try
			{
				if ( needInitialization )
				{
					// The index is rebuilt from scratch, with a new root and a new storage on the
					// main file.
					this.ResetContents();
					m_mainStorage = this.CreateStorage( m_mainFile );

					Stream readStream = null;
					FileShare fileShareUsed = FileShare.Read;

					if ( ( m_mainFile.Exists == true )
						&& ( m_mainFile.Size != 0L ) )
					{
						try
						{
							// A shared read is tried first. If that is not supported, an exclusive
							// read is tried, and if that also fails the file is treated as empty.
							// Other exceptions propagate, and an IOException is wrapped below.
							readStream = m_mainFile.OpenRead( fileShareUsed );
						}
						catch ( FileSystemNotSupportedException )
						{
							// Try opening for exlusive read
							try
							{
								fileShareUsed = FileShare.None;
								readStream = m_mainFile.OpenRead( fileShareUsed );
							}
								// ReSharper disable once EmptyGeneralCatchClause
							catch
							{
							}
						}
					}

					if ( readStream == null )
					{
						m_refreshedSize = 0;

						if ( m_mainFile.HasLastWriteDateTime )
							m_refreshedLastWriteDateTime = m_mainFile.LastWriteDateTime;
					}
					else
					{
						readStream = this.OnPreparingRefreshStream( session, fileShareUsed, readStream );

						if ( readStream.CanSeek == false )
							readStream = new ForwardSeekableStream( readStream );

						try
						{
							// The size and time markers are recorded only after ReadItems
							// succeeds, so after a failed read the next Refresh tries again.
							this.m_mainStorage.ReadItems( session, readStream );

							m_refreshedSize = m_mainFile.Size;

							if ( m_mainFile.HasLastWriteDateTime )
								m_refreshedLastWriteDateTime = m_mainFile.LastWriteDateTime;
						}
						finally
						{
							readStream.Close();
						}
					}
				}
			}
			catch ( IOException e )
			{
				throw new FileSystemIOException( m_mainFile, e );
			}
		}

		/// <summary>
		/// Holds the handler's internal monitor until disposed. Other threads are blocked from
		/// AddReference, Refresh and similar calls, while the same thread can re-enter. Because of
		/// Monitor.Exit, it must be disposed on the thread that created it.
		/// </summary>
		public IDisposable AcquireLockToken()
		{
			return new LockToken( m_lock );
		}

		public void BeginUpdate( FileSystemEventsSession session )
		{
			bool hasReferences = false;

			lock ( m_lock )
			{
				// The variable is true when no reference is held. In that case only the first
				// caller reloads the file before taking its reference, which EndUpdate releases
				// and which may trigger a rebuild.
				hasReferences = ( m_references == 0 );
			}

			if ( hasReferences )
				this.Refresh( session );

			this.AddReference();
		}

		public void EndUpdate( FileSystemEventsSession session )
		{
			this.ReleaseReference( session );
		}

		protected virtual void ResetContents()
		{
			m_mainStorage = null;
			m_itemHandlers.Clear();

			// After a reset, the index always contains the root handler.
			StorageItemHandler rootFolder = this.CreateRootItemHandler();
			m_itemHandlers.Add( rootFolder.FullName, rootFolder );
		}

		protected virtual void Rebuild()
		{
			this.Rebuild( null );
		}

		protected virtual void Rebuild( FileSystemEventsSession session )
		{
			try
			{
				m_mainStorage.Update( session );
			}
			finally
			{
				// Slave storages are cleaned up whether or not Update succeeded.
				m_mainStorage.CleanUpSlaveStorages();
			}
		}

		protected void CheckRebuilding()
		{
			lock ( m_lock )
			{
				if ( m_rebuilding )
					throw new FileSystemInternalException( "Cannot read archive while it's being updated.", m_mainFile );
			}
		}

		/// <summary>
		/// Default duplicate policy. Two folders return Replace, which merges them, since AddItem
		/// carries the children over. With replaceExisting, the existing item is renamed to its
		/// next unique name in its parent and in the index, and the new item keeps the original
		/// name. Otherwise the new item is renamed, for example "a\doc.txt" becomes "a\doc{2}.txt".
		/// </summary>
		protected virtual DuplicateItemAction OnDuplicateItem( StorageItemHandler existingItemHandler, StorageItemHandler newItemHandler, bool replaceExisting )
		{
			if ( existingItemHandler.IsFolder && newItemHandler.IsFolder )
				return DuplicateItemAction.Replace;

			if ( replaceExisting )
			{
				string oldFullName = existingItemHandler.FullName;
				existingItemHandler.ForceFullName( existingItemHandler.GetNextUniqueFullName() );

				StorageItemHandler parent = this.GetItem( existingItemHandler.ParentFullName, false );
				parent.RenameChild( existingItemHandler, oldFullName, existingItemHandler.FullName );

				this.RenameItem( existingItemHandler, oldFullName, existingItemHandler.FullName );
				return DuplicateItemAction.Rename;
			}

			string uniqueName = string.Empty;

			if ( newItemHandler.IsFolder )
				uniqueName = existingItemHandler.GetNextUniqueFullName();
			else
				uniqueName = newItemHandler.GetNextUniqueFullName();

			newItemHandler.ForceFullName( uniqueName );

			return DuplicateItemAction.Rename;
		}

		protected virtual Stream OnPreparingRefreshStream( FileSystemEventsSession session, FileShare share, Stream stream )
		{
			// Subclasses may wrap the stream. Whatever is returned is the stream that Refresh
			// reads and then closes.
			return stream;
		}

		protected abstract Storage CreateStorage( AbstractFile file );

		protected abstract StorageItemHandler CreateItemHandler( StorageItem item );
		protected abstract StorageItemHandler CreateItemHandler( string fullName, bool exists );
		protected abstract StorageItemHandler CreateRootItemHandler();

		#region Переменные
		private AbstractFile m_mainFile;
		private Storage m_mainStorage;
		/// <summary>
		/// Counted by AddReference and ReleaseReference. Reaching zero is what triggers the final
		/// release and any pending rebuild.
		/// </summary>
		private long m_references;
		private bool m_modified;
		private bool m_rebuilding;
		private object m_lock=new object( );
		/// <summary>
		/// The sentinels MaxValue and -1 never match a real file, so the first Refresh reloads.
		/// </summary>
		private System.DateTime m_refreshedLastWriteDateTime=System.DateTime.MaxValue;
		private long m_refreshedSize=-1L;
		private AbstractFolder m_tempFolder=mg_defaultTempFolder;
		private SortedList<string, StorageItemHandler> m_itemHandlers=new SortedList<string, StorageItemHandler>( StringComparer.OrdinalIgnoreCase );
		#endregion

		/// <summary>
		/// Enters the monitor in its constructor, so a token only exists while the lock is held.
		/// </summary>
		private class LockToken: IDisposable
		{
			public LockToken( object locked )
			{
				if ( locked == null )
					throw new ArgumentNullException( "locked" );

				m_lock = locked;

				System.Threading.Monitor.Enter( locked );
			}

			void IDisposable.Dispose()
			{
				Monitor.Exit( m_lock );
			}

			private object m_lock;
		}
	}
}
