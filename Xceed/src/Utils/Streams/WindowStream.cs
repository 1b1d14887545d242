/* ---------------------------------------------------------------
 * WindowStream.cs
 * ---------------
 *
 * Class WindowStream - wraps a stream and specifies which range
 * within that stream should be visible. This is useful when there
 * are multiple other streams within a stream and you wish to access
 * only one area at a time.
 *
 * REMARKS
 *
 * The caller should be able to deal with the following behaviors:
 *
 * - If the length of the window is unspecified, the Length property
 *   and the SetLength method might not be available.
 * - If the inner stream is a network stream, the Length property
 *   will not be available.
 *
 * CALLER WARNINGS
 *
 * 1) Closing a WindowStream will close its underlying stream unless
 *    it was created with the transient flag set to True.
 * 2) Don't access the inner stream directly as long as the
 *    WindowStream object is used, otherwise WindowStream's
 *    behavior becomes undefined.
 * 3) Always ensure a WindowStream object cannot be open outside its
 *    range and, if it can, don't forget to check yourself.
 *
 * --------------------------------------------------------------- */


using System;
using System.IO;

namespace Xceed.Utils.Streams
{
  /// <summary>
  /// Exposes the bytes of an inner stream from a begin offset for a given length, with positions
  /// reported relative to that offset. A length of -1 means the window runs to the end of the inner
  /// stream.
  /// </summary>
  internal class WindowStream : Stream, ITransientStream, IPassThroughStream
  {
    #region Private Members

    private bool m_disposed = false;
    private Stream m_innerStream = null;
    private long m_beginOffset = 0;  // Beginning of WindowStream relative to the inner stream (including this offset)
    private long m_length = 0;
    private bool m_innerSeekable = false;

    // The internal position is actually maintained by the inner stream only if it is seekable.
    // Otherwise, m_position will maintain the global position (used when WindowStream is not 
    // seekable and becomes the pass-through stream).
    private long m_position = 0;

    /// <summary>
    /// When true, disposing this stream leaves the inner stream open.
    /// </summary>
    private bool m_transient = false;

    #endregion Private Members

    #region Constructors

    public WindowStream( Stream inner, long offset, long length )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      m_innerStream = inner;
      m_beginOffset = offset;
      m_length = length;
      m_position = offset;

      // Seekability is cached here because Read and EndRead use it to choose between the inner
      // Position and m_position. A seekable inner stream is moved into the window so that
      // CheckInnerStream does not throw. Example: offset 100, length 50, inner at 200 is moved to
      // 150.
      if( m_innerSeekable = m_innerStream.CanSeek )
      {
        if( m_innerStream.Position < offset )
          m_innerStream.Position = offset;
        else if( (length != -1) && ( m_innerStream.Position > ( offset + length ) ) )
          m_innerStream.Position = ( offset + length );
      }

      // This check does nothing for a non-seekable inner stream.
      CheckInnerStream();
    }

    /// <summary>
    /// The window starts at the inner stream's current position.
    /// </summary>
    public WindowStream( Stream inner, long length )
      : this( inner, inner.Position, length )
    {
    }

    /// <summary>
    /// The window runs from the current position to the current end, so the inner stream must
    /// report Length.
    /// </summary>
    public WindowStream( Stream inner )
      : this( inner, inner.Position, inner.Length - inner.Position )
    {
    }

    private WindowStream()
    {
    }

    #endregion Constructors

    #region ITransientStream implementation

    public Stream InnerStream
    {
      get
      {
        return m_innerStream;
      }
    }

    public bool Transient
    {
      get
      {
        return m_transient;
      }
      set
      {
        this.CheckIfDisposed();

        m_transient = value;
      }
    }

    #endregion

    #region System.IO.Stream Members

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
        this.CheckIfDisposed();

        return m_innerStream.CanWrite;
      }
    }

    public override long Length
    {
      get
      {
        this.CheckIfDisposed();

        // An open-ended window is as long as whatever the inner stream holds past the offset.
        // Example: inner length 1000, offset 100 gives 900.
        if( m_length == -1 )
        {
          if( m_innerStream.CanSeek )
            return ( m_innerStream.Length - m_beginOffset );
          else
            throw new NotSupportedException( "Cannot get the length of this non-seekable stream." );
        }
        else
        {
          return m_length;
        }
      }
    }

    public override long Position
    {
      get
      {
        this.CheckIfDisposed();
        this.CheckInnerStream();

        return ( m_innerStream.Position - m_beginOffset );
      }

      set
      {
        this.CheckIfDisposed();

        if( value < 0 )
          Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "Position", value, "The posision in the stream cannot be set to a negative value." );

        // A value equal to the length is allowed, placing the position at the end of the window.
        if( ( m_length != -1 ) && ( value > m_length ) )
          Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "Position", value, "The position in the stream cannot be set beyond the end of the stream." );

        m_innerStream.Position = ( value + m_beginOffset );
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
      this.CheckInnerStream();

      if( !Enum.IsDefined( typeof( SeekOrigin ), origin ) )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "origin", origin, "The seek origin is not a valid SeekOrigin member." );

      long newPosition = 0;

      switch( origin )
      {
        case SeekOrigin.Begin:
          newPosition = offset;
          // Begin is converted to inner coordinates. Current needs no change because it is already
          // relative.
          offset += m_beginOffset;
          break;
        case SeekOrigin.Current:
          newPosition = ( m_innerStream.Position - m_beginOffset ) + offset;
          break;
        case SeekOrigin.End:
          if( m_length != -1 )
          {
            newPosition = m_length + offset;
            // The inner End lies past the window end by the trailing bytes, so they are
            // subtracted. Example: inner 1000, offset 100, length 500, seek End -10: newPosition
            // 490, inner offset -410, inner position 590.
            offset -= ( m_innerStream.Length - m_beginOffset - m_length );
          }
          else
          {
            newPosition = m_innerStream.Length - m_beginOffset + offset;
          }
          break;
      }

      // Out-of-range targets are clamped to the window edges instead of throwing. Example:
      // newPosition -5 adds 5 to the offset and lands at the window start.
      if( newPosition < 0 )
        offset -= newPosition;
      else if( ( m_length != -1 ) && ( newPosition > m_length ) )
        offset -= ( newPosition - m_length );

      return ( m_innerStream.Seek( offset, origin ) - m_beginOffset );
    }

    public override void SetLength( long value )
    {
      this.CheckIfDisposed();
      this.CheckInnerStream();

      // The inner stream is sized to the window start plus the value. An open-ended window keeps
      // its -1 length.
      m_innerStream.SetLength( m_beginOffset + value );

      if( m_length != -1 )
        m_length = value;
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();
      this.CheckInnerStream();

      if( !this.CanRead )
        throw new NotSupportedException( "The WindowStream object does not support reading." );

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );
      if( offset < 0 )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
      if( count < 0 )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
      if( count > ( buffer.Length - offset ) )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

      if( m_length != -1 )
      {
        long currentPosition =
            ( m_innerSeekable ? m_innerStream.Position : m_position );

        // The count is trimmed so the read stops at the window end. Example: length 100, relative
        // position 90, count 50 gives 10.
        if( ( currentPosition - m_beginOffset + count ) > m_length )
          count = (int)( m_length - ( currentPosition - m_beginOffset ) );
      }

      count = m_innerStream.Read( buffer, offset, count );
      // A non-seekable inner stream cannot report Position, so m_position advances by the bytes
      // actually read, not the bytes requested.
      if( !m_innerSeekable )
        m_position += count;

      return count;
    }

    public override IAsyncResult BeginRead( byte[] buffer, int offset, int count, AsyncCallback callback, object state )
    {
      if( !this.CanRead )
        throw new NotSupportedException( "This WindowStream object does not support reading." );

      if( buffer == null )
        throw new ArgumentNullException( "buffer", "The buffer parameter cannot be null." );
      if( offset < 0 )
        throw new ArgumentOutOfRangeException( "offset", "The offset parameter cannot be less than zero." );
      if( count < 0 )
        throw new ArgumentOutOfRangeException( "count", "The count parameter cannot be less than zero." );
      if( count > ( buffer.Length - offset ) )
        throw new ArgumentOutOfRangeException( "count", "The count parameter exceeds the buffer's remaining length after offset." );

      // This applies the same trimming as Read. m_position is updated only in EndRead, once the
      // real count is known.
      if( m_length != -1 )
      {
        long currentPosition =
            ( m_innerSeekable ? m_innerStream.Position : m_position );

        if( ( currentPosition - m_beginOffset + count ) > m_length )
          count = (int)( m_length - ( currentPosition - m_beginOffset ) );
      }

      return m_innerStream.BeginRead( buffer, offset, count, callback, state );
    }

    public override int EndRead( IAsyncResult asyncResult )
    {
      int bytes = m_innerStream.EndRead( asyncResult );
      if( !m_innerSeekable )
        m_position += bytes;

      return bytes;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();
      this.CheckInnerStream();

      if( !this.CanWrite )
        throw new NotSupportedException( "The WindowStream object does not support writing." );

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );
      if( offset < 0 )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
      if( count < 0 )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
      if( count > ( buffer.Length - offset ) )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

      // Writes are not trimmed to the window, but one that would run past the window end into
      // later inner data is refused. The window grows by however much the inner stream grew, so
      // overwriting existing bytes leaves m_length unchanged. Example: 20 bytes appended at the
      // inner end add 20.
      if( ( m_length != -1 ) && m_innerSeekable && ( m_innerStream.Position + count > m_beginOffset + m_length ) && ( m_beginOffset + m_length < m_innerStream.Length ) )
        throw new IOException( "The write would go beyond the end of the window." );

      long previousLength = ( ( m_length != -1 ) ? m_innerStream.Length : 0 );

      m_innerStream.Write( buffer, offset, count );

      if( m_length != -1 )
        m_length += ( m_innerStream.Length - previousLength );
    }

    public override IAsyncResult BeginWrite( byte[] buffer, int offset, int count, AsyncCallback callback, object state )
    {
      this.CheckIfDisposed();
      this.CheckInnerStream();

      if( !this.CanWrite )
        throw new NotSupportedException( "This WindowStream object does not support writing." );

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );
      if( offset < 0 )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
      if( count < 0 )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
      if( count > ( buffer.Length - offset ) )
        Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

      return m_innerStream.BeginWrite( buffer, offset, count, callback, state );
    }

    public override void EndWrite( IAsyncResult asyncResult )
    {
      if( asyncResult == null )
        throw new ArgumentNullException( "buffer" );
      if( !asyncResult.IsCompleted )
        asyncResult.AsyncWaitHandle.WaitOne();

      m_innerStream.EndWrite( asyncResult );

      // Bytes written past a bounded window's end grow the window, like Write.
      if( ( m_length != -1 ) && m_innerSeekable && ( m_innerStream.Position - m_beginOffset > m_length ) )
        m_length = m_innerStream.Position - m_beginOffset;
    }

    protected override void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        // The finalizer passes false, so the inner stream is closed only on explicit disposal and
        // only when the stream is not transient.
        if( disposing && !m_transient )
          m_innerStream.Close();

        m_innerStream = null;
        m_disposed = true;
      }
    }

    #endregion

    #region Private Methods

    private void CheckIfDisposed()
    {
      if( m_disposed )
        throw new ObjectDisposedException( "WindowStream", "Cannot access a stream once it has been closed." );
    }

    #endregion Private Methods

    #region Attribute Implementation Functions

    ~WindowStream()
    {
      this.Dispose( false );
    }

    /// <summary>
    /// Detects an inner position moved outside the window by direct access. A position exactly at
    /// the window end is allowed.
    /// </summary>
    private void CheckInnerStream()
    {
      if( m_innerStream.CanSeek )
      {
        if( ( m_innerStream.Position < m_beginOffset ) ||
            ( ( m_length != -1 ) && ( m_innerStream.Position > ( m_beginOffset + m_length ) ) ) )
          throw new IOException( "The inner stream of the WindowStream has been accessed directly, preventing the WindowStream from working properly." );
      }
    }

    #endregion Attribute Implementation Functions
  }
} // namespace Xceed.Utils.Streams
