/*
 * Encodes one block of a BZLib.EState into the compressed bit stream. BZ2_compressBlock finalises
 * and combines the CRCs, calls BlockSort, and writes the stream header on block 1 and a block
 * header. It then calls generateMTFValues, which turns the sorted block into move-to-front symbols
 * with run-coded zeros and counts them in mtfFreq, and sendMTFValues, which builds Huffman tables
 * from those counts and writes tables, selectors and codes. Every write goes through bsW, which
 * fills the 32-bit bsBuff from its top and moves whole bytes to zbits at zbits_index + numZ.
 */
using System;

namespace Xceed.Compression.CompressionEngine.Managed
{
	internal class Compress
	{
		private const int BZ_LESSER_ICOST = 0;
		/// <summary>
		/// Initial pseudo-length given to symbols outside a table's starting range, so the first
		/// selection pass strongly favours the table whose range holds a symbol.
		/// </summary>
		private const int BZ_GREATER_ICOST = 15;

		/// <summary>
		/// Empties the bit accumulator; this must run before the first bsW of a stream, because bsW
		/// ORs new bits into whatever bsBuff already holds.
		/// </summary>
		internal static void
		BZ2_bsInitWrite(ref BZLib.EState s)
		{
			s.bsLive = 0;
			s.bsBuff = 0;
		}

		/// <summary>
		/// Flushes all pending bits, including a final partial byte: with bsLive = 3, one byte is
		/// written holding those 3 bits at its top and zeros below, then bsLive becomes -5 and the
		/// loop stops.
		/// </summary>
		internal static void bsFinishWrite(ref BZLib.EState s)
		{
			while (s.bsLive > 0)
			{
				s.zbits.WriteByte(s.zbits_index + s.numZ, (byte)(s.bsBuff >> 24));
				s.numZ++;
				s.bsBuff <<= 8;
				s.bsLive -= 8;
			}
		}

		/// <summary>
		/// Moves whole bytes off the top of bsBuff until fewer than 8 bits are pending, which
		/// leaves room for at least 25 more bits in the 32-bit buffer.
		/// </summary>
		private static void bsNEEDW(Int32 nz, ref BZLib.EState s)
		{
			while (s.bsLive >= 8)
			{
				s.zbits.WriteByte(s.zbits_index + s.numZ, (byte)(s.bsBuff >> 24));
				s.numZ++;
				s.bsBuff <<= 8;
				s.bsLive -= 8;
			}
		}

		internal static void bsW(ref BZLib.EState s, Int32 n, UInt32 v)
		{
			bsNEEDW(n, ref s);
			// New bits go directly below the pending ones: with bsLive = 5 and n = 3, v is shifted
			// left by 24 so it fills bits 26..24. v must fit in n bits, or it would overwrite
			// pending bits.
			s.bsBuff |= (v) << (32 - s.bsLive - n);
			s.bsLive += n;
		}

		/// <summary>
		/// Writes u most significant byte first, as four 8-bit fields.
		/// </summary>
		internal static void bsPutUInt32(ref BZLib.EState s, UInt32 u)
		{
			bsW(ref s, 8, (((u) >> 24) & 0xFF));
			bsW(ref s, 8, (((u) >> 16) & 0xFF));
			bsW(ref s, 8, (((u)>>8) & 0xFF));
			bsW(ref s, 8, (((u)) & 0xFF));
		}

		internal static void bsPutUChar(ref BZLib.EState s, byte c)
		{
			bsW(ref s, 8, c);
		}

		/// <summary>
		/// The running CRC is complemented once at the end of a block, before BZ2_compressBlock
		/// folds blockCRC into combinedCRC.
		/// </summary>
		private static void BZ_FINALISE_CRC(ref UInt32 crcVar)
		{
			crcVar = ~crcVar;
		}


		/// <summary>
		/// Gives each byte value in use a consecutive index, in ascending order: if only bytes 10
		/// and 200 occur, they map to 0 and 1 and nInUse is 2. Entries for unused bytes keep
		/// whatever they held.
		/// </summary>
		internal static void makeMaps_e(ref BZLib.EState s)
		{
			Int32 i;

			s.nInUse = 0;
			for (i = 0; i < 256; i++)
			{
				if (s.inUse[i])
				{
					s.unseqToSeq[i] = (byte)s.nInUse;
					s.nInUse++;
				}
			}
		}

		/// <summary>
		/// Walks the sorted order in arr1 and, for each entry i, reads the block byte at bb[i] - 1,
		/// wrapping to nblock - 1 when bb[i] is 0. It writes one 16-bit symbol per output position
		/// into mtfv.
		/// </summary>
		internal static void generateMTFValues(ref BZLib.EState s)
		{
			byte[] yy = new byte[256];
			UInt32[] bb = s.arr1;
			DataStreamUInt32 blockBytes = s.block;
			DataStreamUInt32 dsMtfv = s.mtfv;

			makeMaps_e(ref s);
			// eob is the end-of-block symbol, one past the largest move-to-front value nInUse.
			// Symbols therefore run from 0 to eob, which is why sendMTFValues uses alphaSize =
			// nInUse + 2.
			Int32 eob = s.nInUse + 1;

			Int32 zPend;
			zPend = 0;
			Int32 mtfvIndex = 0;

			for (Int32 i = 0; i <= eob; i++)
				s.mtfFreq[i] = 0;


			// yy is the move-to-front list and starts as the identity order.
			for (Int32 i = 0; i < s.nInUse; i++)
				yy[i] = (byte)i;

			for (Int32 i = 0; i < s.nblock; i++)
			{
				BZLibCommon.AssertD((mtfvIndex <= i), "generateMTFValues(1)");
				Int32 j;
				byte ll_i;

				j = (Int32)(bb[i] - 1);
				if (j < 0)
				{
					j += s.nblock;
				}

				ll_i = s.unseqToSeq[blockBytes.ReadByte(j)];
				BZLibCommon.AssertD((ll_i < s.nInUse), "generateMTFValues(2a)");
				// A repeat of the front symbol only lengthens the pending zero run; the run is
				// written when a different symbol or the end of the block arrives.
				if (yy[0] == ll_i)
				{
					zPend++;
				}
				else
				{
					if (zPend > 0)
					{
						// The run length is written in bijective base 2, least significant digit
						// first, as symbols 0 and 1. A run of 5 becomes zPend 4, which emits 0;
						// then zPend (4-2)/2 = 1 emits 1, so the output is 0,1.
						zPend--;
						while (true)
						{
							if ((zPend & 1) != 0)
							{
								dsMtfv.WriteUInt16(mtfvIndex, 1);
								mtfvIndex++;

								s.mtfFreq[1] += 1;
							}
							else
							{
								dsMtfv.WriteUInt16(mtfvIndex, 0);
								mtfvIndex++;

								s.mtfFreq[0] += 1;
							}
							if (zPend < 2)
							{	
								break;
							}
							zPend = (zPend - 2) / 2;
						}
						zPend = 0;
					}
					byte rtmp;
					byte rtmp2;
					// Shifts entries down one place until ll_i is found, then puts it at the
					// front. Because ll_i differs from yy[0], its old position j2 is at least 1,
					// and it is written as j2 + 1, since symbols 0 and 1 are kept for zero runs.
					rtmp = yy[1];
					yy[1] = yy[0];
					byte j2;
					j2 = 1;
					while (ll_i != rtmp)
					{
						j2++; rtmp2 = rtmp; rtmp = yy[j2]; yy[j2] = rtmp2;
					}
					yy[0] = rtmp;
					j = j2;
					dsMtfv.WriteUInt16(mtfvIndex, (ushort)(j + 1));
					mtfvIndex++;

					s.mtfFreq[(UInt16)(j + 1)]++;
				}
			}

			// Flushes a zero run still pending at the end of the block, with the same encoding as
			// above.
			if (zPend > 0)
			{
				zPend--;
				while (true)
				{
					if ((zPend & 1) != 0)
					{
						dsMtfv.WriteUInt16(mtfvIndex, 1);
						mtfvIndex++;
						s.mtfFreq[1] += 1;
					}
					else
					{
						dsMtfv.WriteUInt16(mtfvIndex, 0);
						mtfvIndex++;
						s.mtfFreq[0] += 1;
					}
					if (zPend < 2)
					{
						break;
					}
					zPend = (zPend - 2) / 2;
				}
				zPend = 0;
			}
			// The block always ends with eob, so nMTF counts every symbol including it and is at
			// least 1.
			dsMtfv.WriteUInt16(mtfvIndex, (ushort)eob);
			mtfvIndex++;

			s.mtfFreq[eob]++;

			s.nMTF = mtfvIndex;
		}

		/// <summary>
		/// Requires the block header to be already in the bit stream, since it only appends
		/// mapping, selectors, code lengths and codes through bsW. It also relies on nMTF, mtfFreq
		/// and mtfv from generateMTFValues.
		/// </summary>
		internal static void sendMTFValues(ref BZLib.EState s)
		{
			Int32 gs, ge, totc, bt, bc;

			Int32 nSelectors = 0;

			UInt16[] cost = new UInt16[6];
			Int32[] fave = new Int32[6];

			DataStream mtfv = s.mtfv;


			if (s.verbosity >= 3)
			{
				BZLibCommon.VPrintf("      {0} in block, {1} after MTF & 1-2 coding, {2}+2 syms in use\n",
					s.nblock, s.nMTF, s.nInUse);
			}

			Int32 nGroups;
			Int32 alphaSize = s.nInUse + 2;
			for (gs = 0; gs < 6; gs++)
				for (ge = 0; ge < alphaSize; ge++)
					s.len[gs][ge] = BZ_GREATER_ICOST;	

			/*--- Decide how many coding tables to use ---*/
			BZLibCommon.AssertH((s.nMTF > 0), 3001);
			// The table count grows with the symbol count: nMTF of 150 gives 2 tables, 500 gives 3
			// and 5000 gives 6.
			if (s.nMTF < 200)
			{
				nGroups = 2;
			}
			else if (s.nMTF < 600)
			{
				nGroups = 3;
			}
			else if (s.nMTF < 1200)
			{
				nGroups = 4;
			}
			else if (s.nMTF < 2400)
			{
				nGroups = 5;
			}
			else
			{
				nGroups = 6;
			}

			/*--- Generate an initial set of coding tables ---*/
			Int32 nPart = nGroups;
			// Splits the alphabet into nGroups contiguous ranges of roughly equal frequency,
			// filling the highest table first. Each range takes symbols until it reaches remF /
			// nPart, and every other middle range hands its last symbol back. Symbols inside a
			// table's range get length 0, and all others get BZ_GREATER_ICOST.
			Int32 remF = s.nMTF;
			gs = 0;
			while (nPart > 0)
			{
				Int32 tFreq = remF / nPart;
				ge = gs - 1;
				Int32 aFreq = 0;
				while (aFreq < tFreq && ge < alphaSize - 1)
				{
					ge++;
					aFreq += s.mtfFreq[ge];
				}

				if (ge > gs && nPart != nGroups && nPart != 1 && ((nGroups - nPart) % 2 == 1))
				{
					aFreq -= s.mtfFreq[ge];
					ge--;
				}

				if (s.verbosity >= 3)
				{
					BZLibCommon.VPrintf("      initial group {0}, [{1} .. {2}], "
						+ "has {3} syms ({4:f})\n",
						nPart, gs, ge, aFreq, (100.0 * (float)aFreq) / (float)s.nMTF);
				}

				for (Int32 v = 0; v < alphaSize; v++)
					if (v >= gs && v <= ge)
						s.len[nPart - 1][v] = 0;
					else
						s.len[nPart - 1][v] = BZ_GREATER_ICOST;

				nPart--;
				gs = ge + 1;
				remF -= aFreq;
			}


			// Four refinement passes: each gives every 50-symbol group the table with the lowest
			// summed length, counts that group's symbols in the chosen table's rfreq row, and then
			// rebuilds every table's lengths from rfreq with a limit of 20.
			for (Int32 iter = 0; iter < 4; iter++)
			{
				for (Int32 t = 0; t < nGroups; t++) fave[t] = 0;

				for (Int32 t = 0; t < nGroups; t++)
					for (Int32 v = 0; v < alphaSize; v++)
						s.rfreq[t][v] = 0;

				/*--- 
				Set up an auxiliary length table which is used to fast-track
				the common case (nGroups == 6). 
				---*/
				if (nGroups == 6)
				{
					for (Int32 v = 0; v < alphaSize; v++)
					{
						// Packs two tables' lengths into one UInt32 so a single add updates two
						// costs. A 50-symbol group sums to at most 50 × 20 = 1000, so the low half
						// never carries into the high half.
						s.len_pack[v][0] = ((UInt32)s.len[1][v] << 16) | s.len[0][v];
						s.len_pack[v][1] = ((UInt32)s.len[3][v] << 16) | s.len[2][v];
						s.len_pack[v][2] = ((UInt32)s.len[5][v] << 16) | s.len[4][v];
					}
				}

				nSelectors = 0;
				totc = 0;
				gs = 0;
				while (gs < s.nMTF)
				{
					/*--- Set group start & end marks. --*/
					ge = gs + 50 - 1;
					if (ge >= s.nMTF)
						ge = s.nMTF - 1;

					/*-- 
					Calculate the cost of this group as coded
					by each of the coding tables.
					--*/
					for (Int32 t = 0; t < nGroups; t++)
						cost[t] = 0;

					// The packed fast path applies only with 6 tables and a full group; a shorter
					// final group always takes the slow loop.
					if (nGroups == 6 && 50 == ge - gs + 1)
					{
						/*--- fast track the common case ---*/
						UInt32 cost01, cost23, cost45;
						UInt32 icv;
						cost01 = cost23 = cost45 = 0;

						for (Int32 i = 0; i < 50; i++)
						{
							icv = mtfv.ReadUInt16(gs + i);
							cost01 += s.len_pack[icv][0];
							cost23 += s.len_pack[icv][1];
							cost45 += s.len_pack[icv][2];
						}

						cost[0] = (ushort)(cost01 & 0xffff);
						cost[1] = (ushort)(cost01 >> 16);
						cost[2] = (ushort)(cost23 & 0xffff);
						cost[3] = (ushort)(cost23 >> 16);
						cost[4] = (ushort)(cost45 & 0xffff);
						cost[5] = (ushort)(cost45 >> 16);
					}
					else
					{
						/*--- slow version which correctly handles all situations ---*/
						for (Int32 i = gs; i <= ge; i++)
						{
							UInt16 icv = mtfv.ReadUInt16(i);
							for (Int32 t = 0; t < nGroups; t++)
								 cost[t] += s.len[t][icv];
						}
					}

					/*-- 
					Find the coding table which is best for this group,
					and record its identity in the selector table.
					--*/
					bc = 999999999; bt = -1;
					// A tie goes to the lower-numbered table, because only a strictly smaller cost
					// replaces bc.
					for (Int32 t = 0; t < nGroups; t++)
						if (cost[t] < bc)
						{
							bc = cost[t]; bt = t;
						}

					totc += bc;
					fave[bt]++;
					s.selector[nSelectors] = (byte)bt;
					nSelectors++;

					/*-- 
					Increment the symbol frequencies for the selected table.
					--*/
					if (nGroups == 6 && 50 == ge - gs + 1)
					{
						/*--- fast track the common case ---*/
						for (Int32 i = 0; i < 50; i++)
							s.rfreq[bt][mtfv.ReadUInt16(gs + i)]++;
					}
					else
					{
						/*--- slow version which correctly handles all situations ---*/
						for (Int32 i = gs; i <= ge; i++)
							s.rfreq[bt][mtfv.ReadUInt16(i)]++;
					}
					gs = ge + 1;
				}

				if (s.verbosity >= 3)
				{
					BZLibCommon.VPrintf("      pass {0}: size is {1}, grp uses are ",
						iter + 1, totc / 8);

					for (Int32 t = 0; t < nGroups; t++)
						BZLibCommon.VPrintf("{0} ", fave[t]);
					BZLibCommon.VPrintf("\n", new object[0]);
				}

				/*--- 
				Recompute the tables based on the accumulated frequencies.
				--*/
				for (Int32 t = 0; t < nGroups; t++)
					s.huffmanTable.BZ2_hbMakeCodeLengths(ref s.len, ref s.rfreq, alphaSize, 20, t);
			}


			BZLibCommon.AssertH((nGroups < 8), 3002);
			// nSelectors is written in 15 bits below, hence the 32768 bound; 18002 equals
			// BZ_MAX_SELECTORS, that is 2 + 900000 / 50.
			BZLibCommon.AssertH((nSelectors < 32768) &&
						(nSelectors <= 18002),
						3003);


			/*--- Compute MTF values for the selectors. ---*/
			byte[] pos = new byte[6];
			for (int zz = 0; zz < nGroups; zz++)
				pos[zz] = (byte)zz;

			// select the chosen list.
			for (int i = 0; i < nSelectors; i++)
			{
				byte ll_i = s.selector[i];
				byte tmp = pos[0];
				byte tmp2;
				byte j = 0;

				while (ll_i != tmp)
				{
					j++; tmp2 = tmp; tmp = pos[j]; pos[j] = tmp2;
				}
				pos[0] = tmp;
				s.selectorMtf[i] = (byte)j;
			}


			/*--- Assign actual codes for the tables. --*/
			for (Int32 t = 0; t < nGroups; t++)
			{
				// minLen and maxLen bound the lengths passed to BZ2_hbAssignCodes, and the asserts
				// require them to lie in 1..20.
				Int32 minLen = 32;
				Int32 maxLen = 0;
				for (Int32 i = 0; i < alphaSize; i++)
				{
					if (s.len[t][i] > maxLen)
						maxLen = s.len[t][i];
					if (s.len[t][i] < minLen)
						minLen = s.len[t][i];
				}
				BZLibCommon.AssertH((maxLen <= 20), 3004);
				BZLibCommon.AssertH((minLen >= 1), 3005);
				Huffman.BZ2_hbAssignCodes(ref s.code, ref s.len, minLen, maxLen, alphaSize, t);
			}

			/*--- Transmit the mapping table. ---*/
			bool[] inUse16 = new bool[16];
			// Two-level bitmap of used bytes: one bit for each range of 16 byte values, then 16
			// bits for each range that has any byte in use.
			for (Int32 i = 0; i < 16; i++)
			{
				inUse16[i] = false;
				for (Int32 j = 0; j < 16; j++)
					if (s.inUse[i * 16 + j])
						inUse16[i] = true;
			}

			Int32 nBytes = s.numZ;
			for (Int32 i = 0; i < 16; i++)
			{
				if (inUse16[i])
					bsW(ref s, 1, 1);
				else
					bsW(ref s, 1, 0);
			}

			for (Int32 i = 0; i < 16; i++)
			{
				if (inUse16[i])
					for (Int32 j = 0; j < 16; j++)
					{
						if (s.inUse[i * 16 + j])
							bsW(ref s, 1, 1);
						else
							bsW(ref s, 1, 0);
					}
			}

			if (s.verbosity >= 3)
			{
				BZLibCommon.VPrintf("      bytes: mapping {0}, ",
					s.numZ - nBytes);
			}

			/*--- Now the selectors. ---*/
			nBytes = s.numZ;
			// 3 bits give the table count and 15 bits the selector count, then each selector is
			// sent in unary: a selectorMtf value of 2 is written as 110.
			bsW(ref s, 3, (UInt32)nGroups);
			bsW(ref s, 15, (UInt32)nSelectors);
			for (Int32 i = 0; i < nSelectors; i++)
			{
				for (Int32 j = 0; j < s.selectorMtf[i]; j++)
					bsW(ref s, 1, 1);
				bsW(ref s, 1, 0);
			}
			if (s.verbosity >= 3)
				BZLibCommon.VPrintf("selectors {0}, ", s.numZ - nBytes);


			/*--- Now the coding tables. ---*/
			nBytes = s.numZ;

			// Each length is sent as a change from the previous one: a 5-bit start, then 10 to add
			// one, 11 to subtract one, and 0 to end the symbol. Going from 5 to 7 writes 10 10 0.
			for (Int32 t = 0; t < nGroups; t++)
			{
				Int32 curr = s.len[t][0];
				bsW(ref s, 5, (UInt32)curr);
				for (Int32 i = 0; i < alphaSize; i++)
				{
					while (curr < s.len[t][i])
					{
						bsW(ref s, 2, 2);
						curr++; /* 10 */
					}
					while (curr > s.len[t][i])
					{
						bsW(ref s, 2, 3);
						curr--; /* 11 */
					}
					bsW(ref s, 1, 0);/* 0 */
				}
			}

			if (s.verbosity >= 3)
				BZLibCommon.VPrintf("code lengths {0}, ", s.numZ - nBytes);


			/*--- And finally, the block data proper ---*/
			nBytes = s.numZ;
			// Writes each symbol with the code and length of its group's chosen table. The same
			// 50-symbol grouping used for selection means selCtr must end equal to nSelectors.
			Int32 selCtr = 0;
			gs = 0;
			while (gs < s.nMTF)
			{
				ge = gs + 50 - 1;
				if (ge >= s.nMTF)
					ge = s.nMTF - 1;
				BZLibCommon.AssertH((s.selector[selCtr] < nGroups), 3006);
				if (nGroups == 6 && 50 == ge - gs + 1)
				{
					/*--- fast track the common case ---*/
					Int32 ss = 0;
					Int32 sh = 0;

					for (Int32 i = 0; i < 50; i++)
					{
						UInt16 mtfv_i = mtfv.ReadUInt16(gs + i);
						bsW(ref s, s.len[s.selector[selCtr]][mtfv_i + ss], (UInt32)s.code[s.selector[selCtr]][mtfv_i + sh]);
					}
				}
				else
				{
					for (Int32 i = gs; i <= ge; i++)
					{
						bsW(ref s, s.len[s.selector[selCtr]][mtfv.ReadUInt16(i)], (UInt32)s.code[s.selector[selCtr]][mtfv.ReadUInt16(i)]);
					}
				}

				gs = ge + 1;
				selCtr = selCtr + 1;
			}
			BZLibCommon.AssertH((selCtr == nSelectors), 3007);

			if (s.verbosity >= 3)
				BZLibCommon.VPrintf("codes {0}\n", s.numZ - nBytes);
		}

		internal static void
		BZ2_compressBlock(ref BZLib.EState s, bool is_last_block)
		{
			// An empty block skips CRC, sorting and body, so a stream with no data holds only the
			// header and the trailer.
			if (s.nblock > 0)
			{
				BZ_FINALISE_CRC(ref s.blockCRC);
				// combinedCRC is rotated left by one bit before each block CRC is XORed in:
				// 0x80000001 becomes 0x00000003.
				s.combinedCRC = (uint)(s.combinedCRC << 1) | (s.combinedCRC >> 31);
				s.combinedCRC ^= s.blockCRC;
				if (s.blockNo > 1)
				{
					s.numZ = 0;
				}

				if (s.verbosity >= 2)
				{
					BZLibCommon.VPrintf("    block {0}: crc = 0x{1:x}, "
						+ "combined CRC = 0x{2:x}, size = {3}\n",
						s.blockNo, s.blockCRC, s.combinedCRC, s.nblock);
				}

				BlockSort.BZ2_blockSort(ref s);
			}


			// bsW writes at zbits_index + numZ, so the compressed bytes start at offset nblock.
			s.zbits_index = s.nblock;

			/*-- If this is the first block, create the stream header. --*/
			if (s.blockNo == 1)
			{
				// Only block 1 initialises the bit buffer; bits still pending after one block
				// carry over into the next.
				BZ2_bsInitWrite(ref s);
				// A nonzero bSmallSig omits the fixed signature bytes here, and in the block
				// header it also omits the six fixed bytes and the CRC. The size digit and the
				// single marker bytes are still written.
				if (s.bSmallSig == 0)
				{
					bsPutUChar(ref s, (byte)0x42);
					bsPutUChar(ref s, (byte)0x5A);
					bsPutUChar(ref s, (byte)0x68);
				}
				// The block size is written as an ASCII digit: a blockSize100k of 9 gives '9'.
				bsPutUChar(ref s, (byte)((byte)'0' + s.blockSize100k));
			}

			if (s.nblock > 0)
			{
				bsPutUChar(ref s, (byte)0x31);
				if (s.bSmallSig == 0)
				{
					bsPutUChar(ref s, (byte)0x41);
					bsPutUChar(ref s, (byte)0x59);
					bsPutUChar(ref s, (byte)0x26);
					bsPutUChar(ref s, (byte)0x53);
					bsPutUChar(ref s, (byte)0x59);
					bsPutUInt32(ref s, s.blockCRC);
				}


				/*-- 
				Now a single bit indicating (non-)randomisation. 
				As of version 0.9.5, we use a better sorting algorithm
				which makes randomisation unnecessary.  So always set
				the randomised bit to 'no'.  Of course, the decoder
				still needs to be able to handle randomised blocks
				so as to maintain backwards compatibility with
				older versions of bzip2.
				--*/
				bsW(ref s, 1, 0);


				// origPtr is written in 24 bits.
				bsW(ref s, 24, (UInt32)s.origPtr);
				generateMTFValues(ref s);
				sendMTFValues(ref s);
			}


			/*-- If this is the last block, add the stream trailer. --*/
			if (is_last_block)
			{
				// bsFinishWrite runs only here, so zero padding happens once, at the end of the
				// stream.
				bsPutUChar(ref s, (byte)0x17);
				if (s.bSmallSig == 0)
				{
					bsPutUChar(ref s, (byte)0x72);
					bsPutUChar(ref s, (byte)0x45);
					bsPutUChar(ref s, (byte)0x38);
					bsPutUChar(ref s, (byte)0x50);
					bsPutUChar(ref s, (byte)0x90);
					bsPutUInt32(ref s, s.combinedCRC);

					if (s.verbosity >= 2)
					{
						BZLibCommon.VPrintf("    final combined CRC = 0x{0:x}\n   ",
							s.combinedCRC);
					}
				}

				bsFinishWrite(ref s);
			}
		}
	}
}
