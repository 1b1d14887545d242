using System;
using System.IO;
using System.Collections.Generic;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{

/// <summary>
/// Read-only stream that keeps the most recently read bytes in a fixed window, so callers can step
/// back with SeekFromCurrentPosition and read them again. Bytes pushed out as the window slides can
/// be copied to DiscardedDataStream.
/// </summary>
class SlidingWindowStream: Stream
{
  /// <summary>
  /// Default window size in bytes.
  /// </summary>
  private const int DEFAULT_BUFFER_SIZE = 73728;

  public SlidingWindowStream(Stream inner) : this(inner, SlidingWindowStream.DEFAULT_BUFFER_SIZE)
  {}
	
  public SlidingWindowStream( Stream inner, int bufferSize )
  {
    if( inner == null )
    {
      throw new ArgumentNullException( "inner" );
    }

    if( bufferSize <= 0 )
    {
      throw new ArgumentException( "The buffer size must be larger than zero", "bufferSize" );
    }

    m_innerStream = inner;
    // The window holds at most bufferSize bytes, so no step back can go further than that.
    m_slidingWindow = new byte[bufferSize];
    m_slidingWindowLength = m_slidingWindow.Length;
    // Until a caller sets a stream, data sliding out of the window is dropped.
    m_discardedDataStream = Stream.Null;
  }

  #region IDisposableProtocol methods

  protected override void Dispose( bool explicitDispose )
  {
    if( m_innerStream != null )
    {
      // With Transient set, the inner stream stays open for its owner.
      if( explicitDispose && !m_transient )
      {
        m_innerStream.Close();
      }

      m_discardedDataStream = null;
      m_innerStream = null;
      m_slidingWindow = null;
      m_discardedDataStream = null;

      // Clear detaches every node, so any handle a caller still holds makes GetRelativePosition
      // throw InvalidOperationException afterwards.
      if( m_relativePositions != null )
      {
        m_relativePositions.Clear();
      }
      m_relativePositions = null;
    }
  }

  private void CheckIfDisposed()
  {
    // A null inner stream is what marks this object as disposed.
    if( m_innerStream == null )
    {
      throw new ObjectDisposedException( this.GetType().Name,
        "Cannot access a stream once it has been closed." );
    }
  }

  #endregion

  #region Public Properties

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

  public Stream InnerStream
  {
    get
    {
      return m_innerStream;
    }
  }

  public Stream DiscardedDataStream
  {
    set
    {
      if( value == null )
        value = Stream.Null;

      m_discardedDataStream = value;
      // Only bytes at or after the current index are exported when they slide out. Bytes read
      // earlier that are still in the window are not. Null becomes Stream.Null.
      m_discardedDataStartingIndex = m_slidingWindowCurrentIndex;
    }
    get 
    {
      return m_discardedDataStream;
    }
  }

  /// <summary>
  /// Window index from which sliding data goes to DiscardedDataStream. It moves down as the window
  /// slides and stops at 0.
  /// </summary>
  public int DiscardedDataStreamSlidingWindowIndex
  {
    get
    {
      return m_discardedDataStartingIndex;
    }
  }

  public int SlidingWindowSize
  {
    get
    {
      return m_slidingWindowLength;
    }
  }

  public int SlidingWindowCurrentIndex
  {
    get
    {
      return m_slidingWindowCurrentIndex;
    }
  }

  public int SlidingWindowFillCount
  {
    get
    {
      return m_slidingWindowFillCount;
    }
  }

  #endregion

  #region IStlidingWindowStream interface methods

  public int FlushWindowToDiscardedDataStream()
  {
    return this.FlushWindowToDiscardedDataStream( null, m_discardedDataStream );
  }

  public int FlushWindowToDiscardedDataStream( object startingPosition )
  {
    return this.FlushWindowToDiscardedDataStream( startingPosition, m_discardedDataStream );
  }

  /// <summary>
  /// Writes window bytes from a start index up to the current index and returns the count; the
  /// window and its indexes stay as they are. With a handle, the start is the current index minus
  /// the handle's value, clamped to 0 and the current index. For example, with current index 500, a
  /// handle at 120 writes window[380..500) (120 bytes), a handle at 600 writes from 0, and a
  /// negative handle writes nothing.
  /// </summary>
  public int FlushWindowToDiscardedDataStream( object startingPosition, Stream discardedDataStream )
  {
    if( discardedDataStream == null )
      discardedDataStream = Stream.Null;

    int starting = 0;
    long relative;
    long diff;

    if (startingPosition == null)
      starting = 0;
      else
      {
      relative = this.GetRelativePosition( startingPosition );
      diff = m_slidingWindowCurrentIndex - relative;
      if( diff < 0 )
        starting = 0;
      else if( diff >= m_slidingWindowCurrentIndex )
        starting = m_slidingWindowCurrentIndex;
      else
        starting = (int)diff;
      }
  
    int length = m_slidingWindowCurrentIndex - starting;
    discardedDataStream.Write( m_slidingWindow, starting, length );
    return length;
  }

  /// <summary>
  /// Handles are the LinkedListNode&lt;long&gt; objects given out by AddRelativePosition. Any other
  /// object throws ArgumentException, and a removed handle throws InvalidOperationException.
  /// </summary>
  public long GetRelativePosition( object relativePosition )
  {
    LinkedListNode<long> node = relativePosition as LinkedListNode<long>;

    if( node == null )
      throw new ArgumentException( "The handle is invalid.", "relativePosition" );
    if( node.List == null )
      throw new InvalidOperationException( "The handle has been removed from the relative position list." );

    // The value grows by every byte Read delivers and shrinks on backward seeks, so it counts the
    // bytes consumed since the handle was set.
    return node.Value;
  }

  public long SetRelativePosition( object relativePosition, long value )
  {
    LinkedListNode<long> node = relativePosition as LinkedListNode<long>;

    if( node == null )
      throw new ArgumentException( "The handle is invalid.", "relativePosition" );
    if( node.List == null )
      throw new InvalidOperationException( "The handle has been removed from the relative position list." );

    long old = node.Value;
    node.Value = value;

    return old;
  }

  public object AddRelativePosition()
  {
    return this.AddRelativePosition( 0L );
  }

  public object AddRelativePosition( long initialValue )
  {
    LinkedListNode<long> node = new LinkedListNode<long>( initialValue );

    if (m_relativePositions == null )
      m_relativePositions = new LinkedList<long>();

    m_relativePositions.AddLast( node );
    return node;
  }

  /// <summary>
  /// Removing a handle twice, or one made by another instance, makes LinkedList.Remove throw
  /// InvalidOperationException.
  /// </summary>
  public long RemoveRelativePosition( object relativePosition )
  {
    LinkedListNode<long> node = relativePosition as LinkedListNode<long>;

    if( node == null )
      throw new ArgumentException( "The handle is invalid.", "relativePosition" );

    if (m_relativePositions == null )
      throw new InvalidOperationException( "No relative positions have been created yet. You need to call AddRelativePosition() to create a relative position object." );

    long value = node.Value;
    m_relativePositions.Remove( node );
    return value;
  }

  public void SeekFromCurrentPosition( object relativePosition )
  {
    long relative = this.GetRelativePosition( relativePosition );
    // Steps back by the handle's value, to where the handle read 0, and the handle becomes 0
    // again. For example, a handle added before 10 bytes are read holds 10, and this seeks by -10.
    this.SeekFromCurrentPosition( -1 * relative );
  }

  public void SeekFromCurrentPosition( long offset )
  {
    if( offset == 0 )
      return;

    long newOffset = m_slidingWindowCurrentIndex + offset; 

    // Bytes before the start of the window are no longer held, so they cannot be reached.
    if( newOffset < 0 )
      throw new ArgumentOutOfRangeException( "offset" );

    // The target is still inside the cached data, so only the index moves, the inner stream is not
    // read, and every handle shifts by the same offset.
    if( newOffset < m_slidingWindowFillCount )
    {
      int newIndex = (int)newOffset;
      m_slidingWindowCurrentIndex = newIndex;
      this.UpdateStreamPositions( offset );
    }
    else
    {
      // The target lies past the cached data, so the bytes are read and dropped, which also fills
      // the window and updates the handles. offset is positive here because the current index
      // never exceeds the fill count.
      int advance = (int)offset;
      byte[] buffer = new byte[advance];
      this.Read( buffer, 0, advance );
    }
  }

  #endregion

  #region Stream overrides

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
      return m_innerStream.Length;
    }
  }

  /// <summary>
  /// Position, Seek and SetLength act on the inner stream directly and leave the window indexes and
  /// handles untouched.
  /// </summary>
  public override long Position
  {
    get
    {
      this.CheckIfDisposed();
      return m_innerStream.Position; 
    }
    set 
    {
      this.CheckIfDisposed();
      m_innerStream.Position = value;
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
    return m_innerStream.Seek( offset, origin );
  }

  public override void SetLength( long value )
  {
    this.CheckIfDisposed();
    m_innerStream.SetLength( value );
  }

  public override int Read( byte[] buffer, int offset, int count )
  {
    this.CheckIfDisposed();

    if( !this.CanRead )
    {
      throw new NotSupportedException( "The inner stream does not support reading." );
    }

    // This runs before the argument checks below.
    if( count == 0 )
    {
      // For a zero length read, we just call through to the inner stream
      // object.
      return m_innerStream.Read( buffer, offset, count );
    }

    if( buffer == null )
    {
      throw new ArgumentNullException( "buffer" );
    }

    if( offset < 0 )
    {
      ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset must be greater than or equal to zero." );
    }

    if( count < 0 )
    {
      ThrowException.ThrowArgumentOutOfRangeException( "count", count, "Count must be greater than or equal to zero." );
    }

    // The buffer has to be (at least) as big as (offset + count) ...
    if( count > ( buffer.Length - offset ) )
    {
      ThrowException.ThrowArgumentOutOfRangeException( "count", count, "Count must be less than the buffer's remaining length after the specified offset." );
    }

    int bytesRead = 0;
    // Serves first any bytes that were stepped back over and returns the count still wanted;
    // offset has already moved past the copied bytes. Only that remainder is read from the inner
    // stream.
    int bytesExported  = this.CopyFromSlidingWindow( buffer, ref offset, ref count, ref bytesRead );

    if( bytesExported > 0 )
    {
      int innerBytesRead = m_innerStream.Read( buffer, offset, bytesExported );
      bytesRead += innerBytesRead;
      // Only the bytes the inner read actually returned are cached, so nothing is added at end of
      // stream.
      this.FillSlidingWindow( innerBytesRead, buffer, offset );
    }

    // Handles move by everything delivered, whether it came from the window or from the inner
    // stream.
    this.UpdateStreamPositions( bytesRead );

    return bytesRead;
  }

  /// <summary>
  /// Copies only when the current index is behind the fill count, that is after a backward seek.
  /// Otherwise count is returned unchanged.
  /// </summary>
  private int CopyFromSlidingWindow( byte[] buffer, ref int offset, ref int count, ref int bytesExported )
  {
    // First, if we have something in the sliding window waiting to go out,
    // we read from there first.
    if (m_slidingWindowCurrentIndex < m_slidingWindowFillCount)
    {
      // We want out at most m_slidingWindowFillCount - m_slidingWindowCurrentIndex,
      // and no more than count ...
      int avail = m_slidingWindowFillCount - m_slidingWindowCurrentIndex;
      avail = Math.Min( avail, count );
      Buffer.BlockCopy( m_slidingWindow, m_slidingWindowCurrentIndex, buffer, offset, avail );

      offset += avail;
      count -= avail;
      bytesExported += avail;
      m_slidingWindowCurrentIndex += avail;
    }

    return count;
  }

  private void FillSlidingWindow( int bytesRead, byte[] buffer, int offset )
  {
    // Now we fill the buffer back in with the bytes we read from the inner
    // stream.
    int readBytesToCache = bytesRead;
    int newWindowIndex;

    // Called only when the window has been drained, so the current index equals the fill count and
    // new bytes are appended at the end.
    if(( newWindowIndex = ( m_slidingWindowFillCount + readBytesToCache )) <= m_slidingWindowLength )
    {
      // We don't need to free anything from our buffer before
      // caching the new data there.
      Buffer.BlockCopy( buffer, offset, m_slidingWindow, m_slidingWindowFillCount, readBytesToCache );
      m_slidingWindowFillCount = newWindowIndex;
      m_slidingWindowCurrentIndex = m_slidingWindowFillCount;
      return;
    }

    // We need to free up some space in the sliding window. We need to copy at least
    // readBytesToCache bytes to the output stream ...
    int movedBytes = readBytesToCache - ( m_slidingWindowLength - m_slidingWindowFillCount );

    // We need to truncate the number of bytes moved to the number of cached bytes.
    movedBytes = Math.Min( movedBytes, m_slidingWindowFillCount );

    // Number of bytes read that don't fit in the cache area and
    // will have to be written to the output stream.
    int bytesFromBuffer = Math.Max( readBytesToCache - m_slidingWindowLength, 0 );

    // Copy out to output stream
    int startOfBytesToBeExported = m_discardedDataStartingIndex;

    // Number of bytes which are leftover in the cache,
    // after the fall out, that will be written to the output stream.
    int exportBufferLength = Math.Max( movedBytes - startOfBytesToBeExported, 0 );

    // Tell the cache where the discarded data does actually starts, based on how many bytes will fall out.
    m_discardedDataStartingIndex = Math.Max( m_discardedDataStartingIndex - movedBytes, 0 );

    // Actual output of the discarded data.
    m_discardedDataStream.Write( m_slidingWindow, startOfBytesToBeExported, exportBufferLength );

    // Leftover bytes from the read.
    m_discardedDataStream.Write( buffer, offset, bytesFromBuffer );

    // Example: window 10, 8 bytes cached, export index 1, and 5 new bytes. Three old bytes must go
    // (movedBytes 3) and no new byte overflows. window[1..3) is exported, the export index drops
    // to 0, the rest shifts left by 3, and the new bytes land at 5..9. When one read exceeds the
    // whole window, its first n - L bytes go straight to DiscardedDataStream and only the last L
    // are kept.
    if( movedBytes > 0 )
    {
      // Move remaining cached data to stream cache start
      Buffer.BlockCopy( m_slidingWindow, movedBytes, m_slidingWindow, 0, m_slidingWindowLength - movedBytes );
    }

    // Number of previously cached bytes remaining == (m_slidingWindowFillCount - movedBytes).
    // Calculate indexing of first caching byte 
    startOfBytesToBeExported = m_slidingWindowFillCount - movedBytes;

    // Number of read bytes read that can be cached
    readBytesToCache = Math.Min( readBytesToCache, m_slidingWindowLength );

    // Now add all of the read bytes in (ovrewriting old bytes,
    // and appending new bytes) to fill the window
    Buffer.BlockCopy( buffer, offset + bytesRead - readBytesToCache, m_slidingWindow, startOfBytesToBeExported, readBytesToCache );

    // After a slide the window is always full and nothing is waiting to be read again.
    m_slidingWindowFillCount = m_slidingWindowLength;
    m_slidingWindowCurrentIndex = m_slidingWindowFillCount;
  }

  public override void Write( byte[] buffer, int offset, int count )
  {
    throw new NotSupportedException( "A SlidingWindowStream object does not support writing." );
  }

  /// <summary>
  /// Adds numBytes to every handle; the value is negative on backward seeks.
  /// </summary>
  protected void UpdateStreamPositions( long numBytes )
  {
    if( m_relativePositions != null )
    {
      for( LinkedListNode<long> node = m_relativePositions.First; node != null; node = node.Next )
        node.Value += numBytes;
    }
  }

  #endregion

  #region Private Fields

  // Information about underlying Stream.
  Stream m_innerStream;
  bool m_transient;

  LinkedList<long> m_relativePositions;

  // When the sliding window is full, and the window slides, we export 
  // the discarded data to the Discarded Data Stream.
  Stream m_discardedDataStream;

  // The buffer we keep to perform peeking.
  byte[] m_slidingWindow;
  int m_slidingWindowLength;	// Same as m_slidingWindow.Length
  /// <summary>
  /// Kept so that current index &lt;= fill count &lt;= window length. Bytes between the current
  /// index and the fill count are served before the inner stream is read again.
  /// </summary>
  int m_slidingWindowFillCount;
  int m_slidingWindowCurrentIndex;

  int m_discardedDataStartingIndex;

  #endregion
}

}
