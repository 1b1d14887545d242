using System;
using System.IO;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
/// <summary>
/// Searches for values in a stream, starting at the stream's current position and
/// moving towards the end of the stream if the searched for value is not present.
/// When the searched for value is found, the stream's position will be set to the
/// first byte of the searched for value. When the searched for value is not found,
/// the stream's position will be set to the end of the stream.
/// Note that the StreamSearcher internally uses a 32K buffer (which is also the default). 
/// You can change the default buffer size by passing a different buffer size to 
/// the second version of the construtor.
/// To maintain the stream searcher's performance, do not reduce the buffer size to 1 
/// when searching a seekable stream. However, it is required to reduce the buffer size 
/// to 1 when searching a non-seekable stream.
/// </summary>
class StreamSearcher
{
  /// <summary>
  /// Also the fallback when a seekable stream gets a zero or negative BufferSize, and the block
  /// size ReverseFindImpl uses after its first 1024-byte block.
  /// </summary>
  protected const int DefaultBufferSize = 32768;

  //-----------------------------------------------------------------------------
  //   Name : StreamSearcher ()
  /// <summary>
  /// Initializes a new instance of the <see cref="StreamSearcher"/> class.
  /// </summary>
  /// <param name="stream">The underlying stream to search.</param>
  //-----------------------------------------------------------------------------
  public StreamSearcher( Stream stream )
      : this( stream, 0 )
  {
  }

  /// <summary>
  /// The initializer runs before any constructor body, so an instance built with the protected
  /// constructor also starts at 32768.
  /// </summary>
  private int m_bufferSize = DefaultBufferSize;

  //-----------------------------------------------------------------------------
  //   Name : StreamSearcher ()
  /// <summary>
  /// Initializes a new instance of the <see cref="StreamSearcher"/> class.
  /// </summary>
  /// <param name="stream">The underlying stream to search.</param>
  /// <param name="bufferSize">Size of the buffer to use when buffering through the underlying stream.</param>
  //-----------------------------------------------------------------------------
  public StreamSearcher( Stream stream, int bufferSize )
  {
    if( stream == null )
      throw new ArgumentNullException( "stream" );

    m_stream = stream;
    // This must come after m_stream is set, because the setter reads m_stream.CanSeek. A derived
    // class using the protected constructor has to assign m_stream before setting BufferSize.
    this.BufferSize = bufferSize;
  }

  //-----------------------------------------------------------------------------
  //   Name : BufferSize
  /// <summary>
  /// Gets or sets the size of the buffer to use when buffering through the underlying stream.
  /// </summary>
  /// <value>The size of the buffer.</value>
  //-----------------------------------------------------------------------------
  public int BufferSize
  {
    get
    {
      return m_bufferSize;
    }
    // A seekable stream keeps any value above zero, and zero or negative becomes 32768. A
    // non-seekable stream takes 0 or 1 as 1 and throws for anything else. With one byte per read,
    // FindImpl never has buffered bytes past a match to seek back over, so it never calls Seek.
    set
    {
      // Adjust buffer size ...
      if( m_stream.CanSeek )
      {
        m_bufferSize = ( value > 0 ? value : StreamSearcher.DefaultBufferSize );
      }
      else
      {
        // When the inner stream cannot seek, the buffer size must be set to one (1)
        if( value == 0 || value == 1 )
          m_bufferSize = 1;
        else
          throw new ArgumentOutOfRangeException( "The buffer size cannot be greater than one for a non-seekable stream." );
      }
    }
  }

  //-----------------------------------------------------------------------------
  #region Find methods

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A boolean searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( bool value )
  {
    // BitConverter gives one byte for a bool, 1 for true and 0 for false, so this finds the first
    // such byte.
    return this.InternalFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A character searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( char value )
  {
    // Searches the two bytes of the UTF-16 code unit in BitConverter's byte order.
    return this.InternalFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A double searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( double value )
  {
    // Matches the exact 8-byte bit pattern, so 0.0 and -0.0 are different values here.
    return this.InternalFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A signed 16-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( short value )
  {
    return this.InternalFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A signed 32-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( int value )
  {
    // Every numeric overload searches BitConverter's bytes, which follow the platform's byte order
    // (BitConverter.IsLittleEndian). On a little-endian machine the int 0x01020304 is searched as
    // 04 03 02 01.
    return this.InternalFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A signed 64-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( long value )
  {
    return this.InternalFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A single-precision floating point searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( float value )
  {
    // A 4-byte pattern, so the same number searched as float and as double gives different bytes.
    return this.InternalFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">An unsigned 16-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( ushort value )
  {
    return this.InternalFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">An unsigned 32-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( uint value )
  {
    return this.InternalFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">An unsigned 64-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( ulong value )
  {
    return this.InternalFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : Find ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A binary searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool Find( Byte[] value )
  {
    // Null is rejected, but an empty array is reported found without reading or moving the stream.
    if( value == null )
      throw new ArgumentNullException( "value" );

    return this.InternalFind( value );
  }

  #endregion

  //-----------------------------------------------------------------------------
  #region ReverseFind methods

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A boolean searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( bool value )
  {
    return this.InternalReverseFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A character searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( char value )
  {
    return this.InternalReverseFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A double searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( double value )
  {
    return this.InternalReverseFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A signed 16-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( short value )
  {
    return this.InternalReverseFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A signed 32-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( int value )
  {
    return this.InternalReverseFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A signed 64-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( long value )
  {
    return this.InternalReverseFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A single-precision floating point searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( float value )
  {
    return this.InternalReverseFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">An unsigned 16-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( ushort value )
  {
    return this.InternalReverseFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">An unsigned 32-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( uint value )
  {
    return this.InternalReverseFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">An unsigned 32-bit integer searched for value.</param>
  /// <param name="withinRange">Indicates if the search should stop at the stream bounds or update its buffer with data at the reverse.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( uint value, bool withinRange )
  {
    // Only this overload lets the caller pass withinRange. Every other ReverseFind passes false
    // and searches back to the start of the stream.
    return this.InternalReverseFind( BitConverter.GetBytes( value ), withinRange );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">An unsigned 64-bit integer searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( ulong value )
  {
    return this.InternalReverseFind( BitConverter.GetBytes( value ) );
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFind ()
  /// <summary>
  /// Searches for the searched for value <paramref name="value" />
  /// in the stream.
  /// </summary>
  /// <param name="value">A binary searched for value.</param>
  /// <returns>
  /// <see langword="true" /> if the searched for value has been found in the underlying stream; otherwise, <see langword="false" />.
  /// </returns>
  //-----------------------------------------------------------------------------
  public bool ReverseFind( Byte[] value )
  {
    if( value == null )
      throw new ArgumentNullException( "value" );

    return this.InternalReverseFind( value );
  }

  #endregion

  #region Protected Members

  /// <summary>
  /// Derived classes read and reposition this stream directly, as FindImpl and ReverseFindImpl do.
  /// </summary>
  protected Stream m_stream;

  //-----------------------------------------------------------------------------
  //   Name : StreamSearcher ()
  /// <summary>
  /// Default constructor used by derived classes.
  /// </summary>
  //-----------------------------------------------------------------------------
  protected StreamSearcher()
  {
  }

  //-----------------------------------------------------------------------------
  //   Name : FindImpl ()
  /// <summary>
  /// Does the stream search process (without performing any error checking).
  /// </summary>
  /// <param name="value">The value.</param>
  /// <returns></returns>
  //-----------------------------------------------------------------------------
  protected virtual bool FindImpl( byte[] value )
  {
    // value must not be empty, since value[0] is read. InternalFind returns true before that case
    // gets here. Reading starts at the stream's current position, and when nothing is found the
    // stream is left at its end.
    int read = 0;

    // A new buffer is made for each call, so a BufferSize change applies to the next search.
    byte[] buf = new byte[ this.BufferSize ];

    // Helper accounting variable.
    int curCount = 0;
    // Kept across reads, so a match whose bytes straddle two buffers is still completed as long as
    // no byte in between mismatches.
    int curSearchIndex = 0;

    while( ( read = m_stream.Read( buf, 0, buf.Length ) ) > 0 )
    {
      curCount = 0;

      // Now go through the buffer and see if the scan char is there.
      while( curCount < read )
      {
        // Does the current char in the buffer match the saned char?
        if( buf[ curCount ] == value[ curSearchIndex ] )
        {
          // Yes. Mark the current search position, and count the number
          // of matches so far. If the number of matches so far equals the
          // the number of characters in the searched for value we're done.
          // If we're not done, read the next byte from the buffer and perform the
          // same comparison again.
          curSearchIndex++;
        }
        else if( curSearchIndex > curCount )
        {
          // The partial match began in an earlier read. Its bytes equal the start of value, so keep
          // the longest part that can still begin a match and compare this byte again.
          curSearchIndex = StreamSearcher.GetBorderLength( value, 0, curSearchIndex );
          curCount--;
        }
        else if( curSearchIndex > 0 )
        {
          // Damn, no match. Go one step back in the stream (manage
          // buffer accounting), and continue the comparison
          // from there.
          curCount -= curSearchIndex; // Go curSearchIndex
          // With the curCount++ below, stepping back restarts the comparison one byte after where
          // the partial match began. For example, a match starting at index 10 that failed after 3
          // bytes moves curCount 13 to 10 to 11.
          curSearchIndex = 0;           // Reset search position
        }

        // Go one character ahead in the buffer, and see if that's a match.
        curCount++;

        // Have we found it? If so, back the stream up by read - curCount
        // characters so that if we do another read we'll get the correct position - otherwise
        // we're at the last buffered char scanned.
        if( curSearchIndex >= value.Length )
        {
          // curCount is one past the last matched byte, so step counts the buffered bytes after
          // the match and the stream is left just past the value. For example, with 100 bytes read
          // and a 4-byte value at 36..39, curCount is 40 and step is 60.
          int step = read - curCount;

          // Only back up if step is not 0
          if( step != 0 )
            m_stream.Seek( step * -1, SeekOrigin.Current );

          return true;
        }
      }
    }

    // We didn't find it, so we reached the last position.
    return false;
  }

  //-----------------------------------------------------------------------------
  //   Name : ReverseFindImpl ()
  /// <summary>
  /// Does the stream search process in reverse mode, from the last bytes to the first (without performing any error checking).
  /// </summary>
  /// <param name="value">The value.</param>
  /// <param name="withinRange">Indicates if the search should stop at the stream bounds or update its buffer with data at the reverse.</param>
  /// <returns></returns>
  //-----------------------------------------------------------------------------
  protected virtual bool ReverseFindImpl( byte[] value, bool withinRange )
  {
    // Needs a seekable stream with a known Length and ignores BufferSize. position starts at
    // Length while the first seek below is relative to Current, so the stream is expected to sit
    // at its end on entry. An empty stream returns false without seeking.
    int read = 0;
    long position = m_stream.Length;

    // must be a '1024' buffer instead of the default so we don't reed too many bytes and may be in a loop if it exceeds the stream.
    byte[] buf = new byte[1024];

    // Now go through the buffer and see if the scan char is there.
    int curCount = 0;
    // Counts down, because the value is matched from its last byte to its first.
    int curSearchIndex = value.Length;

    bool increased = false;
    while( position > 0 )
    {
      if( position < buf.Length )
        m_stream.Seek( 0, SeekOrigin.Begin );
      else
        m_stream.Seek( -buf.Length, SeekOrigin.Current );

      // Use a temp to avoid buffer spillover being read, and push back to the wrong stream location.
      read = m_stream.Read( buf, 0, position < buf.Length ? (int)position : buf.Length );

      if( read > 0 )
      {
        // Start with the number of bytes read, and work backwards.
        curCount = read;

        while( curCount > 0 )
        {
          // On a mismatch below, curCount is pushed forward by the bytes already matched, so this
          // decrement restarts one byte before where that attempt began. For example, a 4-byte
          // value begun at index 52 that fails at 50 after 2 matches moves next to 51.
          curCount--;

          // Does the current char in the buffer match the scanned char?
          if( buf[ curCount ] == value[ --curSearchIndex ] )
          {
            // Yes. Mark the current search position, and count the number
            // of matches so far. If the number of matches so far equals the
            // the number of characters in the searched for value we're done.
            // If we're not done, read the next byte from the buffer and perform the
            // same comparison again.

            // Have we found it? If so, back the stream up by (read - curCount)
            // characters so that if we do another read we'll get the correct position - otherwise
            // we're at the last buffered char scanned.
            if( curSearchIndex == 0 )
            {
              // position has not yet dropped by read, so position - read is the stream offset of
              // buf[0] and the match starts at that plus curCount. Seeking back step from the end
              // lands value.Length past that, just after the value. For example, with Length 5000,
              // a first block of 3976..4999 and a 4-byte match at curCount 100, step is 1024 - 100
              // - 4 = 920 and the stream ends at 4080.
              long step = m_stream.Length - position + read - curCount - value.Length;

              // Only reset to the first byte of the value because the outer stream index will not be text data, and be split by a new line delimiter.
              m_stream.Seek( step * -1, SeekOrigin.End );
              return true;
            }
          }
          else if( curCount + ( value.Length - curSearchIndex ) - 1 > read )
          {
            // The partial match began in an earlier block. Its bytes equal the end of value, so keep
            // the longest part that can still end a match and compare this byte again.
            curSearchIndex = value.Length - StreamSearcher.GetBorderLength( value, curSearchIndex + 1, value.Length - curSearchIndex - 1 );
            curCount++;
          }
          else
          {
            // Damn, no match. Go one step back in the stream (manage
            // the buffer accounting), and continue the comparison from there.
            // Fast-forward curCount by the difference of the current index match count remaining.
            curCount += ( value.Length - curSearchIndex ) - 1;
            
            // Reset the current search index start position to the start.
            curSearchIndex = value.Length;
          }
        }

        // position marks the start of the part not yet scanned; it drops by the bytes read, not by
        // the buffer size.
        position -= read;
      }

      // After Read the stream sits at the end of the block just scanned. This steps back over it,
      // so the seek at the top of the loop reaches the block before.
      if( position > buf.Length )
        m_stream.Seek( -buf.Length, SeekOrigin.Current );

      // Expand the buffer size to catch a value at the end of data that is not yet append with an empty delimiter at the end.
      if( !increased )
      {
        // Already reversed the first max stream position that can be read, so exit and shortcut the logic.
        if( withinRange )
          return false;

        // Later blocks use the larger buffer, and the switch happens only once.
        buf = new byte[DefaultBufferSize];
        increased = true;
      }
    }

    // We didn't find it, so we reached the last position.
    return false;
  }

  #endregion

  #region Private Members
  //-----------------------------------------------------------------------------
  //   Name : InternalFind ()
  /// <summary>
  /// Searches the stream bytes.
  /// </summary>
  /// <param name="value">The value.</param>
  /// <returns></returns>
  //-----------------------------------------------------------------------------
  private bool InternalFind( byte[] value )
  {
    // No bytes to find counts as found, and the stream is neither read nor moved.
    if( value.Length == 0 )
    {
      // Always true.
      return true;
    }

    return this.FindImpl( value );
  }

  //-----------------------------------------------------------------------------
  //   Name : InternalReverseFind ()
  /// <summary>
  /// Searches the stream bytes.
  /// </summary>
  /// <param name="value">The value.</param>
  /// <returns></returns>
  //-----------------------------------------------------------------------------
  private bool InternalReverseFind( byte[] value )
  {
    if( value.Length == 0 )
    {
      // Always true.
      return true;
    }

    // All ReverseFind overloads except the uint one with withinRange come here and keep going back
    // over the whole stream.
    return this.ReverseFindImpl( value, false );
  }

  //-----------------------------------------------------------------------------
  //   Name : InternalReverseFind ()
  /// <summary>
  /// Searches the stream bytes.
  /// </summary>
  /// <param name="value">The value.</param>
  /// <param name="withinRange">Indicates if the search should stop at the stream bounds or update its buffer with data at the reverse.</param>
  /// <returns></returns>
  //-----------------------------------------------------------------------------
  private bool InternalReverseFind( byte[] value, bool withinRange )
  {
    if( value.Length == 0 )
    {
      // Always true.
      return true;
    }

    return this.ReverseFindImpl( value, withinRange );
  }

  // Length of the longest proper part of value[from..from+matched-1] that is both its start and its end.
  private static int GetBorderLength( byte[] value, int from, int matched )
  {
    for( int length = matched - 1; length > 0; length-- )
    {
      int i = 0;
      while( i < length && value[ from + i ] == value[ from + matched - length + i ] )
        i++;

      if( i == length )
        return length;
    }

    return 0;
  }

  #endregion
}
}
