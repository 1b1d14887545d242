/*
 * Wraps another stream and raises events as data passes through it: WritingToStream before each
 * write reaches the inner stream, ReadingFromStream after each inner read, and ClosingStream on an
 * explicit dispose. Length, position, seeking and flushing go straight to the inner stream. All
 * three events share one args object built from the constructor's user data. PreventRead and
 * PreventWrite switch off a direction, and Transient decides whether disposal closes the inner
 * stream.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  

internal class NotifyStream: Stream, ITransientStream
{
  public NotifyStream( Stream inner, object userData )
  {
    if( inner == null )
    {
      throw new ArgumentNullException( "inner" );
    }

    m_innerStream = inner;
    m_notifyStreamArgs = new DataNotifyStreamArgs( userData );
  }

  /// <summary>
  /// One-way switch: nothing in this class clears m_preventRead, so afterward CanRead stays false
  /// and Read throws NotSupportedException.
  /// </summary>
  public void PreventRead()
  {
    m_preventRead = true;
  }

  public override bool CanRead
  {
    get
    {
      CheckIfDisposed();

      if( m_preventRead )
      {
        return false;
      }

      return m_innerStream.CanRead;
    }
  }

  public override bool CanSeek
  {
    get
    {
      CheckIfDisposed();

      return m_innerStream.CanSeek;
    }
  }

  /// <summary>
  /// Same one-way switch for writing: CanWrite then reports false and Write throws.
  /// </summary>
  public void PreventWrite()
  {
    m_preventWrite = true;
  }

  public override bool CanWrite
  {
    get
    {
      CheckIfDisposed();

      if( m_preventWrite )
      {
        return false;
      }

      return m_innerStream.CanWrite;
    }
  }

  public override long Length
  {
    get
    {
      CheckIfDisposed();

      return m_innerStream.Length;
    }
  }

  public override long Position
  {
    get
    {
      CheckIfDisposed();

      return m_innerStream.Position;
    }
    set
    {
      CheckIfDisposed();

      m_innerStream.Position = value;
    }
  }

  public Stream InnerStream
  {
    get
    {
      return m_innerStream;
    }
  }

  /// <summary>
  /// Setting this after disposal throws, but reading it does not. When it is true at an explicit
  /// dispose, the inner stream is left open.
  /// </summary>
  public bool Transient
  {
    get
    {
      return m_transient;
    }
    set
    {
      CheckIfDisposed();

      m_transient = value;
    }
  }

  public override void Flush()
  {
    CheckIfDisposed();

    m_innerStream.Flush();
  }

  public override long Seek( long offset, SeekOrigin origin )
  {
    CheckIfDisposed();

    return m_innerStream.Seek( offset, origin );
  }

  public override void SetLength( long value )
  {
    CheckIfDisposed();

    m_innerStream.SetLength( value );
  }

  public override int Read( byte[] buffer, int offset, int count )
  {
    CheckIfDisposed();

    if( !this.CanRead )
    {
      throw new NotSupportedException( "The NotifyStream object does not support reading." );
    }

    // Arguments are left to the inner Read to check. The event reports only the bytes actually
    // filled: asking for 100 at offset 10 and getting 40 raises it with offset 10 and count 40,
    // and at end of stream it still fires with count 0.
    int bytesRead = m_innerStream.Read( buffer, offset, count );
    this.OnReadingFromStream( buffer, offset, bytesRead );

    return bytesRead;
  }

  public override void Write( byte[] buffer, int offset, int count )
  {
    CheckIfDisposed();

    if( !this.CanWrite )
    {
      throw new NotSupportedException( "The NotifyStream object does not support writing." );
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
      // Example: a 10-byte buffer with offset 4 leaves 6 bytes, so count 7 throws here.
      ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );
    }

    // Handlers run before the inner write and receive the caller's own array, so bytes they change
    // in it are the bytes written; if a handler throws, nothing is written.
    this.OnWritingToStream( buffer, offset, count );

    m_innerStream.Write( buffer, offset, count );
  }

    /// <summary>
    /// The method target puts Synchronized on the add and remove accessors, so subscribing and
    /// unsubscribing lock on this instance.
    /// </summary>
    [method: MethodImpl(MethodImplOptions.Synchronized)]
      public event ReadingFromStreamEventHandler ReadingFromStream;

    [method: MethodImpl(MethodImplOptions.Synchronized)]
      public event WritingToStreamEventHandler WritingToStream;

    [method: MethodImpl(MethodImplOptions.Synchronized)]
      public event DisposeFromInternalMethodHandler ClosingStream;

  ~NotifyStream()
  {
    // The finalizer passes false, which neither closes the inner stream nor raises ClosingStream.
    this.Dispose( false );
  }

    /// <summary>
    /// Runs once; later calls find m_disposed set and do nothing. ClosingStream is raised after the
    /// inner stream is closed. Once disposed, every member that calls CheckIfDisposed throws
    /// ObjectDisposedException, and InnerStream returns null.
    /// </summary>
    protected override void Dispose(bool disposing)
        {
            if (!m_disposed)
                        {
                if (disposing)
                                    {
                    if (!m_transient)
                        m_innerStream.Close();

                    OnClosingStream();
                }

                m_innerStream = null;
                m_disposed = true;
            }
        }

  private void CheckIfDisposed()
  {
    if( m_disposed )
    {
      throw new ObjectDisposedException( "NotifyStream", "Cannot access a stream once it has been closed." );
    }
  }

  protected virtual void OnReadingFromStream( byte[] buffer, int offset, int count )
  {
    // Copying the delegate to a local keeps the null check and the call on the same handler list
    // if another thread unsubscribes in between.
    var evnt = ReadingFromStream;

    if (evnt != null)
            {
      // The shared args hold the segment only during the call and are cleared afterward, so a
      // handler that keeps the args sees a null Buffer later.
      m_notifyStreamArgs.SetBuffer( buffer, offset, count );
      evnt( this, m_notifyStreamArgs );
      m_notifyStreamArgs.ResetBuffer();
    }
  }

  protected virtual void OnWritingToStream( byte[] buffer, int offset, int count )
  {
    var evnt = WritingToStream;

    if (evnt != null)
            {
      m_notifyStreamArgs.SetBuffer( buffer, offset, count );
      evnt( this, m_notifyStreamArgs );
      m_notifyStreamArgs.ResetBuffer();
    }
  }

  protected virtual void OnClosingStream()
  {
    var evnt = ClosingStream;
    if (evnt != null)
      evnt( this, m_notifyStreamArgs );
  }

  #region Private Fields

  private bool m_preventRead;
  private bool m_preventWrite;

  #endregion

  #region Private Fields

  private bool m_disposed;
  private Stream m_innerStream;

  DataNotifyStreamArgs m_notifyStreamArgs;
  bool m_transient;

  #endregion

}



internal class NotifyStreamArgs: EventArgs
{
  public NotifyStreamArgs( object userData )
  {
    m_userData = userData;
  }

  public object UserData
  {
    get
    {
      return m_userData;
    }
    set
    {
      m_userData = value;
    }
  }

  #region Private Fields

  private object m_userData;

  #endregion

}



internal class DataNotifyStreamArgs: NotifyStreamArgs
{
  public DataNotifyStreamArgs( object userData ): base( userData )
  {
  }

  public byte[] Buffer
  {
    get
    {
      return m_buffer;
    }
  }

  public int Offset
  {
    get
    {
      return m_offset;
    }
  }

  public int Count
  {
    get
    {
      return m_count;
    }
  }

  internal void SetBuffer( byte[] buffer, int offset, int count )
  {
    m_buffer = buffer;
    m_offset = offset;
    m_count = count;
  }

  internal void ResetBuffer()
  {
    m_buffer = null;
    m_offset = 0;
    m_count = 0;
  }

  #region Private Fields

  byte[] m_buffer;
  int m_offset;
  int m_count;

  #endregion

}


}
