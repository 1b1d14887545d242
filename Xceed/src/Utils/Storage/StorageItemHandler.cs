/*
 * Wraps one StorageItem for the StorageHandler index. It tracks whether the item exists and keeps
 * its children keyed by full name, case-insensitively. Create, Delete, OpenRead, OpenWrite and
 * RenameTo each hold a handler reference for their duration and flag the item through
 * RequiresUpdate, so the handler rebuilds when its last reference is released. Write streams are
 * returned inside a NotifyStream whose closing event disposes the storage stream and clears the
 * single-writer flag. Subclasses define whether the item is a folder, the name-length limit and
 * the preparation hooks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xceed.FileSystem;
using Xceed.Utils.Streams;

namespace Xceed.Utils.Storage
{
	internal abstract class StorageItemHandler
	{
		protected StorageItemHandler( StorageHandler handler, StorageItem item )
		{
			if ( handler == null )
				throw new ArgumentNullException( "handler" );

			if ( item == null )
				throw new ArgumentNullException( "item" );

			m_handler = handler;
			m_item = item;
			m_exists = true;
		}

		/// <summary>
		/// This constructor leaves m_item for the subclass to assign through the protected field,
		/// and members that read Item need it set.
		/// </summary>
		protected StorageItemHandler( StorageHandler handler, bool exists )
		{
			if ( handler == null )
				throw new ArgumentNullException( "handler" );

			m_handler = handler;
			m_exists = exists;
		}

		public abstract bool IsFolder
		{
			get;
		}

		public abstract bool IsRootFolder
		{
			get;
		}

		public bool Exists
		{
			get
			{
				return m_exists;
			}
		}

		public string FullName
		{
			get
			{
				return m_item.FullName;
			}
		}

		public StorageHandler Handler
		{
			get
			{
				return m_handler;
			}
		}

		public StorageItem Item
		{
			get
			{
				return m_item;
			}
		}

		public string Name
		{
			get
			{
				// The trailing separator is trimmed first, so the folder "a\sub\" yields "sub".
				return Path.GetFileName( this.FullName.TrimEnd( Path.DirectorySeparatorChar ) );
			}
		}

		public virtual string ParentFullName
		{
			get
			{
				return GetParentFullName( this.FullName );
			}
		}

		public bool Persistent
		{
			get
			{
				return m_item.Location.Storage != null;
			}
		}

		public long StorageOffset
		{
			get
			{
				return m_item.Location.Offset;
			}
		}

		/// <summary>
		/// For example, "a\b\c.txt" gives "a\b\" and "a\b\" gives "a\". Trailing separators are
		/// trimmed before taking the directory name and a single one is appended afterwards.
		/// </summary>
		public static string GetParentFullName( string fullName )
		{
			try
			{
				string parentFullNameNoSep = Path.GetDirectoryName( fullName.TrimEnd( Path.DirectorySeparatorChar ) );
				return String.Concat( parentFullNameNoSep.TrimEnd( Path.DirectorySeparatorChar ), Path.DirectorySeparatorChar );
			}
			catch ( PathTooLongException e )
			{
				throw new FileSystemIOException( "The parent's full name is too long for item : " + fullName, null, e );
			}
		}

		public void AddChild( StorageItemHandler child )
		{
			string childFullName = child.FullName;
			// When a child is replaced, the old persistent item is marked Discarded so the storage
			// drops it on the next update.
			if ( m_children.ContainsKey( childFullName ) == true )
			{
				StorageItemHandler originalHandler = m_children[ childFullName ];

				if ( originalHandler.Persistent == true )
					originalHandler.Item.State = StorageItemState.Discarded;

				m_children.Remove( childFullName );
			}

			m_children.Add( childFullName, child );
		}

		// Параметр-выход childItems не должен иметь значения null.
		public void GetChildItems( List<StorageItemHandler> childItems, bool onlyExisting )
		{
			// Appends without clearing, in key order. With onlyExisting, deleted and never-created
			// items are left out.
			foreach ( StorageItemHandler childItem in m_children.Values )
			{
				if ( ( onlyExisting == false )
					|| ( childItem.Exists == true ) )
				{
					childItems.Add( childItem );
				}
			}
		}

		public void Create()
		{
			if ( this.Exists )
				throw new FileSystemInternalException( "Trying to create an already existing item." );

			this.Handler.AddReference();

			try
			{
				// Existence is set before OnCreated so the hook sees an existing item. It is
				// rolled back if the hook or RequiresUpdate throws.
				m_exists = true;
				this.OnCreated();
				this.RequiresUpdate();
			}
			catch
			{
				m_exists = false;
				throw;
			}
			finally
			{
				this.Handler.ReleaseReference();
			}
		}

		public void Delete()
		{
			if ( this.Exists == false )
				throw new FileSystemInternalException( "Trying to delete a non-existing item." );

			this.Handler.AddReference();

			try
			{
				// Once existence is cleared, RequiresUpdate marks a persistent item Discarded.
				m_exists = false;
				this.OnDeleted();
				this.RequiresUpdate();
			}
			finally
			{
				this.Handler.ReleaseReference();
			}
		}

		public void ForceFullName( string fullName )
		{
			// Only the item's name changes; callers update the index and the parent's child list.
			m_item.FullName = fullName;
		}

		public string GetNextUniqueFullName()
		{
			// The split of path, base name and extension pattern is computed once and then kept.
			// The counter also persists, so later calls go on from the last index tried.
			if ( m_duplicateIndex == 0 )
			{
				int lastSeparator = this.FullName.LastIndexOf( Path.DirectorySeparatorChar );

				m_duplicatePath = this.FullName.Substring( 0, lastSeparator + 1 );
				m_duplicateName = Path.GetFileNameWithoutExtension( this.Name );
				// The pattern "{{{0}}}" formats to a braced index, so "doc.txt" becomes
				// "doc{2}.txt", then "doc{3}.txt".
				m_duplicateExtension = "{{{0}}}" + Path.GetExtension( this.Name );
				m_duplicateIndex = 2;
			}

			while ( true )
			{
				string indexedExtension = string.Format( m_duplicateExtension, m_duplicateIndex++ );

				while ( true )
				{
					string indexedName = string.Concat( m_duplicateName, indexedExtension );

					// A taken name breaks to the outer loop, which moves on to the next index.
					if ( this.Handler.NewFileNameUnique( m_duplicatePath + indexedName ) == false )
						break;

					if ( !this.FullNameTooLong( m_duplicatePath, indexedName ) )
						return m_duplicatePath + indexedName;

					if ( m_duplicateName.Length == 0 )
						throw new FileSystemNotSupportedException( "Duplicate filename too long.", null );

					// A free name that is too long is shortened by one character of the base name
					// at the same index. Once the base name is empty, the method throws.
					m_duplicateName = m_duplicateName.Substring( 0, m_duplicateName.Length - 1 );
				}
			}
		}

		public virtual Stream OpenRead( FileSystemEventsSession session, FileShare share )
		{
			return this.OpenRead( session, share, null );
		}

		public virtual Stream OpenRead( FileSystemEventsSession session, FileShare share, object context )
		{
			if ( this.Exists == false )
				throw new FileSystemInternalException( "Trying to open a non-existing item." );

			// An empty item returns Stream.Null without taking a reference or touching the
			// storage.
			if ( this.Item.Location.DataSize == 0 )
				return Stream.Null;

			// The reference covers only the opening of the stream, not its lifetime.
			this.Handler.AddReference();

			try
			{
				this.OnPreparingStorageOpenRead( session, share, context );

				Stream simpleRead = this.Item.Location.Storage.OpenRead( session, this.Item, context );
				try
				{
					return this.OnPreparingReadStream( session, share, simpleRead, context );
				}
				catch
				{
					// If the hook fails, the raw storage stream is closed so it does not leak.
					simpleRead.Close();
					throw;
				}
			}
			finally
			{
				this.Handler.ReleaseReference();
			}
		}

		public virtual Stream OpenWrite( FileSystemEventsSession session )
		{
			return this.OpenWrite( session, null );
		}

		public virtual Stream OpenWrite( FileSystemEventsSession session, object context )
		{
			if ( this.Exists == false )
				throw new FileSystemInternalException( "Trying to open a non-existing item." );

			// Only one write stream is allowed at a time; the closing handler clears the flag.
			if ( m_openForWriting )
				throw new FileSystemNotSupportedException( "Cannot open this file for writing more than once.", null );

			this.Handler.AddReference();
			// The item is flagged before the open, so it is marked for update even if opening
			// fails.
			this.RequiresUpdate();

			try
			{
				Stream storageStream = this.Item.Location.Storage.OpenWrite( session, this.Item, null );
				m_openForWriting = true;

				try
				{
					// The chain is storage stream, then TransientStream, then the subclass
					// wrapper, then NotifyStream. The storage stream is handed to NotifyStream so
					// the closing handler can dispose it.
					Stream transientStream = new TransientStream( storageStream );
					transientStream = this.OnPreparingWriteStream( session, transientStream, context );

					NotifyStream notifyStream = new NotifyStream( transientStream, storageStream );
					notifyStream.WritingToStream += new WritingToStreamEventHandler( this.NotifyStream_WritingToStream );
					notifyStream.ClosingStream += new DisposeFromInternalMethodHandler( this.NotifyStream_ClosingWriteStream );

					return notifyStream;
				}
				catch
				{
					storageStream.Close();
					m_openForWriting = false;
					throw;
				}
			}
			finally
			{
				this.Handler.ReleaseReference();
			}
		}

		public void RenameTo( string fullName )
		{
			// The comparison is case-sensitive, so a change of case alone still goes through.
			if ( this.FullName != fullName )
			{
				this.Handler.AddReference();

				try
				{
					StorageItemHandler parent = this.Handler.GetItem( this.ParentFullName, false );
					RenameTo( parent, fullName );
				}
				finally
				{
					this.Handler.ReleaseReference();
				}
			}
		}

		public void ReplaceChildren( StorageItemHandler replaced )
		{
			// A copy is made, so later changes to either list do not affect the other.
			m_children = new SortedList<string, StorageItemHandler>( replaced.m_children, StringComparer.OrdinalIgnoreCase );
		}

		public void RenameChild( StorageItemHandler child, string currentFullName, string newFullName )
		{
			m_children.Remove( currentFullName );
			m_children.Add( newFullName, child );
		}

		/// <summary>
		/// Updates the item's name, then the index, then the parent's list, and finally renames
		/// each child under the new path, adding a separator for folders. For example, renaming
		/// "a\" to "b\" turns "a\x.txt" into "b\x.txt".
		/// </summary>
		protected void RenameTo( StorageItemHandler parent, string fullName )
		{
			var oldItemHandlerFullName = this.Item.FullName;

			try
			{
				this.Item.FullName = fullName;
				this.Handler.RenameItem( this, oldItemHandlerFullName, fullName );
				parent.RenameChild( this, oldItemHandlerFullName, fullName );

				// The loop iterates a copy because each child's rename calls RenameChild on this
				// handler, which changes m_children.
				var childItemHandlers = new SortedList<string, StorageItemHandler>( m_children, StringComparer.OrdinalIgnoreCase );
				foreach ( StorageItemHandler childItemHandler in childItemHandlers.Values )
				{
					var fieldResult = fullName + childItemHandler.Name;

					if ( childItemHandler.IsFolder == true )
					{
						fieldResult += Path.DirectorySeparatorChar;
					}

					childItemHandler.RenameTo( this, fieldResult );
				}

				RequiresUpdate();
			}
			catch
			{
				this.Item.FullName = oldItemHandlerFullName;
				throw;
			}
		}

		protected virtual void OnCreated()
		{
		}

		protected virtual void OnDeleted()
		{
		}

		protected virtual void OnPreparingStorageOpenRead( FileSystemEventsSession session, FileShare share, object context )
		{
		}

		protected virtual Stream OnPreparingReadStream( FileSystemEventsSession session, FileShare share, Stream stream, object context )
		{
			return stream;
		}

		protected virtual Stream OnPreparingWriteStream( FileSystemEventsSession session, Stream stream, object context )
		{
			return stream;
		}

		protected virtual void OnWritingToStream( NotifyStream stream, DataNotifyStreamArgs args )
		{
		}

		protected virtual void OnClosingWriteStream( NotifyStream stream, Stream storageStream )
		{
		}

		protected virtual void RequiresUpdate()
		{
			Storage storage = this.Item.Location.Storage;

			// An existing item is queued as NeedUpdate in its own storage, or in the main storage
			// if it has none yet. A removed item is queued as Discarded only if it was stored. An
			// item that never reached any storage needs nothing.
			if ( this.Exists == true )
			{
				this.Item.State = StorageItemState.NeedUpdate;

				if ( storage == null )
					storage = this.Handler.MainStorage;
				storage.RequiresUpdate( this.Item );
			}
			else if ( storage != null )
			{
				this.Item.State = StorageItemState.Discarded;
				storage.RequiresUpdate( this.Item );
			}
		}

		protected abstract bool FullNameTooLong( string path, string name );

		private void NotifyStream_WritingToStream( object sender, DataNotifyStreamArgs args )
		{
			this.OnWritingToStream( sender as NotifyStream, args );
		}

		private void NotifyStream_ClosingWriteStream( object sender, NotifyStreamArgs args )
		{
			this.Handler.AddReference();

			try
			{
				// The storage stream is disposed after the subclass hook runs. The writer flag is
				// cleared even if the hook throws.
				using ( Stream storageStream = args.UserData as Stream )
				{
					this.OnClosingWriteStream( sender as NotifyStream, storageStream );
				}
			}
			finally
			{
				m_openForWriting = false;
				this.Handler.ReleaseReference();
			}
		}

		#region Переменные
		private StorageHandler m_handler;
		protected StorageItem m_item;
		private bool m_exists;
		/// <summary>
		/// These fields are the cached state for GetNextUniqueFullName, and index 0 means it has
		/// not been initialised yet.
		/// </summary>
		private string m_duplicatePath;
		private string m_duplicateName;
		private string m_duplicateExtension;
		private int m_duplicateIndex;
		private bool m_openForWriting;
		private SortedList<string, StorageItemHandler> m_children=new SortedList<string, StorageItemHandler>( StringComparer.OrdinalIgnoreCase );
		#endregion
	}
}
