/*
 * Decodes a zlib-wrapped or raw deflate stream as a resumable state machine over a shared
 * z_stream_s. InflateInit checks the method and window size, builds the block decoder and calls
 * InflateReset. inflate is then called repeatedly as input arrives: it reads the two header bytes,
 * an optional four-byte dictionary id, passes the compressed body to InfBlock, and reads a
 * four-byte big-endian check value to compare with the one computed while decoding. The mode is
 * kept in the state, so each byte-reading step can return when input runs out and resume on the
 * next call. InflateEnd frees the block decoder and drops the state.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
	// =============================================================================
	// =	Purpose: Provide generic, low level, Inflate() operations.            =
	// =============================================================================

	internal partial class XInflate
	{
		internal enum inflate_mode
		{
			METHOD = 0,	// waiting for method byte 
			FLAG = 1, // waiting for flag byte 
			DICT4 = 2, // four dictionary check bytes to go 
			DICT3 = 3, // three dictionary check bytes to go 
			DICT2 = 4, // two dictionary check bytes to go 
			DICT1 = 5, // one dictionary check byte to go 
			DICT0 = 6, // waiting for inflateSetDictionary 
			BLOCKS = 7, // decompressing blocks 
			CHECK4 = 8, // four check bytes to go 
			CHECK3 = 9, // three check bytes to go 
			CHECK2 = 10, // two check bytes to go 
			CHECK1 = 11, // one check byte to go 
			DONE = 12, // finished check, done 
			BAD = 13, // got an error--stay here 
		}

		/// <summary>
		/// A negative w selects raw mode (nowrap): no header or trailing check is read, and the
		/// block decoder is told not to compute one. For example, w = -15 gives nowrap = 1, a
		/// 32768-byte window and a reset into BLOCKS mode. Window bits from 8 to 16 are accepted
		/// after negation. Each failure after the state is created calls InflateEnd, so z.state is
		/// null again. A method other than the two deflate ones returns Z_STREAM_ERROR without
		/// touching z.
		/// </summary>
		internal static ReturnCode InflateInit(ref z_stream_s z, int method, int w)
		{
			switch (method)
			{
				case ((int)XZLib.Constant.Z_DEFLATED):
				case ((int)XZLib.Constant.Z_DEFLATED64):
				{
					z.msg = null;
					z.state = new internal_state();	
					((internal_state)z.state).blocks = null;
					((internal_state)z.state).nowrap = 0;
						
					if (w < 0)
					{
						w = -w;
						((internal_state)z.state).nowrap = 1;
					}
					
					if (w < 8 || w > 16)
					{
						InflateEnd(ref z);
						return ReturnCode.Z_STREAM_ERROR;
					}
					
					((internal_state)z.state).compMethod = method;
					((internal_state)z.state).wbits = (uint)w;

					// The second argument asks the block decoder to compute a check value only
					// when the stream is wrapped.
					if ((((internal_state)z.state).blocks = InfBlock.inflate_blocks_new(ref z, ((internal_state)z.state).nowrap != 0 ? false : true, (uint) (1 << w))) == null)
					{
						InflateEnd(ref z);
						return ReturnCode.Z_MEM_ERROR;
					}
					
					InflateReset(ref z);
					
					return ReturnCode.Z_OK;
				}
			}

			return ReturnCode.Z_STREAM_ERROR;
		}

		/// <summary>
		/// Rewinds a stream to its first mode without reallocating: wrapped streams restart at
		/// METHOD and raw ones go straight to BLOCKS. The check value produced by resetting the
		/// block decoder is discarded.
		/// </summary>
		internal static ReturnCode InflateReset(ref z_stream_s z)
		{
			if (z == null || z.state == null)
				return ReturnCode.Z_STREAM_ERROR;

            ((z_stream_s)z).total_in = ((z_stream_s)z).total_out = 0L;
			z.msg = null;
			((internal_state)z.state).mode = (((internal_state)z.state).nowrap != 0
				? inflate_mode.BLOCKS 
				: inflate_mode.METHOD);
			
			uint dummy = 0;
			
			InfBlock.inflate_blocks_reset(((internal_state)z.state).blocks, ref z, ref dummy);

			return ReturnCode.Z_OK;
		}

		/// <summary>
		/// After this the state is null, so inflate and InflateReset on the same stream return
		/// Z_STREAM_ERROR until InflateInit runs again.
		/// </summary>
		internal static ReturnCode InflateEnd(ref z_stream_s z)
		{
			if (z == null || z.state == null)
				return ReturnCode.Z_STREAM_ERROR;
			
			if (((internal_state)z.state).blocks != null)
				InfBlock.inflate_blocks_free(ref ((internal_state)z.state).blocks, ref z);
			
			z.state = null;

			return ReturnCode.Z_OK;
		}

		internal static ReturnCode inflate(ref z_stream_s z, FlushValue f)
		{
			internal_state s = null;
			byte b;
			
			if (z == null || z.state == null || z.next_in == null)
				return ReturnCode.Z_STREAM_ERROR;
			// From here f holds the code to return once some input has been consumed: Z_BUF_ERROR
			// when finishing, Z_OK otherwise.
			f = (FlushValue) (f == FlushValue.Z_FINISH ? ReturnCode.Z_BUF_ERROR : ReturnCode.Z_OK);
			
			// Stays Z_BUF_ERROR if the call ends before any header or trailer byte is read, so a
			// call with no usable input reports no progress.
			ReturnCode r = ReturnCode.Z_BUF_ERROR;

			s = ((internal_state)z.state);
			
			while (true)
			{
				switch (s.mode)
				{
					case inflate_mode.METHOD:
					{
						if (z.avail_in == 0)return r;
						
						r = (ReturnCode)f;
						s.method = NEXTBYTE(z);
						b = (byte)((s.method & 0xf));
						
						switch(b)
						{
							case ((byte) XZLib.Constant.Z_DEFLATED):
							case ((byte) XZLib.Constant.Z_DEFLATED64):
							{								
								((internal_state)z.state).compMethod = b;
								// The high nibble gives the window size minus 8, and the result
								// must not exceed the configured wbits. For example, 0x78 gives 7
								// + 8 = 15, which is accepted when wbits is 15 or 16.
								if (((s.method >> 4) + 8) > s.wbits)
								{									
									s.mode = inflate_mode.BAD;
									z.msg = "invalid window size";
									s.marker = 5;	// can't try inflateSync 
								}
								else
								{
									s.mode = inflate_mode.FLAG;
								}

								break;
							}
							
							default:
							{				
								s.mode = inflate_mode.BAD;
								z.msg = "unknown compression method";
								s.marker = 5;	// can't try inflateSync
								break;
							}
						}
						
						break;
					}
						
					case inflate_mode.FLAG:
					{
						if (z.avail_in == 0)
							return r;

						r = (ReturnCode) f;
						b = NEXTBYTE(z);
						
						// The method and flag bytes, read as a 16-bit big-endian number, must be a
						// multiple of 31. For example, 0x78 0x9C gives 30876 = 996 x 31 and
						// passes.
						if ((((s.method) << 8) + b) % 31 != 0)
						{
							s.mode = inflate_mode.BAD;
							z.msg = "incorrect header check";
							s.marker = 5;	// can't try inflateSync 
							break;
						}
						// Bit 0x20 of the flag byte (PRESET_DICT) says a four-byte dictionary id
						// follows. Without it, decoding goes straight to the blocks.
						if ((b & 0x20) == 0)
						{
							s.mode = inflate_mode.BLOCKS;
							break;
						}
						
						s.mode = inflate_mode.DICT4;
						break;
					}

					case inflate_mode.DICT4:
					{
						if (z.avail_in == 0)
							return r;

						r = (ReturnCode)f;
						// The dictionary id is assembled big-endian across up to four calls. Bytes
						// 01 02 03 04 give 0x01020304 even if they arrive in separate calls.
						s.need = ((uint)NEXTBYTE(z)) << 24;
						s.mode = inflate_mode.DICT3;
						break;
					}

					case inflate_mode.DICT3:
					{
						if (z.avail_in == 0) 
							return r;

						r = (ReturnCode) f;
						s.need += ((uint)NEXTBYTE(z)) << 16;
						s.mode = inflate_mode.DICT2;
						break;
					}
						
					case inflate_mode.DICT2:
					{
						if (z.avail_in == 0)
							return r;

						r = (ReturnCode) f;
						s.need += ((uint)NEXTBYTE(z)) << 8;
						s.mode = inflate_mode.DICT1;
						break;
					}

					case inflate_mode.DICT1:
					{
						if (z.avail_in == 0)
							return r;

						r = (ReturnCode) f;
						s.need += NEXTBYTE(z);
						z.adler = s.need;
						s.mode = inflate_mode.DICT0;
						// The id is exposed in z.adler and the caller is told a dictionary is
						// required, while mode DICT0 stays set.
						return ReturnCode.Z_NEED_DICT;
					}

					case inflate_mode.DICT0:
					{
						// Reaching here means inflate was called again while the stream was still
						// waiting for a dictionary.
						s.mode = inflate_mode.BAD;						
						z.msg = "need dictionary";
						s.marker = 0;	// can try inflateSync 
						return ReturnCode.Z_STREAM_ERROR;
					}
						
					case inflate_mode.BLOCKS:
					{
						// The block decoder consumes input and produces output until it runs out
						// of either or finishes the last block.
						r = InfBlock.inflate_blocks(ref s.blocks, ref z, r);
						
						// A data error leaves through the BAD case on the next loop turn, which
						// returns Z_DATA_ERROR.
						if (r == ReturnCode.Z_DATA_ERROR)
						{
							s.mode = inflate_mode.BAD;
							s.marker = 0;	// can try inflateSync
							break;
						}
						
						if (r == ReturnCode.Z_OK)
							r = (ReturnCode) f;

						if (r != ReturnCode.Z_STREAM_END)
							return r;
						
						r = (ReturnCode) f;

						// Resetting the block decoder stores the check value it computed over the
						// output in s.was, for the trailer comparison.
						InfBlock.inflate_blocks_reset(s.blocks, ref z, ref s.was);
						
						if (((internal_state)z.state).nowrap != 0)
						{
							s.mode = inflate_mode.DONE;
							break;
						}
						
						s.mode = inflate_mode.CHECK4;
						break;
					}
						
					case inflate_mode.CHECK4:
					{
						if (z.avail_in == 0) return r;
						
						r = (ReturnCode) f;
						// The trailer is read big-endian in the same way as the dictionary id.
						s.need = ((uint)NEXTBYTE(z)) << 24;
						s.mode = inflate_mode.CHECK3;
						break;
					}
						
					case inflate_mode.CHECK3:
					{
						if (z.avail_in == 0)	return r;
						
						r = (ReturnCode) f;
						s.need += ((uint)NEXTBYTE(z)) << 16;
						s.mode = inflate_mode.CHECK2;
						break;
					}
						
					case inflate_mode.CHECK2:
					{
						if (z.avail_in == 0) return r;
						
						r = (ReturnCode) f;
						s.need += ((uint)NEXTBYTE(z)) << 8;
						s.mode = inflate_mode.CHECK1;
						break;
					}
						
					case inflate_mode.CHECK1:
					{
						if (z.avail_in == 0) return r;
						
						r = (ReturnCode)f;
						s.need += NEXTBYTE(z);
						
						// A mismatch between the computed and stored check values marks the whole
						// stream bad, even though all output has already been produced.
						if (((uint)s.was) != ((uint)s.need))
						{
							s.mode = inflate_mode.BAD;
							z.msg = "incorrect data check";
							s.marker = 5;	// can't try inflateSync
							break;
						}
						
						s.mode = inflate_mode.DONE;
						break;
					}

					case inflate_mode.DONE:
					{
						return ReturnCode.Z_STREAM_END;
					}
						
					case inflate_mode.BAD:
					{
						return ReturnCode.Z_DATA_ERROR;
					}
						
					default:
					{
						return ReturnCode.Z_STREAM_ERROR;
					}
				}
			}
		}
			
		/// <summary>
		/// Consumes one input byte and updates the counters. The method does not check avail_in
		/// itself, so every caller tests it first. z_stream_s is a class, so these changes reach
		/// the caller's stream.
		/// </summary>
		private static byte NEXTBYTE(z_stream_s z)
		{
			z.avail_in--;
            z.total_in++;

			return z.next_in[z.next_in_index++];
		}
	}
}
