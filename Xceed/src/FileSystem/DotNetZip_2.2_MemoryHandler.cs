/*
 * Keeps the in-memory state behind memory files and folders: each handler holds a name, a link to
 * its parent folder handler, attributes, three timestamps and an existence flag. A file handler's
 * content lives in a single MemoryStream. Create replaces that stream, overwriting writes replace
 * it, and Delete empties it. Opening a file hands out a wrapper stream and counts open readers and
 * writers; OnClosingStream, subscribed to each wrapper's ClosingStream event, lowers the count and
 * stamps the access and write times. Create and Delete report to the parent folder handler, so its
 * name tables follow the item's existence.
 */
using System;
using System.IO;

using Xceed.FileSystem;
using Xceed.Utils.Streams;
using Xceed.Utils.Exceptions;

namespace Xceed.FileSystem
{
	/// <summary>
	/// Base for file and folder handlers. A null parent marks a root, and Root asks the parent
	/// chain until a root handler returns itself.
	/// </summary>
	internal abstract class MemoryHandler
	{
#region Constructor
		/// <summary>
		/// Timestamps start at DateTime.MinValue and every Knows flag starts false, so a file's
		/// Create fills in the current time unless a caller set a time first.
		/// </summary>
		public MemoryHandler( MemoryFolderHandler parent, string name ) 
		{
			m_parent = parent;
			m_name = name;
			m_attributes = FileAttributes.Normal;
			m_creation = DateTime.MinValue;
			m_lastAccess = DateTime.MinValue;
			m_lastWrite = DateTime.MinValue;

			this.KnowsAttributes = false; 
			this.KnowsCreationTime = false;
			this.KnowsLastAccessTime = false;
			this.KnowsLastWriteTime = false;
		}
#endregion

#region Protected variables
		private MemoryFolderHandler	m_parent;
		private string				m_name = string.Empty;
		private FileAttributes		m_attributes;
		private DateTime			m_creation;
		private DateTime			m_lastWrite;
		private DateTime			m_lastAccess;
		
		// Whether the attributes, creation time, last write date and last access date have been set previously.
		public	bool				KnowsAttributes;
		public	bool				KnowsCreationTime;
		public	bool				KnowsLastWriteTime;
		public	bool				KnowsLastAccessTime;

		/// <summary>
		/// Set by Create and cleared by Delete. A handler can sit in its parent's tables without
		/// existing, because path lookups add handlers without creating them.
		/// </summary>
		protected	bool			m_exists;
#endregion

#region Public properties
		public MemoryFolderHandler Parent
		{
			get{ return m_parent; }
		}

		public virtual MemoryRootHandler Root
		{
			get{ return m_parent.Root; }
		}

		public string Name
		{
			get{ return m_name; }
			// The parent re-keys its table before the local name changes, since RenameItem removes
			// the old entry by handler.Name. A root (null parent) cannot be renamed.
			set
			{
				if ( m_parent == null )
					throw new FileSystemInternalException( "Attempting to rename root MemoryFolder." );

				m_parent.RenameItem( this, value );
				m_name = value;
			}
		}

		public abstract string FullName { get; }

		public virtual FileAttributes Attributes
		{
			get{ return m_attributes; }
			set{ m_attributes = value; }
		}

		public DateTime CreationDateTime
		{
			get{ return m_creation; }
			set{ m_creation = value; }
		}

		public DateTime LastWriteDateTime
		{
			get{ return m_lastWrite; }
			set{ m_lastWrite = value; }
		}

		public DateTime LastAccessDateTime
		{
			get{ return m_lastAccess; }
			set{ m_lastAccess = value; }
		}

		public bool Exists
		{
			get { return m_exists; }
		}
#endregion

#region Public methods
		/// <summary>
		/// Sets a name only on a handler that has none, without touching the parent's tables; used
		/// to name anonymous files.
		/// </summary>
		public void ForceName( string newName )
		{
			if ( m_name.Length > 0 )
				throw new FileSystemInternalException( "Attempting to force a name when the item already has one." );

			m_name = newName;
		}
		
		public abstract void Create();
		public abstract void Delete();
#endregion
	}

	internal class MemoryFileHandler : MemoryHandler
	{
#region Constructor
		public MemoryFileHandler( MemoryFolderHandler parent, string name ) : base ( parent, name )
		{
		}

		public MemoryFileHandler( MemoryFolderHandler parent ) : base( parent, string.Empty )
		{
			// The generated name is MF, then the object's hash code, then .dat, e.g. MF12345.dat
			// for hash 12345; the parent's GetFile checks its table for a clash.
			ForceName( "MF" + this.GetHashCode().ToString() + ".dat" );
		}

		/// <summary>
		/// Empties and closes the content stream if the handler still holds one when it is
		/// collected.
		/// </summary>
		~MemoryFileHandler()
		{
			if ( m_stream != null )
			{
				m_stream.SetLength( 0 );
				m_stream.Close();
				m_stream = null;
			}
		}
#endregion

#region Private variables
		/// <summary>
		/// Null until Create and again after Delete; Size reports 0 while it is null.
		/// </summary>
		private MemoryStream m_stream;

		// The number of streams currently open
		private int m_readRef;
		private int m_writeRef;
#endregion

#region Public properties
		public override string FullName
		{
			get{ return Parent.FullName + Name; }
		}

		public override FileAttributes Attributes
		{
			set
			{
				// Read-only can be set only while no writer is open, so the flag never appears
				// under an active writer.
				if ( ( ( value & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
					&& ( m_writeRef > 0 ) )
					throw new FileSystemException( "A MemoryFile cannot be set read-only while it is opened for writing" );

				base.Attributes = value;
			}

			get
			{
				return base.Attributes;
			}
		}

		public long Size
		{
			get
			{
				if ( m_stream == null )
					return 0;

				return m_stream.Length;
			}
		}
#endregion

#region Public methods
		/// <summary>
		/// Timestamps a caller set before creation (Knows flags true) are kept, the others take the
		/// current time; the flags are then reset so they apply to this one creation only.
		/// </summary>
		public override void Create()
		{
			m_exists = true;
			m_stream = new MemoryStream();
			DateTime now = DateTime.Now;

			if ( ! KnowsCreationTime )
				CreationDateTime = now;

			if ( ! KnowsLastAccessTime )
				LastAccessDateTime = now;

			if ( ! KnowsLastWriteTime )
				LastWriteDateTime = now;

			KnowsAttributes = false; 
			KnowsCreationTime = false;
			KnowsLastAccessTime = false;
			KnowsLastWriteTime = false;

			// Registers the handler with its parent, which matters when a Delete earlier removed
			// it from the parent's file table.
			MemoryFolderHandler f = Parent;
			if ( f != null )
				f.ChildFileCreated( this );
		}

		/// <summary>
		/// Resets timestamps to MinValue, drops the content and removes the handler from its
		/// parent's table, so a later lookup of the same path builds a new handler.
		/// </summary>
		public override void Delete()
		{
			m_exists = false;
			CreationDateTime = DateTime.MinValue;
			LastAccessDateTime = DateTime.MinValue;
			LastWriteDateTime = DateTime.MinValue;

			if ( m_stream != null )
			{
				m_stream.SetLength( 0 );
				m_stream.Close();
				m_stream = null;
			}

			MemoryFolderHandler f = Parent;
			if ( f != null )
				f.ChildFileDeleted( this );
		}

		/// <summary>
		/// Allows a single reader and no writer at the same time; the share argument is not
		/// consulted. Reading starts at offset 0 of the stored stream.
		/// </summary>
		public Stream OpenRead( FileShare share )
		{
			if ( m_writeRef > 0 )
				throw new NotSupportedException( "Cannot read and write from a MemoryFile." );
			if ( m_readRef > 0 )
				throw new NotSupportedException( "Cannot open a MemoryFile for reading more than once at a time." );

			m_stream.Seek( 0, SeekOrigin.Begin );

			MemoryHandlerStream s = new MemoryHandlerStream( m_stream, true, false );
			m_readRef++;

			s.ClosingStream += new ClosingStreamEventHandler( OnClosingStream );
			return s;
		}

		public Stream OpenWrite( bool overwrite, FileShare share )
		{
			if ( m_readRef > 0 )
				throw new NotSupportedException( "Cannot read and write from a MemoryFile." );
			if ( m_writeRef > 0 )
				throw new NotSupportedException( "Cannot open a MemoryFile for writing more than once at a time." );

			// Overwrite swaps in an empty stream; otherwise writing appends, e.g. a 10-byte file
			// opened without overwrite receives new bytes from offset 10.
			if ( overwrite )
			{
				m_stream.Close();
				m_stream = new MemoryStream();
			}
			else
				m_stream.Seek( 0, SeekOrigin.End );

			MemoryHandlerStream s = new MemoryHandlerStream( m_stream, false, true );
			m_writeRef++;

			s.ClosingStream += new ClosingStreamEventHandler( OnClosingStream );
			return s;
		}
#endregion

#region Private methods
		/// <summary>
		/// Because reading and writing never overlap, a non-zero read count means a reader closed;
		/// otherwise a writer did. Closing a reader updates the access time, closing a writer
		/// updates both access and write times.
		/// </summary>
		private void OnClosingStream( object sender, EventArgs args )
		{
			DateTime now = DateTime.Now;

			if ( m_readRef > 0 )
			{
				m_readRef--;
				if ( m_readRef <= 0 )
					LastAccessDateTime = now;
			}
			else
			{
				m_writeRef--;
				if ( m_writeRef <= 0 )
				{
					LastAccessDateTime = now;
					LastWriteDateTime = now;
				}
			}
		}
#endregion
	}
}
