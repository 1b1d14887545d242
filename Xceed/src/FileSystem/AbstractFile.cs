namespace Xceed.FileSystem
{
	using System;
	using System.IO;

	/// <summary>
	/// Defines an object representing a file, regardless of the underlying file system.
	/// </summary>
	public abstract class AbstractFile : FileSystemItem
	{
		#region Protected Constructors

		protected AbstractFile()
		{
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// When overriden in a subclass, gets the size of the current file.
		/// </summary>
		/// <value>The size of the current file, in bytes.</value>
		abstract protected long DoSize
		{
			get;
		}

		/// <summary>
		/// When overriden in a subclass, opens the current file for reading.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object.
		/// </param>
		/// <param name="share">
		/// One of the <see cref="System.IO.FileShare"/> constants.
		/// </param>
		/// <returns>A read-only <see cref="System.IO.Stream"/> on the specified file.</returns>
		abstract protected Stream DoOpenRead( FileSystemEventsSession session, FileShare share );

		/// <summary>
		/// When overriden in a subclass, opens the current file, grants read and write access to it and adds it to the list.
		/// </summary>
		/// <param name="session">
		/// A <see cref="FileSystemEventsSession"/> object.
		/// </param>
		/// <param name="overwrite">
		/// True to overwrite the existing file (if any), false otherwise.
		/// </param>
		/// <param name="share">
		/// One of the <see cref="System.IO.FileShare"/> constants.
		/// </param>
		/// <returns>a <see cref="System.IO.Stream"/> on the specified file.</returns>
		abstract protected Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share );

		#endregion

		#region Public Methods

		/// <summary>
		/// Opens the current file for reading and sets the <see cref="System.IO.FileShare.Read"/> constant on a <see cref="System.IO.Stream"/>.
		/// </summary>
		/// <returns>A read-only <see cref="System.IO.Stream"/> on the current file.</returns>
		public Stream OpenRead()
		{
			return OpenRead( FileSystemEvents.Empty, null, FileShare.Read );
		}

		/// <summary>
		/// Opens the current file for reading and sets the <see cref="System.IO.FileShare.Read"/> constant on a <see cref="System.IO.Stream"/>.
		/// </summary>
		/// <param name="share">
		/// A bitwise combination of the enumeration values that determines how the file will be shared by processes.
		/// The default value is <see cref="System.IO.FileShare.Read"/> constant on a <see cref="System.IO.Stream"/>.
		/// </param>
		/// <returns>A read-only <see cref="System.IO.Stream"/> on the current file.</returns>
		public Stream OpenRead( FileShare share )
		{
			return OpenRead( FileSystemEvents.Empty, null, share );
		}

		/// <summary>
		/// Opens the current file for reading and sets the <see cref="System.IO.FileShare.Read"/> constant on a <see cref="System.IO.Stream"/>.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <returns>A read-only <see cref="System.IO.Stream"/> on the current file.</returns>
		public Stream OpenRead( FileSystemEvents events, object userData )
		{
			// System.IO.FileShare.Read is the default ShareMode when using for example the File.OpenRead() methods.
			return OpenRead( events, userData, FileShare.Read );
		}

		/// <summary>
		/// Opens the current file for reading and sets the specified <see cref="System.IO.FileShare"/> constant on a <see cref="Stream"/>.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <param name="share">
		/// A bitwise combination of the enumeration values that determines how the file will be shared by processes.
		/// </param>
		/// <returns>A read-only <see cref="System.IO.Stream"/> on the current file.</returns>
		public Stream OpenRead( FileSystemEvents events, object userData, FileShare share )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			// Preload the events with it's current item to process.
			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

				// Forces the context to reflect the current file
				session.CurrentItem = this;

				return this.DoOpenRead( session, share );
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Opens the current file, adds it if necessary to the list, sets the <see cref="System.IO.FileShare.None"/> constant and allows buffering on a <see cref="System.IO.Stream"/>.
		/// </summary>
		/// <param name="overwrite">
		/// A <see cref="Boolean"/> specifying <b>True</b> to overwrite the existing file(if any), <b>False</b> otherwise.
		/// If the file already exists and overwrite is <b>False</b>, an exception is thrown.
		/// </param>
		/// <returns>A <see cref="System.IO.Stream"/> on the current file whose access is read-write, sharing is None and buffering allowed.</returns>
		public Stream OpenWrite( bool overwrite )
		{
			return OpenWrite( FileSystemEvents.Empty, null, overwrite, FileShare.None );
		}

		/// <summary>
		/// Opens the current file, adds it if necessary to the list and sets the specified <see cref="System.IO.FileShare"/> constant and allows buffering on a <see cref="System.IO.Stream"/>.
		/// </summary>
		/// <param name="overwrite">
		/// A <see cref="Boolean"/> specifying <b>True</b> to overwrite the existing file(if any), <b>False</b> otherwise.
		/// If the file already exists and overwrite is <b>False</b>, an exception is thrown.
		/// </param>
		/// <param name="share">
		/// One of the <see cref="System.IO.FileShare"/> enumerators that determines how the file will be shared by processes.
		/// </param>
		/// <returns>A <see cref="System.IO.Stream"/> on the current file whose access is read-write, sharing is specified by share and buffering allowed.</returns>
		public Stream OpenWrite( bool overwrite, FileShare share )
		{
			return OpenWrite( FileSystemEvents.Empty, null, overwrite, share );
		}

		/// <summary>
		/// Opens the current file, adds it if necessary to the list and sets the <see cref="System.IO.FileShare.None"/> constant and allows buffering on a <see cref="System.IO.Stream"/>.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <param name="overwrite">
		/// A <see cref="Boolean"/> specifying <b>True</b> to overwrite the existing file(if any), <b>False</b> otherwise.
		/// If the file already exists and overwrite is <b>False</b>, an exception is thrown.
		/// </param>
		/// <returns>A <see cref="System.IO.Stream"/> on the current file whose access is read-write, sharing is None and buffering allowed.</returns>
		public Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite )
		{
			return OpenWrite( events, userData, overwrite, FileShare.None );
		}

		/// <summary>
		/// Opens the current file, adds it if necessary to the list and sets the specified <see cref="System.IO.FileShare"/> constant and allows buffering on a <see cref="System.IO.Stream"/>.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <param name="overwrite">
		/// A <see cref="Boolean"/> specifying <b>True</b> to overwrite the existing file(if any), <b>False</b> otherwise.
		/// If the file already exists and overwrite is <b>False</b>, an exception is thrown.
		/// </param>
		/// <param name="share">
		/// A <see cref="System.IO.FileShare"/> constant.
		/// </param>
		/// <returns>A <see cref="System.IO.Stream"/> on the current file whose access is read-write, sharing is specified by share and buffering allowed.</returns>
		public Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite, FileShare share )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			try
			{
				// Preload the events with it's current item to process.
				FileSystemEventsSession session = events.CreateSession( this, userData );

				// Forces the context to reflect the current file
				session.CurrentItem = this;

				return this.DoOpenWrite( session, overwrite, share );
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Creates or opens a file for writing and sets the <see cref="FileShare.None"/> constant on a FileStream.
		/// </summary>
		/// <remarks>
		/// If the specified file doesn't exist, it is created and initialised with default values. If file already exists, it is overwritten.
		/// </remarks>
		/// <returns>A <see cref="System.IO.Stream"/> on the current file whose access is read-write, sharing is None and buffering allowed.</returns>
		public Stream CreateWrite()
		{
			return CreateWrite( FileSystemEvents.Empty, null, FileShare.None );
		}

		/// <summary>
		/// Creates or opens a file for writing and sets the specified <see cref="System.IO.FileShare"/> constant on a FileStream.
		/// </summary>
		/// <param name="share">
		/// One of the <see cref="System.IO.FileShare"/> constants that determines how the file will be shared by processes.
		/// </param>
		/// <remarks>
		/// If the specified file doesn't exist, it is created and initialised with default values. If file already exists, it is overwritten.
		/// </remarks>
		/// <returns>A <see cref="System.IO.Stream"/> on the current file whose access is read-write, sharing is None and buffering allowed.</returns>
		public Stream CreateWrite( FileShare share )
		{
			return CreateWrite( FileSystemEvents.Empty, null, share );
		}

		/// <summary>
		/// Creates or opens a file for writing and sets the <see cref="FileShare.None"/> constant on a FileStream.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <remarks>
		/// If the specified file doesn't exist, it is created and initialised with default values. If file already exists, it is overwritten.
		/// </remarks>
		/// <returns>A <see cref="System.IO.Stream"/> on the current file whose access is read-write, sharing is None and buffering allowed.</returns>
		public Stream CreateWrite( FileSystemEvents events, object userData )
		{
			return CreateWrite( events, userData, FileShare.None );
		}

		/// <summary>
		/// Creates or opens a file for writing and sets the specified <see cref="System.IO.FileShare"/> constant on a FileStream.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <param name="share">
		/// One of the <see cref="System.IO.FileShare"/> constants that determines how the file will be shared by processes.
		/// </param>
		/// <remarks>
		/// If the specified file doesn't exist, it is created and initialised with default values. If file already exists, it is overwritten.
		/// </remarks>
		/// <returns>A writable <see cref="System.IO.Stream"/> on the specified file.</returns>
		public Stream CreateWrite( FileSystemEvents events, object userData, FileShare share )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			// Preload the events with it's current item to process.
			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

				using( new AutoBatchUpdate( this.BatchUpdateable, events, userData ) )
				{
					// Forces refresh of the CurrentItem property and reset it's values to default
					session.OnNewItemToProcess( null, null );

					// Ensure root-folder exists
					AbstractFolder parent = this.ParentFolder;
					// Missing parent folders are created first, so DoCreate only has to create the
					// file itself. The parent may still be null if this is not a hosted item, and
					// this code does not check for that.
					if( parent.Exists == false )
						parent.BuildAndListCreate( session );

					session.OnProcessingNewItem( this, null, false );

					try
					{
						return this.DoCreateWrite( session, share );
					}
					finally
					{
						// OnCompletion runs even if opening fails, so every OnProcessingNewItem is
						// paired with a completion event.
						session.OnCompletion();
					}
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Copies the current file to the specified destination.
		/// </summary>
		/// <param name="destinationFile">
		/// An <see cref="System.IO.AbstractFile"/> object that represents the destination of the copy operation.
		/// </param>
		/// <param name="replaceIfExists">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		/// <returns></returns>
		public FileSystemItem CopyTo( AbstractFile destinationFile, bool replaceIfExists )
		{
			return CopyTo( FileSystemEvents.Empty, null, destinationFile, replaceIfExists );
		}

		/// <summary>
		/// Copies the current file to the specified destination.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <param name="destinationFile">
		/// An <see cref="System.IO.AbstractFile"/> object that represents the destination of the copy operation.
		/// </param>
		/// <param name="replaceIfExists">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		/// <returns></returns>
		public FileSystemItem CopyTo( FileSystemEvents events, object userData, AbstractFile destinationFile, bool replaceIfExists )
		{
			if( destinationFile == null )
				throw new ArgumentNullException( "destinationFile" );

			if( events == null )
				throw new ArgumentNullException( "events" );

			FileSystemEventsSession session = events.CreateSession( this, userData );

			try
			{
				using( new AutoBatchUpdate( destinationFile.BatchUpdateable, events, userData ) )
				{
					// A file-to-file copy queues the single pair itself rather than calling
					// BuildList, so the destination name is used as given and no filter applies.
					session.OnNewItemToProcess( this, destinationFile );
					return this.ListCopyTo( session, replaceIfExists );
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Moves the current file to the specified destination.
		/// </summary>
		/// <param name="destinationFile">
		/// An <see cref="System.IO.AbstractFile"/> object that represents the destination of the move operation.
		/// </param>
		/// <param name="replaceIfExists">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		/// <returns></returns>
		public FileSystemItem MoveTo( AbstractFile destinationFile, bool replaceIfExists )
		{
			return MoveTo( FileSystemEvents.Empty, null, destinationFile, replaceIfExists );
		}

		/// <summary>
		/// Moves the current file to the specified destination.
		/// </summary>
		/// <param name="events">
		/// A <see cref="FileSystemEvents"/> object.
		/// </param>
		/// <param name="userData">
		/// A user-defined object.		
		/// </param>
		/// <param name="destinationFile">
		///  An <see cref="System.IO.AbstractFile"/> object that represents the destination of the move operation.
		/// </param>
		/// <param name="replaceIfExists">
		/// A boolean indicating whether existing files are to be replaced.
		/// </param>
		/// <returns></returns>
		public FileSystemItem MoveTo( FileSystemEvents events, object userData, AbstractFile destinationFile, bool replaceIfExists )
		{
			if( destinationFile == null )
				throw new ArgumentNullException( "destinationFile" );

			if( events == null )
				throw new ArgumentNullException( "events" );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

				using( new AutoBatchUpdate( this.BatchUpdateable, events, userData ) )
				{	
					using( new AutoBatchUpdate( destinationFile.BatchUpdateable, events, userData ) )
					{
						// The destination file is used as is, so a move can also rename the file.
						session.OnNewItemToProcess( this, destinationFile );

						return this.ListMoveTo( session, replaceIfExists );
					}
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}
		#endregion

		#region FileSystemItem Members

		/// <summary>
		/// Gets the size of the current file.
		/// </summary>
		/// <value>The size of current file, in bytes.</value>
		public long Size
		{
			get
			{
				try
				{
					return this.DoSize;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Creates a copy of the current file to the specified destination.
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
		protected override void DoCopyTo( FileSystemEventsSession session, FileSystemItem destination, bool replaceExistingFiles )
		{
			// Verify existence of the source.
			if( this.Exists == false )
				throw new ItemDoesNotExistException( this );

			// Verify if source and destination are referencing to the same.
			if( this.IsSameAs( destination ) )
				throw new FileSystemNotSupportedException( "Cannot copy a file onto itself.", this ); 

			// Verify existence of an item with the destination name.
			if( destination.Exists )
			{
				if( replaceExistingFiles == false )
					throw new ItemAlreadyExistsException( destination );
				// Verify if the item is read-only.
				if( ( ( destination.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly ) )
					throw new ItemIsReadOnlyException( destination );
			}

			// Attempts to get the correct AbstractFile.
			AbstractFile destinationFile = ( AbstractFile )destination;

			// Prepares the destination from the source item.
			session.Events.BeginSubOperation();
			try
			{
				// Properties are applied before writing, so the destination exists with the
				// source's metadata from the start. They are applied again after the data is
				// written, because writing updates the write and access times.
				destinationFile.ApplyPropertiesFrom( session.Events, session.UserData, this );
			}
			finally
			{
				session.Events.EndSubOperation();
			}

			// When creating de destination-stream, everything is OK, don't delete any file.
			bool deleteDestinationFileOnWriteError = false;
			try
			{
				using( Stream sourceStream = this.OpenRead( session.Events, session.UserData ) )
				{
					Stream destinationStream = null;
					session.Events.BeginSubOperation();
					try
					{
						// If the file already exists, this call will Overwrite it.
						if( destinationFile.Exists )
							destinationStream = destinationFile.OpenWrite( session.Events, session.UserData, true );
						else
						{
							// If it's missing, it will always succeed since we checked.                                                                                  
							destinationStream = destinationFile.CreateWrite( session.Events, session.UserData );
							// Only a file created by this copy is removed on failure. An existing
							// file that was being overwritten is kept, even if truncated.
							deleteDestinationFileOnWriteError = true;
						}
					}
					finally
					{
						session.Events.EndSubOperation();
					}

					try
					{
						// Use a copy buffer. Should be potentially exchangeable.
						byte[] buffer = new Byte[ 8192 ];

						int totalBytesRead = 0;
						int bytesRead;
						// Progress is reported one buffer late. Each chunk's size is announced
						// only after the next read succeeds, and the final chunk is never
						// announced here. For a 20000-byte file read as 8192, 8192 and 3616,
						// OnBytesProcessed gets 8192 twice, and OnBytesCompleted in the caller
						// accounts for the rest.
						while( ( bytesRead = sourceStream.Read( buffer, 0, buffer.Length ) ) > 0 )
						{
							if( totalBytesRead > 0 )
								session.OnBytesProcessed( totalBytesRead );
							totalBytesRead = bytesRead;
							destinationStream.Write( buffer, 0, bytesRead );
						}
					}
					catch( IOException except )
					{
						throw new FileSystemIOException( "An I/O exception occurred while copying the data from the item to its destination.", this, except );
					}
					finally
					{
						// The destination stream is closed even on failure, so the recovery delete
						// below can open the file.
						destinationStream.Close();
					}
				}
			}
			catch( Exception )
			{
				if( deleteDestinationFileOnWriteError == true )
				{
					try
					{
						// This is an error recovery, don't trap an extra exception here.
						destinationFile.Delete();
					}
					catch
					{
						// Swallow this one and present the original exception.
					}
				}
				// A bare throw keeps the original stack trace. Cleanup errors above are dropped in
				// favour of the copy error.
				throw;
			}

			// Applies the source properties to the destination.
			session.Events.BeginSubOperation();
			try
			{
				// Applying the properties again after the stream is closed restores the source
				// dates that the write changed. Attributes such as ReadOnly are set only at this
				// point, after all writes are done.
				this.ApplyPropertiesTo( session.Events, session.UserData, destinationFile );
			}
			finally
			{
				session.Events.EndSubOperation();
			}
		}

		protected virtual Stream DoCreateWrite( FileSystemEventsSession session, FileShare share )
		{
			// Verify if a file with the same name already exists.
			if( this.Exists )
				throw new ItemAlreadyExistsException( this );

			// Everything is fine, create it.
			session.Events.BeginSubOperation();
			try
			{
				// Creating first and then opening with overwrite true means the stream sees an
				// empty file. If opening fails, a zero-length file remains.
				this.DoCreate( session );
				// If an exception occurs while opening the stream after creating the file, the file will be left zero-length.
				return this.DoOpenWrite( session, true, share );
			}
			finally
			{
				session.Events.EndSubOperation();
			}
		}

		protected internal override void BuildList( FileSystemEventsSession session, FileSystemItem destination, bool forward, bool recursive, bool includeFolders, Filter[] filters )
		{
			// A folder destination is resolved to the file of the same name inside it. A file
			// destination is kept as given.
			if( destination is AbstractFolder )
				destination = ( ( AbstractFolder )destination ).GetFile( this.Name );

			// Filters act only on files here. A file that fails any filter is left out of the
			// list, and the operation never sees it.
			if( Filter.IsItemMatchingAll( this, filters ) )
				session.OnNewItemToProcess( this, destination );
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
				if( fileSystemException.Item == null )
					fileSystemException.Item = this;

				return fileSystemException;
			}

			// Framework exceptions callers already expect are rethrown as they are. Others are
			// wrapped into the library's internal-error type.
			if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( except ) )
				return except;

			return new FileSystemInternalException( this, except );
		}
		#endregion
	}
}
