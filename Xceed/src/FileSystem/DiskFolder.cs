using System;
using System.Collections.Generic;
using System.IO;

namespace Xceed.FileSystem
{
  /// <summary>
  /// A folder on a local or network disk, by its full path.
  /// </summary>
  public class DiskFolder : AbstractFolder
  {
    public DiskFolder( string fullName )
    {
      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      if( fullName.Length == 0 )
        throw new ArgumentException( "The folder name cannot be empty.", "fullName" );

      m_fullName = Path.GetFullPath( fullName );

      // A root keeps its separator ("C:\"); any other folder has none at the end.
      if( m_fullName != Path.GetPathRoot( m_fullName ) )
        m_fullName = m_fullName.TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar );
    }

    protected override string DoName
    {
      get
      {
        string name = Path.GetFileName( m_fullName );

        return ( name.Length == 0 ) ? m_fullName : name;
      }
      set
      {
        string newFullName = Path.Combine( Path.GetDirectoryName( m_fullName ), value );

        Directory.Move( m_fullName, newFullName );
        m_fullName = newFullName;
      }
    }

    protected override string DoFullName
    {
      get { return m_fullName; }
    }

    protected override FileAttributes DoAttributes
    {
      get { return File.GetAttributes( m_fullName ); }
      set { File.SetAttributes( m_fullName, value ); }
    }

    protected override DateTime DoCreationDateTime
    {
      get { return Directory.GetCreationTime( m_fullName ); }
      set { Directory.SetCreationTime( m_fullName, value ); }
    }

    protected override DateTime DoLastWriteDateTime
    {
      get { return Directory.GetLastWriteTime( m_fullName ); }
      set { Directory.SetLastWriteTime( m_fullName, value ); }
    }

    protected override DateTime DoLastAccessDateTime
    {
      get { return Directory.GetLastAccessTime( m_fullName ); }
      set { Directory.SetLastAccessTime( m_fullName, value ); }
    }

    /// <summary>
    /// Null for a root.
    /// </summary>
    protected override AbstractFolder DoParentFolder
    {
      get
      {
        string parent = Path.GetDirectoryName( m_fullName );

        return ( parent == null ) ? null : new DiskFolder( parent );
      }
    }

    protected override AbstractFolder DoRootFolder
    {
      get { return new DiskFolder( Path.GetPathRoot( m_fullName ) ); }
    }

    protected override bool DoExists
    {
      get { return Directory.Exists( m_fullName ); }
    }

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      // Every property is read from the disk when asked for.
    }

    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      if( Directory.Exists( m_fullName ) )
        throw new ItemAlreadyExistsException( this );

      Directory.CreateDirectory( m_fullName );
    }

    /// <summary>
    /// The folder's items are deleted before it, so the folder is empty here.
    /// </summary>
    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      if( !Directory.Exists( m_fullName ) )
        throw new ItemDoesNotExistException( this );

      Directory.Delete( m_fullName, false );
    }

    public override bool IsSameAs( FileSystemItem target )
    {
      return ( target is DiskFolder ) && string.Equals( m_fullName, target.FullName, StringComparison.OrdinalIgnoreCase );
    }

    protected override bool IsPathRooted( string path )
    {
      return Path.IsPathRooted( path );
    }

    protected override FileSystemItem[] DoGetChildItems( FileSystemEventsSession session )
    {
      List<FileSystemItem> items = new List<FileSystemItem>();

      foreach( string folder in Directory.GetDirectories( m_fullName ) )
        items.Add( new DiskFolder( folder ) );

      foreach( string file in Directory.GetFiles( m_fullName ) )
        items.Add( new DiskFile( file ) );

      return items.ToArray();
    }

    protected override AbstractFile DoGetFile( FileSystemEventsSession session, string fileName )
    {
      return new DiskFile( Path.Combine( m_fullName, fileName ) );
    }

    protected override AbstractFolder DoGetFolder( FileSystemEventsSession session, string folderName )
    {
      return new DiskFolder( Path.Combine( m_fullName, folderName ) );
    }

    private string m_fullName;
  }
}
