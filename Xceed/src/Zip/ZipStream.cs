using System;
using System.IO;

using Xceed.FileSystem;
using Xceed.Utils.Streams;

namespace Xceed.Zip
{
  /// <summary>
  /// A stream over a zip file that can go from one part (disk) of a split zip file to another.
  /// </summary>
  internal interface IZipStream
  {
    void ChangeDisk( uint diskNumber, DiskRequiredReason reason );

    /// <summary>
    /// Ends the stream size bytes past the current position.
    /// </summary>
    void Lock( long size );

    /// <summary>
    /// Whether a write may go on in the next part when the current part is full.
    /// </summary>
    bool AllowBreak { get; set; }

    /// <summary>
    /// Writes the bytes through stream all in one part, going to the next part first when they
    /// do not fit in the current one.
    /// </summary>
    void WriteNoBreak( Stream stream, byte[] buffer, int offset, int count );
  }

  internal class ZipStream : Stream, IZipStream, ITransientStream
  {
    public ZipStream( FileSystemEventsSession session, ZipStorage storage, Stream inner )
      : this( session, storage, inner, false )
    {
    }

    public ZipStream( FileSystemEventsSession session, ZipStorage storage, Stream inner, bool writing )
    {
      if( storage == null )
        throw new ArgumentNullException( "storage" );

      if( inner == null )
        throw new ArgumentNullException( "inner" );

      m_session = session;
      m_storage = storage;
      m_innerStream = inner;
      m_writing = writing;
    }

    public Stream InnerStream
    {
      get { return m_innerStream; }
    }

    public bool Transient
    {
      get { return m_transient; }
      set { m_transient = value; }
    }

    public uint DiskNumber
    {
      get { return m_storage.ZipHandler.CurrentDiskNumber; }
    }

    public bool AllowBreak
    {
      get { return m_allowBreak; }
      set { m_allowBreak = value; }
    }

    /// <summary>
    /// Asks the zip handler for the part, then goes on in that part's file.
    /// </summary>
    public void ChangeDisk( uint diskNumber, DiskRequiredReason reason )
    {
      ZipHandler handler = m_storage.ZipHandler;

      handler.ChangeDisk( m_session as ZipEventsSession, diskNumber, reason );

      AbstractFile file = handler.CurrentZipFile;
      m_storage.DiskChanged( m_writing, diskNumber, file );

      if( !m_transient )
        m_innerStream.Close();

      if( !m_writing )
        m_innerStream = file.OpenRead();
      else if( file.Exists )
        m_innerStream = file.OpenWrite( true );
      else
        m_innerStream = file.CreateWrite();

      m_transient = false;
      m_lockEnd = -1;
    }

    public void Lock( long size )
    {
      m_lockEnd = m_innerStream.Position + size;
    }

    public void WriteNoBreak( Stream stream, byte[] buffer, int offset, int count )
    {
      if( m_allowBreak && !this.Fits( count ) )
        this.ChangeDisk( this.DiskNumber + 1, DiskRequiredReason.Updating );

      bool allowBreak = m_allowBreak;
      m_allowBreak = false;

      try
      {
        stream.Write( buffer, offset, count );
      }
      finally
      {
        m_allowBreak = allowBreak;
      }
    }

    public override bool CanRead
    {
      get { return m_innerStream.CanRead; }
    }

    public override bool CanSeek
    {
      get { return m_innerStream.CanSeek; }
    }

    public override bool CanWrite
    {
      get { return m_innerStream.CanWrite; }
    }

    public override long Length
    {
      get { return ( m_lockEnd >= 0 ) ? m_lockEnd : m_innerStream.Length; }
    }

    public override long Position
    {
      get { return m_innerStream.Position; }
      set { m_innerStream.Position = value; }
    }

    public override void Flush()
    {
      m_innerStream.Flush();
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      if( origin == SeekOrigin.End && m_lockEnd >= 0 )
        return m_innerStream.Seek( m_lockEnd + offset, SeekOrigin.Begin );

      return m_innerStream.Seek( offset, origin );
    }

    public override void SetLength( long value )
    {
      m_innerStream.SetLength( value );
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      if( m_lockEnd >= 0 )
        count = ( int )Math.Max( 0, Math.Min( count, m_lockEnd - m_innerStream.Position ) );

      return m_innerStream.Read( buffer, offset, count );
    }

    /// <summary>
    /// With a split size, what does not fit in the current part goes on in the next ones.
    /// </summary>
    public override void Write( byte[] buffer, int offset, int count )
    {
      while( m_allowBreak && !this.Fits( count ) )
      {
        int part = ( int )Math.Max( 0, m_storage.ZipHandler.SplitSize - m_innerStream.Position );

        m_innerStream.Write( buffer, offset, part );
        offset += part;
        count -= part;

        this.ChangeDisk( this.DiskNumber + 1, DiskRequiredReason.Updating );
      }

      m_innerStream.Write( buffer, offset, count );
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && !m_disposed )
      {
        m_disposed = true;

        if( !m_transient )
          m_innerStream.Close();
      }

      base.Dispose( disposing );
    }

    private bool Fits( int count )
    {
      long splitSize = m_storage.ZipHandler.SplitSize;

      return ( splitSize <= 0 ) || ( count == 0 ) || ( m_innerStream.Position + count <= splitSize );
    }

    private FileSystemEventsSession m_session;
    private ZipStorage m_storage;
    private Stream m_innerStream;
    private bool m_writing;
    private bool m_transient;
    private bool m_allowBreak = true;
    private bool m_disposed;
    private long m_lockEnd = -1;
  }

  /// <summary>
  /// A zip stream read through a BinaryReader.
  /// </summary>
  internal class ZipReadStream : ZipStream
  {
    public ZipReadStream( FileSystemEventsSession session, ZipStorage storage, Stream inner, bool writing )
      : base( session, storage, inner, writing )
    {
    }

    public BinaryReader BinaryReader;
  }

  /// <summary>
  /// The stream that a zip file's central directory is read through, with the state of that
  /// reading.
  /// </summary>
  internal class ZipRefreshStream : ZipReadStream
  {
    public ZipRefreshStream( FileSystemEventsSession session, ZipStorage storage, Stream inner, bool writing )
      : base( session, storage, inner, writing )
    {
    }

    public EndHeader EndHeader;
    public ulong NumHeadersRead;
    public uint FirstHeaderDisk;
    public long FirstHeaderOffset;
    public string NonameFolder = string.Empty;
    public int NonameIndex;
  }
}
