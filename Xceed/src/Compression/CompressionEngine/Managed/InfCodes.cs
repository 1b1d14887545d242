using Xceed.Compression.Formats;

namespace Xceed.Compression.CompressionEngine.Managed
{
	internal class InfCodes
	{
		//--------------------------------------------------------------------
		internal enum inflate_codes_mode : int
		{
			START = 0,
			LEN,
			LENEXT,
			DIST,
			DISTEXT,
			COPY,
			LIT,
			WASH,
			END,
			BADCODE
		}

		//--------------------------------------------------------------------
		internal class inflate_codes_state
		{
			internal inflate_codes_mode mode; // current inflate_codes mode
			// mode dependent information
			internal uint len;
			internal InfTrees.inflate_huft[] tree;
			internal uint tree_ndx; // pointer into tree
			internal uint need; // bits needed
			internal uint lit;
			internal uint _get; // bits to get for extra
			internal uint dist;

			// if EXT or COPY, where and how much
			internal byte lbits; // ltree bits decoded per branch
			internal byte dbits; // dtree bits decoder per branch
			internal InfTrees.inflate_huft[] ltree; // literal/length/eob tree
			internal uint ltree_ndx;
			internal InfTrees.inflate_huft[] dtree; // distance tree
			internal uint dtree_ndx;
		};

		//--------------------------------------------------------------------
		internal static void inflate_codes_free( ref inflate_codes_state c )
		{
			c = null;
		}

		//--------------------------------------------------------------------
		internal static inflate_codes_state inflate_codes_new( uint bl, uint bd,
			InfTrees.inflate_huft[] tl, InfTrees.inflate_huft[] td )
		{

			inflate_codes_state c = null;
			c = new inflate_codes_state();
			if( c != null )
			{
				c.mode = inflate_codes_mode.START;
				c.lbits = (byte)bl;
				c.dbits = (byte)bd;
				c.ltree = tl;
				c.ltree_ndx = 0;
				c.dtree = td;
				c.dtree_ndx = 0;
			}
			return c;
		}

		//--------------------------------------------------------------------
		internal static ReturnCode inflate_codes( InfBlock.inflate_blocks_state s,
			z_stream_s z, ReturnCode r )
		{
			uint j; // temporary storage

			int p; // temporary pointer
			uint e; // extra bits or operation
			uint b = 0; // bit buffer
			uint k = 0; // bits in bit buffer
			uint n = 0; // read source
			uint avail = 0; // bytes available in the read source
			uint q = 0; // output window write pointer
			uint m = 0; // bytes to end of window or read pointer
			inflate_codes_state c;
			uint compression_method;
			uint wsize;

			XInflate.internal_state internal_state;

			c = s.codes;
			compression_method = uint.MaxValue;
			wsize = 258;

			internal_state = (XInflate.internal_state)z.state;
			compression_method = (uint)internal_state.compMethod;

			// Method 9 selects the larger-window variant, so the fast path needs a full 65538
			// bytes of free window instead of 258 before it may run without per-byte space checks.
			if( compression_method == 9 )
				wsize = 65538;


			// load input, output, bit values
			InfBlock.LOAD( ref n, ref avail, ref b, ref k, ref q, ref m, z, s );

			// process input and output based on current state
			while( true )
			{
				switch( c.mode )
				{
						// waiting for "i:"=input, "o:"=output, "x:"=nothing
					case inflate_codes_mode.START: // x: set up for LEN
						// The fast loop checks no bounds per symbol, so it runs only when the
						// window can take a longest match (wsize) and at least 10 input bytes are
						// buffered for one full length/distance pair.
						if( m >= wsize && avail >= 10 )
						{
							// The fast decoder reloads its own state from s and z, so the local
							// bit buffer and pointers must be stored first and loaded again
							// afterwards.
							InfBlock.UPDATE( s, z, b, k, avail, n, q );
							r = inflate_fast( c.lbits, c.dbits, c.ltree, c.ltree_ndx, c.dtree, c.dtree_ndx, s, z );
							InfBlock.LOAD( ref n, ref avail, ref b, ref k, ref q, ref m, z, s );
							if( r != ReturnCode.Z_OK )
							{
								// A Z_OK from the fast path only means it ran out of room; end of
								// block goes to WASH to drain output, and any other code is a data
								// error.
								c.mode = ( r == ReturnCode.Z_STREAM_END ? inflate_codes_mode.WASH : inflate_codes_mode.BADCODE );
								break;
							}
						}
						c.need = c.lbits;
						c.tree = c.ltree;
						c.tree_ndx = c.ltree_ndx;
						c.mode = inflate_codes_mode.LEN;
						break;

					case inflate_codes_mode.LEN: // i: get length/literal/eob next
						j = c.need;

						if( !InfBlock.NEEDBITS( j, ref k, ref b, ref avail, ref n, q, s, z, ref r ) )
							return r;

						// The low j bits of the buffer index the current table; bits are consumed
						// by the entry's own length, which may be fewer than j.
						p = (int)( c.tree_ndx + ( b & InfBlock.inflate_mask[(int)j] ) );
						InfBlock.DUMPBITS( c.tree[p].bits, ref b, ref k );

						e = c.tree[p].exop;

						if( e == 0 ) // literal
						{
							c.lit = c.tree[p]._base;
							c.mode = inflate_codes_mode.LIT;
							break;
						}
						// Bit 32 marks a length base whose low five bits give the count of extra
						// bits to read next.
						if( ( e & 32 ) != 0 ) // length
						{
							c._get = ( e & 31 );
							c.len = c.tree[p]._base;
							c.mode = inflate_codes_mode.LENEXT;
							break;
						}
						// With none of bits 32, 64 or 128 set, exop is the bit width of a
						// sub-table whose offset is _base relative to this entry.
						if( ( e & 224 ) == 0 ) // next table
						{
							c.need = e;
							c.tree_ndx = (uint)p + c.tree[p]._base;
							break;
						}
						if( ( e & 64 ) != 0 ) // end of block
						{
							c.mode = inflate_codes_mode.WASH;
							break;
						}

						// Bit 128 without 64 marks an invalid code, such as a slot filled when the
						// value list ran out.
						c.mode = inflate_codes_mode.BADCODE;

						z.msg = "invalid literal/length code";
						r = ReturnCode.Z_DATA_ERROR;

						return InfBlock.LEAVE( b, k, avail, n, q, s, z, r );

					case inflate_codes_mode.LENEXT: // i: getting length extra (have base)
						j = c._get;

						if( !InfBlock.NEEDBITS( j, ref k, ref b, ref avail, ref n, q, s, z, ref r ) )
							return r;

						c.len += ( b & InfBlock.inflate_mask[(int)j] );
						InfBlock.DUMPBITS( j, ref b, ref k );
						// After a length always comes a distance, so the distance tree is made
						// current before DIST.
						c.need = c.dbits;
						c.tree = c.dtree;
						c.tree_ndx = c.dtree_ndx;

						c.mode = inflate_codes_mode.DIST;
						break;

					case inflate_codes_mode.DIST: // i: get distance next
						j = c.need;

						if( !InfBlock.NEEDBITS( j, ref k, ref b, ref avail, ref n, q, s, z, ref r ) )
							return r;

						p = (int)( c.tree_ndx + ( b & InfBlock.inflate_mask[(int)j] ) );

						InfBlock.DUMPBITS( c.tree[p].bits, ref b, ref k );
						e = c.tree[p].exop;
						if( ( e & 32 ) != 0 )
						{
							c._get = ( e & 31 );
							c.dist = c.tree[p]._base;
							c.mode = inflate_codes_mode.DISTEXT;
							break;
						}
						if( ( e & 224 ) == 0 )
						{
							c.need = e;
							c.tree_ndx = (uint)p + c.tree[p]._base;
							break;
						}

						c.mode = inflate_codes_mode.BADCODE;
						z.msg = "invalid distance code";
						r = ReturnCode.Z_DATA_ERROR;

						return InfBlock.LEAVE( b, k, avail, n, q, s, z, r );


					case inflate_codes_mode.DISTEXT: // i: getting distance extra
						j = c._get;

						if( !InfBlock.NEEDBITS( j, ref k, ref b, ref avail, ref n, q, s, z, ref r ) )
							return r;

						c.dist += ( b & InfBlock.inflate_mask[(int)j] );
						InfBlock.DUMPBITS( j, ref b, ref k );

						c.mode = inflate_codes_mode.COPY;
						break;


					case inflate_codes_mode.COPY: // o: copying bytes in window, waiting for space
						// The source may lie before q when the match wraps around the circular
						// window; e.g. q=5, dist=10, end=32768 gives p=32763.
						p = (int)( q - c.dist );

						while( p < 0 ) // modulo window size-"while" instead
							p += (int)s.end; // of "if" handles invalid distances

						while( c.len != 0 )
						{
							// When the write end is reached, the write pointer wraps and output is
							// flushed to make room; if no space is freed, state is saved and
							// decoding resumes here with c.len still pending.
							if( m == 0 )
							{
								InfBlock.WRAP( ref q, ref m, s );
								if( m == 0 )
								{
									InfBlock.FLUSH( s, z, ref m, ref q, ref r );
									InfBlock.WRAP( ref q, ref m, s );

									if( m == 0 )
									{
										InfBlock.UPDATE( s, z, b, k, avail, n, q );
										return InfBlock.inflate_flush( s, z, r );
									}
								}
							}

							// At least one byte is about to be produced, so a pending buffer error
							// from an earlier flush no longer applies.
							r = ReturnCode.Z_OK;

							s.window[q++] = s.window[p++];
							m--;

							// The source pointer wraps separately from q, because an overlapping
							// copy may read bytes written moments before.
							if( p == s.end )
								p = 0;

							c.len--;
						}

						c.mode = inflate_codes_mode.START;
						break;


					case inflate_codes_mode.LIT: // o: got literal, waiting for output space
						if( m == 0 )
						{
							InfBlock.WRAP( ref q, ref m, s );
							if( m == 0 )
							{
								InfBlock.FLUSH( s, z, ref m, ref q, ref r );
								InfBlock.WRAP( ref q, ref m, s );
								if( m == 0 )
								{
									InfBlock.UPDATE( s, z, b, k, avail, n, q );
									return InfBlock.inflate_flush( s, z, r );
								}
							}
						}

						r = ReturnCode.Z_OK;

						s.window[q++] = (byte)c.lit;
						m--;

						c.mode = inflate_codes_mode.START;
						break;

					case inflate_codes_mode.WASH: // o: got eob, possibly more output

						// Only whole bytes can go back; more than 7 buffered bits means a byte was
						// fetched beyond the end of block, so it is returned to the input.
						if( k > 7 ) // undo an unused byte
						{
							k -= 8;
							avail++;
							n--;
						}

						InfBlock.FLUSH( s, z, ref m, ref q, ref r );
						// END is reached only once every window byte has been flushed; otherwise
						// return and wait for more output space.
						if( s.read != s.write )
							return InfBlock.LEAVE( b, k, avail, n, q, s, z, r );
						c.mode = inflate_codes_mode.END;
						break;

					case inflate_codes_mode.END:
						r = ReturnCode.Z_STREAM_END;
						return InfBlock.LEAVE( b, k, avail, n, q, s, z, r );

					case inflate_codes_mode.BADCODE: // x: got error
						r = ReturnCode.Z_DATA_ERROR;
						return InfBlock.LEAVE( b, k, avail, n, q, s, z, r );


					// Mode values outside the enum are reported as a stream error, not a data
					// error.
					default:
						r = ReturnCode.Z_STREAM_ERROR;
						return InfBlock.LEAVE( b, k, avail, n, q, s, z, r );
				}
			}
		}

		//--------------------------------------------------------------------
		private static ReturnCode inflate_fast( uint bl, uint bd, 
												InfTrees.inflate_huft[] tl, uint tl_ndx,
												InfTrees.inflate_huft[] td, uint td_ndx,
												InfBlock.inflate_blocks_state s,
												z_stream_s z )
		{
			InfTrees.inflate_huft[] tp; // temporary pointer
			uint tp_ndx;
			uint e; // extra bits or operation
			uint b = 0; // bit buffer
			uint k = 0; // bits in bit buffer
			uint p = 0;  // input data pointer
			uint n = 0; // bytes available there
			uint q = 0;  // output window write pointer
			uint m = 0; // bytes to end of window or read pointer
			uint ml; // mask for literal/length tree
			uint md; // mask for distance tree
			uint c = 0; // bytes to copy
			uint d; // distance back to copy from
			int r; // copy source pointer
			uint ie;


			// load input, output, bit values
			InfBlock.LOAD( ref p, ref n, ref b, ref k, ref q, ref m, z, s );

			// initialize masks
			ml = InfBlock.inflate_mask[bl];
			// Masks of bl and bd bits select the first-level table entry for each tree.
			md = InfBlock.inflate_mask[bd];

			//WSIZE check
			uint wsize;
			uint compression_method;
			XInflate.internal_state internal_state;

			wsize = 258;
			compression_method = uint.MaxValue;

			internal_state = (XInflate.internal_state)z.state;
			compression_method = (uint)internal_state.compMethod;

			// Same window threshold as in the caller; the loop below keeps running only while it
			// still holds.
			if( compression_method == 9 )
				wsize = 65538;

			// do until not enough input or output space for fast loop
			do
			{
				// get literal/length code
				InfBlock.GRABBITS( 15u, ref k, ref b, ref n, ref p, z );

				ie = (uint)( b & ml );
				tp = tl;
				tp_ndx = tl_ndx;
				e = tp[tp_ndx + ie].exop;

				if( e == 0 )
				{
					InfBlock.DUMPBITS( tp[tp_ndx + ie].bits, ref b, ref k );
					s.window[q++] = (byte)tp[tp_ndx + ie]._base;
					m--;
				}
				else
				{
					do
					{
						InfBlock.DUMPBITS( tp[tp_ndx + ie].bits, ref b, ref k );

						if( ( e & 32 ) != 0 )
						{
							// length
							e &= 31;
							InfBlock.GRABBITS( e, ref k, ref b, ref n, ref p, z );

							c = tp[tp_ndx + ie]._base + (uint)( b & InfBlock.inflate_mask[e] );
							InfBlock.DUMPBITS( e, ref b, ref k );

							InfBlock.GRABBITS( 15u, ref k, ref b, ref n, ref p, z );

							ie = (uint)( b & md );
							tp = td;
							tp_ndx = td_ndx;

							e = tp[tp_ndx + ie].exop;
							do
							{
								InfBlock.DUMPBITS( tp[tp_ndx + ie].bits, ref b, ref k );

								if( ( e & 32 ) != 0 )
								{
									// match
									e &= 31;
									InfBlock.GRABBITS( e, ref k, ref b, ref n, ref p, z );

									d = tp[tp_ndx + ie]._base + (uint)( b & inflate_mask_at( e ) );
									InfBlock.DUMPBITS( e, ref b, ref k );

									// m drops by the full match length at once; the entry
									// condition guarantees that many bytes fit before the window
									// end.
									m -= c;

									r = (int)( q - d );

									if( r < 0 )
									{
										do
										{
											r += (int)s.end;
										} while( r < 0 );

										// d now counts the bytes from r to the window end; a
										// longer match copies those, then continues from index 0.
										d = s.end - (uint)r;

										if( c > d )
										{
											c -= d;

											do
											{
												s.window[q++] = s.window[r++];
											}
											while( --d != 0 );

											r = 0;

											do
											{
												s.window[q++] = s.window[r++];
											}
											while( --c != 0 );
										}
										else
										{
											// The two unrolled copies rely on every match being at
											// least 3 bytes, leaving c at least 1 for the
											// do-while.
											s.window[q++] = s.window[r++];
											--c;

											s.window[q++] = s.window[r++];
											--c;

											do
											{
												s.window[q++] = s.window[r++];
											}
											while( --c != 0 );
										}
									}
									else
									{
										s.window[q++] = s.window[r++];
										--c;

										s.window[q++] = s.window[r++];
										--c;

										do
										{
											s.window[q++] = s.window[r++];
										}
										while( --c != 0 );
									}

									break;
								}
								else if( ( e & 224 ) == 0 )
								{
									// A sub-table link: skip to the sub-table and index it with
									// the next e bits.
									ie += tp[tp_ndx + ie]._base;
									ie += (uint)( b & InfBlock.inflate_mask[e] );
									e = tp[tp_ndx + ie].exop;
								}
								else
								{
									z.msg = "invalid distance code";

									// UNGRAB hands back whole input bytes that were grabbed but
									// not consumed, before state is saved.
									InfBlock.UNGRAB( ref c, ref n, ref k, ref p, z );
									InfBlock.UPDATE( s, z, b, k, n, p, q );

									return ReturnCode.Z_DATA_ERROR;
								}
							} while( true );
							break;
						}

						if( ( e & 224 ) == 0 )
						{
							ie += tp[tp_ndx + ie]._base;
							ie += (uint)( b & InfBlock.inflate_mask[e] );
							e = tp[tp_ndx + ie].exop;
							if( e == 0 )
							{
								InfBlock.DUMPBITS( tp[tp_ndx + ie].bits, ref b, ref k );
								s.window[q++] = (byte)tp[tp_ndx + ie]._base;
								m--;
								break;
							}
							continue;
						}
						else if( ( e & 64 ) != 0 )
						{
							InfBlock.UNGRAB( ref c, ref n, ref k, ref p, z );

							InfBlock.UPDATE( s, z, b, k, n, p, q );

							return ReturnCode.Z_STREAM_END;
						}

						z.msg = "invalid literal/length code";

						InfBlock.UNGRAB( ref c, ref n, ref k, ref p, z );
						InfBlock.UPDATE( s, z, b, k, n, p, q );

						return ReturnCode.Z_DATA_ERROR;
					} while( true );
				}
			} while( m >= wsize && n >= 10 );

			InfBlock.UNGRAB( ref c, ref n, ref k, ref p, z );
			InfBlock.UPDATE( s, z, b, k, n, p, q );

			return ReturnCode.Z_OK;
		}

		//--------------------------------------------------------------------
		private static uint inflate_mask_at( uint bits )
		{
			return InfBlock.inflate_mask[bits];
		}
	}
}
