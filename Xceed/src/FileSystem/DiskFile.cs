using System;
using System.IO;

namespace Xceed.FileSystem
{
  /// <summary>
  /// A file on a local or network disk, by its full path.
  /// </summary>
  public class DiskFile : AbstractFile
  {
    public DiskFile( string fullName )
    {
      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      if( fullName.Length == 0 )
        throw new ArgumentException( "The file name cannot be empty.", "fullName" );

      m_fullName = Path.GetFullPath( fullName );
    }

    protected override string DoName
    {
      get { return Path.GetFileName( m_fullName ); }
      set
      {
        string newFullName = Path.Combine( Path.GetDirectoryName( m_fullName ), value );

        File.Move( m_fullName, newFullName );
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
      get { return File.GetCreationTime( m_fullName ); }
      set { File.SetCreationTime( m_fullName, value ); }
    }

    protected override DateTime DoLastWriteDateTime
    {
      get { return File.GetLastWriteTime( m_fullName ); }
      set { File.SetLastWriteTime( m_fullName, value ); }
    }

    protected override DateTime DoLastAccessDateTime
    {
      get { return File.GetLastAccessTime( m_fullName ); }
      set { File.SetLastAccessTime( m_fullName, value ); }
    }

    protected override AbstractFolder DoParentFolder
    {
      get { return new DiskFolder( Path.GetDirectoryName( m_fullName ) ); }
    }

    protected override AbstractFolder DoRootFolder
    {
      get { return new DiskFolder( Path.GetPathRoot( m_fullName ) ); }
    }

    protected override bool DoExists
    {
      get { return File.Exists( m_fullName ); }
    }

    protected override long DoSize
    {
      get
      {
        if( !File.Exists( m_fullName ) )
          throw new ItemDoesNotExistException( this );

        return new FileInfo( m_fullName ).Length;
      }
    }

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      // Every property is read from the disk when asked for.
    }

    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      if( File.Exists( m_fullName ) )
        throw new ItemAlreadyExistsException( this );

      File.Create( m_fullName ).Close();
    }

    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      if( !File.Exists( m_fullName ) )
        throw new ItemDoesNotExistException( this );

      if( ( File.GetAttributes( m_fullName ) & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      File.Delete( m_fullName );
    }

    public override bool IsSameAs( FileSystemItem target )
    {
      return ( target is DiskFile ) && string.Equals( m_fullName, target.FullName, StringComparison.OrdinalIgnoreCase );
    }

    protected override bool IsPathRooted( string path )
    {
      return Path.IsPathRooted( path );
    }

    protected override Stream DoOpenRead( FileSystemEventsSession session, FileShare share )
    {
      if( !File.Exists( m_fullName ) )
        throw new ItemDoesNotExistException( this );

      return new FileStream( m_fullName, FileMode.Open, FileAccess.Read, share );
    }

    /// <summary>
    /// Without overwrite, writing goes on at the end of the file.
    /// </summary>
    protected override Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share )
    {
      if( !File.Exists( m_fullName ) )
        throw new ItemDoesNotExistException( this );

      if( ( File.GetAttributes( m_fullName ) & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      FileStream stream = new FileStream( m_fullName, overwrite ? FileMode.Truncate : FileMode.Open, FileAccess.Write, share );
      stream.Seek( 0, SeekOrigin.End );

      return stream;
    }

    private string m_fullName;
  }
}
