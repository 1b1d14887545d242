namespace Xceed.FileSystem
{
	using System;
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// Defines the base class for file system objects (files or folders).
	/// </summary>
	public abstract class FileSystemItem : MarshalByRefObject, ICloneable, System.ComponentModel.INotifyPropertyChanged
	{
		#region Private constants

		/// <summary>
		/// Specifies the path separator (folder delimiter) string that is used to separate folder and entry names within a full name.
		/// </summary>
		public static readonly string FolderSeparator = Path.DirectorySeparatorChar.ToString();
		/// <summary>
		/// Specifies an alternative separator.
		/// </summary>
		public static readonly string AltFolderSeparator = Path.AltDirectorySeparatorChar.ToString();

		#endregion

		#region Constructors

		protected FileSystemItem()
		{
			Licenser.VerifyLicense();
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Gets the characters that cannot be used in a file system item name.
		/// </summary>
		protected virtual char[] InvalidChars
		{
			get
			{
				return( Path.GetInvalidPathChars() );
			}
		}

		/// <summary>
		/// Gets the batch updateable object related to this item.
		/// </summary>
		protected virtual IBatchUpdateable BatchUpdateable
		{
			get
			{
				return this.RootFolder as IBatchUpdateable;
			}
		}

		/// <summary>
		/// When implemented in a subclass, gets or sets the name of this item.
		/// </summary>
		/// <value>The new name of this item.</value>
		abstract protected string DoName
		{
			get;
			set;
		}

		/// <summary>
		/// When implemented in a subclass, gets the full name of this item.
		/// </summary>
		/// <value>The full name of this item.</value>
		abstract protected string DoFullName
		{
			get;
		}

		/// <summary>
		/// When overriden in a subclass, gets a boolean indicating whether this type of item supports a <see cref="System.IO.FileAttributes"/> property.
		/// </summary>
		/// <value>A boolean indicating whether this type of item supports the <see cref="System.IO.FileAttributes"/> property.</value>
		protected virtual bool DoHasAttributes
		{
			get
			{
				if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
					return false;

				return true;
			}
		}

		/// <summary>
		/// When implemented in a subclass, gets or sets the <see cref="System.IO.FileAttributes"/> associated with the current
		/// file system item.
		/// </summary>
		/// <value>A <see cref="System.IO.FileAttributes"/> object containing the file attributes of the current file system item.</value>
		abstract protected FileAttributes DoAttributes
		{
			get;
			set;
		}

		/// <summary>
		/// When overriden in a subclass, gets a boolean indicating whether this type of item supports a <see cref="System.IO.FileSystemItem.CreationDateTime"/> 
		/// property.
		/// </summary>
		/// <value>A boolean indicating whether this type of item supports the <see cref="System.IO.FileSystemItem.CreationDateTime"/> property.</value>
		protected virtual bool DoHasCreationDateTime
		{
			get
			{
				if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
					return false;

				return true;
			}
		}

		/// <summary>
		/// When implemented in a subclass, gets or sets the creation date and time of the current file system item.
		/// </summary>
		/// <value>A <see cref="System.DateTime"/> object that contains the creation date and time of the current file system item.</value>
		abstract protected DateTime DoCreationDateTime
		{
			get;
			set;
		}

		/// <summary>
		/// When overriden in a subclass, gets a boolean indicating whether this type of item supports a <see cref="System.IO.FileSystemItem.LastWriteDateTime"/> 
		/// property.
		/// </summary>
		/// <value>A boolean indicating whether this type of item supports the <see cref="System.IO.FileSystemItem.LastWriteDateTime"/> property.</value>
		protected virtual bool DoHasLastWriteDateTime
		{
			get
			{
				if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
					return false;

				return true;
			}
		}

		/// <summary>
		/// When implemented in a subclass, gets or sets the last write date and time of the current file system item.
		/// </summary>
		/// <value>A <see cref="System.DateTime"/> object that contains the last write date and time of the current file system item.</value>
		abstract protected DateTime DoLastWriteDateTime
		{
			get;
			set;
		}

		/// <summary>
		/// When overriden in a subclass, gets a boolean indicating whether this type of item supports a <see cref="System.IO.FileSystemItem.LastAccessDateTime"/> 
		/// property.
		/// </summary>
		/// <value>A boolean indicating whether this type of item supports the <see cref="System.IO.FileSystemItem.LastAccessDateTime"/> property.</value>
		protected virtual bool DoHasLastAccessDateTime
		{
			get
			{
				if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
					return false;

				return true;
			}
		}

		/// <summary>
		/// When implemented in a subclass, gets or sets the last access date and time of the current file system item.
		/// </summary>
		/// <value>A <see cref="System.DateTime"/> that contains the last access date and time of the current file system item.</value>
		abstract protected DateTime DoLastAccessDateTime
		{
			get;
			set;
		}

		/// <summary>
		/// When implemeted in a subclass, gets the parent folder of the current item.
		/// </summary>
		/// <value>An <see cref="AbstractFolder"/> object representing the parent folder of this item.</value>
		abstract protected AbstractFolder DoParentFolder
		{
			get;
		}

		/// <summary>
		/// When implented in a subclass, gets the root folder of the current item.
		/// </summary>
		/// <value>An <see cref="AbstractFolder"/> object representing the root folder of this item.</value>
		abstract protected AbstractFolder DoRootFolder
		{
			get;
		}

		/// <summary>
		/// When implemented in a subclass, gets a boolean indicating whether the current item exists in the file system.
		/// </summary>
		/// <value>True if the current item exists, otherwise false.</value>
		abstract protected bool DoExists
		{
			get;
		}

		/// <summary>
		/// When overriden in a subclass, refreshes any cached information about the current item.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/>.
		/// </param>
		abstract protected void DoRefresh( FileSystemEventsSession session );

		/// <summary>
		/// When implemented in a derived class, creates an item on the file system and initializes it with the default values.
		/// </summary>
		/// <remarks>
		/// In the case of a folder item, this method creates a folder with its parent.
		/// In the case of a file item, this method creates a 0-length file.
		/// </remarks>
		abstract protected internal void DoCreate( FileSystemEventsSession session );

		/// <summary>
		/// When overriden in a subclass, detects when an item has to be deleted or not.
		/// </summary>
		abstract protected internal void DoDelete( FileSystemEventsSession session );

		/// <summary>
		/// When overriden in a subclass, copies the current item to the specified destination.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object that represents the current operation and it's session.
		/// </param>
		/// <param name="destination">
		/// A <see cref="FileSystemItem"/> that specifies the destination of a copy operation.
		/// </param>
		/// <param name="replaceExistingFiles">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		abstract protected void DoCopyTo( FileSystemEventsSession session, FileSystemItem destination, bool replaceExistingFiles );

		/// <summary>
		/// When implemented in a subclass, determines if the target is at the same location as this file system item.
		/// </summary>
		/// <param name="target">
		/// A <see cref="FileSystemItem"/> object.
		/// </param>
		/// <returns>True if both items are the same, otherwise false.</returns>
		abstract public bool IsSameAs( FileSystemItem target );

		/// <summary>
		/// When implemented in a subclass, determines if a given path is rooted from the root of the physical 
		/// device or it is a relative path.
		/// </summary>
		/// <param name="path">A path.</param>
		/// <returns>True if the path is rooted from the root of the physical device, otherwise false.</returns>
		abstract protected bool IsPathRooted( string path );

		/// <summary>
		/// When implemented in a subclass, builds an ordered list of all the folders and files to process in the
		/// list and applies the <see cref="Filter"/> to every item to determine if they have to be added in the list of not.
		/// </summary>
		/// <param name="sourceItem">
		/// The parent <see cref="FileSystemItem"/> of the item to add to the list or null if the item to attach is
		/// the first item of the list.
		/// </param>
		/// <param name="destinationItem">
		/// The <see cref="FileSystemItem"/> object that represents the destination of this item.
		/// </param>
		/// <param name="forward">
		/// True to build the list to be used with a method that needs or makes changes in both folders; otherwise, false to build the list
		/// to be used with a method that needs to make changes only in the destination folder.
		/// </param>
		/// <param name="recursive">
		/// True to build a recursive list; otherwise, false to build a non-recursive list.
		/// </param>
		/// <param name="includeFolders">
		/// True to build a list that will include the folders found in the source path; otherwise, false to build a list that will
		/// not include the folders found in the source path.
		/// </param>
		/// <param name="filters">
		/// An array of filters being used to determine what is to be processed.
		/// </param>
		abstract protected internal void BuildList( FileSystemEventsSession session, FileSystemItem destination, bool forward, bool recursive, bool includeFolders, Filter[] filters );

		#endregion

		#region Public methods

		/// <summary>
		/// Refreshes any cached information about the current item.
		/// </summary>
		public void Refresh()
		{
			Refresh( FileSystemEvents.Empty, null );
		}

		/// <summary>
		/// Refreshes any cached information about the current item.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		public void Refresh( FileSystemEvents events, object userData )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			try
			{
				// Updates item's source with its real existence.
				FileSystemEventsSession session = events.CreateSession( this, userData );

				// The session starts with only this item. DoRefresh implementations may queue more
				// items, which the loop below will then pull and refresh.
				session.OnNewItemToProcess( this, null );

				ItemPair itemPair;
				do
				{
					// Get an item from the list.
					itemPair = session.GetNextItemPair( false );

					if( itemPair != null )
					{
						itemPair.current.DoRefresh( session ); 
					}
				} while( itemPair != null );
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Creates the current item on the file system. 
		/// </summary>
		public void Create()
		{
			Create( FileSystemEvents.Empty, null );
		}

		/// <summary>
		/// Creates the current item on the file system. 
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		public void Create( FileSystemEvents events, object userData )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
				throw new ItemIsRootFolderException( this );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

				this.BuildAndListCreate( session );
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Creates the current item on the file system.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object.
		/// </param>
		internal void BuildAndListCreate( FileSystemEventsSession session )
		{
			using( new AutoBatchUpdate( this.BatchUpdateable, session.Events, session.UserData ) )
			{
				this.BuildListForCreate( session );
				this.ListCreate( session );
			}	
		}

		/// <summary>
		/// When overriden in a subclass, builds a list of folders and files to create.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object.
		/// </param>
		protected virtual void BuildListForCreate( FileSystemEventsSession session )
		{	
			List<FileSystemItem> items = new List<FileSystemItem>( );

			// Build the list of missing folders to create starting with the specified folder and walking backwards (i.e. C:\foo\bar, C:\foo then C:\).
			FileSystemItem currentItem = this;
			do
			{
				// Reaching a root means no ancestor exists, which is usually a drive with no
				// medium. A root can never be created, so the operation fails here rather than in
				// DoCreate.
				if( ( currentItem is AbstractFolder ) && ( ( ( AbstractFolder )currentItem ).IsRoot ) )
					throw new ItemIsRootFolderException( "An attempt was made to create a root folder. If the root folder is a removable drive, make sure a disk is inserted.", currentItem );

				// Inserting at index 0 reverses the walk, so the outermost missing ancestor is
				// processed first and each folder is created after its parent. For C:\foo\bar with
				// only C:\ existing, the list ends as C:\foo then C:\foo\bar.
				items.Insert( 0, currentItem );
				// For a non-root item whose ancestors are all missing, the walk stops at the first
				// existing ancestor. If it reaches a root, the root check above throws before
				// ParentFolder could return null.
				currentItem = currentItem.ParentFolder;
			}
			while( currentItem.Exists == false );

			// Notify the item passing through. Do it immediatly to optimise events firing.
			foreach( FileSystemItem item in items )
			{
				session.OnNewItemToProcess( item, null );
			}

			return;
		}

		/// <summary>
		/// Creates every missing folders and empty files in the list.
		/// </summary>
		protected virtual void ListCreate( FileSystemEventsSession session )
		{
			ItemPair itemPair;
			do
			{
				// Get an item from the list.
				itemPair = session.GetNextItemPair( false );

				if( itemPair != null )
				{
					ListCreateCore( session, itemPair );
				}
			} while( itemPair != null );
		}

		/// <summary>
		/// Creates the current item in the list.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="currentItemPair"></param>
		protected virtual void ListCreateCore( FileSystemEventsSession session, ItemPair currentItemPair )
		{
			if( currentItemPair != null )
				currentItemPair.current.DoCreate( session );

			return;
		}

		/// <summary>
		/// Deletes the current item. 
		/// </summary>
		public void Delete()
		{
			Delete( FileSystemEvents.Empty, null );
		}

		/// <summary>
		/// Deletes the current item.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <remarks>
		/// In the case of a folder item, this method deletes a folder with all its children if there are any.
		/// In the case of a file item, this method deletes the file. 
		/// </remarks>
		public void Delete( FileSystemEvents events, object userData )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
				throw new ItemIsRootFolderException( this );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

				using( new AutoBatchUpdate( this.BatchUpdateable, events, userData ) )
				{
					// The delete list is recursive, includes folders and uses no filters. With
					// destination null, each pair carries only a current item.
					this.BuildList( session, null, false, true, true, new Filter[ 0 ] );
					this.ListDelete( session );
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Deletes the every file and folder, analysing filtered content.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object that represents the current operation and it's session.
		/// </param>
		protected virtual void ListDelete( FileSystemEventsSession session )
		{
			ItemPair itemPair;
			do
			{
				itemPair = session.GetNextItemPair( false );

				if( itemPair != null )
					ListDeleteCore( session, itemPair );
			}
			while( itemPair != null );
		}

		/// <summary>
		/// Deletes the current item in the list, analysing filtered content.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object that represents the current operation and it's session.
		/// </param>
		/// <param name="currentItemPair"></param>
		protected virtual void ListDeleteCore( FileSystemEventsSession session, ItemPair currentItemPair )
		{	
			bool retryOnException = false;

			do
			{
				try
				{
					bool deleteThisItem = true;
					if( currentItemPair.current is AbstractFolder )
					{
						AbstractFolder currentFolder = ( AbstractFolder )currentItemPair.current;
						// Even if there is no items in the list because of filtering, check the real existence of items in the folders.
						if( currentFolder.GetItems( false ).Length != 0 )
						{
							deleteThisItem = false;
						}
					}

					if( deleteThisItem )
						currentItemPair.current.DoDelete( session );

					retryOnException = false;
				}
				catch( Exception except )
				{
					// OnException decides whether to retry; returning true repeats the whole step,
					// including the emptiness check, so a folder that has since become empty can
					// still be deleted.
					retryOnException = session.OnException( except );
				}
			}
			while( retryOnException );
		}

		/// <summary>
		/// Copies the current item to the specified destination.
		/// </summary>
		/// <param name="destinationFolder">
		/// An <see cref="AbstractFolder"/> object that represents the destination of the copy operation.
		/// </param>
		/// <param name="replaceExistingFiles">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		/// <returns>A new instance reflecting the destination item.</returns>
		public FileSystemItem CopyTo( AbstractFolder destinationFolder, bool replaceExistingFiles )
		{
			return CopyTo( FileSystemEvents.Empty, null, destinationFolder, replaceExistingFiles );
		}

		/// <summary>
		/// Copies the current item to the specified destination.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <param name="destinationFolder">
		/// An <see cref="AbstractFolder"/> object that represents the destination of the copy operation.
		/// </param>
		/// <param name="replaceExistingFiles">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		/// <returns>A new instance reflecting the destination item.</returns>
		public FileSystemItem CopyTo( FileSystemEvents events, object userData, AbstractFolder destinationFolder, bool replaceExistingFiles )
		{
			if( destinationFolder == null )
				throw new ArgumentNullException( "destinationFolder" );

			if( events == null )
				throw new ArgumentNullException( "events" );

			if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
						throw new ItemIsRootFolderException( this );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

				// If the current item is a folder, the destination item is a folder whose name is the current item's name. Otherwise
				// if the current item is a file, the destination item is a file.
				FileSystemItem destinationItem = ( this is AbstractFolder ) ? destinationFolder.GetFolder( this.Name ) : ( FileSystemItem )destinationFolder;

				// With forward true, the list is built for an operation that needs both folders. A
				// move passes false because it only needs the destination to change.
				this.BuildList( session, destinationItem, true, true, true, new Filter[ 0 ] );

				// Only the destination is batched during a copy, since the source is only read.
				using( new AutoBatchUpdate( destinationFolder.BatchUpdateable, events, userData ) )
				{
					return ListCopyTo( session, replaceExistingFiles ); 
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Copies the file system items to the specified destination.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object.
		/// </param>
		/// <param name="replaceExistingFiles">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		/// <returns></returns>
		protected virtual FileSystemItem ListCopyTo( FileSystemEventsSession session, bool replaceExistingFiles )
		{
			ItemPair firstItemPair;
			ItemPair lastItemPair;

			// The firstItemPair will contain the descriptor of the item to return.
			firstItemPair = session.GetNextItemPair( true );

			lastItemPair = firstItemPair;
			while( lastItemPair != null )
			{
				// Create each item.
				ListCopyToCore( session, lastItemPair, replaceExistingFiles );

				// Get next item.
				lastItemPair = session.GetNextItemPair( true );
			}

			// An empty list means BuildList queued nothing, for example because a filter rejected
			// the top item. That is treated as an internal error, not as a no-op.
			if( firstItemPair != null )
				return firstItemPair.target;
			else
				throw new FileSystemInternalException( "The firstItemPair is null in ListCopyTo" );
		}

		/// <summary>
		/// Copies the file system items to the specified destination.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object.
		/// </param>
		/// <param name="replaceExistingFiles">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		protected virtual void ListCopyToCore( FileSystemEventsSession session, ItemPair currentItemPair, bool replaceExistingFiles )
		{
			bool retryOnException = false;

			do
			{
				try
				{
					currentItemPair.current.DoCopyTo( session, currentItemPair.target, replaceExistingFiles );
					retryOnException = false;
				}
				catch( Exception except )
				{
					// Progress reported for a partly copied file is rolled back before retrying or
					// giving up, so a retry does not count the same bytes twice.
					session.OnUndoBytesProcessed();
					retryOnException = session.OnException( except );
				}
			}
			while( retryOnException );

			// OnBytesCompleted fires for files even if the copy finally failed and the error
			// handler chose not to retry, so progress always advances past the file.
			if( currentItemPair.current is AbstractFile )
				session.OnBytesCompleted();
		}

		/// <summary>
		/// Moves the current item to the specified destination.
		/// </summary>
		/// <param name="destinationFolder">
		/// An <see cref="AbstractFolder"/> object that represents the destination of the move operation.
		/// </param>
		/// <param name="replaceExistingFiles">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		/// <returns>A new instance reflecting the destination item.</returns>
		public FileSystemItem MoveTo( AbstractFolder destinationFolder, bool replaceExistingFiles )
		{
			return MoveTo( FileSystemEvents.Empty, null, destinationFolder, replaceExistingFiles );
		}

		/// <summary>
		/// Moves the current item to the specified destination.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <param name="destinationFolder">
		/// An <see cref="AbstractFolder"/> object that represents the destination of the move operation.
		/// </param>
		/// <param name="replaceExistingFiles">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		/// <returns>A new instance reflecting the destination item.</returns>
		public FileSystemItem MoveTo( FileSystemEvents events, object userData, AbstractFolder destinationFolder, bool replaceExistingFiles )
		{
			if( destinationFolder == null )
				throw new ArgumentNullException( "destinationFolder" );

			if( events == null )
				throw new ArgumentNullException( "events" );

			if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
				throw new ItemIsRootFolderException( this );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

				// If the current item is a folder, the destination item is a folder whose name is the current item's name. Otherwise
				// if the current item is a file, the destination item is a file.
				FileSystemItem destinationItem = ( this is AbstractFolder ) ? destinationFolder.GetFolder( this.Name ) : ( FileSystemItem )destinationFolder;

				this.BuildList( session, destinationItem, false, true, true, new Filter[ 0 ] );

				using( new AutoBatchUpdate( this.BatchUpdateable, events, userData ) )
				{
					// Two nested batch scopes are opened because a move changes both the source
					// storage and the destination storage.
					using( new AutoBatchUpdate( destinationFolder.BatchUpdateable, events, userData ) )
					{
						return ListMoveTo( session, replaceExistingFiles );  
					}
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Moves the file system items.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object.
		/// </param>
		/// <param name="replaceExistingFiles">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		protected virtual FileSystemItem ListMoveTo( FileSystemEventsSession session, bool replaceExistingFiles )
		{
			ItemPair currentItemPair = null;
			ItemPair lastItemPair;
			do
			{
				// Create each item.
				lastItemPair = session.GetNextItemPair( true );

				if( lastItemPair != null )
				{
					currentItemPair = lastItemPair;
					ListMoveToCore( session, lastItemPair, replaceExistingFiles );
				}
			}
			while( lastItemPair != null );

			// Unlike ListCopyTo, this returns the target of the last pair processed, not the
			// first.
			if( currentItemPair != null )
				return currentItemPair.target;
			else
				throw new FileSystemInternalException( "The lastItemPair is null in ListMoveTo" );
		}

		protected virtual void ListMoveToCore( FileSystemEventsSession session, ItemPair currentItemPair, bool replaceExistingFiles )
		{
			if( currentItemPair != null )
			{
				bool copySucceed = false;

				bool retryOnException = false;
				do
				{
					try
					{
						// Copy the existing item to the destination item.
						currentItemPair.current.DoCopyTo( session, currentItemPair.target, replaceExistingFiles );
						retryOnException = false;
						copySucceed = true;
					}
					catch( Exception except )
					{
						// Undo every bytes processed within the file.
						session.OnUndoBytesProcessed();
						retryOnException = session.OnException( except );
					}
				}
				while( retryOnException );

				// Delete the existing source. If the delete operation happens to fail, it doesn't not mean the the move operation failed.
				// Only exceptions occuring during the copy operation are considered as failure of the move operation.
				if( copySucceed )
				{
					do
					{
						try
						{
							bool deleteThisItem = true;
							if( currentItemPair.current is AbstractFolder )
							{
								AbstractFolder currentFolder = ( AbstractFolder )currentItemPair.current;
								// Even if there is no items in the list because of filtering, check the real existence of items in the folders.
								if( currentFolder.GetItems( false ).Length != 0 )
								{
									deleteThisItem = false;
								}
							}

							if( deleteThisItem )
								currentItemPair.current.DoDelete( session );
							retryOnException = false;
						}
						catch( ItemDoesNotExistException )
						{
							// May happens.
							retryOnException = false;
						}
						catch( Exception except )
						{
							retryOnException = session.OnException( except );
						}
					}
					while( retryOnException );
				}

				if( currentItemPair.current is AbstractFile )
					session.OnBytesCompleted();
			}
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string representing the path of the item.</returns>
		public override string ToString()
		{
			return FullName;
		}

		#endregion

		#region Virtual Public Accessors

		/// <summary>
		/// When overriden in a subclass, gets the complete path of the current item as seen by the host file.
		/// </summary>
		/// <value>The complete path of the current item as seen by the host file.</value>
		public virtual string HostedFullName
		{
			get
			{
				// If the current item is not a hosted file.
				if( this.HostFile == null )
					return this.FullName;

				string fullName = this.FullName;

				if( ! fullName.StartsWith( FileSystemItem.FolderSeparator ) )
					fullName = FileSystemItem.FolderSeparator + fullName;

				// Forward in-chain to generate the complete path of the item.
				return this.HostFile.HostedFullName + fullName;
			}
		}

		/// <summary>
		/// When overridden in a subclass, gets the file system item that is hosted within the current item.
		/// </summary>
		/// <value>The file system item that is hosted within the current item, or null if this item does not host any files.</value>
		public virtual AbstractFile HostFile
		{
			get
			{
				return null; // Only file system item that represents file should support this property.
			}
		}

		#endregion

		#region Public Accessors

		/// <summary>
		/// Gets or sets the name of the item.
		/// </summary>
		/// <value>A string that contains the name of the current item.</value>
		public string Name
		{
			get
			{
				try
				{
					return this.DoName;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
			set
			{
				if( value == null )
					throw new ArgumentNullException();

				// Only trailing whitespace is removed. Leading spaces are kept and checked as part
				// of the name.
				value = value.TrimEnd();
				if( value.Length == 0 )
					throw new ArgumentException( "The new name is empty or contains only whitespace." );

				// A name is a single path segment, so either separator is rejected, whatever the
				// platform.
				if( value.IndexOfAny( new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar } )  != -1 )
					throw new ArgumentException( "The new name contains a path." );

				// InvalidChars defaults to the host's invalid path characters. Subclasses may
				// narrow or widen this for their own storage.
				if( value.IndexOfAny( this.InvalidChars )  != -1 )
					throw new ArgumentException( "The new name contains invalid characters." );

				if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
					throw new ItemIsRootFolderException( this );

				try
				{
					// When set the name becomes a disk operation.
					using( new AutoBatchUpdate( this.BatchUpdateable ) )
					{
						this.DoName = value;
					}
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Gets the full file-system path of the item.
		/// </summary>
		/// <value>A string that contains the complete path of the item in the file-system.</value>
		public string FullName
		{
			get
			{
				try
				{
					return this.DoFullName;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether the current item supports a <see cref="System.IO.FileSystemItem.Attributes"/> property.
		/// </summary>
		/// <value>A boolean indicating whether the current item supports the <see cref="System.IO.FileSystemItem.Attributes"/> property.</value>
		public bool HasAttributes
		{
			get
			{
				try
				{
					return this.DoHasAttributes;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}


		/// <summary>
		/// Gets or sets a <see cref="System.IO.FileAttributes"/> associated with the current file system item.
		/// </summary>
		/// <value>A <see cref="System.IO.FileAttributes"/> object containing the file attributes of the current file system item.</value>
		public FileAttributes Attributes
		{
			get
			{
				// A root folder has no attributes of its own. Directory is still returned for
				// folders, so callers that test that flag keep working on roots.
				if( this.HasAttributes == false )
				{
					// Folders need special treatment and return Directory when requesting Attributes.
					if( this is AbstractFolder )
						return FileAttributes.Directory;
					else
						return FileAttributes.Normal;
				}

				try
				{
					return this.DoAttributes;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
			set
			{
				if( this.HasAttributes == false )
					throw new FileSystemNotSupportedException( "This item does not support attributes.", this );

				try
				{
					// When set the Attributes becomes a disk operation.
					using( new AutoBatchUpdate( this.BatchUpdateable ) )
					{
						this.DoAttributes = value;
					}
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}


		/// <summary>
		/// Gets a boolean indicating whether the current item supports a <see cref="System.IO.FileSystemItem.CreationDateTime"/> property.
		/// </summary>
		/// <value>A boolean indicating whether the current item supports the <see cref="System.IO.FileSystemItem.CreationDateTime"/> property.</value>
		public bool HasCreationDateTime
		{
			get
			{
				try
				{
					return this.DoHasCreationDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Gets or sets the creation date and time of the current file system item.
		/// </summary>
		/// <value>A <see cref="System.DateTime"/> object that contains the creation date and time of the current file system item.</value>
		public DateTime CreationDateTime
		{
			get
			{
				// MinValue marks "not supported". DoApplyPropertiesTo relies on it to skip copying
				// a date the source lacks.
				if( this.HasCreationDateTime == false )
					return DateTime.MinValue;

				try
				{
					return this.DoCreationDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
			set
			{
				if( this.HasCreationDateTime == false )
					throw new FileSystemNotSupportedException( "This item does not support a creation date and time.", this );

				// System.NotSupportedException: DateTime.Ticks specifies a value that is not between DateTime.MinValue and DateTime.MaxValue. 
				// If the item is read-only, an exception is thrown when setting, like in Win*.
				if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
					throw new ItemIsReadOnlyException( this );

				this.EnsureDateIsValid( value );

				try
				{
					// When set the CreationDateTime becomes a disk operation.
					using( new AutoBatchUpdate( this.BatchUpdateable ) )
					{
						this.DoCreationDateTime = value;
					}
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}


		/// <summary>
		/// Gets a boolean indicating whether the current item supports a <see cref="System.IO.FileSystemItem.LastWriteDateTime"/> property.
		/// </summary>
		/// <value>A boolean indicating whether the current item supports the <see cref="System.IO.FileSystemItem.LastWriteDateTime"/> property.</value>
		public bool HasLastWriteDateTime
		{
			get
			{
				try
				{
					return this.DoHasLastWriteDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Gets or sets the last write date and time of the current file system item.
		/// </summary>
		/// <value>A <see cref="System.DateTime"/> object that contains the last write date and time of the current file system item.</value>
		public DateTime LastWriteDateTime
		{
			get
			{
				if( this.HasLastWriteDateTime == false )
					return DateTime.MinValue;

				try
				{
					return this.DoLastWriteDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
			set
			{
				if( this.HasLastWriteDateTime == false )
					throw new FileSystemNotSupportedException( "This item does not support a last write date and time.", this );

				// System.NotSupportedException: DateTime.Ticks specifies a value that is not between DateTime.MinValue and DateTime.MaxValue. 
				// If the item is read-only, an exception is thrown when setting, like in Win*.
				if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
					throw new ItemIsReadOnlyException( this );

				this.EnsureDateIsValid( value );

				try
				{
					// When set the Attributes becomes a disk operation.
					using( new AutoBatchUpdate( this.BatchUpdateable ) )
					{
						this.DoLastWriteDateTime = value;
					}
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		 
		/// <summary>
		/// Gets a boolean indicating whether the current item supports a <see cref="System.IO.FileSystemItem.LastAccessDateTime"/> property.
		/// </summary>
		/// <value>A boolean indicating whether the current item supports the <see cref="System.IO.FileSystemItem.LastAccessDateTime"/> property.</value>
		public bool HasLastAccessDateTime
		{
			get
			{
				try
				{
					return this.DoHasLastAccessDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Gets or sets the last access date and time of the current file system item.
		/// </summary>
		/// <value>A <see cref="System.DateTime"/> that contains the last access date and time of the current file system item.</value>
		public DateTime LastAccessDateTime
		{
			get
			{
				if( this.HasLastAccessDateTime == false )
					return DateTime.MinValue;

				try
				{
					return this.DoLastAccessDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
			set
			{
				if( this.HasLastAccessDateTime == false )
					throw new FileSystemNotSupportedException( "This item does not support a last access date and time.", this );

				// System.NotSupportedException: DateTime.Ticks specifies a value that is not between DateTime.MinValue and DateTime.MaxValue. 
				// If the item is read-only, an exception is thrown when setting, like in Win*.
				if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
					throw new ItemIsReadOnlyException( this );

				this.EnsureDateIsValid( value );

				try
				{
					// When set the Attributes becomes a disk operation.
					using( new AutoBatchUpdate( this.BatchUpdateable ) )
					{
						this.DoLastAccessDateTime = value;
					}
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Gets the parent folder of the current item.
		/// </summary>
		/// <value>An <see cref="AbstractFolder"/> representing the parent folder of this item.</value>
		public AbstractFolder ParentFolder
		{
			get
			{
				// Roots return null as their parent. Callers walking upward, like
				// BuildListForCreate, must stop on a root before using this.
				if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
					return null;

				try
				{
					return this.DoParentFolder;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Gets the root folder of the current item.
		/// </summary>
		/// <value>An <see cref="AbstractFolder"/> representing the root folder of this item.</value>
		public AbstractFolder RootFolder
		{
			get
			{
				// A root is its own root, which also ends the recursion for BatchUpdateable.
				if( ( this is AbstractFolder ) && ( ( ( AbstractFolder )this ).IsRoot ) )
					return ( AbstractFolder )this;

				try
				{
					return this.DoRootFolder;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether the current item exists in the file system.
		/// </summary>
		/// <value>True if the current item exists, otherwise false.</value>
		public bool Exists
		{
			get
			{
				try
				{
					return this.DoExists;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// When overriden in a subclass, applies the current parameter to himself when specifying events.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object. 
		/// </param>
		/// <param name="sourceItem">
		/// The <see cref="FileSystemItem"/> object from which to get the properties.
		/// </param>
		virtual protected void DoApplyPropertiesFrom( FileSystemEventsSession session, FileSystemItem sourceItem )
		{
			// Nothing to do by default.
		}

		/// <summary>
		/// When overriden in a subclass, applies to the target the current parameter when attempting to specify session.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object.
		/// </param>
		/// <param name="targetItem">
		/// The <see cref="FileSystemItem"/> object to which to set the properties.
		/// </param>
		virtual protected void DoApplyPropertiesTo( FileSystemEventsSession session, FileSystemItem targetItem )
		{
			// Apply the properties one by one, checking for exceptions along the way.
			// File systems can report that they support a specific characteristic,
			// but it don't mean they support all possible values for that characteristic.
			// Some file systems, for example, doesn't keep the lastaccess-date with file systems
			// supporting a lastwrite-date. In such cases, we still want to apply the supported
			// characteristics without failing because of a value that can't be set to the target.

			// Using a destination supporting these charateristics, NTFS adn UNIX for example, ensure that 
			// we can set/clear the characteristics of the target files from the source.

			// CreationDateTime
			if( ( targetItem.HasCreationDateTime ) && ( this.HasCreationDateTime ) && ( this.CreationDateTime != DateTime.MinValue ) )
			{
				// Only FileSystemNotSupportedException is swallowed. Any other failure, including
				// read-only, stops the remaining properties and reaches the caller.
				try
				{
					targetItem.CreationDateTime = this.CreationDateTime;
				}
				catch( FileSystemNotSupportedException )
				{
					// Not supported, don't do anything about it.
				}
			}

			// LastAccessDateTime
			if( ( targetItem.HasLastAccessDateTime ) && ( this.HasLastAccessDateTime ) && ( this.LastAccessDateTime != DateTime.MinValue ) )
			{
				try
				{
					targetItem.LastAccessDateTime = this.LastAccessDateTime;
				}
				catch( FileSystemNotSupportedException )
				{
					// Not supported, don't do anything about it.
				}
			}

			// LastWriteDateTime
			if( ( targetItem.HasLastWriteDateTime ) && ( this.HasLastWriteDateTime ) && ( this.LastWriteDateTime != DateTime.MinValue ) )
			{
				try
				{
					targetItem.LastWriteDateTime = this.LastWriteDateTime;
				}
				catch( FileSystemNotSupportedException )
				{
					// Not supported, don't do anything about it.
				}
			}

			// Attributes
			if( ( targetItem.HasAttributes ) && ( this.HasAttributes ) )
			{
				try
				{
					targetItem.Attributes = this.Attributes;
				}
				catch( FileSystemNotSupportedException )
				{
					// Not supported, don't do anything about it.
				}
			}
		}

		/// <summary>
		/// Determines what operation can be applied to a date.
		/// </summary>
		/// <param name="value">
		/// A DateTime value to test.
		/// </param>
		/// <remarks>
		/// This methods allows to support custom Date ranges.
		/// </remarks>
		virtual protected void EnsureDateIsValid( DateTime value )
		{
			// No restriction. The date is always valid.
			return;
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Applies to the current item the specified item properties.
		/// </summary>
		/// <param name="sourceItem">
		/// The <see cref="FileSystemItem"/> object from which to get the properties.
		/// </param>
		internal void ApplyPropertiesFrom( FileSystemItem sourceItem )
		{
			this.ApplyPropertiesFrom( FileSystemEvents.Empty, null, sourceItem );
		}

		/// <summary>
		/// Applies to the current item the specified item properties.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <param name="sourceItem">
		/// The <see cref="FileSystemItem"/> object from which to get the properties.
		/// </param>
		internal void ApplyPropertiesFrom( FileSystemEvents events, object userData, FileSystemItem sourceItem )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			if( sourceItem == null )
				throw new ArgumentNullException( "sourceItem" );

			if( this is AbstractFolder && ( (AbstractFolder)this ).IsRoot )
				throw new ItemIsRootFolderException( this );

			if( sourceItem is AbstractFolder && ( (AbstractFolder)sourceItem ).IsRoot )
				throw new ItemIsRootFolderException( sourceItem );

			// A read-only destination is refused before any session is opened, since each date
			// setter would fail on it.
			if( ( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly ) )
				throw new ItemIsReadOnlyException( this );

			try
			{
				FileSystemEventsSession session = events.CreateSession( sourceItem, userData );

				using( new AutoBatchUpdate( this.BatchUpdateable, events, userData ) )
				{
					session.OnNewItemToProcess( sourceItem, this );

					ItemPair itemPair;
					do
					{
						itemPair = session.GetNextItemPair( false );
						if( itemPair != null )
							itemPair.target.DoApplyPropertiesFrom( session, itemPair.current );
					}
					while( itemPair != null );
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}


		/// <summary>
		/// Applies the current item's properties to the specified item.
		/// </summary>
		/// <param name="targetItem">
		/// The <see cref="FileSystemItem"/> object to which to set the properties.
		/// </param>
		public void ApplyPropertiesTo( FileSystemItem targetItem )
		{
			this.ApplyPropertiesTo( FileSystemEvents.Empty, null, targetItem );
		}

		/// <summary>
		/// Applies the current item's properties to the specified item.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <param name="targetItem">
		/// The <see cref="FileSystemItem"/> object to which to set the properties.
		/// </param>
		public void ApplyPropertiesTo( FileSystemEvents events, object userData, FileSystemItem targetItem )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			if( targetItem == null )
				throw new ArgumentNullException( "targetItem" );

			if( this is AbstractFolder && ( (AbstractFolder)this ).IsRoot )
				throw new ItemIsRootFolderException( this );

			if( targetItem is AbstractFolder && ( (AbstractFolder)targetItem ).IsRoot )
				throw new ItemIsRootFolderException( targetItem );

			// Same read-only guard as ApplyPropertiesFrom, checked on the target because that is
			// the item written to.
			if( ( ( targetItem.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly ) )
				throw new ItemIsReadOnlyException( targetItem );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

				using( new AutoBatchUpdate( targetItem.BatchUpdateable, events, userData ) )
				{
					session.OnNewItemToProcess( this, targetItem );

					ItemPair itemPair;
					do
					{
						itemPair = session.GetNextItemPair( false );
						if( itemPair != null )
							itemPair.current.DoApplyPropertiesTo( session, itemPair.target );
					}
					while( itemPair != null );
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Formats an exception to meet the system requirements of handling fileSystem exceptions.
		/// </summary>
		/// <param name="except"></param>
		/// <returns></returns>
		private Exception PrepareException( Exception except )
		{
			FileSystemException fileSystemException = except as FileSystemException;
			if( fileSystemException != null )
			{
				// Only an empty Item is filled in, so the innermost item recorded by a nested call
				// is kept as the exception passes outward.
				if( fileSystemException.Item == null )
					fileSystemException.Item = this;

				return fileSystemException;
			}

			// Public framework exceptions such as ArgumentException pass through unchanged.
			// Anything else is wrapped so callers see a single internal-error type that keeps the
			// cause.
			if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( except ) )
				return except;

			// The original exception is kept inside the wrapper rather than discarded.
			return new FileSystemInternalException( this, except );
		}

		#endregion

		#region ICloneable members

		/// <summary>
		/// Creates a shallow copy of this item; its references are shared with the copy.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}

		#endregion

		#region INotifyPropertyChanged members

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged( string propertyName )
		{
			if( PropertyChanged != null )
				PropertyChanged( this, new System.ComponentModel.PropertyChangedEventArgs( propertyName ) );
		}

		#endregion
	}
}
