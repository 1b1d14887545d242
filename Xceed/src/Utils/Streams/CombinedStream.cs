/*
 * Presents a byte array followed by the rest of an inner stream, starting from the inner stream's
 * position at construction, as one read-only stream. Reads drain the leading array first and then
 * pass through to the inner stream. Seeking and length map combined offsets onto the array index
 * and onto the inner position shifted by that initial position. Disposing closes the inner stream.
 */
using System;
using System.IO;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class CombinedStream : Stream
  {
    private bool m_disposed;
    private Stream m_innerStream;
    private byte[] m_leadingBytes;
    /// <summary>
    /// Inner position at construction; the combined offset equal to the array length corresponds to
    /// this inner position.
    /// </summary>
    private long m_initialPosition;
    /// <summary>
    /// Index of the next unread leading byte; it equals the array length once the array is
    /// exhausted.
    /// </summary>
    private int m_leadingBytesRead;

    public CombinedStream( byte[] buffer, Stream inner )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( inner == null )
        throw new ArgumentNullException( "inner" );

      m_innerStream = inner;

      try
      {
        // If the inner stream cannot report its position, the exception is ignored and the start
        // is taken as 0.
        m_initialPosition = inner.Position;
      }
      catch
      {
      }

      m_leadingBytes = buffer;
    }

    private CombinedStream()
    {
    }

    ~CombinedStream()
    {
      this.Dispose( false );
    }

    public override bool CanRead
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanRead;
      }
    }

    public override bool CanSeek
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanSeek;
      }
    }

    public override bool CanWrite
    {
      get
      {
        return false;
      }
    }

    public override long Length
    {
      get
      {
        this.CheckIfDisposed();

        if( m_innerStream.Length < m_initialPosition )
          throw new NotSupportedException( "The length of the inner stream must be greater than its initial position." );

        // For example 5 leading bytes, an inner length of 100 and an initial position of 40 give a
        // length of 65.
        return m_leadingBytes.Length + m_innerStream.Length - m_initialPosition;
      }
    }

    public override long Position
    {
      get
      {
        this.CheckIfDisposed();

        long innerPosition = m_innerStream.Position;

        if( innerPosition < m_initialPosition )
          throw new NotSupportedException( "The inner stream's current position must be greater than its initial position." );

        // While leading bytes remain unread, the position is just their index and the inner
        // stream's position is not used.
        if( m_leadingBytesRead != m_leadingBytes.Length )
          return m_leadingBytesRead;

        return m_leadingBytesRead + innerPosition - m_initialPosition;
      }
      set
      {
        this.CheckIfDisposed();

        if( !this.CanSeek )
          throw new NotSupportedException( "The inner stream is not seekable" );

        if( value < 0 )
          throw new NotSupportedException( "Cannot seek before the beginning of the stream." );

        // Seeking inside the leading bytes moves their read index and returns the inner stream
        // to its initial position.
        if( value < m_leadingBytes.Length )
        {
          m_leadingBytesRead = ( int )value;
          m_innerStream.Position = m_initialPosition;
          return;
        }

        m_leadingBytesRead = m_leadingBytes.Length;
        // For example with 5 leading bytes and an initial position of 40, a value of 12 puts the
        // inner stream at 47.
        m_innerStream.Position = value - m_leadingBytes.Length + m_initialPosition;
      }
    }

    public override void Flush()
    {
      this.CheckIfDisposed();
      m_innerStream.Flush();
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      this.CheckIfDisposed();

      if( !this.CanSeek )
        throw new NotSupportedException( "The inner stream is not seekable" );

      switch( origin )
      {
        case SeekOrigin.Begin:
          this.Position = offset;
          break;

        case SeekOrigin.End:
          this.Position = this.Length + offset;
          break;

        case SeekOrigin.Current:
          // Reads the current position through the getter, then assigns through the setter; an
          // origin not listed leaves the position unchanged.
          this.Position += offset;
          break;
      }

      return this.Position;
    }

    public override void SetLength( long value )
    {
      this.CheckIfDisposed();

      if( value < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "value", value, "The length of the stream must be greater than zero." );

      if( value < m_leadingBytes.Length )
      {
        // A length shorter than the array drops all inner data past the initial position. Only the
        // first value leading bytes are kept, and the read index is pulled back if it lay beyond
        // them.
        m_innerStream.SetLength( m_initialPosition );

        byte[] truncated = new byte[ value ];

        if( value > 0 )
          Array.Copy( m_leadingBytes, 0, truncated, 0, ( int )value );

        m_leadingBytes = truncated;

        if( m_leadingBytesRead > value )
          m_leadingBytesRead = ( int )value;

        return;
      }

      m_innerStream.SetLength( value - m_leadingBytes.Length + m_initialPosition );
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( !this.CanRead )
        throw new NotSupportedException( "The inner stream does not support reading." );

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset must be greater than zero." );

      if( count < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "Count must be greater than zero." );

      if( count > buffer.Length - offset )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "Count must be less than the buffer's remaining length after the specified offset." );

      // A single call returns bytes from the array or from the inner stream, never both, so it can
      // return fewer than count while more data follows.
      if( m_leadingBytesRead < m_leadingBytes.Length )
      {
        int available = m_leadingBytes.Length - m_leadingBytesRead;

        if( available < count )
          count = available;

        Array.Copy( m_leadingBytes, m_leadingBytesRead, buffer, offset, count );
        m_leadingBytesRead += count;

        return count;
      }

      return m_innerStream.Read( buffer, offset, count );
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      throw new NotSupportedException( "A CombinedStream object does not support writing." );
    }

    protected override void Dispose( bool disposing )
    {
      if( m_disposed )
        return;

      // Flush failures are swallowed so disposal still completes.
      try
      {
        this.Flush();
      }
      catch
      {
      }

      // From the finalizer disposing is false, and the inner stream is left alone. Clearing the
      // fields and setting the flag makes later checked members throw ObjectDisposedException.
      if( disposing )
        m_innerStream.Close();

      m_innerStream = null;
      m_leadingBytes = null;
      m_disposed = true;
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
        throw new ObjectDisposedException( "CombinedStream", "Cannot access a stream once it has been closed." );
    }
  }
}
