/*
 * Exposes in-memory folders through the AbstractFolder API and holds the handler tree behind both
 * files and folders. A MemoryFolder stores only its root handler and its path relative to that
 * root, and resolves the handler again on every call. MemoryFolderHandler keeps two Hashtables
 * keyed by name, one for child files and one for child folders. Path lookups walk these one
 * segment at a time and add handlers for missing segments without marking them as existing.
 * MemoryRootHandler is a named root held in a static table of weak references, so each name maps
 * to one live root and collected roots are pruned.
 */
using System;
using System.IO;
using System.Collections;

using Xceed.FileSystem;
using Xceed.Utils.Exceptions;

namespace Xceed.FileSystem
{
	public class MemoryFolder : AbstractFolder
	{
#region Constructors
		/// <summary>
		/// A new anonymous root with a generated name; this folder is that root.
		/// </summary>
		public MemoryFolder()
		{
			m_root = new MemoryRootHandler();
			m_folderName = string.Empty;
			m_isRoot = true;
		}

		/// <summary>
		/// The name must have the form root:path with both parts non-empty. "Temp:\" leaves the
		/// path "\", which GetFolder resolves to the root itself, so the relative path is empty and
		/// the folder is the root.
		/// </summary>
		public MemoryFolder( string fullName )
		{
			if ( fullName == null )
				throw new ArgumentNullException( "fullName" );

			if ( fullName.Length == 0 )
				throw new ArgumentException( "The memory folder name cannot be empty.", "fullName" );

			fullName = fullName.Replace( System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar );

			m_root = MemoryRootHandler.GetRoot( ref fullName );

			if ( fullName.Length == 0 )
				m_folderName = string.Empty;
			else
			{
				MemoryFolderHandler f = m_root.GetFolder( fullName );
				m_folderName = f.FullName.Substring( m_root.FullName.Length );
			}

			m_isRoot = ( m_folderName.Length == 0 );
		}

		/// <summary>
		/// Unlike the single-string form, this form accepts an empty path, which resolves to the
		/// root.
		/// </summary>
		public MemoryFolder( string rootName, string fullPath )
		{
			if ( rootName == null )
				throw new ArgumentNullException( "rootName" );

			if ( fullPath == null )
				throw new ArgumentNullException( "fullPath" );

			if ( rootName.Length == 0 )
				throw new ArgumentException( "The virtual memory drive name cannot be empty.", "rootName" );

			fullPath = fullPath.Replace( System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar );

			m_root = MemoryRootHandler.GetRoot( rootName );

			MemoryFolderHandler f = m_root.GetFolder( fullPath );
			// The relative path keeps its trailing separator, e.g. Temp:\a\b\ minus Temp:\ leaves
			// a\b\.
			m_folderName = f.FullName.Substring( m_root.FullName.Length );

			m_isRoot = ( m_folderName.Length == 0 );
		}

		internal MemoryFolder( MemoryFolderHandler handler )
		{
			m_root = handler.Root;
			m_folderName = handler.FullName.Substring( m_root.FullName.Length );
			m_isRoot = ( m_folderName.Length == 0 );
		}
#endregion

#region Private variables
		private MemoryRootHandler m_root;
		private string m_folderName;
#endregion

#region Overrides section
		protected override string DoName
		{
			get
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				return f.Name;
			}
			set
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				f.Name = value;
				m_folderName = f.FullName.Substring( m_root.FullName.Length );
			}
		}

		protected override string DoFullName
		{
			get
			{
				return m_root.FullName + m_folderName;
			}
		}

		protected override FileAttributes DoAttributes
		{
			get
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				// The Directory flag is always added on read, whether or not it was stored.
				return ( f.Attributes | FileAttributes.Directory );
			}
			set
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				// Folders store attributes and times directly with no Knows flags, since a
				// folder's Create stamps no times.
				f.Attributes = value;
			}
		}

		protected override DateTime DoCreationDateTime
		{
			get
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				return f.CreationDateTime;
			}
			set
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				f.CreationDateTime = value;
			}
		}
		
		protected override DateTime DoLastWriteDateTime
		{
			get
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				return f.LastWriteDateTime;
			}
			set
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				f.LastWriteDateTime = value;
			}
		}

		protected override DateTime DoLastAccessDateTime
		{
			get
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				return f.LastAccessDateTime;
			}
			set
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				f.LastAccessDateTime = value;
			}
		}

		protected override AbstractFolder DoParentFolder
		{
			get
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				// Only a root handler has no parent, so only the root returns null.
				if ( f.Parent == null )
					return null;

				return new MemoryFolder( f.Parent );
			}
		}

		protected override AbstractFolder DoRootFolder
		{
			get
			{
				// A root folder is its own root, so the same instance is returned.
				if ( this.IsRoot )
					return this;

				return new MemoryFolder( m_root );
			}
		}

		protected override bool DoExists
		{
			get
			{
				MemoryFolderHandler f = m_root.GetFolder( m_folderName );
				return f.Exists;
			}
		}

		protected override IBatchUpdateable BatchUpdateable
		{
			get { return null; }
		}

		protected internal override void DoCreate( FileSystemEventsSession session )
		{
			MemoryFolderHandler f = m_root.GetFolder( m_folderName );

			if ( f.Exists )
				throw new ItemAlreadyExistsException( this );

			// A root has no parent, so only a non-root folder needs an existing parent.
			if ( ( f.Parent != null ) && ( ! f.Parent.Exists ) )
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
			MemoryFolderHandler f = m_root.GetFolder( m_folderName );

			if ( ! f.Exists )
				throw new ItemDoesNotExistException( this );

			// Read-only folders cannot be deleted. Delete clears only this folder's flag and
			// removes it from its parent's table; its child handlers stay in its own tables.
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
			if ( ( target == null ) || ! ( target is MemoryFolder ) )
				return false;

			return this.FullName == target.FullName;
		}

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

		/// <summary>
		/// Only existing children are listed, folders before files, each wrapped in a new
		/// MemoryFolder or MemoryFile; order within each group follows Hashtable enumeration.
		/// </summary>
		protected override FileSystemItem[] DoGetChildItems( FileSystemEventsSession session )
		{
			MemoryFolderHandler f = m_root.GetFolder( m_folderName );

			MemoryHandler[] ch = f.GetChildItems();
			FileSystemItem[] items = new FileSystemItem[ ch.Length ];
			for ( int index = 0; index < ch.Length; index++ )
			{
				MemoryFileHandler mf = ch[ index ] as MemoryFileHandler;
				if ( mf == null )
					items[ index ] = new MemoryFolder( ch[ index ] as MemoryFolderHandler );
				else
					items[ index ] = new MemoryFile( mf );
			}

			return items;
		}
		
		/// <summary>
		/// Returns a wrapper even when the file does not exist yet, because GetFile adds a handler
		/// for a missing name.
		/// </summary>
		protected override AbstractFile DoGetFile( FileSystemEventsSession session, string name )
		{
			MemoryFolderHandler f = m_root.GetFolder( m_folderName );

			MemoryFileHandler nf = f.GetFile( name );
			return new MemoryFile( nf );
		}

		protected override AbstractFolder DoGetFolder( FileSystemEventsSession session, string name )
		{
			MemoryFolderHandler f = m_root.GetFolder( m_folderName );

			MemoryFolderHandler nf = f.GetFolder( name );
			return new MemoryFolder( nf );
		}
#endregion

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

	/// <summary>
	/// Handler for a folder; also the base for the root handler, which reuses its tables and path
	/// walking.
	/// </summary>
	internal class MemoryFolderHandler : MemoryHandler
	{
#region Constructor
		public MemoryFolderHandler( MemoryFolderHandler parent, string name ) :
				base( parent, name )
		{
		}
#endregion

#region Private variables
		/// <summary>
		/// Both tables can hold handlers that do not exist (added by lookups), so GetChildItems and
		/// RenameItem test Exists.
		/// </summary>
		private Hashtable m_files = new Hashtable();
		private Hashtable m_folders = new Hashtable();
#endregion

#region Public properties
		public override string FullName
		{
			get{ return Parent.FullName + Name + System.IO.Path.DirectorySeparatorChar; }
		}
#endregion

#region Public methods
		public override void Create()
		{
			m_exists = true;
			MemoryFolderHandler f = Parent;
			if ( f != null )
				f.ChildFolderCreated( this );
		}

		public override void Delete()
		{
			m_exists = false;
			MemoryFolderHandler f = Parent;
			if ( f != null )
				f.ChildFolderDeleted( this );
		}

		public MemoryHandler[] GetChildItems()
		{
			ArrayList items = new ArrayList( m_files.Count + m_folders.Count );
			foreach ( DictionaryEntry de in m_folders )
			{
				MemoryHandler mh = (MemoryHandler) de.Value;
				if ( mh.Exists )
					items.Add( mh );
			}
			foreach ( DictionaryEntry de in m_files )
			{
				MemoryHandler mh = (MemoryHandler) de.Value;
				if ( mh.Exists )
					items.Add( mh );
			}

			// The ArrayList is sized for every stored handler, though only existing ones are
			// added.
			return (MemoryHandler[]) items.ToArray( typeof( MemoryHandler ) );
		}

		/// <summary>
		/// Adds an anonymous file under a generated name. A clash with an existing key raises an
		/// internal exception; there is no retry.
		/// </summary>
		public MemoryFileHandler GetFile()
		{
			MemoryFileHandler f = new MemoryFileHandler( this );
			if ( m_files.Contains( f.Name ) )
				throw new FileSystemInternalException( "Failed to create a unique MemoryFile." );

			m_files.Add( f.Name, f );
			
			return f;
		}
		
		/// <summary>
		/// Resolves a relative path one segment at a time: text before the first separator names a
		/// child folder, and the last segment names the file. E.g. "a\b.txt" finds or adds folder a
		/// here, then asks a for "b.txt", which finds or adds the file handler. Added handlers are
		/// not marked as existing.
		/// </summary>
		public MemoryFileHandler GetFile( string name )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );

			// Ignore the leading slash
			if ( name.StartsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
				name = name.Substring( 1, name.Length - 1 );

			if ( name.Length == 0 )
				throw new ArgumentException( "The filename is empty.", "name" );

			int index = name.IndexOf( System.IO.Path.DirectorySeparatorChar );
			string word = ( index == -1 ) ? name : name.Substring( 0, index );
			string rest = ( index == -1 ) ? string.Empty : name.Substring( index + 1, name.Length - index - 1 );

			if ( word.Length == 0 && rest.Length == 0 )
				throw new ArgumentException( "The filename is empty." );

			// A trailing separator leaves rest empty, so "a\" resolves to a file named a here.
			if ( rest.Length == 0 )
			{
				// Last component of the file path
				lock ( m_files.SyncRoot )
				{
					MemoryFileHandler f = (MemoryFileHandler) m_files[ word ];
					if ( f == null )
					{
						f = new MemoryFileHandler( this, word );
						m_files.Add( word, f );
					}

					return f;
				}
			}
			else
			{
				// Go in path structure deeper
				MemoryFolderHandler nested = null;
				// The table is locked while a missing segment is checked and added, so two lookups
				// of the same name cannot both add a handler.
				lock ( m_folders.SyncRoot )
				{
					nested = (MemoryFolderHandler) m_folders[ word ];
					if ( nested == null )
					{
						nested = new MemoryFolderHandler( this, word );
						m_folders.Add( word, nested );
					}
				}

				return nested.GetFile( rest );
			}
		}

		/// <summary>
		/// Same walk as GetFile, but every segment is a folder. One trailing and one leading
		/// separator are trimmed, and an empty result means this folder. E.g. "a\b\" becomes "a\b":
		/// folder a is found or added here, then a.GetFolder("b") runs.
		/// </summary>
		public MemoryFolderHandler GetFolder( string name )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );

			// Remove any trailing backslash.
			if ( name.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
				name = name.Substring( 0, name.Length - 1 );

			// Ignore the leading backslash.
			if ( name.StartsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
				name = name.Substring( 1, name.Length - 1 );

			// Last component of the directory path, return self.
			if ( name.Length == 0 )
				return this;

			int index = name.IndexOf( System.IO.Path.DirectorySeparatorChar );
			string word = ( index == -1 ) ? name : name.Substring( 0, index );
			string rest = ( index == -1 ) ? string.Empty : name.Substring( index + 1, name.Length - index - 1 );

			if ( word.Length == 0 && rest.Length == 0 )
				return this;

			MemoryFolderHandler nested = null;
			lock ( m_folders.SyncRoot )
			{
				nested = (MemoryFolderHandler) m_folders[ word ];
				if ( nested == null )
				{
					nested = new MemoryFolderHandler( this, word );
					m_folders.Add( word, nested );
				}
			}

			// Last component of the directory path, return folder.
			if ( rest.Length == 0 )
				return nested;

			// Go in path structure deeper
			return nested.GetFolder( rest );
		}

		/// <summary>
		/// Moves the handler from its current key to newName in the matching table. A name held by
		/// an existing item is refused, while one held by a non-existing handler from an earlier
		/// lookup is replaced. It must run before the handler's own name changes, since removal
		/// uses handler.Name.
		/// </summary>
		internal void RenameItem( MemoryHandler handler, string newName )
		{
			if ( handler is MemoryFolderHandler )
			{
				if ( m_folders.Contains( newName ) &&
						( (MemoryHandler) m_folders[ newName ] ).Exists )
					throw new ItemAlreadyExistsException( "Cannot rename item '" + handler.Name + "' to '" + newName + "'", null );

				m_folders.Remove( handler.Name );

				if ( ! m_folders.Contains( newName ) )
				{
					// optimization, most of the time the name won't be present
					// and so we don't need to do the remove part.
					m_folders.Add( newName, handler );
				}
				else
				{
					m_folders.Remove( newName );
					m_folders.Add( newName, handler );
				}
			}
			else
			{
				if ( m_files.Contains( newName ) &&
						( (MemoryHandler) m_files[ newName ] ).Exists )
					throw new ItemAlreadyExistsException( "Cannot rename item '" + handler.Name + "' to '" + newName + "'", null );

				m_files.Remove( handler.Name );

				if ( ! m_files.Contains( newName ) )
				{
					// optimization, most of the time the name won't be present
					// and so we don't need to do the remove part.
					m_files.Add( newName, handler );
				}
				else
				{
					m_files.Remove( newName );
					m_files.Add( newName, handler );
				}
			}
		}

		/// <summary>
		/// Adds the child under its name only when that key is free; an entry already stored under
		/// the name is left in place.
		/// </summary>
		internal void ChildFileCreated( MemoryFileHandler child )
		{
			string name = child.Name;
			if ( ! m_files.ContainsKey( name ) )
			{
				lock ( m_files.SyncRoot )
				{
					m_files.Add( name, child );
				}
			}
		}

		internal void ChildFolderCreated( MemoryFolderHandler child )
		{
			string name = child.Name;
			if ( ! m_folders.ContainsKey( name ) )
			{
				lock ( m_folders.SyncRoot )
				{
					m_folders.Add( name, child );
				}
			}
		}

		/// <summary>
		/// Once the entry is removed, a later lookup of that name builds a new handler.
		/// </summary>
		internal void ChildFileDeleted( MemoryFileHandler child )
		{
			lock ( m_files.SyncRoot )
			{
				m_files.Remove( child.Name );
			}
		}

		internal void ChildFolderDeleted( MemoryFolderHandler child )
		{
			lock ( m_folders.SyncRoot )
			{
				m_folders.Remove( child.Name );
			}
		}
#endregion
	}

	/// <summary>
	/// Root of one tree: no parent, empty Name, and a FullName made of the world name, a colon and
	/// a separator, e.g. Temp:\. Create and Delete do nothing because the root exists from
	/// construction.
	/// </summary>
	internal class MemoryRootHandler : MemoryFolderHandler
	{
#region Constructor
		/// <summary>
		/// Used by GetRoot for a named root; the caller registers it in the static table.
		/// </summary>
		private MemoryRootHandler( string worldName ) : base( null, string.Empty )
		{
			if ( ( worldName == null ) || ( worldName.Length == 0 ) )
				throw new FileSystemInternalException( "Invalid virtual memory drive name." );

			m_worldName = worldName;
			m_exists = true;
		}

		/// <summary>
		/// Starts from RAM plus the hash code and counts upward past names whose roots are still
		/// alive; a name whose root was collected is taken over. E.g. if RAM100 is alive, RAM101 is
		/// tried next.
		/// </summary>
		public MemoryRootHandler() : base( null, string.Empty )
		{
			int i = this.GetHashCode();
			m_worldName = "RAM" + i.ToString();

			lock ( mg_worlds.SyncRoot )
			{
				// Generate a new unique root name.
				WeakReference r = mg_worlds[ m_worldName ] as WeakReference;
				while ( r != null )
				{
					if ( r.IsAlive )
					{
						m_worldName = "RAM" + (++i).ToString();
						r = mg_worlds[ m_worldName ] as WeakReference;
					}
					else
					{
						mg_worlds.Remove( m_worldName );
						r = null;
					}
				}

				// Cleanup if needed
				if ( mg_lastCleanupCount + 50 < mg_worlds.Count )
					CleanWorlds();

				// Stored as a weak reference, so the table alone does not keep the root alive.
				mg_worlds.Add( m_worldName, new WeakReference( this ) );
			}

			m_exists = true;
		}
#endregion
		
#region Private variables
		private string				m_worldName = string.Empty;

		// A Hashtable of the memory roots currently in existence.
		private static Hashtable	mg_worlds = new Hashtable();
		/// <summary>
		/// Table size after the last cleanup. A new cleanup runs once the table holds more than 50
		/// entries beyond it, e.g. at 51 entries after a cleanup that left 0.
		/// </summary>
		private static long			mg_lastCleanupCount;
#endregion

#region Public properties
		public override string FullName
		{
			get{ return m_worldName + ":" + System.IO.Path.DirectorySeparatorChar; }
		}
        
		public override MemoryRootHandler Root
		{
			get{ return this; }
		}

		public string WorldName
		{
			get{ return m_worldName; }
		}
#endregion

#region Public methods
		public override void Create()
		{
			// Root always exists already.
		}
        
		public override void Delete()
		{
			// Cannot actually delete a root.
		}

		/// <summary>
		/// Returns the live root registered under the name, or registers a new one; an entry whose
		/// root was collected is removed first. Names use Hashtable's default string equality, so
		/// case matters.
		/// </summary>
		public static MemoryRootHandler GetRoot( string worldName )
		{
			lock ( mg_worlds.SyncRoot )
			{
				MemoryRootHandler m = null;
				if ( mg_worlds.Contains( worldName ) )
				{
					WeakReference r = mg_worlds[ worldName ] as WeakReference;
					if ( r == null )
					{
						mg_worlds.Remove( worldName );
					}
					else
					{
						m = r.Target as MemoryRootHandler;
						if ( m == null )
							mg_worlds.Remove( worldName );
						else
							return m;
					}
				}

				// Cleanup
				if ( mg_lastCleanupCount + 50 < mg_worlds.Count )
					CleanWorlds();

				m = new MemoryRootHandler( worldName );
				mg_worlds.Add( worldName, new WeakReference( m ) );
				return m;
			}
		}

		/// <summary>
		/// Splits at the first colon only, e.g. "Temp:\a:b" gives root Temp and path \a:b. Both
		/// parts must be non-empty, and fullName is replaced by the path part.
		/// </summary>
		public static MemoryRootHandler GetRoot( ref string fullName )
		{
			// Extracts the root's name and the remaining path from the specified full name.
			string[] split = fullName.Split( new char[]{ ':' }, 2 );
			if ( split.Length != 2 || split[ 0 ].Length == 0 || split[ 1 ].Length == 0 )
				throw new System.ArgumentException( "The memory file name must contain a root part and a file name.", "fullName" );

			// Get the root.
			MemoryRootHandler root = GetRoot( split[ 0 ] );
			fullName = split[ 1 ];
			
			return root;
		}
#endregion

#region Private methods
		/// <summary>
		/// Runs only while mg_worlds is locked. Dead names are gathered first and removed
		/// afterwards, because removing entries while enumerating Keys would break the enumeration.
		/// </summary>
		private static void CleanWorlds()
		{
			ArrayList dead = new ArrayList( mg_worlds.Count );
			foreach ( string worldName in mg_worlds.Keys )
			{
				WeakReference wr = mg_worlds[ worldName ] as WeakReference;
				if ( ! wr.IsAlive )
					dead.Add( worldName );
			}

			foreach ( string worldName in dead )
				mg_worlds.Remove( worldName );

			mg_lastCleanupCount = mg_worlds.Count;
		}
#endregion
	}
}
