namespace Xceed.Compression.CompressionEngine.Managed
{
	internal partial class XZLib
	{
		/// <summary>
		/// Values match the zlib header fields and limits.
		/// </summary>
		internal enum Constant
		{
			// Stream types
			Z_DEFLATED =  8,
			Z_DEFLATED64 = 9,

			// Maximum value for windowBits.
			MAX_WBITS =  (15),  // 32K LZ77 window.
			/// <summary>
			/// Deflate64 uses a 64K window, so windowBits may reach 16.
			/// </summary>
			MAX_WBITS64 = (16), // 64K LZ77 window.

			// Default windowBits for decompression.
			DEF_WBITS =  (15),
            
			// zlib preset dictionary flag
			PRESET_DICT = (0x20),

			MAX_MEM_LEVEL = 9,
			DEF_MEM_LEVEL = 8
		}
	}
}
