using System;

using ICSharpCode.SharpZipLib.Zip.Compression;

namespace Xceed.Compression.CompressionEngine.Managed
{
  /// <summary>
  /// The deflate side of the zlib interface. The compression is handed on to SharpZipLib's
  /// Deflater, which writes standard deflate (method 8); Deflate64 (method 9) is refused with
  /// Z_STREAM_ERROR.
  /// </summary>
  internal static class XDeflate
  {
    private class DeflateState : internal_state
    {
      public Deflater deflater;
    }

    /// <summary>
    /// A negative windowBits selects raw deflate, with no zlib header or Adler-32 trailer.
    /// </summary>
    internal static ReturnCode DeflateInit( z_stream_s strm, int level, int method, int windowBits, int memLevel, CompressionStrategy strategy )
    {
      if( strm == null )
        return ReturnCode.Z_STREAM_ERROR;

      if( ( method != ( int )XZLib.Constant.Z_DEFLATED ) || ( level < -1 ) || ( level > 9 ) )
        return ReturnCode.Z_STREAM_ERROR;

      DeflateState state = new DeflateState();
      state.deflater = new Deflater( level, windowBits < 0 );
      state.deflater.SetStrategy( ( DeflateStrategy )strategy );

      strm.state = state;
      strm.msg = null;
      strm.total_in = 0;
      strm.total_out = 0;
      return ReturnCode.Z_OK;
    }

    /// <summary>
    /// Compresses what fits of the input into the output; Z_FINISH returns Z_STREAM_END once all
    /// the output is given.
    /// </summary>
    internal static ReturnCode deflate( z_stream_s strm, FlushValue flush )
    {
      DeflateState state = ( strm == null ) ? null : strm.state as DeflateState;

      if( state == null )
        return ReturnCode.Z_STREAM_ERROR;

      Deflater deflater = state.deflater;
      long totalIn = deflater.TotalIn;

      if( ( strm.avail_in > 0 ) && deflater.IsNeedingInput )
        deflater.SetInput( strm.next_in, ( int )strm.next_in_index, ( int )strm.avail_in );

      if( flush == FlushValue.Z_FINISH )
        deflater.Finish();
      else if( flush != FlushValue.Z_NO_FLUSH )
        deflater.Flush();

      int written;

      while( ( strm.avail_out > 0 )
        && ( written = deflater.Deflate( strm.next_out, ( int )strm.next_out_index, ( int )strm.avail_out ) ) > 0 )
      {
        strm.next_out_index += ( uint )written;
        strm.avail_out -= ( uint )written;
        strm.total_out += ( ulong )written;
      }

      uint consumed = ( uint )( deflater.TotalIn - totalIn );
      strm.next_in_index += consumed;
      strm.avail_in -= consumed;
      strm.total_in += consumed;

      if( ( flush == FlushValue.Z_FINISH ) && deflater.IsFinished )
        return ReturnCode.Z_STREAM_END;

      return ReturnCode.Z_OK;
    }

    internal static ReturnCode deflateEnd( z_stream_s strm )
    {
      if( strm == null || !( strm.state is DeflateState ) )
        return ReturnCode.Z_STREAM_ERROR;

      strm.state = null;
      return ReturnCode.Z_OK;
    }

    internal static ReturnCode deflateReset( z_stream_s strm )
    {
      DeflateState state = ( strm == null ) ? null : strm.state as DeflateState;

      if( state == null )
        return ReturnCode.Z_STREAM_ERROR;

      state.deflater.Reset();
      strm.total_in = 0;
      strm.total_out = 0;
      return ReturnCode.Z_OK;
    }

    internal static ReturnCode deflateParams( z_stream_s strm, int level, CompressionStrategy strategy )
    {
      DeflateState state = ( strm == null ) ? null : strm.state as DeflateState;

      if( state == null || level < -1 || level > 9 )
        return ReturnCode.Z_STREAM_ERROR;

      state.deflater.SetLevel( level );
      state.deflater.SetStrategy( ( DeflateStrategy )strategy );
      return ReturnCode.Z_OK;
    }
  }
}
