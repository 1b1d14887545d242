/*
 * Exposes an in-memory file through the AbstractFile API. Each MemoryFile keeps only its root
 * handler and its path relative to that root. Every operation looks the handler up again by that
 * path through the root's GetFile, which adds missing folder and file handlers along the way.
 * Existence and read-only checks happen here before the handler is called. Handler exceptions go
 * through PrepareException, so callers receive file-system exceptions tied to this item.
 */
using System;
using System.IO;

using Xceed.FileSystem;
using Xceed.Utils.Exceptions;

namespace Xceed.FileSystem
{
	public class MemoryFile : AbstractFile
	{
#region Constructors
		/// <summary>
		/// Makes a fresh root with a generated unique name and a generated file name inside it; the
		/// file exists only once DoCreate runs.
		/// </summary>
		public MemoryFile()
		{
			// New anonymous file.
			m_root = new MemoryRootHandler();
			MemoryFileHandler f = m_root.GetFile();
			m_fileName = f.Name;
		}
		
		/// <summary>
		/// The name is split at its first colon into root and path; forward slashes are first
		/// turned into the platform separator, so on Windows "Temp:/data/x.txt" gives root Temp and
		/// path \data\x.txt.
		/// </summary>
		public MemoryFile( string fullName )
		{
			if ( fullName == null )
				throw new ArgumentNullException( "fullName" );

			if ( fullName.Length == 0 )
				throw new ArgumentException( "The memory file name cannot be empty.", "fullName" );

			fullName = fullName.Replace( System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar );

			m_root = MemoryRootHandler.GetRoot( ref fullName );

			MemoryFileHandler f = m_root.GetFile( fullName );
			// The stored path is the handler's full name minus the root prefix, e.g.
			// Temp:\data\x.txt minus Temp:\ leaves data\x.txt.
			m_fileName = f.FullName.Substring( m_root.FullName.Length );
		}

		/// <summary>
		/// The root name is passed separately, so the path needs no colon; a leading separator in
		/// the path is skipped by GetFile.
		/// </summary>
		public MemoryFile( string rootName, string fullName )
		{
			if ( rootName == null )
				throw new ArgumentNullException( "rootName" );

			if ( fullName == null )
				throw new ArgumentNullException( "fullName" );

			if ( rootName.Length == 0 )
				throw new ArgumentException( "The virtual memory drive name cannot be empty.", "rootName" );

			if ( fullName.Length == 0 )
				throw new ArgumentException( "The memory file name cannot be empty.", "fullName" );

			fullName = fullName.Replace( System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar );

			m_root = MemoryRootHandler.GetRoot( rootName );

			MemoryFileHandler f = m_root.GetFile( fullName );
			m_fileName = f.FullName.Substring( m_root.FullName.Length );
		}

		/// <summary>
		/// Wraps an existing handler, e.g. one returned while listing or navigating a folder.
		/// </summary>
		internal MemoryFile( MemoryFileHandler handler )
		{
			m_root = handler.Root;
			m_fileName = handler.FullName.Substring( m_root.FullName.Length );
		}
#endregion

#region Private variables
		private MemoryRootHandler m_root;
		private string m_fileName;
#endregion

#region Overrides section
		protected override string DoName
		{
			get
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				return f.Name;
			}
			// Renames through the handler, which re-keys the parent's table, then recomputes the
			// stored relative path so later lookups reach the renamed handler.
			set
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				f.Name = value;
				m_fileName = f.FullName.Substring( m_root.FullName.Length );
			}
		}

		protected override string DoFullName
		{
			get
			{
				return m_root.FullName + m_fileName;
			}
		}

		protected override FileAttributes DoAttributes
		{
			get
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				return f.Attributes;
			}

			// For a file not yet created, KnowsAttributes is flagged; the value itself is stored
			// on the handler directly.
			set
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				if ( ! f.Exists )
					f.KnowsAttributes = true;
				
				f.Attributes = value;
			}
		}

		protected override DateTime DoCreationDateTime
		{
			get
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				return f.CreationDateTime;
			}
			
			set
			{
				// A time set before the file exists is flagged as known, so Create keeps it rather
				// than stamping the current time.
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				if ( ! f.Exists )
					f.KnowsCreationTime = true;
				
				f.CreationDateTime = value;
			}
		}

		protected override DateTime DoLastWriteDateTime
		{
			get
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				return f.LastWriteDateTime;
			}

			set
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				if ( ! f.Exists )
					f.KnowsLastWriteTime = true;
				
				f.LastWriteDateTime = value;
			}
		}

		protected override DateTime DoLastAccessDateTime
		{
			get
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				return f.LastAccessDateTime;
			}

			set
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				if ( ! f.Exists )
					f.KnowsLastAccessTime = true;
				
				f.LastAccessDateTime = value;
			}
		}

		protected override AbstractFolder DoParentFolder
		{
			get
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				// Each call builds a new folder wrapper around the parent handler; file handlers
				// always have one because GetFile places them inside a folder handler.
				return new MemoryFolder( f.Parent );
			}
		}

		protected override AbstractFolder DoRootFolder
		{
			get
			{
				return new MemoryFolder( m_root );
			}
		}

		protected override bool DoExists
		{
			get
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				return f.Exists;
			}
		}

		protected override IBatchUpdateable BatchUpdateable
		{
			get { return null; }
		}

		protected internal override void DoCreate( FileSystemEventsSession session )
		{
			MemoryFileHandler f = m_root.GetFile( m_fileName );

			if ( f.Exists )
				throw new ItemAlreadyExistsException( this );

			// The parent folder must already exist; creating a file does not create folders, even
			// though lookups added their handlers.
			if ( ! f.Parent.Exists )
				throw new FileSystemInternalException( "An unexpected attempt was made to create an item in a folder that does not exist.", this );

			try
			{
				f.Create();
			}
			catch ( Exception except )
			{
				throw PrepareException( except );
			}
		}

		protected internal override void DoDelete( FileSystemEventsSession session )
		{
			MemoryFileHandler f = m_root.GetFile( m_fileName );

			if ( ! f.Exists )
				throw new ItemDoesNotExistException( this );

			// Read-only files cannot be deleted; the same check guards DoOpenWrite.
			if ( ( f.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
				throw new ItemIsReadOnlyException( this );

			try
			{
				f.Delete();
			}
			catch ( Exception except )
			{
				throw PrepareException( except );
			}
		}

		protected override void DoRefresh ( FileSystemEventsSession session )
		{
			// No need to refresh in memory.
		}

		public override bool IsSameAs( FileSystemItem target )
		{
			if ( ( target == null ) || ! ( target is MemoryFile ) )
				return false;

			// Items are equal when they are both memory files and their full names, root name
			// included, match by case-sensitive string comparison.
			return this.FullName == target.FullName;
		}

		/// <summary>
		/// A path counts as rooted when System.IO.Path.GetPathRoot finds a root. A path that starts
		/// with a separator is rejected first, so on Windows "C:\x" is rooted and "\x" is not.
		/// </summary>
		protected override bool IsPathRooted( string path )
		{
			path = path.Replace( System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar );
			if ( path.StartsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
				return false;

			string rootName = string.Empty;
			try
			{
				rootName = System.IO.Path.GetPathRoot( path );
			}
			catch ( PathTooLongException p )
			{
				throw new FileSystemIOException( "The root's full name is too long for item : " + path, null, p );
			}

			if ( rootName != null )
				return rootName.Length > 0;
			return false;
		}

		protected override long DoSize
		{
			get
			{
				MemoryFileHandler f = m_root.GetFile( m_fileName );
				if ( ! f.Exists )
					throw new ItemDoesNotExistException( this );

				return f.Size;
			}
		}

		/// <summary>
		/// Existence is checked here because the handler's stream is null before Create.
		/// </summary>
		protected override Stream DoOpenRead( FileSystemEventsSession session, FileShare share )
		{
			MemoryFileHandler f = m_root.GetFile( m_fileName );
			if ( ! f.Exists )
				throw new ItemDoesNotExistException( this );

			try
			{
				return f.OpenRead( share );
			}
			catch ( Exception ex )
			{
				throw PrepareException( ex );
			}
		}

		protected override Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share )
		{
			MemoryFileHandler f = m_root.GetFile( m_fileName );
			if ( ! f.Exists )
				throw new ItemDoesNotExistException( this );

			if ( ( f.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
				throw new ItemIsReadOnlyException( this );

			try
			{
				return f.OpenWrite( overwrite, share );
			}
			catch ( Exception ex )
			{
				throw PrepareException( ex );
			}
		}
#endregion

		/// <summary>
		/// File-system exceptions get this item attached if they have none. A
		/// NotSupportedException, such as a second open, becomes FileSystemNotSupportedException.
		/// Exceptions that ExceptionFilter accepts as public pass through unchanged, and all others
		/// are wrapped as internal.
		/// </summary>
		private Exception PrepareException( Exception except )
		{
			FileSystemException fsException = except as FileSystemException;
			if ( fsException != null )
			{
				if ( fsException.Item == null )
					fsException.Item = this;

				return fsException;
			}
			if ( except is NotSupportedException )
				return new FileSystemNotSupportedException( this, except );

			if ( ExceptionFilter.IsPublicException( except ) )
				return except;

			return new FileSystemInternalException( this, except );
		}
	}

}
