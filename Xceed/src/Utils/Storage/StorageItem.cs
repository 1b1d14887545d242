using System;
using System.IO;

using Xceed.FileSystem;
using Xceed.Utils.Streams;

namespace Xceed.Utils.Storage
{
  internal enum StorageItemState
  {
    Unassigned,
    NoChange,
    UpToDate,
    NeedUpdate,
    Discarded
  }

  internal enum DuplicateItemAction
  {
    Replace,
    Skip,
    Rename
  }

  /// <summary>
  /// One item of a storage: a header, its data and an optional footer, placed by its Location.
  /// </summary>
  internal abstract class StorageItem
  {
    protected StorageItem()
      : this( new StorageKey() )
    {
    }

    protected StorageItem( StorageKey location )
    {
      if( location == null )
        throw new ArgumentNullException( "location" );

      m_location = location;
    }

    public StorageKey Location
    {
      get { return m_location; }
    }

    public StorageItemState State
    {
      get { return m_state; }
      set { m_state = value; }
    }

    public abstract string FullName { get; set; }

    public abstract long CurrentHeaderSize { get; }

    public virtual long CurrentFooterSize
    {
      get { return 0; }
    }

    public abstract bool RequiresUpdateOnMove { get; }

    public virtual bool AllowsUpdateInPlace
    {
      get { return true; }
    }

    public virtual uint DiskNumber()
    {
      return m_location.DiskNumber;
    }

    public abstract long ReadHeader( Stream source );

    public virtual long ReadFooter( Stream source )
    {
      return 0;
    }

    public abstract long SkipData( Stream source );

    public abstract long WriteHeader( Stream dest );

    public virtual long WriteFooter( Stream dest )
    {
      return 0;
    }

    public virtual long WriteEmptyData( Stream dest )
    {
      return 0;
    }

    /// <summary>
    /// Rewrites the header in place: the new header must take exactly the size of the old one.
    /// </summary>
    public void WriteHeader( Stream dest, long size )
    {
      StorageItem.WriteInPlace( dest, size, this.WriteHeader );
    }

    public void WriteFooter( Stream dest, long size )
    {
      StorageItem.WriteInPlace( dest, size, this.WriteFooter );
    }

    private static void WriteInPlace( Stream dest, long size, Func<Stream, long> write )
    {
      using( MemoryStream buffer = new MemoryStream() )
      {
        write( new TransientStream( buffer ) );

        if( buffer.Length != size )
          throw new FileSystemInternalException( "The item cannot be updated in place: its size changed." );

        buffer.WriteTo( dest );
      }
    }

    private StorageKey m_location;
    private StorageItemState m_state = StorageItemState.Unassigned;
  }

  /// <summary>
  /// Keeps the place of a removed item until the storage is rebuilt.
  /// </summary>
  internal class DiscardedStorageItem : StorageItem
  {
    public DiscardedStorageItem( StorageItem item )
    {
      StorageKey location = item.Location;

      Location.Storage = location.Storage;
      Location.DiskNumber = location.DiskNumber;
      Location.Offset = location.Offset;
      Location.HeaderSize = location.HeaderSize;
      Location.DataSize = location.DataSize;
      Location.FooterSize = location.FooterSize;

      State = StorageItemState.Discarded;
    }

    public override string FullName
    {
      get { return string.Empty; }
      set { }
    }

    public override long CurrentHeaderSize
    {
      get { return 0; }
    }

    public override bool RequiresUpdateOnMove
    {
      get { return false; }
    }

    public override long ReadHeader( Stream source )
    {
      throw new NotSupportedException();
    }

    public override long SkipData( Stream source )
    {
      return Location.DataSize;
    }

    /// <summary>
    /// A discarded item writes nothing, so its space is dropped when the storage is rebuilt.
    /// </summary>
    public override long WriteHeader( Stream dest )
    {
      return 0;
    }
  }

  /// <summary>
  /// Writes a new version of a storage file into a temporary file, which replaces the storage
  /// file when the stream is closed.
  /// </summary>
  internal class CommitFile
  {
    public CommitFile( AbstractFile storageFile, AbstractFolder tempFolder )
    {
      if( storageFile == null )
        throw new ArgumentNullException( "storageFile" );

      if( tempFolder == null )
        throw new ArgumentNullException( "tempFolder" );

      m_storageFile = storageFile;
      m_tempFolder = tempFolder;
    }

    public Stream OpenWrite( bool overwrite )
    {
      if( !overwrite && m_storageFile.Exists )
        throw new ItemAlreadyExistsException( m_storageFile );

      m_tempFile = m_tempFolder.CreateTempFile();

      NotifyStream stream = new NotifyStream( m_tempFile.OpenWrite( true ), null );
      stream.ClosingStream += new DisposeFromInternalMethodHandler( this.TempStream_Closing );

      return stream;
    }

    private void TempStream_Closing( object sender, NotifyStreamArgs e )
    {
      m_tempFile.CopyTo( m_storageFile, true );
      m_tempFile.Delete();
    }

    private AbstractFile m_storageFile;
    private AbstractFolder m_tempFolder;
    private AbstractFile m_tempFile;
  }
}
