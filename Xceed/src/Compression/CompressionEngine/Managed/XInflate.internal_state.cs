namespace Xceed.Compression.CompressionEngine.Managed
{
	internal partial class XInflate
	{
		/// <summary>
		/// Inflate progress kept between calls so decoding can resume mid-header or mid-trailer.
		/// </summary>
		internal class internal_state : Xceed.Compression.CompressionEngine.Managed.internal_state
		{		
			internal inflate_mode mode;		// current inflate mode 

			// mode dependent information 
			internal uint method;			// if FLAGS, method byte 

			// if CHECK, check values to compare
			internal uint was;				// computed check value 
			/// <summary>
			/// Assembled big-endian one byte per state, for either the dictionary id or the trailer
			/// check.
			/// </summary>
			internal uint need;				// stream check value 

			// if BAD, inflateSync's marker bytes count
			internal uint marker;
			internal int compMethod;
			/// <summary>
			/// Non-zero for raw streams without zlib header and trailer.
			/// </summary>
			internal int nowrap;
			internal uint wbits;
			internal InfBlock.inflate_blocks_state blocks;
		}
	}
}
