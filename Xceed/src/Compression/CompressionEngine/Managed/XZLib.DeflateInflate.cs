/*
 * Thin entry points that forward to XDeflate and XInflate with zlib-style names. The parameterless
 * inits fill in defaults: deflate uses Z_DEFLATED, a 15-bit window, memory level 8 and the default
 * strategy, and inflate uses Z_DEFLATED with a 15-bit window. The inflate calls take the stream by
 * ref and the deflate calls by value.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{	
	/// <summary>
	/// Perfoms generic ZLib checksum calculations.
	/// </summary>

	internal partial class XZLib
	{
		#region Public Methods

		internal static ReturnCode DeflateInit(z_stream_s strm, int level) 
		{
			// The level passes through unchanged, and only method, window, memory level and
			// strategy are defaulted.
			return DeflateInit2(strm, level, (int)Constant.Z_DEFLATED, (int)Constant.MAX_WBITS, (int)Constant.DEF_MEM_LEVEL, CompressionStrategy.Z_DEFAULT_STRATEGY);
		}

		internal static ReturnCode Deflate(z_stream_s strm, FlushValue flush)
		{
			return XDeflate.deflate(strm, flush);
		}

		internal static ReturnCode DeflateEnd(z_stream_s strm)
		{
			return XDeflate.deflateEnd(strm);
		}

		internal static ReturnCode InflateInit(ref z_stream_s strm)
		{
			// Positive 15 means a zlib header and trailer are expected. Raw or 64K-window streams
			// must go through InflateInit2 with a negative value or 16.
			return InflateInit2(ref strm, (int)XZLib.Constant.Z_DEFLATED, (int)XZLib.Constant.MAX_WBITS);
		}

		internal static ReturnCode Inflate(ref z_stream_s z, FlushValue f)
		{
			return XInflate.inflate(ref z, f);
		}

		internal static ReturnCode InflateEnd(ref z_stream_s z)
		{
			return XInflate.InflateEnd(ref z);
		}

		internal static ReturnCode DeflateInit2(z_stream_s strm, int level, int method,
			int windowBits, int memLevel, CompressionStrategy strategy)
		{
			return XDeflate.DeflateInit(strm, level, method, windowBits, memLevel, strategy);
		}

		internal static ReturnCode DeflateReset(z_stream_s strm)
		{
			return XDeflate.deflateReset(strm);
		}

		internal static ReturnCode DeflateParams(z_stream_s strm, int level, CompressionStrategy strategy)
		{
			return XDeflate.deflateParams(strm, level, strategy);
		}

		internal static ReturnCode InflateInit2(ref z_stream_s strm, 
			int method, int windowBits)
		{
			return XInflate.InflateInit(ref strm, method, windowBits);
		}

		internal static ReturnCode InflateReset(ref z_stream_s strm)
		{
			return XInflate.InflateReset(ref strm);
		}

		#endregion Public Methods
	}
}
