using Xceed.Compression.Formats;

namespace Xceed.Compression.CompressionEngine.Managed
{
	/// <summary>
	/// Builds multi-level Huffman lookup tables: each entry holds exop, the bits it consumes and a
	/// base value or sub-table offset.
	/// </summary>
	internal class InfTrees
	{
		//--------------------------------------------------------------------
		internal enum Constant : int
		{
			/// <summary>
			/// Upper bound on table entries for one literal/length plus distance build; huft_build
			/// fails rather than exceed it.
			/// </summary>
			MANY = 1440,          // maximum dynamic table size
			FIXEDH = 544,         // number of hufts used by fixed tables 
			BMAX = 15             // maximum bit length of any code
		}

		//--------------------------------------------------------------------
		internal class inflate_huft
		{
			internal byte exop; // number of extra bits or operation 
			internal byte bits; // number of bits in this code or subcode 
			internal uint _base; // literal, length base, distance base, or table offset

			internal inflate_huft()
			{
				exop = 0;
				bits = 0;
				_base = 0;
			}

			internal inflate_huft( inflate_huft source )
			{
				this.exop = source.exop;
				this.bits = source.bits;
				this._base = source._base;
			}
		}

		private static InfTrees.inflate_huft[] fixed_mem = null;

		static uint[] cplens = new uint[] // Copy lengths for literal codes 257..285
		{ 
			3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 23, 27, 31,
			35, 43, 51, 59, 67, 83, 99, 115, 131, 163, 195, 227, 258, 0, 0 
		};

		static uint[] cplext = new uint[] //Extra bits for literal codes
		{ 
			0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2,
			3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 0, 128, 128
		};

		/// <summary>
		/// Variant tables for method 9: code 285 means base 3 plus 16 extra bits, giving lengths
		/// from 3 to 65538 instead of a fixed 258.
		/// </summary>
		static uint[] cplens64 = new uint[] // Copy lengths for literal codes 257..285
		{ 
			3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 23, 27, 31,
			35, 43, 51, 59, 67, 83, 99, 115, 131, 163, 195, 227, 3, 0, 0 
		};

		static uint[] cplext64 = new uint[] // Extra bits for literal codes
		{ 
			0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2,
			3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 16, 128, 128
		};

		static uint[] cpdist = new uint[] //Copy offsets for distance codes
		{ 
			1, 2, 3, 4, 5, 7, 9, 13, 17, 25, 33, 49, 65, 97, 129,
			193, 257, 385, 513, 769, 1025, 1537, 2049, 3073, 4097,
			6145, 8193, 12289, 16385, 24577, 32769, 49153 
		};

		/// <summary>
		/// Entries 30 and 31 (14 extra bits) are reachable only in method 9, which builds 32
		/// distance codes instead of 30.
		/// </summary>
		static uint[] cpdext = new uint[] //Extra bits for distance codes
		{ 
			0, 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6,
			7, 7, 8, 8, 9, 9, 10, 10, 11, 11,
			12, 12, 13, 13, 14, 14 
		};

		//--------------------------------------------------------------------
		internal static ReturnCode
			inflate_trees_fixed( int method,                // method
								ref uint bl,               // literal desired/actual bit depth
								ref uint bd,               // distance desired/actual bit depth
								ref inflate_huft[] tl,    // literal/length tree result
								ref inflate_huft[] td,    // distance tree result
								inflate_huft[] hp  // space for trees
								)
		{
			int found_tt;                                     // tt variable

			uint n_start;

			uint[] v;                                    // work area for huft_build
			uint[] c;

			found_tt = 0;
			uint pp;
			uint sum;

			v = new uint[288];
			c = new uint[288];

			// Every call allocates a new array for fixed_mem; the trees themselves are built into
			// hp.
			fixed_mem = new inflate_huft[544];
			found_tt = 0;
			// The fixed literal/length code: 0-143 use 8 bits, 144-255 use 9, 256-279 use 7 and
			// 280-287 use 8.
			for( ; found_tt<144; found_tt++ )
				c[found_tt] = 8;                      // literal lengths
			for( ; found_tt<256; found_tt++ )
				c[found_tt] = 9;
			for( ; found_tt<280; found_tt++ )
				c[found_tt] = 7;
			for( ; found_tt<288; found_tt++ )
				c[found_tt] = 8;              // make tl's bit length

			// Asks for 9 lookup bits so every fixed literal/length code resolves in one table with
			// no sub-tables.
			bl = 9;

			n_start = 0;
			sum = 0;
			pp = 288;

			huft_build( c, // b
						n_start, // startindex
						pp, // n
						257, // s
						method == 8 ? cplens : cplens64, // d
						method == 8 ? cplext : cplext64, // e
						ref tl, // t
						ref bl,  // m
						hp, // hp
						ref sum, // hn
						v ); // v
			// make bd's bit lengths
			pp = 30;
			if( method == 9 )
			{
				pp = 32;
			}
			found_tt = 0;
			for( ; found_tt < pp; found_tt++ )
				c[found_tt] = 5;
			bd = 5;

			n_start = 0;

			// sum carries over from the literal build, so the distance tables follow them in hp
			// rather than overwriting them.
			huft_build( c, // b
						n_start, // startindex
						pp,  // n
						0, // s
						cpdist, // d
						cpdext, // e
						ref td, // t
						ref bd, // m
						hp, // hp
						ref sum, // hn
						v ); // v

			return ReturnCode.Z_OK;
		}

		//--------------------------------------------------------------------
		// Generate Length Descending Order Huffman Code Trees
		internal static ReturnCode
			inflate_trees_bits( uint[] c,                   // 19 code lengths
								ref uint bb,                // bits tree desired/actual depth
								ref inflate_huft[] tb,      // bits tree result

								inflate_huft[] hp,   // space for trees

								z_stream_s z                // for messages
								)
		{
			ReturnCode r;
			uint[] v;                                    // work area for huft_build
			uint n_start;


			v = new uint[19];
			uint sum;


			sum = 0;
			n_start = 0;
			// All 19 symbols are simple, so no base or extra-bit lists are needed; values go
			// straight into _base.
			r = huft_build( c,          // lcodes
							n_start,    // startindex
							19u,        // nlcodes
							19u,        // number of simple codes
							null,
							null,
							ref tb,     // targeted Huffman tree
							ref bb,     // bb
							hp,  // space
							ref sum,    // hn
							v   // v
			);

			if( r == ReturnCode.Z_DATA_ERROR )
				z.msg = "oversubscribed dynamic bit lengths tree";
			else if( r == ReturnCode.Z_BUF_ERROR || bb == 0 )
			{
				z.msg = "incomplete dynamic bit lengths tree";
				r = ReturnCode.Z_DATA_ERROR;
			}

			return r;
		}

		//--------------------------------------------------------------------
		internal static ReturnCode
			inflate_trees_dynamic( int method,              // method
								   uint nl,                 // number of literal/length codes
								   uint nd,                 // number of distance codes
								   ref uint[] c,            // that many (total) code length(s)
								   ref uint bl,             // literal tree bit depth
								   ref uint bd,             // distance tree bit depth
								   ref inflate_huft[] tl,  // put targeted literal/length tree
								   ref inflate_huft[] td,  // put targeted distance tree
								   ref inflate_huft[] hp,// space for trees
								   z_stream_s z              // for error messages
								   )
		{
			ReturnCode r; // error message holder
			uint[] v; // work area for huft_build
			uint nstart;


			v = new uint[288];

			uint sum;


			nstart = 0;
			sum = 0;

			r = huft_build( c, // lcodes
							nstart, // startindex
							nl, // nlcodes
							257, // number of simple codes
							method == 8 ? cplens : cplens64, // d
							method == 8 ? cplext : cplext64, // e
							ref tl, // literal-length tree
							ref bl, // literal-tree depth
							hp, // space
							ref sum, // hn
							v  // v
							);

			if( r != ReturnCode.Z_OK || bl == 0 )
			{
				if( r == ReturnCode.Z_DATA_ERROR )
					z.msg = "oversubscribed literal/length tree";
				else if( r != ReturnCode.Z_MEM_ERROR )
				{
					z.msg = "incomplete literal/length tree";
					r = ReturnCode.Z_DATA_ERROR;
				}
				return r;
			}
			// Distance lengths follow the nl literal/length lengths in c, hence the start index
			// nl.
			r = huft_build( c, // d
							nl, // dcodes
							nd, // nd
							0, // s
							cpdist, // d
							cpdext, // e
							ref td, // distance tree
							ref bd, // distance depth
							hp, // space
							ref sum, // hn
							v  // v
			);

			// An empty distance tree is tolerated only when no length codes exist, since then no
			// distance is ever read.
			if( r != ReturnCode.Z_OK || ( bd == 0 && nl > 257 ) )
			{
				if( r == ReturnCode.Z_DATA_ERROR )
					z.msg = "oversubscribed distance tree";
				else if( r == ReturnCode.Z_BUF_ERROR )
				{
					z.msg = "incomplete distance tree";
					r = ReturnCode.Z_DATA_ERROR;
				}
				else if( r != ReturnCode.Z_MEM_ERROR )
				{
					z.msg = "empty distance tree with lengths";
					r = ReturnCode.Z_DATA_ERROR;
				}
				return r;
			}

			return ReturnCode.Z_OK;
		}

		//--------------------------------------------------------------------
		private static ReturnCode huft_build( uint[] b,            // code lengths in bits
											  uint startindex,     // for indexing into input code array
											  uint n,              // number of codes
											  uint s,              // number of "simple" codes
											  uint[] d,            // list of base values for non-simple codes
											  uint[] e,            // list of extra bits for non-simple codes
											  ref inflate_huft[] t,// result: starting table
											  ref uint m,          // maximum lookup bits, returns actual
											  inflate_huft[] hp,   // space for trees
											  ref uint hn,         // hufts used in space
											  uint[] v             // work area: values in order of bit length
											)
		{
			uint count;                              // counter for codes of a given length
			uint[] lengthCount = new uint[16];       // bit length count table
			uint repeat;                             // entries repeat in table every "repeat" entries
			int maxLength;                           // maximum code length
			int level;                               // table level
			uint code;                               // Huffman code
			uint work;                               // counter / bits in current table
			int length;                              // number of bits in current code
			uint mask;                               // mask for low bits of the code
			uint index;                              // index into v
			uint tableStart = 0;                     // start of current table in hp
			inflate_huft entry = new inflate_huft(); // table entry for copying
			uint[] tableStack = new uint[15];        // table stack
			int bitsBefore;                          // bits decoded before current table
			uint[] offsets = new uint[16];           // offsets into v / code stack
			uint pos;                                // pointer into the count table
			int dummyCodes;                          // number of dummy codes added
			uint tableSize = 0;                      // number of entries in current table
			uint firstTable = 0;                     // first table in hp
			int lookupBits;                          // bits per table

			for( index = 0; index < 16; index++ )
				lengthCount[index] = 0;

			// count the number of codes of each length
			index = 0;
			code = n;
			do
			{
				// Each length must be 0 to 15 or lengthCount overflows its bounds.
				lengthCount[b[startindex + index]]++;
				index++;
			} while( --code != 0 );

			// All-zero lengths give an empty tree: t is null and m is 0, which callers must check.
			if( lengthCount[0] == n ) // all zero length codes
			{
				t = null;
				m = 0;
				return ReturnCode.Z_OK;
			}

			// find minimum and maximum length, bound lookup bits by them
			lookupBits = (int)m;
			for( work = 1; work <= (uint)Constant.BMAX; work++ )
				if( lengthCount[work] != 0 )
					break;
			length = (int)work;
			if( (uint)lookupBits < work )
				lookupBits = (int)work;

			for( code = (uint)Constant.BMAX; code != 0; code-- )
				if( lengthCount[code] != 0 )
					break;
			maxLength = (int)code;
			if( (uint)lookupBits > code )
				lookupBits = (int)code;
			m = (uint)lookupBits;

			// adjust last length count to fill out codes, if needed
			dummyCodes = 1 << (int)work;
			for( ; work < code; work++, dummyCodes <<= 1 )
				if( ( dummyCodes -= (int)lengthCount[work] ) < 0 )
					return ReturnCode.Z_DATA_ERROR; // over-subscribed
			if( ( dummyCodes -= (int)lengthCount[code] ) < 0 )
				return ReturnCode.Z_DATA_ERROR;
			// Unused slots are counted as dummy codes of maximum length so the tables fill
			// completely; those entries get exop 128.
			lengthCount[code] += (uint)dummyCodes;

			// generate starting offsets into the value table for each length
			offsets[1] = work = 0;
			index = 1;
			pos = 2;
			while( --code != 0 )
				offsets[pos++] = work += lengthCount[index++];

			// make a table of values in order of bit lengths
			index = 0;
			code = 0;
			do
			{
				if( ( work = b[startindex + index] ) != 0 )
					v[offsets[work]++] = code;
				index++;
			} while( ++code < n );
			// Zero-length symbols are left out of v, so n now counts only codes in use.
			n = offsets[maxLength]; // number of values in v

			// generate the Huffman codes and for each, make the table entries
			offsets[0] = code = 0;
			index = 0;
			level = -1;
			bitsBefore = -lookupBits;
			tableStack[0] = 0;
			tableStart = 0;
			tableSize = 0;

			for( ; length <= maxLength; length++ )
			{
				count = lengthCount[length];
				while( count != 0 )
				{
					count--;

					// make tables up to the required level
					while( length > bitsBefore + lookupBits )
					{
						level++;
						bitsBefore += lookupBits;

						// compute the table size
						tableSize = (uint)( maxLength - bitsBefore );
						tableSize = ( tableSize > lookupBits ? (uint)lookupBits : tableSize );
						work = (uint)( length - bitsBefore );
						repeat = (uint)( 1 << (int)work );
						// Grow the sub-table while the codes still to place at longer lengths
						// would fill it, up to lookupBits.
						if( repeat > count + 1 )
						{
							repeat -= count + 1;
							pos = (uint)length;
							if( work < tableSize )
							{
								while( ++work < tableSize )
								{
									if( ( repeat <<= 1 ) <= lengthCount[++pos] )
										break;
									repeat -= lengthCount[pos];
								}
							}
						}
						tableSize = 1u << (int)work;

						// hn keeps growing across calls sharing hp, so this limit covers both
						// trees together.
						if( hn + tableSize > (uint)Constant.MANY )
							return ReturnCode.Z_DATA_ERROR; // overflow of MANY
						tableStack[level] = tableStart = hn;
						hn += tableSize;

						// connect to the previous table, if there is one
						if( level != 0 )
						{
							offsets[level] = code;
							entry.bits = (byte)lookupBits;
							entry.exop = (byte)work;
							// The link goes into the parent slot picked by the code bits just
							// above this sub-table's bits.
							work = code >> ( bitsBefore - lookupBits );
							entry._base = tableStart - tableStack[level - 1] - work;
							hp[tableStack[level - 1] + work] = new inflate_huft( entry );
						}
						else
							firstTable = tableStart;
					}

					// set up the table entry
					entry.bits = (byte)( length - bitsBefore );
					if( index >= n )
						entry.exop = 128; // out of values: invalid code
					else if( v[index] < s )
					{
						entry.exop = (byte)( v[index] < 256 ? 0 : 64 ); // 256 is end-of-block
						entry._base = v[index++];
					}
					else
					{
						entry.exop = (byte)( e[v[index] - s] + 32 );
						entry._base = d[v[index++] - s];
					}

					// fill code-like entries with the entry
					repeat = 1u << ( length - bitsBefore );
					// A code shorter than the table width fills every slot whose low bits match
					// it, one every 2^(length-bitsBefore).
					for( work = code >> bitsBefore; work < tableSize; work += repeat )
						hp[tableStart + work] = new inflate_huft( entry );

					// backwards increment the code
					for( work = 1u << ( length - 1 ); ( code & work ) != 0; work >>= 1 )
						code ^= work;
					code ^= work;

					// back up over finished tables
					mask = ( 1u << bitsBefore ) - 1u;
					while( ( code & mask ) != offsets[level] )
					{
						level--;
						bitsBefore -= lookupBits;
						mask = ( 1u << bitsBefore ) - 1u;
					}
				}
			}

			// The result is a copy from firstTable to the end of hp, so sub-table offsets stored
			// in entries stay relative.
			t = new inflate_huft[hp.Length - firstTable];

			System.Array.Copy( hp, (int)firstTable, t, 0, hp.Length - (int)firstTable );

			// A single one-bit code is allowed to leave the table incomplete; any other incomplete
			// set returns Z_BUF_ERROR.
			if( dummyCodes == 0 || maxLength == 1 )
				return ReturnCode.Z_OK;

			return ReturnCode.Z_BUF_ERROR; // incomplete table
		}
	}
}
