/*
 * Passes data between the caller and an inner stream while feeding every byte read or written into
 * an HMAC-SHA1 keyed with the constructor's key; ComputeFinalHash then ends the computation and
 * returns the 20-byte result. Without an inner stream it is a write-only sink that only hashes.
 * Seeking is not supported. Disposal is marked by dropping the HMAC object, after which guarded
 * members throw ObjectDisposedException.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
internal class SHA1Stream: Stream
{
  public SHA1Stream( Stream inner, byte[] authenticationKey )
  {
    // inner may be null; CanRead then reports false and CanWrite true, so only Write works.
    m_innerStream = inner;
    m_hmacSha1 = new HMACSHA1( authenticationKey );
  }

  #region Public Properties

  public override bool CanRead
  {
    get
    {
      this.CheckIfDisposed();

      if( m_innerStream != null )
      {
        return m_innerStream.CanRead;
      }

      return false;
    }
  }

  public override bool CanSeek
  {
    get
    {
      this.CheckIfDisposed();
      return false;
    }
  }

  public override bool CanWrite
  {
    get
    {
      this.CheckIfDisposed();

      if( m_innerStream != null )
      {
        return m_innerStream.CanWrite;
      }
      else
      {
        return true;
      }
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
      this.CheckIfDisposed();

      throw new NotSupportedException( this.GetType().Name + " does not support seeking." );
    }
  }

  public override long Position
  {
    get
    {
      this.CheckIfDisposed();

      throw new NotSupportedException( this.GetType().Name + " does not support seeking." );
    }
    set
    {
      this.CheckIfDisposed();

      throw new NotSupportedException( this.GetType().Name + " does not support seeking." );
    }
  }

  #endregion

  /// <summary>
  /// Call this after the last Read or Write: the empty final block adds no data and just completes
  /// the MAC over everything fed so far.
  /// </summary>
  public byte[] ComputeFinalHash()
  {
    m_hmacSha1.TransformFinalBlock( new byte[0], 0, 0 );
    return m_hmacSha1.Hash;
  }

  public override void Flush()
  {
    this.CheckIfDisposed();

    if( m_innerStream != null )
    {
      m_innerStream.Flush();
    }
  }

  public override long Seek( long offset, SeekOrigin origin )
  {
    this.CheckIfDisposed();
    throw new NotSupportedException( this.GetType().Name + " does not support seeking." );
  }

  public override void SetLength( long value )
  {
    this.CheckIfDisposed();
    throw new NotSupportedException( this.GetType().Name + " does not support seeking." );
  }

  public override int Read( byte[] buffer, int offset, int count )
  {
    this.CheckIfDisposed();

    if( !this.CanRead )
    {
      throw new NotSupportedException( this.GetType().Name + " does not support reading." );
    }

    if( buffer == null )
    {
      throw new ArgumentNullException( "buffer" );
    }

    if( offset < 0 )
    {
      ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
    }

    if( count < 0 )
    {
      ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
    }

    // The buffer has to be (at least) as big as (offset + count) ...
    if( count > ( buffer.Length - offset ) )
    {
      ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );
    }

    // inner is non-null here, because CanRead above is false without it.
    int bytesRead = m_innerStream.Read( buffer, offset, count );

    // Only bytes actually returned are hashed: a read of 100 that yields 40 adds those 40, and at
    // end of stream nothing is added. Input and output ranges are the same, so TransformBlock
    // leaves the buffer as read.
    if( bytesRead > 0 )
    {
      // Update the SHA1 hash
      m_hmacSha1.TransformBlock( buffer, offset, bytesRead, buffer, offset );
    }

    return bytesRead;
  }

  public override void Write( byte[] buffer, int offset, int count )
  {
    this.CheckIfDisposed();

    if( !this.CanWrite )
    {
      throw new NotSupportedException( this.GetType().Name + " does not support writing." );
    }

    if( buffer == null )
    {
      throw new ArgumentNullException( "buffer" );
    }

    if( offset < 0 )
    {
      ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
    }

    if( count < 0 )
    {
      ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
    }

    // The buffer has to be (at least) as big as (offset + count) ...
    if( count > ( buffer.Length - offset ) )
    {
      ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );
    }

    // Bytes are hashed before the inner write, so they are part of the MAC even if that write
    // throws.
    if( count > 0 )
    {
      // Update the SHA1 hash
      m_hmacSha1.TransformBlock( buffer, offset, count, buffer, offset );
    }

    // Update the byte count
    m_count += count;

    if( m_innerStream != null )
    {
      m_innerStream.Write( buffer, offset, count );
    }
  }

  /// <summary>
  /// A null HMAC means the stream is already disposed, so this runs once. Only an explicit dispose
  /// closes the inner stream, with no transient option, and clears the HMAC; the finalizer path
  /// just drops both references.
  /// </summary>
  protected override void Dispose( bool disposing )
  {
    if( m_hmacSha1 != null )
    {
      if( disposing )
      {
        if( m_innerStream != null )
        {
          m_innerStream.Close();
        }

        m_hmacSha1.Clear();
      }

      m_innerStream = null;
      m_hmacSha1 = null;
    }
  }

  /// <summary>
  /// Disposal is tracked by m_hmacSha1 being null rather than by a flag.
  /// </summary>
  private void CheckIfDisposed()
  {
    if( m_hmacSha1 == null )
    {
      throw new ObjectDisposedException( this.GetType().Name,
        "Cannot access a stream once it has been closed." );
    }
  }

  #region Private Fields

  private Stream m_innerStream;

  // SHA1 managed crypto, hashing object
  private HMACSHA1 m_hmacSha1;

  private long m_count = 0;

  #endregion
}
}
