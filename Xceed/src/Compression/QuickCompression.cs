/*
 * Compresses or decompresses a whole byte range in one call, choosing a codec from a
 * CompressionMethod value. Every public overload funnels into the full offset/count form. That
 * form checks its arguments, builds a fresh compressor or decompressor for the method and hands it
 * to a shared runner. The runners feed the entire range in one call marked as the end of data,
 * then shrink the codec's output array to the length it reports. Stored data skips any codec and
 * comes back as a copied range.
 */
using System;

using Xceed.Compression;
using Xceed.Utils.Exceptions;

namespace Xceed.Compression
{
  public class QuickCompression
  {
    /// <summary>
    /// The private constructor leaves only the static methods usable.
    /// </summary>
    private QuickCompression()
    {
    }

    public static byte[] Compress( byte[] buffer )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      // Defaults to Deflated at Normal level over the whole array.
      return Compress( buffer, 0, buffer.Length, CompressionMethod.Deflated, CompressionLevel.Normal );
    }

    public static byte[] Compress( byte[] buffer, CompressionMethod method, CompressionLevel level )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      return Compress( buffer, 0, buffer.Length, method, level );
    }

    public static byte[] Compress( byte[] buffer, int offset, int count, CompressionMethod method, CompressionLevel level )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset parameter cannot be less than zero." );

      if( count < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter cannot be less than zero." );

      // Written as a subtraction so that a large offset plus count cannot overflow int; for
      // example a 10-byte buffer with offset 4 allows at most 6, so count 7 throws.
      if( count > buffer.Length - offset )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter exceeds the buffer's remaining length after offset." );

      // Integers cast to the enum that name no member are rejected here, so the default branch
      // below is reached only by a defined member that has no case.
      if( !Enum.IsDefined( typeof( CompressionMethod ), method ) )
        ThrowException.ThrowArgumentOutOfRangeException( "method", method, "The compression method is not a valid CompressionMethod member." );

      switch( method )
      {
        case CompressionMethod.Deflated:
          // The level is passed to the codec as the enum's underlying integer.
          return RunCompressor( new ManagedDeflateCompressor( ( int )level ), buffer, offset, count );

        case CompressionMethod.Deflated64:
          return RunCompressor( new ManagedDeflate64Compressor( ( int )level ), buffer, offset, count );

        case CompressionMethod.BWT:
          // BWT and BZip2 use the same compressor class and differ only in the character argument.
          return RunCompressor( new ManagedBZip2Compressor( ( int )level, '\u0001' ), buffer, offset, count );

        case CompressionMethod.BZip2:
          return RunCompressor( new ManagedBZip2Compressor( ( int )level, '\0' ), buffer, offset, count );

        case CompressionMethod.PPMd:
          // The PPMd assembly is loaded on first use and kept in a static field of
          // CompressedStream, so later calls from either class reuse it.
          if( CompressedStream.m_ppmdAssembly == null )
            CompressedStream.m_ppmdAssembly = CompressedStream.LoadAssemblyByDisplayName( "Xceed.Compression.PPMd" );

          return RunCompressor( new ManagedPPMdCompressor( CompressedStream.m_ppmdAssembly ), buffer, offset, count );

        case CompressionMethod.LZMA:
        {
          ManagedLZMACompressor lzmaCompressor = new ManagedLZMACompressor( level );
          byte[] output;
          // Follows the same compress-then-trim steps as RunCompressor, written out for this
          // codec.
          int length = lzmaCompressor.Compress( buffer, offset, count, true, out output );

          return TrimToLength( output, length );
        }

        case CompressionMethod.Stored:
          // Stored returns a new array, so callers never receive their own buffer back.
          return CopyRange( buffer, offset, count );

        default:
          throw new CompressionInternalException( "An attempt was made to use an unsupported compression method." );
      }
    }

    public static byte[] Decompress( byte[] buffer )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      return Decompress( buffer, 0, buffer.Length, CompressionMethod.Deflated );
    }

    public static byte[] Decompress( byte[] buffer, CompressionMethod method )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      return Decompress( buffer, 0, buffer.Length, method );
    }

    public static byte[] Decompress( byte[] buffer, int offset, int count, CompressionMethod method )
    {
      // Format integrity checking is on by default.
      return Decompress( buffer, offset, count, method, true );
    }

    public static byte[] Decompress( byte[] buffer, int offset, int count, CompressionMethod method, bool enforceFormatIntegrity )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset parameter cannot be less than zero." );

      if( count < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter cannot be less than zero." );

      if( count > buffer.Length - offset )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter exceeds the buffer's remaining length after offset." );

      if( !Enum.IsDefined( typeof( CompressionMethod ), method ) )
        ThrowException.ThrowArgumentOutOfRangeException( "method", method, "The compression method is not a valid DecompressionMethod member." );

      switch( method )
      {
        case CompressionMethod.Deflated:
          // Only the Deflated and Deflated64 decompressors receive enforceFormatIntegrity; the
          // other methods do not use it.
          return RunDecompressor( new ManagedDeflateDecompressor( false, enforceFormatIntegrity ), buffer, offset, count );

        case CompressionMethod.Deflated64:
          return RunDecompressor( new ManagedDeflate64Decompressor( false, enforceFormatIntegrity ), buffer, offset, count );

        case CompressionMethod.BWT:
          return RunDecompressor( new ManagedBZip2Decompressor( '\u0001' ), buffer, offset, count );

        case CompressionMethod.BZip2:
          return RunDecompressor( new ManagedBZip2Decompressor( '\0' ), buffer, offset, count );

        case CompressionMethod.PPMd:
          if( CompressedStream.m_ppmdAssembly == null )
            CompressedStream.m_ppmdAssembly = CompressedStream.LoadAssemblyByDisplayName( "Xceed.Compression.PPMd" );

          return RunDecompressor( new ManagedPPMdDecompressor( CompressedStream.m_ppmdAssembly ), buffer, offset, count );

        case CompressionMethod.LZMA:
          return RunDecompressor( new ManagedLZMADecompressor(), buffer, offset, count );

        case CompressionMethod.Stored:
          return CopyRange( buffer, offset, count );

        default:
          throw new CompressionInternalException( "An attempt was made to use an unsupported compression method." );
      }
    }

    private static byte[] RunCompressor( Compressor compressor, byte[] buffer, int offset, int count )
    {
      byte[] output;
      // The true argument marks the range as all of the input, so the whole result is expected
      // from this one call.
      int length = compressor.Compress( buffer, offset, count, true, out output );

      return TrimToLength( output, length );
    }

    private static byte[] RunDecompressor( Decompressor decompressor, byte[] buffer, int offset, int count )
    {
      // endOfData is set so the decompressor treats the range as the complete input; neither the
      // flag's value after the call nor the remaining count is read.
      bool endOfData = true;
      int remaining = 0;
      byte[] output;
      int length = decompressor.Decompress( buffer, offset, count, ref endOfData, out output, out remaining );

      return TrimToLength( output, length );
    }

    private static byte[] TrimToLength( byte[] data, int length )
    {
      // The codec's array can be larger than the data written into it; for example an array of
      // 4096 with length 1500 becomes a new 1500-byte array, while a length equal to the array
      // size returns the same array without copying.
      if( length < data.Length )
      {
        byte[] trimmed = new byte[ length ];
        Buffer.BlockCopy( data, 0, trimmed, 0, length );
        return trimmed;
      }

      return data;
    }

    private static byte[] CopyRange( byte[] buffer, int offset, int count )
    {
      byte[] copy = new byte[ count ];
      Array.Copy( buffer, offset, copy, 0, count );
      return copy;
    }
  }
}
