using System;
using System.IO;

namespace Xceed.FileSystem
{
  public delegate void ClosingStreamEventHandler( object sender, EventArgs e );

  /// <summary>
  /// A read or write view of a memory file's shared MemoryStream. Closing it leaves the
  /// MemoryStream open, and raises ClosingStream.
  /// </summary>
  internal class MemoryHandlerStream : Stream
  {
    public MemoryHandlerStream( MemoryStream stream, bool canRead, bool canWrite )
    {
      if( stream == null )
        throw new ArgumentNullException( "stream" );

      m_stream = stream;
      m_canRead = canRead;
      m_canWrite = canWrite;
    }

    public event ClosingStreamEventHandler ClosingStream;

    public override bool CanRead
    {
      get { return !m_closed && m_canRead; }
    }

    public override bool CanSeek
    {
      get { return !m_closed; }
    }

    public override bool CanWrite
    {
      get { return !m_closed && m_canWrite; }
    }

    public override long Length
    {
      get { this.CheckIfClosed(); return m_stream.Length; }
    }

    public override long Position
    {
      get { this.CheckIfClosed(); return m_stream.Position; }
      set { this.CheckIfClosed(); m_stream.Position = value; }
    }

    public override void Flush()
    {
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      this.CheckIfClosed();
      return m_stream.Seek( offset, origin );
    }

    public override void SetLength( long value )
    {
      if( !this.CanWrite )
        throw new NotSupportedException( "The stream is not writable." );

      m_stream.SetLength( value );
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      if( !this.CanRead )
        throw new NotSupportedException( "The stream is not readable." );

      return m_stream.Read( buffer, offset, count );
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      if( !this.CanWrite )
        throw new NotSupportedException( "The stream is not writable." );

      m_stream.Write( buffer, offset, count );
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && !m_closed )
      {
        m_closed = true;

        if( ClosingStream != null )
          ClosingStream( this, EventArgs.Empty );
      }

      base.Dispose( disposing );
    }

    private void CheckIfClosed()
    {
      if( m_closed )
        throw new ObjectDisposedException( "MemoryHandlerStream" );
    }

    private MemoryStream m_stream;
    private bool m_canRead;
    private bool m_canWrite;
    private bool m_closed;
  }
}
