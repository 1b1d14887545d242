/*
 * Copies bytes from one stream to another in chunks, either exactly size bytes or, with size -1,
 * until the source is exhausted, optionally reporting each chunk after it is written.
 */
using System;
using System.IO;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  class StreamCopy
  {
    public delegate void OnBytesWritten( long bytesWritten );

    internal static long Copy( Stream source, Stream dest, long size )
    {
      return Copy( source, dest, size, 8192, null );
    }

    internal static long Copy( Stream source, Stream dest, long size, int bufferSize)
    {
      return Copy( source, dest, size, bufferSize, null );
    }

    internal static long Copy( Stream source, Stream dest, long size, OnBytesWritten onBytesWritten )
    {
      return Copy( source, dest, size, 8192, onBytesWritten );
    }

    internal static long Copy( Stream source, Stream dest, long size, int bufferSize, OnBytesWritten onBytesWritten )
    {
      if( source == null )
        throw new ArgumentNullException( "source" );

      if( dest == null )
        throw new ArgumentNullException( "dest" );

      // Zero and values below -1 are rejected; -1 selects copy-to-end mode.
      if( size < -1 || size == 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "size", size, "The size can be -1 for up to end-of-stream copy, or a value greater than 0." );

      byte[] buffer = new byte[bufferSize];
      long totalBytesRead = 0;

      while( ( size == -1 ) || ( totalBytesRead < size ) )
      {
        int readBufferSize = buffer.Length;

        // The last chunk shrinks to what remains: if every read fills its request, size 20000 with
        // an 8192 buffer reads 8192, 8192, then 3616.
        if( ( size != -1 ) && ( readBufferSize > ( size - totalBytesRead ) ) )
          readBufferSize = (int)( size - totalBytesRead );

        int bytesRead = source.Read( buffer, 0, readBufferSize );

        if( bytesRead == 0 )
        {
          if( size == -1 )
          {
            // In -1 mode, end of stream turns size into the total copied, which ends the loop and
            // becomes the return value; with a fixed size, running out early throws.
            size = totalBytesRead;
            continue;
          }
          else
            throw new EndOfStreamException( "Premature end of stream reached." );
        }

        dest.Write( buffer, 0, bytesRead );

        // Receives each chunk's byte count, not a running total.
        if( onBytesWritten != null )
          onBytesWritten( bytesRead );

        totalBytesRead += bytesRead;
      }

      return size;
    }
  }
}
