namespace Xceed.Compression.CompressionEngine.Managed
{
	/// <summary>
	/// Input and output are described by buffer plus index plus available count; totals are 64-bit.
	/// </summary>
	internal class z_stream_s
	{
		#region Internal Members

		internal byte[] next_in;		// next input byte
		internal uint next_in_index;
		internal uint avail_in;			// number of bytes available at next_in
		internal ulong  total_in;		// total nb of input bytes read so far
		//       
		internal byte[] next_out;		// next output byte should be put there
		internal uint next_out_index;
		internal uint avail_out;		// remaining free space at next_out
		internal ulong  total_out;		// total nb of bytes output so far
		//       
		internal string msg;				// last error message, NULL if no error
		internal internal_state state = null;	// not visible by applications
		//       
		internal DataTypeValue data_type;	// best guess about the data type: ascii or binary
		/// <summary>
		/// For inflate this holds the preset dictionary id once DICT1 has been read.
		/// </summary>
		internal uint adler;				// adler32 value of the uncompressed data
		#endregion
	}
}
