/*
 * Decodes a bzip2-format stream one block at a time as a resumable state machine that reads from
 * the input in s.strm. BZ2_decompress reads the stream magic and block-size digit, then each
 * block's signature, CRC, randomisation bit and origin pointer. It goes on to the symbol map, the
 * Huffman selectors and code lengths, and the Huffman, MTF and run-length coded symbols. Finally
 * it builds the inverse Burrows-Wheeler links that the output stage walks. GET_BITS, GET_UCHAR,
 * GET_BIT and GET_MTF_VAL pull bits through the bit buffer in DState and set s.state before every
 * read. When input runs out, the locals are copied into the save_ fields of DState, and the next
 * call jumps back to the same label through the dispatch switch.
 */
using Xceed.Compression;

namespace Xceed.Compression.CompressionEngine.Managed
{
internal class Decompress
{
/// <summary>
/// Returns BZ_OK when input runs out or when a block is ready for output, BZ_STREAM_END at the
/// end-of-stream marker, and an error code on bad data; s.state names the place to continue from.
/// </summary>
static internal BZLib.BZReturnValue BZ2_decompress ( ref BZLib.DState s )
{
	Variables aVars = new Variables();

	/// <summary>
	/// Temporary 8-bit storage
	/// </summary>
	byte uuu = 0;
	byte uc = 0;
	BZLib.BZStreamState strm = s.strm; //This is just a pointer. Cannot ref it because of Dstate having a weak pointer reference. 
	BZLib.BZDecompressionState forceLabel = BZLib.BZDecompressionState.None;

	// Because && binds tighter than ||, the saved locals are cleared only on a start in MAGIC_1,
	// or in MAGIC_4 when bSmallSig is nonzero, so stale values are not restored below.
	if (s.state == BZLib.BZDecompressionState.BZ_X_MAGIC_1 || s.state == BZLib.BZDecompressionState.BZ_X_MAGIC_4 && s.bSmallSig != 0) 
	{
		s.save_i = 0;
		s.save_j = 0;
		s.save_t = 0;
		s.save_alphaSize = 0;
		s.save_nGroups = 0;
		s.save_nSelectors = 0;
		s.save_EOB = 0;
		s.save_groupNo = 0;
		s.save_groupPos = 0;
		s.save_nextSym = 0;
		s.save_nblockMAX = 0;
		s.save_nblock = 0;
		s.save_es = 0;
		s.save_N = 0;
		s.save_curr = 0;
		s.save_zt = 0;
		s.save_zn = 0;
		s.save_zvec = 0;
		s.save_zj = 0;
		s.save_gSel = 0;
		s.save_gMinlen = 0;
		s.save_gLimit = null;
		s.save_gBase = null;
		s.save_gPerm = null;
	}

	// Restores every local from the previous call; the dispatch below relies on these only for
	// states that resume in the middle of a loop.
	int i = s.save_i;
	int j = s.save_j;
	int t = s.save_t;
	int alphaSize = s.save_alphaSize;
	int nGroups = s.save_nGroups;
	aVars.nSelectors = s.save_nSelectors;
	int EOB = s.save_EOB;
	aVars.groupNo = s.save_groupNo;
	aVars.groupPos = s.save_groupPos;
	int nextSym = s.save_nextSym;
	int nblockMAX = s.save_nblockMAX;
	int nblock = s.save_nblock;
	int es = s.save_es;
	int N = s.save_N;
	int curr = s.save_curr;
	aVars.zt = s.save_zt;
	aVars.zn = s.save_zn;
	aVars.zvec = s.save_zvec;
	aVars.zj = s.save_zj;
	aVars.gSel = s.save_gSel;
	aVars.gMinlen = s.save_gMinlen;
	aVars.gLimit = s.save_gLimit;
	aVars.gBase = s.save_gBase;
	aVars.gPerm = s.save_gPerm;

	// BZ_OK is the default, so a return caused only by empty input reports BZ_OK rather than an
	// error.
	aVars.retVal = BZLib.BZReturnValue.BZ_OK;
	forceLabel = BZLib.BZDecompressionState.None;

	// Each state jumps to the label whose read was interrupted. States inside loops also set
	// forceLabel, which makes that loop reload its counters from the save_ fields on its first
	// pass and then clear forceLabel. A state not listed here, such as BZ_X_OUTPUT, falls through
	// to the first magic check.
	switch (s.state)
	{
		case BZLib.BZDecompressionState.BZ_X_MAGIC_1:
			goto STATE_BZ_X_MAGIC_1;
		case BZLib.BZDecompressionState.BZ_X_MAGIC_2:
			goto STATE_BZ_X_MAGIC_2;
		
		case BZLib.BZDecompressionState.BZ_X_MAGIC_3:
			goto STATE_BZ_X_MAGIC_3;
		
		case BZLib.BZDecompressionState.BZ_X_MAGIC_4:
			goto STATE_BZ_X_MAGIC_4;

		case BZLib.BZDecompressionState.BZ_X_BLKHDR_1:
			goto STATE_BZ_X_BLKHDR_1;

		case BZLib.BZDecompressionState.BZ_X_BLKHDR_2:
			goto STATE_BZ_X_BLKHDR_2;

		case BZLib.BZDecompressionState.BZ_X_BLKHDR_3:
			goto STATE_BZ_X_BLKHDR_3;

		case BZLib.BZDecompressionState.BZ_X_BLKHDR_4:
			goto STATE_BZ_X_BLKHDR_4;

		case BZLib.BZDecompressionState.BZ_X_BLKHDR_5:
			goto STATE_BZ_X_BLKHDR_5;

		case BZLib.BZDecompressionState.BZ_X_BLKHDR_6:
			goto STATE_BZ_X_BLKHDR_6;

		case BZLib.BZDecompressionState.BZ_X_BCRC_1:
			goto STATE_BZ_X_BCRC_1;

		case BZLib.BZDecompressionState.BZ_X_BCRC_2:
			goto STATE_BZ_X_BCRC_2;

		case BZLib.BZDecompressionState.BZ_X_BCRC_3:
			goto STATE_BZ_X_BCRC_3;

		case BZLib.BZDecompressionState.BZ_X_BCRC_4:
			goto STATE_BZ_X_BCRC_4;

		case BZLib.BZDecompressionState.BZ_X_RANDBIT:
			goto STATE_BZ_X_RANDBIT;

		case BZLib.BZDecompressionState.BZ_X_ORIGPTR_1:
			goto STATE_BZ_X_ORIGPTR_1;

		case BZLib.BZDecompressionState.BZ_X_ORIGPTR_2:
			goto STATE_BZ_X_ORIGPTR_2;

		case BZLib.BZDecompressionState.BZ_X_ORIGPTR_3:
			goto STATE_BZ_X_ORIGPTR_3;

		case BZLib.BZDecompressionState.BZ_X_MAPPING_1:
			forceLabel = s.state;
			goto STATE_BZ_X_MAPPING_1;

		case BZLib.BZDecompressionState.BZ_X_MAPPING_2:
			forceLabel = s.state;
			goto STATE_BZ_X_MAPPING_2;

		case BZLib.BZDecompressionState.BZ_X_SELECTOR_1:
			goto STATE_BZ_X_SELECTOR_1;

		case BZLib.BZDecompressionState.BZ_X_SELECTOR_2:
			goto STATE_BZ_X_SELECTOR_2;

		case BZLib.BZDecompressionState.BZ_X_SELECTOR_3:
			forceLabel = s.state;
			goto STATE_BZ_X_SELECTOR_3;

		case BZLib.BZDecompressionState.BZ_X_CODING_1:
		case BZLib.BZDecompressionState.BZ_X_CODING_2:
		case BZLib.BZDecompressionState.BZ_X_CODING_3:
			forceLabel = s.state;
			goto STATE_BZ_X_CODING_1;

		case BZLib.BZDecompressionState.BZ_X_MTF_1:
		case BZLib.BZDecompressionState.BZ_X_MTF_2:
			forceLabel = s.state;
			goto STATE_BZ_X_MTF_1;

		case BZLib.BZDecompressionState.BZ_X_MTF_3:
		case BZLib.BZDecompressionState.BZ_X_MTF_4:
		case BZLib.BZDecompressionState.BZ_X_MTF_5:
		case BZLib.BZDecompressionState.BZ_X_MTF_6:
			forceLabel = s.state;
			goto STATE_BZ_X_MTF_3;

		case BZLib.BZDecompressionState.BZ_X_ENDHDR_2:
			goto STATE_BZ_X_ENDHDR_2;

		case BZLib.BZDecompressionState.BZ_X_ENDHDR_3:
			goto STATE_BZ_X_ENDHDR_3;

		case BZLib.BZDecompressionState.BZ_X_ENDHDR_4:
			goto STATE_BZ_X_ENDHDR_4;

		case BZLib.BZDecompressionState.BZ_X_ENDHDR_5:
			goto STATE_BZ_X_ENDHDR_5;

		case BZLib.BZDecompressionState.BZ_X_ENDHDR_6:
			goto STATE_BZ_X_ENDHDR_6;

		case BZLib.BZDecompressionState.BZ_X_CCRC_1:
			goto STATE_BZ_X_CCRC_1;

		case BZLib.BZDecompressionState.BZ_X_CCRC_2:
			goto STATE_BZ_X_CCRC_2;

		case BZLib.BZDecompressionState.BZ_X_CCRC_3:
			goto STATE_BZ_X_CCRC_3;

		case BZLib.BZDecompressionState.BZ_X_CCRC_4:
			goto STATE_BZ_X_CCRC_4;
	}

	/*--- Header decoding. ---*/

STATE_BZ_X_MAGIC_1:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_MAGIC_1, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != (byte)'B') 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR_MAGIC;
		goto save_state_and_return;
	}

STATE_BZ_X_MAGIC_2:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_MAGIC_2, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != (byte)'Z') 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR_MAGIC;
		goto save_state_and_return;
	}

STATE_BZ_X_MAGIC_3:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_MAGIC_3, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != (byte)'h') 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR_MAGIC;
		goto save_state_and_return;
	}

STATE_BZ_X_MAGIC_4:
	if (!GET_BITS(aVars, BZLib.BZDecompressionState.BZ_X_MAGIC_4, ref s.blockSize100k, 8, ref s)) goto save_state_and_return;

	// The fourth header byte is read as 8 raw bits and must be an ASCII digit from '1' to '9',
	// that is 49 to 57.
	if (s.blockSize100k < 49 || s.blockSize100k > 57)
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR_MAGIC;
		goto save_state_and_return;
	}

	// Converts the digit to its value, so '9' (57) becomes 9 and a block holds at most 9 * 100000
	// = 900000 symbols.
	s.blockSize100k -= '0';
	if (s.smallDecompress) 
	{
		// Small mode keeps 16 bits per slot in ll16 plus a 4-bit nibble per slot in ll4, packed
		// two per byte; adding 1 before halving rounds up for odd counts.
		s.ll16 = new ushort[s.blockSize100k * 100000];
		s.ll4 = new byte[(1 + s.blockSize100k * 100000) >> 1];
		if (s.ll16 == null || s.ll4 == null) 
		{
			aVars.retVal = BZLib.BZReturnValue.BZ_MEM_ERROR;
            goto save_state_and_return;
		}
	} 
	else 
	{
		// Fast mode uses one uint per slot: the low 8 bits take the decoded byte, and the upper 24
		// bits later take the inverse-transform link.
		s.tt = new uint[s.blockSize100k * 100000];
		if (s.tt == null) 
		{
			aVars.retVal = BZLib.BZReturnValue.BZ_MEM_ERROR;
            goto save_state_and_return;
		}
	}


STATE_BZ_X_BLKHDR_1:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_BLKHDR_1, ref uuu, ref s)) goto save_state_and_return;
	
	/* This is a special case for decompression of concatenated .bz2 files.
           The worry is that a block header might not appear on a byte boundary.
           If the first block header does not appear on a byte boundary then
           this test will fail due to garbage in the uppermost 8-s.bsLive
           bits. These bits are cleared at the end of decompression of the
           last block, but this code is placed at the start of the next block.
           bsLive will still be > 8 if the last block has the the wrong CRC because
           this condition causes an exit from the loop containing this state*/
	if (s.bSmallSig == 0) 
	{
		/* Normal decompression: stream starts with byte 0x31 == '1' */
		switch (uuu) 
		{
			case 0x17:
				goto STATE_BZ_X_ENDHDR_2;

			case 0x31:
				goto STATE_BZ_X_BLKHDR_2;

			default:
				aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
				goto save_state_and_return;
		}
	}

	/* Small decompression: stream starts with byte 0x17 or 0x31.
         We check for, and return, the end of data magic. */
	if (uuu == 0x17) 
	{
		// No combined CRC bytes are read on this path, so the stored value is zeroed before
		// BZ_STREAM_END is returned.
		s.storedCombinedCRC = 0;
		goto STATE_BZ_X_FINISHED_BLOCK;
	}

	/* Small decompression: 0x31 is a block signature, the rest of the header is skipped */
	if (uuu == 0x31)
		goto STATE_BZ_X_RANDBIT;

	aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
	goto save_state_and_return;

STATE_BZ_X_BLKHDR_2:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_BLKHDR_2, ref uuu, ref s)) goto save_state_and_return;

	/* Check the second byte of the block signature */
	if (uuu != 0x41) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

STATE_BZ_X_BLKHDR_3:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_BLKHDR_3, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != 0x59) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

STATE_BZ_X_BLKHDR_4:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_BLKHDR_4, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != 0x26) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

STATE_BZ_X_BLKHDR_5:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_BLKHDR_5, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != 0x53) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

STATE_BZ_X_BLKHDR_6:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_BLKHDR_6, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != 0x59) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

	s.currBlockNo++;
	if (s.verbosity >= 2) BZLibCommon.VPrintf("\n    [{0}: huff+mtf ", new object[] { s.currBlockNo } );



	// Cleared once before the four byte reads; a resume jumps to BCRC_2 through BCRC_4, past this
	// line, so the partly built value survives. For example, the bytes 0x12, 0x34, 0x56, 0x78
	// shift in big-endian to 0x12345678.
	s.storedBlockCRC = 0;

STATE_BZ_X_BCRC_1:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_BCRC_1, ref uuu, ref s)) goto save_state_and_return;
	
	s.storedBlockCRC = (s.storedBlockCRC << 8) | (uint)uuu;

STATE_BZ_X_BCRC_2:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_BCRC_2, ref uuu, ref s)) goto save_state_and_return;
	
	s.storedBlockCRC = (s.storedBlockCRC << 8) | (uint)uuu;

STATE_BZ_X_BCRC_3:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_BCRC_3, ref uuu, ref s)) goto save_state_and_return;
	
	s.storedBlockCRC = (s.storedBlockCRC << 8) | (uint)uuu;

STATE_BZ_X_BCRC_4:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_BCRC_4, ref uuu, ref s)) goto save_state_and_return;
	
	s.storedBlockCRC = (s.storedBlockCRC << 8) | (uint)uuu;

// A single bit; when it is nonzero, the randomisation mask is applied to the first byte during
// setup at the end of the block.
STATE_BZ_X_RANDBIT:
	if (GET_BITS(aVars, BZLib.BZDecompressionState.BZ_X_RANDBIT, ref s.blockRandomised, 1, ref s) == false) goto save_state_and_return;

	// origPtr is a 24-bit big-endian value built from three bytes, and it is reset here for the
	// same resume reason as the block CRC.
	s.origPtr = 0;
STATE_BZ_X_ORIGPTR_1:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_ORIGPTR_1, ref uuu, ref s)) goto save_state_and_return;
	
	s.origPtr = (s.origPtr << 8) | (int)uuu;

STATE_BZ_X_ORIGPTR_2:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_ORIGPTR_2, ref uuu, ref s)) goto save_state_and_return;

	s.origPtr = (s.origPtr << 8) | (int)uuu;

STATE_BZ_X_ORIGPTR_3:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_ORIGPTR_3, ref uuu, ref s)) goto save_state_and_return;

	s.origPtr = (s.origPtr << 8) | (int)uuu;

	if (s.origPtr < 0)
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

	// This first bound allows a slack of 10 over the block capacity; the exact check against
	// nblock follows at END_OF_BLOCK, once the real block length is known.
	if (s.origPtr > 10 + 100000 * s.blockSize100k) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

	/*--- Receive the mapping table ---*/
STATE_BZ_X_MAPPING_1:
	i = 0;

	// Sixteen bits say which 16-value ranges of byte values occur. On a resume, forceLabel
	// restores i so that bits already read are not read again.
	for (; i < 16; i++) 
	{
		if ((forceLabel == BZLib.BZDecompressionState.BZ_X_MAPPING_1)) 
		{
			i = s.save_i;
			forceLabel = BZLib.BZDecompressionState.None;
		}
		if (!GET_BIT(aVars, BZLib.BZDecompressionState.BZ_X_MAPPING_1, ref uuu, ref s))
			goto save_state_and_return;

		if (uuu == 1)
			s.inUse16[i] = true;
		else s.inUse16[i] = false;
	}

	// inUse is cleared after the range bits and before MAPPING_2, so a resume straight into
	// MAPPING_2 keeps the flags it has already set.
	i = 0;
	for (; i < 256; i++) s.inUse[i] = false;

STATE_BZ_X_MAPPING_2:
	i = 0;
	// For each flagged range, 16 more bits flag single byte values, each being i * 16 + j; for
	// example, range 6 with bit 1 marks value 97. On a resume, forceLabel forces entry into the
	// inner loop even if range 0 is unflagged, and then restores i and j.
	for (; i < 16; i++)
		if (s.inUse16[i] || (forceLabel == BZLib.BZDecompressionState.BZ_X_MAPPING_2)) 
		{
			j = 0;
			for (; j < 16; j++) 
			{
				if ((forceLabel == BZLib.BZDecompressionState.BZ_X_MAPPING_2)) 
				{
					i = s.save_i;
					j = s.save_j;
					forceLabel = BZLib.BZDecompressionState.None;
				}
				if (!GET_BIT(aVars, BZLib.BZDecompressionState.BZ_X_MAPPING_2, ref uuu, ref s))
					goto save_state_and_return;
				if (uuu == 1)
					s.inUse[i * 16 + j] = true;
			}
		}

	// makeMaps_d compacts the flags into seqToUnseq; an empty map is a data error because no byte
	// could be produced.
	makeMaps_d(ref s);
	if (s.nInUse == 0) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}
	// The alphabet holds the two run symbols 0 and 1, the MTF positions 1 to nInUse-1 as symbols 2
	// to nInUse, and end-of-block as nInUse+1.
	alphaSize = s.nInUse + 2;

	/*--- Now the selectors ---*/
STATE_BZ_X_SELECTOR_1:
	if (!GET_BITS(aVars, BZLib.BZDecompressionState.BZ_X_SELECTOR_1, ref nGroups, 3, ref s))
		goto save_state_and_return;

	// The group count is a 3-bit value accepted from 2 to 6; the 15-bit selector count read next
	// must be at least 1.
	if (nGroups < 2 || nGroups > 6) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}
	
STATE_BZ_X_SELECTOR_2:
	if (!GET_BITS(aVars, BZLib.BZDecompressionState.BZ_X_SELECTOR_2, ref aVars.nSelectors, 15, ref s))
		goto save_state_and_return;

	if (aVars.nSelectors < 1) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

STATE_BZ_X_SELECTOR_3:
	i = 0;
	// Each selector is a unary code: the number of 1 bits before a 0 gives its MTF index, so the
	// bits 1, 1, 0 give j = 2. Reading nGroups ones without a 0 is a data error.
	for (; i < aVars.nSelectors; i++) 
	{
		j = 0;
		do 
		{
			if ((forceLabel == BZLib.BZDecompressionState.BZ_X_SELECTOR_3)) 
			{
				i = s.save_i;
				j = s.save_j;
				forceLabel = BZLib.BZDecompressionState.None;
			}
			if (!GET_BIT(aVars, BZLib.BZDecompressionState.BZ_X_SELECTOR_3, ref uuu, ref s))
				goto save_state_and_return;
			if (uuu == 0)
				goto SELECTOR_FOUND;
		} while (++j < nGroups);
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
		SELECTOR_FOUND:
		if (i < s.selectorMtf.Length)
			s.selectorMtf[i] = (byte)j;
	}

	if (aVars.nSelectors > s.selectorMtf.Length)
		aVars.nSelectors = s.selectorMtf.Length;
	if (aVars.nSelectors > s.selector.Length)
		aVars.nSelectors = s.selector.Length;

	byte[] pos = new byte[BZLib.BZLIB_CONSTS.BZ_N_GROUPS];

	/*--- Undo the MTF values for the selectors. ---*/
	{
		byte v=0;
		byte tmp;
		
		// Undoes the selector MTF: pos starts as 0 to nGroups-1, and each index moves that entry
		// to the front. With pos = [0,1,2] and index 2, tmp = 2, pos becomes [2,0,1] and
		// selector[i] = 2.
		for (v = 0; v < nGroups; v++) pos[v] = v;

		i = 0;
		for (; i < aVars.nSelectors; i++) 
		{
			v = s.selectorMtf[i];
			tmp = (pos[v]);
			for (; v > 0; v--) pos[v] = pos[v - 1];
			pos[0] = tmp;
			s.selector[i] = tmp;
		}
	}

	/*--- Now the coding tables ---*/
STATE_BZ_X_CODING_1:
	t = 0;
	// Each table starts with a 5-bit length in curr. Then, for each symbol, a 0 bit stores curr,
	// the bits 1,0 add one and the bits 1,1 subtract one, and curr must stay from 1 to 20.
	// Example: curr = 5 with bits 1,0,1,0,0 stores 7.
	for (; t < nGroups; t++) 
	{
		if ((forceLabel == BZLib.BZDecompressionState.BZ_X_CODING_1)) 
		{
			t = s.save_t;
			forceLabel = BZLib.BZDecompressionState.None;
		}
		// After a resume into CODING_2 or CODING_3, forceLabel is still set here, so the 5-bit
		// read is skipped and control goes through CODING_NEXT_SYMBOL to the interrupted bit read,
		// where t and i are restored.
		if (forceLabel == BZLib.BZDecompressionState.None && !GET_BITS(aVars, BZLib.BZDecompressionState.BZ_X_CODING_1, ref curr, 5, ref s))
			goto save_state_and_return;
		i = 0;
		goto CODING_NEXT_SYMBOL;
STATE_BZ_X_CODING_2:
		if ((forceLabel != BZLib.BZDecompressionState.BZ_X_CODING_3)) 
		{
			if (curr < 1 || curr > 20) 
			{
				aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
				goto save_state_and_return;
			}
			if (forceLabel == BZLib.BZDecompressionState.BZ_X_CODING_2) 
			{
				t = s.save_t;
				i = s.save_i;
				forceLabel = BZLib.BZDecompressionState.None;
			}
			if (GET_BIT(aVars, BZLib.BZDecompressionState.BZ_X_CODING_2, ref uuu, ref s) == false)
				goto save_state_and_return;		
			if (uuu != 0)
				goto STATE_BZ_X_CODING_3;
			goto CODING_STORE_LENGTH;
		}
		// Reached only when resuming in CODING_3: t and i come from the save fields, and curr
		// already holds its restored value, before the interrupted bit is read again.
		t = s.save_t;
		i = s.save_i;
		forceLabel = BZLib.BZDecompressionState.None;
		STATE_BZ_X_CODING_3:
		if (!GET_BIT(aVars, BZLib.BZDecompressionState.BZ_X_CODING_3, ref uuu, ref s))
			goto save_state_and_return;
		if (uuu == 0) 
		{
			curr++;
			goto STATE_BZ_X_CODING_2;
		}
		curr--;
		goto STATE_BZ_X_CODING_2;
	CODING_STORE_LENGTH:
		s.len[t][i] = (byte)curr;
		i++;
		CODING_NEXT_SYMBOL:
		if (i < alphaSize)
			goto STATE_BZ_X_CODING_2;
	}

	/*--- Create the Huffman decoding tables ---*/
	int minLen, maxLen;
	t = 0;
	// The shortest and longest code lengths of each table are passed to the decode-table builder.
	// minLens keeps the shortest, because GET_MTF_VAL starts each code with that many bits.
	for (; t < nGroups; t++) 
	{
		minLen = 32;
		maxLen = 0;
		i = 0;
		for (; i < alphaSize; i++) 
		{
			if (s.len[t][i] > maxLen) maxLen = s.len[t][i];
			if (s.len[t][i] < minLen) minLen = s.len[t][i];
		}

		Huffman.BZ2_hbCreateDecodeTables(ref s.limit[t], ref s.m_base[t], ref s.perm[t], ref s.len[t], minLen, maxLen, alphaSize);
		s.minLens[t] = minLen;
	}


	/*--- Now the MTF values ---*/

	EOB = s.nInUse + 1;
	nblockMAX = 100000 * s.blockSize100k;
	// groupNo starts at -1 and groupPos at 0, so the first GET_MTF_VAL call advances to group 0
	// and loads its table.
	aVars.groupNo = -1;
	aVars.groupPos = 0;

	/*-- MTF init --*/
	{
		int ii;
		int kk;
		int jj;

		// unzftab counts how often each output byte value occurs and later becomes the cumulative
		// table cftab.
		for (i = 0; i <= 255; i++) s.unzftab[i] = 0;

		/*-- Initialise the decoding table, filled from the top down. --*/
		ii = 4095;
		// Fills mtfa from index 4095 downward with MTFL_SIZE lists of MTFL_SIZE entries. List kk
		// holds the values kk*MTFL_SIZE upward in order, and mtfbase[kk] records its start. Free
		// space stays below list 0, so insertions at the front do not shift the whole table.
		kk = BZLib.BZLIB_CONSTS.MTFL_SIZE - 1;
		while (kk >= 0) 
		{
			for (jj = BZLib.BZLIB_CONSTS.MTFL_SIZE - 1; jj >= 0; jj--) 
			{
				s.mtfa[ii] = (byte)(kk * BZLib.BZLIB_CONSTS.MTFL_SIZE + jj);
				ii--;
			}
			s.mtfbase[kk] = ii + 1;
			kk--;
		}
	}
	/*-- end MTF init --*/

	nblock = 0;

STATE_BZ_X_MTF_1:
	if (!GET_MTF_VAL(aVars, ref forceLabel, BZLib.BZDecompressionState.BZ_X_MTF_1, BZLib.BZDecompressionState.BZ_X_MTF_2, ref nextSym, ref s))
		goto save_state_and_return;

STATE_BZ_X_MTF_3:
	while (true) 
	{
		// EOB ends the block; otherwise, symbols 0 and 1 begin a run and higher symbols are MTF
		// positions. On a resume, forceLabel overrides this choice: MTF_3 or MTF_4 return to the
		// run loop, and MTF_5 or MTF_6 to the symbol branch.
		if (nextSym == EOB)
			goto END_OF_BLOCK;

		if ((forceLabel != BZLib.BZDecompressionState.BZ_X_MTF_5)) 
		{
			switch (nextSym) 
			{
				case 0:
				case 1:
					goto DECODE_RUN;

				default:
					break;
			}
		}

		if (forceLabel != BZLib.BZDecompressionState.BZ_X_MTF_3 && forceLabel != BZLib.BZDecompressionState.BZ_X_MTF_4)
			goto DECODE_SYMBOL;

DECODE_RUN:
		if ((forceLabel == BZLib.BZDecompressionState.None)) 
		{
			// es and N are reset only at the start of a run, not on a resume. The length is
			// bijective base 2: symbol 0 adds N, symbol 1 adds 2N, and N doubles each step.
			// Example: symbols 1 then 0 give es = -1 + 2 + 2 = 3, and the es++ after the loop
			// makes 4 copies.
			es = -1;
			N = 1;
		}
		do 
		{
			if ((forceLabel == BZLib.BZDecompressionState.None)) 
			{
				switch (nextSym) 
				{
					case 0:
						es += N;
						break;

					case 1:
						es += 2 * N;
						break;
				}
				N *= 2;
				// The run is already at least N - 1 long, so a larger N cannot fit in the block.
				if (N > nblockMAX + 1) 
				{
					aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
					goto save_state_and_return;
				}
			}

			if (!GET_MTF_VAL(aVars, ref forceLabel, BZLib.BZDecompressionState.BZ_X_MTF_3, BZLib.BZDecompressionState.BZ_X_MTF_4, ref nextSym, ref s))
				goto save_state_and_return;
		} while (nextSym == 0 || nextSym == 1);

		es++;
		// The repeated byte is the one at the front of MTF list 0, mapped back through seqToUnseq,
		// and its count rises by the whole run length.
		uc = (byte)s.seqToUnseq[(int)s.mtfa[s.mtfbase[0]]];
		s.unzftab[uc] += es;

		if (s.smallDecompress) 
		{
			for (; es > 0; es--) 
			{
				// Each copy checks the remaining capacity, so a run longer than the space left is
				// a data error.
				if (nblock >= nblockMAX) 
				{
					aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
					goto save_state_and_return;
				}
				s.ll16[nblock] = (ushort)uc;
				nblock++;
			}
		} 
		else 
		{
			for (; es > 0; es--) 
			{
				if (nblock >= nblockMAX) 
				{
					aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
					goto save_state_and_return;
				}
				s.tt[nblock] = (uint)uc;
				nblock++;
			}
		}
		continue;

DECODE_SYMBOL:
		if (forceLabel == BZLib.BZDecompressionState.None) 
		{
			if (nblock >= nblockMAX) 
			{
				aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
				goto save_state_and_return;
			}
			// nextSym is at least 2 here, so nn is an MTF position of at least 1.
			uint nn = (uint)(nextSym - 1);
			int pp;

			// A position inside list 0 is moved to the front by shifting that list, four entries
			// per step and then one at a time.
			if (nn < BZLib.BZLIB_CONSTS.MTFL_SIZE)
			{
				pp = s.mtfbase[0];
				uc = s.mtfa[pp + nn];
				while (nn > 3)
				{
					int z = (int)(pp + nn);
					s.mtfa[(z)] = s.mtfa[(z) - 1];
					s.mtfa[(z) - 1] = s.mtfa[(z) - 2];
					s.mtfa[(z) - 2] = s.mtfa[(z) - 3];
					s.mtfa[(z) - 3] = s.mtfa[(z) - 4];
					nn -= 4;
				}
				while (nn > 0)
				{
					s.mtfa[(pp + nn)] = s.mtfa[(pp + nn) - 1]; nn--;
				}
				s.mtfa[pp] = uc;
			}
			else 
			{
				/* general case */
				int lno = (int)(nn / BZLib.BZLIB_CONSTS.MTFL_SIZE);
				// For a deeper position, the byte is removed from list lno and that list is
				// shifted. Each list from lno down to 1 then moves its start back one slot and
				// takes the last entry of the list before it. Finally, list 0 moves its start back
				// one slot to take the byte at its front.
				int off = (int)(nn % BZLib.BZLIB_CONSTS.MTFL_SIZE);
				pp = s.mtfbase[lno] + off;
				uc = s.mtfa[pp];
				while (pp > s.mtfbase[lno]) 
				{
					s.mtfa[pp] = s.mtfa[(pp) - 1]; pp--;
				};
				s.mtfbase[lno]++;
				while (lno > 0) 
				{
					s.mtfbase[lno]--;
					s.mtfa[s.mtfbase[lno]] = s.mtfa[s.mtfbase[lno - 1] + BZLib.BZLIB_CONSTS.MTFL_SIZE - 1];
					lno--;
				}
				s.mtfbase[0]--;
				s.mtfa[s.mtfbase[0]] = uc;
				// When list 0 reaches index 0, there is no free space below it, so all lists are
				// copied back to the top of mtfa, from index 4095 down, and mtfbase is rebuilt.
				if (s.mtfbase[0] == 0) 
				{
					int ii = 4095;
					int kk = BZLib.BZLIB_CONSTS.MTFL_SIZE - 1;
					int jj;

					while (kk >= 0) 
					{
						for (jj = BZLib.BZLIB_CONSTS.MTFL_SIZE - 1; jj >= 0; jj--) 
						{
							s.mtfa[ii] = s.mtfa[s.mtfbase[kk] + jj];
							ii--;
						}
						s.mtfbase[kk] = ii + 1;
						kk--;
					}
				}
			}

			// The byte is counted and stored as its real value, not as its index in the map.
			s.unzftab[s.seqToUnseq[uc]]++;

			if (s.smallDecompress) s.ll16[nblock] = (ushort)s.seqToUnseq[uc];
			else s.tt[nblock] = (uint)s.seqToUnseq[uc];
			nblock++;
		}

		// A failed read ends the loop with retVal as GET_MTF_VAL left it: BZ_OK when input ran
		// out, or a data error.
		if (!GET_MTF_VAL(aVars, ref forceLabel, BZLib.BZDecompressionState.BZ_X_MTF_5, BZLib.BZDecompressionState.BZ_X_MTF_6, ref nextSym, ref s)) break;
	}
	goto save_state_and_return;

END_OF_BLOCK:

	/* Now we know what nblock is, we can do a better sanity
         check on s->origPtr.
      */
	if (s.origPtr < 0 || s.origPtr >= nblock) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

	// The block is complete: the output counters and the block CRC are reset, and state becomes
	// BZ_X_OUTPUT before the inverse transform is prepared.
	s.state_out_len = 0;
	s.state_out_ch = 0;
	CRCTable.BZ_INITIALISE_CRC(ref s.calculatedBlockCRC);
	s.state = BZLib.BZDecompressionState.BZ_X_OUTPUT;
	if (s.verbosity >= 2) BZLibCommon.VPrintf("rt+rld", new object[] { } );

	{
		/*-- Set up cftab to facilitate generation of T^(-1) --*/
		s.cftab[0] = 0;
		i = 1;
		// cftab[c] becomes the count of bytes smaller than c, so cftab[256] equals nblock.
		// Example: the bytes b, a, b give cftab['a'] = 0, cftab['b'] = 1, and 3 from 'c' onward.
		for (; i <= 256; i++) s.cftab[i] = s.unzftab[i - 1];
		i = 1;
		for (; i <= 256; i++) s.cftab[i] += s.cftab[i - 1];

		if (s.smallDecompress) 
		{
			/*-- Make a copy of cftab, used in generation of T --*/
			i = 0;
			for (; i <= 256; i++) s.cftabCopy[i] = s.cftab[i];

			/*-- compute the T vector --*/
			i = 0;
			// T[i] is the sorted position of byte i, taken from the next free slot for its value
			// in cftabCopy and stored through SET_LL.
			for (; i < nblock; i++) 
			{
				uc = (byte)(s.ll16[i]);
				BZLib.SET_LL(ref s, i, s.cftabCopy[uc]);
				s.cftabCopy[uc]++;
			}

			/*-- Compute T^(-1) by pointer reversal on T --*/
			i = s.origPtr;
			// Follows the chain of links from origPtr, writing into each slot the index it was
			// reached from, until the chain returns to origPtr; this reverses T into its inverse
			// in place.
			j = (int)BZLib.GET_LL(ref s, (uint)i);
			do 
			{
				t = (int)BZLib.GET_LL(ref s, (uint)j);
				BZLib.SET_LL(ref s, j, i);
				i = j;
				j = t;
			} while (i != s.origPtr);

			// Decoding starts at origPtr, and the first byte is fetched into k0 now; for a
			// randomised block, the mask is initialised, advanced and XORed into it.
			s.tPos = (uint)s.origPtr;
			s.nblock_used = 0;
			if (s.blockRandomised != 0) 
			{
				RandTable.BZ_RAND_INIT_MASK(ref s);
				BZLib.BZ_GET_SMALL(ref s, ref s.k0);
				s.nblock_used += 1;
				RandTable.BZ_RAND_UPD_MASK(ref s);
				s.k0 ^= RandTable.BZ_RAND_MASK(ref s);
			} 
			else 
			{
				BZLib.BZ_GET_SMALL(ref s, ref s.k0);
				s.nblock_used += 1;
			}

		} 
		else 
		{
			/*-- compute the T^(-1) vector --*/
			i = 0;

			for (; i < nblock; i++) 
			{
				// Writes i into the upper 24 bits of the slot that cftab gives for byte i, while
				// each slot keeps its own byte in the low 8 bits. With the bytes b, a, b, i = 0
				// goes to slot 1, i = 1 goes to slot 0 and i = 2 goes to slot 2.
				uc = (byte)(s.tt[i] & 0xff);
				s.tt[s.cftab[uc]] |= ((uint)i << 8);
				s.cftab[uc]++;
			}

			// The walk begins at the link stored in the slot at origPtr.
			s.tPos = s.tt[s.origPtr] >> 8;
			s.nblock_used = 0;
			if (s.blockRandomised != 0) 
			{
				RandTable.BZ_RAND_INIT_MASK(ref s);
				BZLib.BZ_GET_FAST(ref s, ref s.k0);
				s.nblock_used += 1;
				RandTable.BZ_RAND_UPD_MASK(ref s);
				s.k0 ^= RandTable.BZ_RAND_MASK(ref s);
			} 
			else 
			{
				BZLib.BZ_GET_FAST(ref s, ref s.k0);
				s.nblock_used += 1;
			}

		}
	}

	// One block is decoded: BZ_OK is returned, with the block length and the links saved for
	// output.
	aVars.retVal = BZLib.BZReturnValue.BZ_OK;
	goto save_state_and_return;

STATE_BZ_X_ENDHDR_2:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_ENDHDR_2, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != 0x72) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

STATE_BZ_X_ENDHDR_3:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_ENDHDR_3, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != 0x45) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

STATE_BZ_X_ENDHDR_4:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_ENDHDR_4, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != 0x38) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

STATE_BZ_X_ENDHDR_5:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_ENDHDR_5, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != 0x50) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

STATE_BZ_X_ENDHDR_6:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_ENDHDR_6, ref uuu, ref s)) goto save_state_and_return;
	
	if (uuu != 0x90) 
	{
		aVars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		goto save_state_and_return;
	}

	// The combined CRC is read big-endian from four bytes like the block CRC, and it is reset
	// first so that a resume keeps the partial value.
	s.storedCombinedCRC = 0;
STATE_BZ_X_CCRC_1:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_CCRC_1, ref uuu, ref s)) goto save_state_and_return;
	
	s.storedCombinedCRC = (s.storedCombinedCRC << 8) | (uint)uuu;

STATE_BZ_X_CCRC_2:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_CCRC_2, ref uuu, ref s)) goto save_state_and_return;
	
	s.storedCombinedCRC = (s.storedCombinedCRC << 8) | (uint)uuu;

STATE_BZ_X_CCRC_3:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_CCRC_3, ref uuu, ref s)) goto save_state_and_return;
	
	s.storedCombinedCRC = (s.storedCombinedCRC << 8) | (uint)uuu;

STATE_BZ_X_CCRC_4:
	if (!GET_UCHAR(aVars, BZLib.BZDecompressionState.BZ_X_CCRC_4, ref uuu, ref s)) goto save_state_and_return;
	
	s.storedCombinedCRC = (s.storedCombinedCRC << 8) | (uint)uuu;

STATE_BZ_X_FINISHED_BLOCK:
	aVars.retVal = BZLib.BZReturnValue.BZ_STREAM_END;

// Every path out passes here, so all locals, including those in aVars, are written back to DState
// for the next call to resume with.
save_state_and_return:
	s.save_i = i;
	s.save_j = j;
	s.save_t = t;
	s.save_alphaSize = alphaSize;
	s.save_nGroups = nGroups;
	s.save_nSelectors = aVars.nSelectors;
	s.save_EOB = EOB;
	s.save_groupNo = aVars.groupNo;
	s.save_groupPos = aVars.groupPos;
	s.save_nextSym = nextSym;
	s.save_nblockMAX = nblockMAX;
	s.save_nblock = nblock;
	s.save_es = es;
	s.save_N = N;
	s.save_curr = curr;
	s.save_zt = aVars.zt;
	s.save_zn = aVars.zn;
	s.save_zvec = aVars.zvec;
	s.save_zj = aVars.zj;
	s.save_gSel = aVars.gSel;
	s.save_gMinlen = aVars.gMinlen;
	s.save_gLimit = aVars.gLimit;
	s.save_gBase = aVars.gBase;
	s.save_gPerm = aVars.gPerm;

	return aVars.retVal;
}



static internal void makeMaps_d(ref BZLib.DState s)
{
	// Lists every flagged byte value in ascending order; for example, flags at 97 and 99 give
	// seqToUnseq[0] = 97, seqToUnseq[1] = 99 and nInUse = 2.
	s.nInUse = 0;

	for (int i = 0; i < 256; i++)

		if (s.inUse[i]) 
		{
			s.seqToUnseq[s.nInUse] = (byte)i;
			s.nInUse++;
		}
}

/*---------------------------------------------*/
/*--
  These macros get some bits from the input stream,
  into an intermediate variable, bsLive.  bsLive
  should be at least 25 or so on entry, and after
  the call at least 8 will be left.  Other than that,
  no constraints on the value of bsLive.
--*/
static bool GET_BITS(Variables vars, BZLib.BZDecompressionState state, ref int vvv, int nnn, ref BZLib.DState s)

{
	// Records the state before reading, so an early return leaves the label to resume at.
	s.state = state;
	while (true) {
		if (s.bsLive >= nnn)
		{
			// Takes the top nnn of the bsLive valid low bits. Example: bsLive = 8 holding 10110110
			// with nnn = 3 gives 101 = 5 and leaves bsLive = 5.
			vvv = (int)(((s.bsBuff >> (s.bsLive - nnn)) & ((1 << nnn) - 1)));
			s.bsLive -= nnn;
			break;
		}
		// On empty input, the bits already in bsBuff stay, so the retried call continues where
		// this one stopped.
		if (s.strm.avail_in == 0) 
		{
			vars.retVal = BZLib.BZReturnValue.BZ_OK;
			return false;
		}

		// Each new byte enters at the low end of bsBuff, while the stream's index, remaining count
		// and running total advance together.
		s.bsBuff = (s.bsBuff << 8) | ((uint)(s.strm.next_in[s.strm.next_in_index]));
		s.bsLive += 8;
		s.strm.next_in_index++;
		s.strm.avail_in--;
		s.strm.total_in++;
	};
	return true;
}



/*---------------------------------------------*/
/*--
  Get next byte from input bitstream, storing it in
  uuu.  GET_UCHAR may require reading in more
  input data, hence set the decompress state to be st
  before proceeding.

  At the end of input stream, returns false
  with retVal == BZ_OK.
--*/
static bool GET_UCHAR(Variables vars, BZLib.BZDecompressionState state, ref byte uuu, ref BZLib.DState s) {
    int vvv = 0;
    bool ret = GET_BITS(vars, state, ref vvv, 8, ref s);
    uuu = (byte)vvv;
    return ret;
}

/*--
  Macro version of GET_BITS, specialised for the case vvv is
  only to receive a single bit
--*/
static bool GET_BIT(Variables vars, BZLib.BZDecompressionState state, ref byte uuu, ref BZLib.DState s) {
    int vvv = 0;
    bool ret = GET_BITS(vars, state, ref vvv, 1, ref s);
    uuu = (byte)vvv;
    return ret;
}

/// <summary>
/// Decodes one Huffman symbol with the table of the current group of BZ_G_SIZE symbols; label1 and
/// label2 are the resume states for the first read of gMinlen bits and for each extra bit.
/// </summary>
static bool GET_MTF_VAL(Variables vars, ref BZLib.BZDecompressionState forceLabel, BZLib.BZDecompressionState label1, BZLib.BZDecompressionState label2, ref int lval, ref BZLib.DState s) {
    if (forceLabel == BZLib.BZDecompressionState.None)
    {
	    // When a group is used up, the next selector picks the table; running past nSelectors is a
	    // data error.
	    if (vars.groupPos == 0) 
	    {
		    vars.groupNo++;
		    if (vars.groupNo >= vars.nSelectors) 
		    {
			    vars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
			    return false;
		    }
		    vars.groupPos = BZLib.BZLIB_CONSTS.BZ_G_SIZE;
		    vars.gSel = s.selector[vars.groupNo];
		    vars.gMinlen = s.minLens[vars.gSel];
		    vars.gLimit = s.limit[vars.gSel];
		    vars.gPerm = s.perm[vars.gSel];
		    vars.gBase = s.m_base[vars.gSel];
	    }
	    vars.groupPos--;
        vars.zn = vars.gMinlen;
    }

    // On a resume at label1, the group step is skipped and the first read is retried; on a resume
    // at label2, both are skipped.
    if (forceLabel == BZLib.BZDecompressionState.None || forceLabel == label1)
    {
        forceLabel = BZLib.BZDecompressionState.None;
        if (!GET_BITS(vars, label1, ref vars.zvec, vars.zn, ref s)) return false;
    }

    while (true)
    {
        // The code is complete once zvec is within gLimit for its length zn; otherwise one more
        // bit is appended, up to 20 bits. On a label2 resume, the first limit test is skipped so
        // that the interrupted bit is read first.
        if (forceLabel == BZLib.BZDecompressionState.None)
	    {
		    if (vars.zn > 20) 
		    {
			    vars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
			    return false;
		    }
		    if (vars.zvec <= vars.gLimit[vars.zn])
			    break;
		    vars.zn++;
	    }

        if (forceLabel != BZLib.BZDecompressionState.None && forceLabel != label2)
            return false;

        forceLabel = BZLib.BZDecompressionState.None;
        if (!GET_BITS(vars, label2, ref vars.zj, 1, ref s)) return false;
	    vars.zvec = (vars.zvec << 1) | vars.zj;
    }

	// zvec - gBase[zn] is the index into gPerm, and an out-of-range value is a data error.
	if (vars.zvec - vars.gBase[vars.zn] < 0 || vars.zvec - vars.gBase[vars.zn] >= BZLib.BZLIB_CONSTS.BZ_MAX_ALPHA_SIZE)
	{
		vars.retVal = BZLib.BZReturnValue.BZ_DATA_ERROR;
		return false;
	}
	lval = vars.gPerm[vars.zvec - vars.gBase[vars.zn]];
	return true;
}
}
} // namespace Xceed.Compression.CompressionEngine.Managed
