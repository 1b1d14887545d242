/*
 * Wraps a non-seekable stream and counts the bytes read or written through it, so Position reports
 * the starting value plus everything transferred so far. Seek, SetLength, Length and setting
 * Position all throw NotSupportedException, and Transient decides whether an explicit dispose
 * closes the inner stream.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
internal class PositionedStream: Stream, ITransientStream
{
  public PositionedStream( Stream stream, long position )
    : this( stream, position, false )
  {
  }

  public PositionedStream( Stream stream, long position, bool transient )
  {
    if( stream == null )
    {
      throw new ArgumentNullException( "stream" );
    }

    if( position < 0 )
    {
      throw new ArgumentOutOfRangeException( "position", position, "The starting position cannot be less than zero." );
    }

    // Stream.Null reports CanSeek as true, so it is let through as the one seekable inner stream
    // accepted.
    if( stream.CanSeek && ( !stream.Equals( Stream.Null ) ) )
    {
      throw new ArgumentException( "The inner stream cannot be seekable.", "stream" );
    }

    m_innerStream = stream;
    // Starting value for the count: with position 100, reading 40 bytes makes Position 140.
    m_position = position;
    m_transient = transient;
  }

  public PositionedStream( Stream stream )
    : this( stream, 0L, false )
  {
  }

  public PositionedStream( Stream stream, bool transient )
    : this( stream, 0L, transient )
  {
  }

  public bool Transient
  {
    get
    {
      return m_transient;
    }
    set
    {
      m_transient = value;
    }
  }

  public override bool CanSeek
  {
    get
    {
      return false;
    }
  }

  public override bool CanRead
  {
    get
    {
      return m_innerStream.CanRead;
    }
  }

  public override bool CanWrite
  {
    get
    {
      return m_innerStream.CanWrite;
    }
  }

  public Stream InnerStream
  {
    get
    {
      return m_innerStream;
    }
  }

  public override long Length
  {
    get
    {
      throw new NotSupportedException( "Cannot get the length of a non-seekable stream." );
    }
  }

  public override long Position
  {
    get
    {
      return m_position;
    }
    set
    {
      throw new NotSupportedException( "Cannot change the position of a non-seekable stream." );
    }
  }

  public override void Flush()
  {
    m_innerStream.Flush();
  }

  public override int Read( byte[] buffer, int offset, int count )
  {
    int bytesRead = 0;

    try
    {
      bytesRead = m_innerStream.Read( buffer, offset, count );
      return bytesRead;
    }
    finally
    {
      // Because this is in a finally block, the count grows only by what the inner Read returned;
      // if that Read throws, bytesRead is still 0 and Position is unchanged.
      m_position += bytesRead;
    }
  }

  public override int ReadByte()
  {
    int res = m_innerStream.ReadByte();

    // -1 marks end of stream, so no byte is counted.
    if( res != -1 )
    {
      m_position++;
    }

    return res;
  }

  public override long Seek( long offset, SeekOrigin origin )
  {
    throw new NotSupportedException( "Cannot change the position of a non-seekable stream." );
  }

  public override void SetLength( long value )
  {
    throw new NotSupportedException( "Cannot set the length of this stream." );
  }

  public override void Write( byte[] buffer, int offset, int count )
  {
    m_innerStream.Write( buffer, offset, count );
    // The full count is added only after the inner Write returns, since a write either takes all
    // bytes or throws.
    m_position += count;
  }

  public override void WriteByte( byte value )
  {
    m_innerStream.WriteByte( value );
    m_position++;
  }



  protected override void Dispose( bool disposing )
  {
    if( !m_disposed )
    {
      // Only an explicit dispose of a non-transient wrapper closes the inner stream; a second call
      // does nothing.
      if( disposing && !m_transient )
      {
        m_innerStream.Close();
      }

      m_innerStream = null;
      m_disposed = true;
    }
  }

  private void CheckIfDisposed()
  {
    if( m_disposed )
    {
      throw new ObjectDisposedException( "PositionedStream",
        "Cannot access a stream once it has been closed." );
    }
  }

  #region Private Fields

  private bool m_disposed;
  private Stream m_innerStream;
  private long m_position;
  bool m_transient;

  #endregion

}
}
