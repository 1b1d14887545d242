/*
 * Decodes the block layer of a Deflate stream as a resumable state machine. inflate_blocks_new
 * must create the state before inflate_blocks runs. Each inflate_blocks call reads block headers
 * from z's input, copies stored blocks into a circular window, builds Huffman tables for dynamic
 * blocks and hands fixed or dynamic blocks to InfCodes, then drains the window into z's output.
 * The helpers LOAD, UPDATE and LEAVE move the bit buffer and stream pointers between method locals
 * and the shared state, so progress is kept whenever the method returns. inflate_flush moves
 * decoded bytes from the window's read pointer up to its write pointer, wrapping once at the end.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
    internal class InfBlock
    {
        #region - Private Static Data-

        /// <summary>
        /// BTREE stores the i-th 3-bit value it reads at blens[border[i]]. It reads only the first
        /// 4 + HCLEN entries and sets every later slot up to 19 to zero.
        /// </summary>
        private static uint[] border = new uint[] { 16, 17, 18, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 }; // Order of the bit length code lengths

        // And'ing with mask[n] masks the lower n bits
        internal static uint[] inflate_mask = new uint[] { 0x00000000, 0x00000001, 0x00000003, 0x00000007, 0x0000000f,
                                                                      0x0000001f, 0x0000003f, 0x0000007f, 0x000000ff,
                                                                      0x000001ff, 0x000003ff, 0x000007ff, 0x00000fff,
                                                                      0x00001fff, 0x00003fff, 0x00007fff, 0x0000ffff };

        #endregion

        /// <summary>
        /// Holds everything that must survive between calls, because inflate_blocks may stop in the
        /// middle of a block when input or output runs out and resume later.
        /// </summary>
        internal class inflate_blocks_state
        {
            internal inflate_block_mode mode;            // current inflate_block mode

            internal uint left;                          // if STORED, bytes left to copy

            /// <summary>
            /// Bits 0-4 hold HLIT (literal/length code count minus 257), bits 5-9 hold HDIST
            /// (distance code count minus 1), and bits 10-13 hold HCLEN (bit-length code count
            /// minus 4).
            /// </summary>
            internal uint table;                         // table lengths (14 bits)

            /// <summary>
            /// Saved so that BTREE and DTREE can continue from the same entry after running out of
            /// input.
            /// </summary>
            internal uint index;                         // index into blens (or border)
            /// <summary>
            /// TABLE allocates 258 + HLIT + HDIST entries. BTREE fills the first 19 with
            /// code-length code lengths, then DTREE overwrites them with the literal/length lengths
            /// followed by the distance lengths.
            /// </summary>
            internal uint[] blens;                       // bit lengths of codes

            /// <summary>
            /// Set to 7 before inflate_trees_bits, which may change it by ref; DTREE then uses it
            /// as the lookup width into tb.
            /// </summary>
            internal uint bb;                            // bit length tree depth

            internal InfTrees.inflate_huft[] tb;                // bit length decoding tree

            internal InfCodes.inflate_codes_state codes;                // if CODES, current state

            /// <summary>
            /// Remembers the compMethod the fixed tables in tl/td were built for, so TYPE rebuilds
            /// them only when it changes. DTREE and inflate_blocks_reset set it to 0 so the next
            /// fixed block compares again.
            /// </summary>
            internal uint treetype;
            internal uint bl;                            // Bits in base literal/length lookup table
            internal uint bd;                            // Bits in base distance lookup table
            internal InfTrees.inflate_huft[] tl;                // literal/length/distance tree
            internal InfTrees.inflate_huft[] td;                // literal/length/distance tree

            /// <summary>
            /// Holds only header bit 0, so it is either 0 or 1.
            /// </summary>
            internal uint last;                          // true if this block is the last block

            internal uint bitk;                          // bits in bit buffer

            /// <summary>
            /// Bits are packed least significant first, and bitk counts the valid ones. While
            /// inflate_blocks runs, the locals b and k are the live copies, and this saved copy is
            /// stale until UPDATE.
            /// </summary>
            internal uint bitb;                          // bit buffer

            internal InfTrees.inflate_huft[] hufts;                // single malloc for tree space

            /// <summary>
            /// Circular buffer of length end. Bytes from read up to write (wrapping at end) are
            /// decoded but not yet copied to z.next_out.
            /// </summary>
            internal byte[] window; 			                // sliding window

            internal uint end;			                     // one byte after sliding window

            internal uint read;                          // window read pointer

            /// <summary>
            /// read == write means the window is empty. Writers stop one byte short of read (m =
            /// read - q - 1), so a full window never looks empty.
            /// </summary>
            internal uint write;                         // window write pointer

            /// <summary>
            /// When true, inflate_flush runs every delivered byte through Adler32 and mirrors the
            /// running value into z.adler.
            /// </summary>
            internal bool checkfn;              // check function

            internal uint check;                         // check on output
        }

        /// <summary>
        /// Normal flow is TYPE, then LENS/STORED, TABLE/BTREE/DTREE or straight to CODES, then back
        /// to TYPE, or DRY and DONE after the last block.
        /// </summary>
        internal enum inflate_block_mode
        {
            TYPE = 0,   // get type bits (3, including end bit)
            LENS = 1,   // get lengths for stored
            STORED = 2, // processing stored block
            TABLE = 3,  // get table lengths
            BTREE = 4,  // get bit lengths tree for a dynamic block
            DTREE = 5,  // get length, distance trees for a dynamic block
            CODES = 6,  // processing fixed or dynamic block
            DRY = 7,    // output remaining window bytes
            DONE = 8,   // finished last block, done
            BAD = 9     // got a data error--stuck here
        }

        #region - Internal Static Functions -

        /// <summary>
        /// Loops over modes until it needs more input or output space, hits an error, or finishes.
        /// Every return goes through LEAVE, inflate_flush after UPDATE, or a NEEDBITS failure
        /// (which itself calls LEAVE), so the locals are always saved back to s and z. r is the
        /// caller's status, and each path passes it on, possibly changed.
        /// </summary>
        internal static ReturnCode inflate_blocks(ref InfBlock.inflate_blocks_state s, ref z_stream_s z, ReturnCode r)
        {
            uint t = 0;						// temporary storage
            uint b = 0;						// bit buffer
            uint k = 0;						// bits in bit buffer
            uint p = 0;						// input data pointer
            uint n = 0;						// bytes available there
            uint q = 0;						// output window write pointer
            uint m = 0;						// bytes to end of window or read pointer
            ReturnCode status = ReturnCode.Z_OK;	// result of building the trees

            // copy input/output information to locals (UPDATE macro restores)
            LOAD(ref p, ref n, ref b, ref k, ref q, ref m, z, s);

            // process input based on current state
            while (true)
            {
                uint i;

                switch (s.mode)
                {
                    case InfBlock.inflate_block_mode.TYPE:
                        {
                            // On failure NEEDBITS has already saved state and flushed. s.mode
                            // stays TYPE, so the next call rereads the header from the saved bits.
                            if (!NEEDBITS(3, ref k, ref b, ref n, ref p, q, s, z, ref r))
                                return r;

                            t = b & (uint)0x07; // Bit 0 - End of Block Bit
                            // Bit 1 and 2
                            // 00 - No compression
                            // 01 - Compression with fixed Huffman codes.
                            // 10 - Compression with dynamic Huffman codes
                            // 11 - Reserved

                            s.last = t & (uint)0x01;

                            // Example: low bits 101 give last = 1 and t >> 1 = 2, a dynamic block.
                            switch (t >> 1)
                            {
                                case 0:                         // no compression   uncompressed block
                                    {
                                        DUMPBITS(3, ref b, ref k);

                                        // Bits enter the buffer a whole byte at a time, so after
                                        // dropping the 3 header bits, k & 7 is the count of
                                        // leftover bits in the partial byte. Example: k = 8 after
                                        // NEEDBITS, 5 after the dump, so 5 more are dropped and
                                        // LEN starts byte-aligned.
                                        t = k & 0x07;                    // go to byte boundary

                                        DUMPBITS(t, ref b, ref k);

                                        s.mode = InfBlock.inflate_block_mode.LENS;        // get length of stored block
                                    }
                                    break;

                                case 1:				            // Deflate block with fixed Huffman codes   fixed Huffman codes
                                    {
                                        // Only check the treetype if the compression method have changed
                                        if ((uint)((XInflate.internal_state)(object)z.state).compMethod != s.treetype)
                                        {
                                            // treetype is a state.  It is here to ensure the compMethod is refreshed only when
                                            // it is necessary to do so, for performance
                                            s.treetype = (uint)((XInflate.internal_state)(object)z.state).compMethod;

                                            InfTrees.inflate_trees_fixed(((XInflate.internal_state)(object)z.state).compMethod, ref s.bl, ref s.bd, ref s.tl, ref s.td, s.hufts);
                                        }

                                        // Built from the current fixed tables. On a null result
                                        // the header bits have not been dumped yet and the mode is
                                        // still TYPE, so a retry rereads the same header.
                                        s.codes = InfCodes.inflate_codes_new(s.bl, s.bd, s.tl, s.td);

                                        if (s.codes == null)
                                        {
                                            r = ReturnCode.Z_MEM_ERROR;
                                            return LEAVE(b, k, n, p, q, s, z, r);
                                        }

                                        DUMPBITS(3, ref b, ref k);

                                        s.mode = InfBlock.inflate_block_mode.CODES;
                                    }
                                    break;

                                case 2:				            // Deflate block with dynamic Huffman codes
                                    {
                                        DUMPBITS(3, ref b, ref k);

                                        s.mode = InfBlock.inflate_block_mode.TABLE;
                                    }
                                    break;

                                case 3:				            // illegal
                                    {
                                        DUMPBITS(3, ref b, ref k);

                                        // Reserved type 3. BAD is sticky: every later call returns
                                        // Z_DATA_ERROR.
                                        s.mode = InfBlock.inflate_block_mode.BAD;
                                        z.msg = "invalid block type";  //LZ
                                        r = ReturnCode.Z_DATA_ERROR;

                                        return LEAVE(b, k, n, p, q, s, z, r);
                                    }
                            }
                        }
                        break;

                    case InfBlock.inflate_block_mode.LENS:			   // i: get length of stored block (bit 1 / bytes after boundary)
                        {
                            // LEN is in the low 16 bits and NLEN in the high 16, and NLEN must be
                            // LEN's one's complement. Example: LEN = 5 gives b = 0xFFFA0005, and
                            // ((~b) >> 16) & 0xffff = 0x0005 matches.
                            if (!NEEDBITS(32, ref k, ref b, ref n, ref p, q, s, z, ref r))
                                return r;

                            if ((((~b) >> 16) & 0xffff) != (b & 0xffff))
                            {
                                s.mode = InfBlock.inflate_block_mode.BAD;
                                z.msg = "invalid stored block lengths";  //LZ
                                r = ReturnCode.Z_DATA_ERROR;

                                return LEAVE(b, k, n, p, q, s, z, r);
                            }

                            s.left = (b & 0xffff);
                            // Clears the buffer after the 32 length bits. Stored data is then
                            // copied straight from next_in, bypassing the bit buffer.
                            b = k = 0;                       // dump bits

                            // A zero-length stored block goes directly to the next header, or to
                            // DRY if it was the last block.
                            s.mode = ((s.left != 0) ? InfBlock.inflate_block_mode.STORED : ((s.last != 0) ? InfBlock.inflate_block_mode.DRY : InfBlock.inflate_block_mode.TYPE));
                        }
                        break;

                    case InfBlock.inflate_block_mode.STORED:			    // Uncompressed block
                        {
                            // Copying needs input. With none, save state and return.
                            if (n == 0)
                                return LEAVE(b, k, n, p, q, s, z, r);

                            // With no room at q: first wrap q to the window start if it is at end
                            // and read has moved. If there is still no room, flush to output to
                            // free space and try again. If there is still none, output is full, so
                            // save and return.
                            if (m == 0)
                            {
                                WRAP(ref q, ref m, s);

                                if (m == 0)
                                {
                                    FLUSH(s, z, ref m, ref q, ref r);

                                    WRAP(ref q, ref m, s);

                                    if (m == 0)
                                    {
                                        UPDATE(s, z, b, k, n, p, q);

                                        return InfBlock.inflate_flush(s, z, r);
                                    }
                                }
                            }

                            // Marks that progress is being made on this call.
                            r = ReturnCode.Z_OK;

                            // Copies min(left, n, m) bytes. Example: left = 1000, n = 300, m = 500
                            // copies 300, leaving left = 700 and the mode at STORED.
                            t = s.left;

                            if (t > n)
                                t = n;

                            if (t > m)
                                t = m;
                            try
                            {
                                System.Array.Copy(z.next_in, (int)p, s.window, (int)q, (int)t);
                            }
                            catch (System.ArgumentOutOfRangeException)
                            {
                                z.msg = "Out of range exception";
                                r = ReturnCode.Z_INTERNAL_ERROR;
                                LEAVE(b, k, n, p, q, s, z, r);
                            }
                            catch (System.ArgumentException)
                            {
                                z.msg = "Argument exception";
                                r = ReturnCode.Z_INTERNAL_ERROR;
                                LEAVE(b, k, n, p, q, s, z, r);
                            }
                            catch (System.Exception)
                            {
                                z.msg = "Unknown exception";
                                r = ReturnCode.Z_INTERNAL_ERROR;
                                LEAVE(b, k, n, p, q, s, z, r);
                            }

                            p += t; n -= t;
                            q += t; m -= t;
                            // Bytes still remain, so the loop runs STORED again and stops for lack
                            // of input or space.
                            if ((s.left -= t) != 0)
                                break;

                            s.mode = (s.last != 0 ? InfBlock.inflate_block_mode.DRY : InfBlock.inflate_block_mode.TYPE);
                        }
                        break;

                    case InfBlock.inflate_block_mode.TABLE:			   // i: get table lengths (14 bits)  dynamic with compression, table lenght
                        {
                            if (!NEEDBITS(14, ref k, ref b, ref n, ref p, q, s, z, ref r))
                                return r;

                            s.table = t = (b & 0x3fff);
                            // HLIT above 29 would mean more than 286 literal/length codes.
                            if ((t & 0x1f) > 29)
                            {
                                s.mode = InfBlock.inflate_block_mode.BAD;

                                z.msg = "too many length or distance symbols";  //LZ
                                r = ReturnCode.Z_DATA_ERROR;

                                return LEAVE(b, k, n, p, q, s, z, r);
                            }

                            // (257 + HLIT) literal/length lengths plus (1 + HDIST) distance
                            // lengths. Example: HLIT = 29, HDIST = 31 gives 318.
                            t = 258 + (t & 0x1f) + ((t >> 5) & 0x1f);

                            s.blens = new uint[t];

                            DUMPBITS(14, ref b, ref k);

                            s.index = 0;
                            s.mode = InfBlock.inflate_block_mode.BTREE;
                        }
                        break;

                    case InfBlock.inflate_block_mode.BTREE:		   // i: get bit lengths tree for a dynamic block (huffman lengths)
                        {
                            // Reads 4 + HCLEN 3-bit lengths (4 to 19). The condition uses s.index,
                            // so a resumed call continues from where input ran out.
                            while (s.index < 4 + (s.table >> 10))
                            {
                                if (!NEEDBITS(3, ref k, ref b, ref n, ref p, q, s, z, ref r))
                                    return r;

                                s.blens[border[s.index++]] = (b & 0x07);

                                DUMPBITS(3, ref b, ref k);
                            }

                            for (; s.index < 19; s.blens[border[s.index++]] = 0) ;

                            // Requested lookup width for the bit-length tree.
                            s.bb = 7;

                            status = InfTrees.inflate_trees_bits(s.blens, ref s.bb, ref s.tb, s.hufts, z);

                            // Only Z_DATA_ERROR moves to BAD. Other errors keep the mode at BTREE
                            // with index already 19, so a later call reads no bits and retries the
                            // build.
                            if (status != 0)
                            {
                                r = status;

                                if (r == ReturnCode.Z_DATA_ERROR)
                                {
                                    s.blens = null;
                                    s.mode = InfBlock.inflate_block_mode.BAD;
                                }

                                return LEAVE(b, k, n, p, q, s, z, r);
                            }

                            s.index = 0;
                            s.mode = InfBlock.inflate_block_mode.DTREE;
                        }
                        break;

                    case InfBlock.inflate_block_mode.DTREE:		   // i: get length, distance trees for a dynamic block (literal/length, static distance codes)
                        {
                            // Runs until all 258 + HLIT + HDIST lengths are decoded, tracked by
                            // s.index across calls.
                            while (s.index < 258 + (s.table & 0x1f) + ((s.table >> 5) & 0x1f))
                            {
                                InfTrees.inflate_huft h = null;
                                uint j, k2;
                                uint cc;

                                t = s.bb;

                                if (!NEEDBITS(t, ref k, ref b, ref n, ref p, q, s, z, ref r))
                                    return r;

                                // Peeks bb bits and looks up the entry. h.bits is how many bits
                                // the code really uses, and h._base is the decoded symbol 0-18.
                                h = s.tb[b & InfBlock.inflate_mask[t]];

                                j = h.bits;
                                cc = h._base;

                                // Symbols 0-15 are literal code lengths and go into blens as they
                                // are.
                                if (cc < 16)
                                {
                                    DUMPBITS(j, ref b, ref k);
                                    s.blens[s.index++] = cc;
                                }
                                else // cc == 16..18
                                {
                                    // Symbol 16 repeats the previous length 3-6 times (2 extra
                                    // bits), 17 gives 3-10 zeros (3 extra bits), and 18 gives
                                    // 11-138 zeros (7 extra bits). Example: 17 with extra bits 101
                                    // gives 3 + 5 = 8 zeros.
                                    i = (cc == 18) ? ((uint)7) : ((uint)(cc - 14));

                                    k2 = (cc == 18) ? ((uint)11) : ((uint)3);

                                    // Code and extra bits are required together before anything is
                                    // dumped. If input runs out, nothing is consumed and the
                                    // symbol is decoded again on resume.
                                    if (!NEEDBITS(j + i, ref k, ref b, ref n, ref p, q, s, z, ref r))
                                        return r;

                                    DUMPBITS(j, ref b, ref k);

                                    k2 += (b & InfBlock.inflate_mask[i]);

                                    DUMPBITS(i, ref b, ref k);

                                    i = s.index;
                                    t = s.table;

                                    // Rejects a run that would go past the total count, and a 16
                                    // with no earlier length to repeat.
                                    if (i + k2 > 258 + (t & 0x1f) + ((t >> 5) & 0x1f) || (cc == 16 && i < 1))
                                    {
                                        s.blens = null;

                                        s.mode = InfBlock.inflate_block_mode.BAD;

                                        z.msg = "invalid bit length repeat";  //LZ
                                        r = ReturnCode.Z_DATA_ERROR;

                                        return LEAVE(b, k, n, p, q, s, z, r);
                                    }

                                    cc = (cc == 16) ? s.blens[i - 1] : (uint)0;

                                    // k2 is at least 3 here, so the do-while writes at least one
                                    // entry and cannot underflow.
                                    do
                                    {
                                        s.blens[i++] = cc;
                                    } while (--k2 != 0);

                                    s.index = i;
                                }
                            }

                            // The bit-length tree is not needed once all lengths are read.
                            s.tb = null;

                            InfTrees.inflate_huft[] hufts1 = null;
                            InfTrees.inflate_huft[] hufts2 = null;

                            InfCodes.inflate_codes_state c = null;

                            /* build literal/length tree */

                            uint bl = 9;
                            // Starting lookup widths. They are passed by ref, and the build may
                            // change them.
                            uint bd = 6;
                            t = s.table;

                            // The dynamic build also uses s.hufts, so this makes the next fixed
                            // block compare compMethod again.
                            s.treetype = 0;
                            // Passes the counts 257 + HLIT literal/length and 1 + HDIST distance,
                            // both taken from blens.
                            status = InfTrees.inflate_trees_dynamic(((XInflate.internal_state)(object)z.state).compMethod, (257 + (t & 0x1f)), (1 + ((t >> 5) & 0x1f)), ref s.blens, ref bl, ref bd, ref hufts1, ref hufts2, ref s.hufts, z);

                            if (status != 0)
                            {
                                // Same rule as BTREE: only data errors are sticky.
                                if (status == ReturnCode.Z_DATA_ERROR)
                                {
                                    s.blens = null;
                                    s.mode = InfBlock.inflate_block_mode.BAD;
                                }

                                r = status;

                                return LEAVE(b, k, n, p, q, s, z, r);
                            }

                            if ((c = InfCodes.inflate_codes_new(bl, bd, hufts1, hufts2)) == null)
                            {
                                r = ReturnCode.Z_MEM_ERROR;

                                return LEAVE(b, k, n, p, q, s, z, r);
                            }

                            s.codes = c;

                            s.blens = null;

                            s.mode = InfBlock.inflate_block_mode.CODES;
                        }
                        break;

                    case InfBlock.inflate_block_mode.CODES:		   // i: Decompress the block  (compressed file content)
                        {
                            // InfCodes works on s and z directly, so the locals must be saved
                            // first. Any result other than Z_STREAM_END means it paused or failed
                            // inside the block; the mode stays CODES and the window is flushed.
                            UPDATE(s, z, b, k, n, p, q);

                            if ((r = InfCodes.inflate_codes(s, z, r)) != ReturnCode.Z_STREAM_END)
                                return InfBlock.inflate_flush(s, z, r);

                            r = ReturnCode.Z_OK;

                            InfCodes.inflate_codes_free(ref s.codes);

                            // InfCodes has moved the input and window pointers, so the locals are
                            // reloaded.
                            LOAD(ref p, ref n, ref b, ref k, ref q, ref m, z, s);

                            if (s.last == 0)
                            {
                                s.mode = InfBlock.inflate_block_mode.TYPE;
                                break;
                            }

                            s.mode = InfBlock.inflate_block_mode.DRY;
                        }
                        break;

                    case InfBlock.inflate_block_mode.DRY:				  // Outputting all data ... q += m ... no more move
                        {
                            // If read has not caught up with write after flushing, output space
                            // ran out, so return and retry DRY next call.
                            FLUSH(s, z, ref m, ref q, ref r);

                            if (s.read != s.write)
                                return LEAVE(b, k, n, p, q, s, z, r);

                            s.mode = InfBlock.inflate_block_mode.DONE;
                        }
                        break;

                    case InfBlock.inflate_block_mode.DONE:				  // Decompress finish  completion
                        {
                            // DONE keeps returning Z_STREAM_END on every later call.
                            r = ReturnCode.Z_STREAM_END;

                            return LEAVE(b, k, n, p, q, s, z, r);
                        }

                    case InfBlock.inflate_block_mode.BAD:
                        {
                            r = ReturnCode.Z_DATA_ERROR;

                            return LEAVE(b, k, n, p, q, s, z, r);
                        }

                    default:
                        {
                            // should never reach this state.
                            r = ReturnCode.Z_STREAM_ERROR;

                            return LEAVE(b, k, n, p, q, s, z, r);
                        }
                }
            }
        }

        /// <summary>
        /// Resets first, which drops blens or the codes state depending on mode, then releases the
        /// buffers and nulls the caller's reference. It always returns Z_OK.
        /// </summary>
        internal static ReturnCode inflate_blocks_free(ref InfBlock.inflate_blocks_state s, ref z_stream_s z)
        {
            uint dummy = 0;

            inflate_blocks_reset(s, ref z, ref dummy);

            s.window = null;
            s.hufts = null;
            s = null;

            return ReturnCode.Z_OK;
        }

        /// <summary>
        /// c receives the check value from before the reset. The method returns to TYPE with an
        /// empty bit buffer and empty window but leaves z's input and output pointers alone. If
        /// checkfn is set, it restarts the checksum from Adler32 over no data.
        /// </summary>
        internal static void inflate_blocks_reset(InfBlock.inflate_blocks_state s, ref z_stream_s z, ref uint c)
        {
            c = s.check;

            if (s.mode == InfBlock.inflate_block_mode.BTREE || s.mode == InfBlock.inflate_block_mode.DTREE)
                s.blens = null;

            if (s.mode == InfBlock.inflate_block_mode.CODES)
                InfCodes.inflate_codes_free(ref s.codes);

            s.mode = InfBlock.inflate_block_mode.TYPE;
            s.treetype = 0;
            s.bitk = 0;
            s.bitb = 0;
            s.read = s.write = 0;

            if (s.checkfn)
                z.adler = s.check = XZLib.Adler32(0, null, 0, 0);
        }

        /// <summary>
        /// w becomes both the window length and end. hufts is allocated once here and reused for
        /// every table build.
        /// </summary>
        internal static InfBlock.inflate_blocks_state inflate_blocks_new(ref z_stream_s z, bool check, uint w)
        {
            InfBlock.inflate_blocks_state s = null;

            s = new InfBlock.inflate_blocks_state();

            s.hufts = new InfTrees.inflate_huft[1440];

            // application define limit
            s.window = new byte[w];

            s.end = w;

            s.checkfn = check;

            s.mode = InfBlock.inflate_block_mode.TYPE;

            uint dummy = 0;

            inflate_blocks_reset(s, ref z, ref dummy);

            return s;
        }

        /// <summary>
        /// m is the writable space from q. Example: end = 32768, read = 100, write = 50 gives m =
        /// 49. With write = 200 it gives 32568, up to end.
        /// </summary>
        internal static void LOAD(ref uint p, ref uint n, ref uint b, ref uint k, ref uint q, ref uint m, z_stream_s z, InfBlock.inflate_blocks_state s)
        {
            p = z.next_in_index;
            n = z.avail_in;
            b = s.bitb;
            k = s.bitk;
            q = s.write;
            m = (uint)((q < s.read) ? (s.read - q - 1) : (s.end - q));
        }

        /// <summary>
        /// total_in grows by the bytes consumed since the last save. next_in_index is set to p at
        /// the same time, so a repeated call adds nothing extra.
        /// </summary>
        internal static void UPDATE(InfBlock.inflate_blocks_state s, z_stream_s z, uint b, uint k, uint n, uint p, uint q)
        {
            s.bitb = b;
            s.bitk = k;
            z.avail_in = n;
            z.total_in += (p - z.next_in_index);
            z.next_in_index = p;
            s.write = q;
        }

        /// <summary>
        /// Appends whole input bytes above the k bits already held until at least j are present.
        /// Example: k = 3, j = 14 loads two bytes, so k = 19. If input runs out first, the bytes
        /// loaded so far stay in b, LEAVE saves them and flushes, and the method returns false with
        /// r set by the flush.
        /// </summary>
        internal static bool NEEDBITS(uint j, ref uint k, ref uint b, ref uint n, ref uint p, uint q, InfBlock.inflate_blocks_state s, z_stream_s z, ref ReturnCode r)
        {
            while (k < j)
            {
                if (n != 0)
                    r = ReturnCode.Z_OK;
                else
                {
                    r = LEAVE(b, k, n, p, q, s, z, r);

                    return false;
                }

                b |= ((uint)(NEXTBYTE(ref n, ref p, z)) << (int)k);

                k += 8;
            }

            return true;
        }

        /// <summary>
        /// The caller must ensure j &lt;= k, since k is unsigned.
        /// </summary>
        internal static void DUMPBITS(uint j, ref uint b, ref uint k)
        {
            b >>= (int)j;
            k -= j;
        }

        /// <summary>
        /// Reads next_in[p], advances p and decrements n. It does not test n itself, so callers
        /// must.
        /// </summary>
        internal static byte NEXTBYTE(ref uint n, ref uint p, z_stream_s z)
        {
            n--;
            byte[] temp = z.next_in;
            uint temp_length;

            p = (temp_length = p) + 1;

            return temp[temp_length];
        }

        /// <summary>
        /// Same as NEEDBITS but without the input check. The caller must know enough bytes are
        /// available.
        /// </summary>
        internal static void GRABBITS(uint j, ref uint k, ref uint b, ref uint n, ref uint p, z_stream_s z)
        {
            while (k < j)
            {
                b |= ((uint)(NEXTBYTE(ref n, ref p, z)) << (int)k);

                k += 8;
            }
        }

        /// <summary>
        /// Gives whole unused bytes in the bit buffer back to the input, limited to bytes taken
        /// since avail_in was saved. Example: avail_in = 100, n = 95, k = 20 gives c = min(2, 5) =
        /// 2, so n = 97, p moves back 2, and k = 4.
        /// </summary>
        internal static void UNGRAB(ref uint c, ref uint n, ref uint k, ref uint p, z_stream_s z)
        {
            c = z.avail_in - n;

            c = (((k >> 3) < c) ? (k >> 3) : c);

            n += c;

            p -= c;

            k -= (c << 3);
        }

        /// <summary>
        /// Saves the locals, then flushes. The flushed status becomes the return value.
        /// </summary>
        internal static ReturnCode LEAVE(uint b, uint k, uint n, uint p, uint q, InfBlock.inflate_blocks_state s, z_stream_s z, ReturnCode r)
        {
            UPDATE(s, z, b, k, n, p, q);

            return InfBlock.inflate_flush(s, z, r);
        }

        /// <summary>
        /// Wraps only when read is not 0. With read at 0, writing at position 0 would overwrite
        /// unread bytes. After wrapping, m becomes read - 1.
        /// </summary>
        internal static void WRAP(ref uint q, ref uint m, InfBlock.inflate_blocks_state s)
        {
            if ((q == s.end) && s.read != 0)
            {
                q = 0;
                m = (uint)((q < s.read) ? (s.read - q - 1) : (s.end - q));
            }
        }

        /// <summary>
        /// Stores q so the flush sees every byte written. It then reloads q, since inflate_flush
        /// may move write from end to 0, and recomputes m.
        /// </summary>
        internal static void FLUSH(InfBlock.inflate_blocks_state s, z_stream_s z, ref uint m, ref uint q, ref ReturnCode r)
        {
            s.write = q;

            r = InfBlock.inflate_flush(s, z, r);

            q = s.write;
            m = (uint)((q < s.read) ? (s.read - q - 1) : (s.end - q));
        }

        /// <summary>
        /// Copies at most two runs: read up to write, or up to end if write has wrapped, then from
        /// 0 up to write, each limited by avail_out. Example: end = 8, read = 6, write = 3 and
        /// enough output space copies bytes 6-7, wraps, copies 0-2, and leaves read = 3.
        /// </summary>
        internal static ReturnCode inflate_flush(InfBlock.inflate_blocks_state s, z_stream_s z, ReturnCode r)
        {
            uint n;
            uint p;
            uint q;

            // local copies of source and destination pointers
            p = z.next_out_index;
            q = s.read;

            // compute number of bytes to copy as far as the end of the window
            n = (uint)(((q <= s.write) ? s.write : s.end) - q);

            if (n > z.avail_out)
                n = z.avail_out;

            // Z_BUF_ERROR becomes Z_OK once any byte is delivered.
            if (n != 0 && r == ReturnCode.Z_BUF_ERROR)
                r = ReturnCode.Z_OK;

            // update counters
            z.avail_out -= n;
            z.total_out += n;

            // update check information
            if (s.checkfn)
                z.adler = s.check = XZLib.Adler32(s.check, s.window, q, n);

            // copy as far as end of window
            System.Array.Copy(s.window, (int)q, z.next_out, (int)p, (int)n);

            p += n;
            q += n;

            // see if more to copy at beginning of window
            if (q == s.end)
            {
                // wrap pointers
                q = 0;

                // If write sat at end, it moves to 0 too, so the second run's length, write - q,
                // stays correct.
                if (s.write == s.end)
                    s.write = 0;

                // compute bytes to copy
                n = s.write - q;

                if (n > z.avail_out)
                    n = z.avail_out;

                if (n != 0 && r == ReturnCode.Z_BUF_ERROR)
                    r = ReturnCode.Z_OK;

                // update counters
                z.avail_out -= n;
                z.total_out += n;

                // update check information
                if (s.checkfn)
                    z.adler = s.check = XZLib.Adler32(s.check, s.window, q, n);

                // copy
                System.Array.Copy(s.window, (int)q, z.next_out, (int)p, (int)n);

                p += n;
                q += n;
            }

            // update pointers
            z.next_out_index = p;
            // read is saved only after both copies. With the checksum covering exactly the
            // delivered bytes, output and check stay in step.
            s.read = q;

            // done
            return r;
        }

        #endregion
    }
}
