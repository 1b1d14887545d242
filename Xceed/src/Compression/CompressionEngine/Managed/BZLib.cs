using System;
using System.IO;
using System.Threading;

using ICSharpCode.SharpZipLib.BZip2;

namespace Xceed.Compression.CompressionEngine.Managed
{
  /// <summary>
  /// The bzip2 library interface (bzlib): its stream, states and constants, and the
  /// BZ2_bzCompress and BZ2_bzDecompress calls. The calls hand the coding on to SharpZipLib's
  /// bzip2 streams, which write and read the standard format; the format without signatures
  /// (bSmallSig, the BWT method) is refused with BZ_PARAM_ERROR.
  /// </summary>
  internal static class BZLib
  {
    internal static class BZLIB_CONSTS
    {
      public const int BZ_MAX_ALPHA_SIZE = 258;
      public const int BZ_MAX_CODE_LEN = 23;
      public const int BZ_RUNA = 0;
      public const int BZ_RUNB = 1;
      public const int BZ_N_GROUPS = 6;
      public const int BZ_G_SIZE = 50;
      public const int BZ_N_ITERS = 4;
      public const int BZ_MAX_SELECTORS = 2 + ( 900000 / BZ_G_SIZE );
      public const int MTFA_SIZE = 4096;
      public const int MTFL_SIZE = 16;
    }

    internal enum BZReturnValue
    {
      BZ_OK = 0,
      BZ_RUN_OK = 1,
      BZ_FLUSH_OK = 2,
      BZ_FINISH_OK = 3,
      BZ_STREAM_END = 4,
      BZ_PARAM_ERROR = -2,
      BZ_MEM_ERROR = -3,
      BZ_DATA_ERROR = -4,
      BZ_DATA_ERROR_MAGIC = -5,
      BZ_OUTBUFF_FULL = -8
    }

    internal enum BZActions
    {
      BZ_RUN = 0,
      BZ_FLUSH = 1,
      BZ_FINISH = 2
    }

    /// <summary>
    /// The labels where the decompression state machine resumes when more input comes.
    /// </summary>
    internal enum BZDecompressionState
    {
      None = 0,
      BZ_X_IDLE = 1,
      BZ_X_OUTPUT = 2,
      BZ_X_MAGIC_1 = 10,
      BZ_X_MAGIC_2,
      BZ_X_MAGIC_3,
      BZ_X_MAGIC_4,
      BZ_X_BLKHDR_1,
      BZ_X_BLKHDR_2,
      BZ_X_BLKHDR_3,
      BZ_X_BLKHDR_4,
      BZ_X_BLKHDR_5,
      BZ_X_BLKHDR_6,
      BZ_X_BCRC_1,
      BZ_X_BCRC_2,
      BZ_X_BCRC_3,
      BZ_X_BCRC_4,
      BZ_X_RANDBIT,
      BZ_X_ORIGPTR_1,
      BZ_X_ORIGPTR_2,
      BZ_X_ORIGPTR_3,
      BZ_X_MAPPING_1,
      BZ_X_MAPPING_2,
      BZ_X_SELECTOR_1,
      BZ_X_SELECTOR_2,
      BZ_X_SELECTOR_3,
      BZ_X_CODING_1,
      BZ_X_CODING_2,
      BZ_X_CODING_3,
      BZ_X_MTF_1,
      BZ_X_MTF_2,
      BZ_X_MTF_3,
      BZ_X_MTF_4,
      BZ_X_MTF_5,
      BZ_X_MTF_6,
      BZ_X_ENDHDR_2,
      BZ_X_ENDHDR_3,
      BZ_X_ENDHDR_4,
      BZ_X_ENDHDR_5,
      BZ_X_ENDHDR_6,
      BZ_X_CCRC_1,
      BZ_X_CCRC_2,
      BZ_X_CCRC_3,
      BZ_X_CCRC_4,
      BZ_X_FINISHED_BLOCK
    }

    /// <summary>
    /// The caller's view of a compression or decompression: the input and output buffers and
    /// the totals. state holds the engine.
    /// </summary>
    internal struct bz_stream
    {
      public byte[] next_in;
      public uint next_in_index;
      public uint avail_in;
      public ulong total_in;

      public byte[] next_out;
      public uint next_out_index;
      public uint avail_out;
      public ulong total_out;

      public object state;
    }

    /// <summary>
    /// The input side of a stream, as the decompression state reads it.
    /// </summary>
    internal class BZStreamState
    {
      public byte[] next_in;
      public uint next_in_index;
      public uint avail_in;
      public ulong total_in;
    }

    /// <summary>
    /// Compression state of one block (bzlib's EState).
    /// </summary>
    internal struct EState
    {
      public UInt32[] arr1;
      public DataStreamUInt32 block;
      public DataStreamUInt32 mtfv;
      public DataStreamUInt32 zbits;
      public int zbits_index;

      public int nblock;
      public int origPtr;
      public int nMTF;
      public int nInUse;
      public bool[] inUse;
      public byte[] unseqToSeq;
      public int[] mtfFreq;
      public byte[] selector;
      public byte[] selectorMtf;
      public byte[][] len;
      public int[][] code;
      public int[][] rfreq;
      public UInt32[][] len_pack;
      public HuffmanTable huffmanTable;

      public UInt32 bsBuff;
      public int bsLive;
      public int numZ;

      public UInt32 blockCRC;
      public UInt32 combinedCRC;
      public int blockNo;
      public int blockSize100k;
      public int verbosity;
      public char bSmallSig;
    }

    /// <summary>
    /// Decompression state (bzlib's DState): the resumable decoder's position, its tables and
    /// the working values saved between calls.
    /// </summary>
    internal struct DState
    {
      public BZStreamState strm;
      public BZDecompressionState state;

      public byte state_out_ch;
      public int state_out_len;
      public int blockRandomised;
      public int rNToGo;
      public int rTPos;

      public UInt32 bsBuff;
      public int bsLive;

      public int blockSize100k;
      public bool smallDecompress;
      public int currBlockNo;
      public int verbosity;
      public char bSmallSig;

      public int origPtr;
      public UInt32 tPos;
      public int k0;
      public int[] unzftab;
      public int nblock_used;
      public int[] cftab;
      public int[] cftabCopy;

      public UInt32[] tt;
      public UInt16[] ll16;
      public byte[] ll4;

      public UInt32 storedBlockCRC;
      public UInt32 storedCombinedCRC;
      public UInt32 calculatedBlockCRC;
      public UInt32 calculatedCombinedCRC;

      public int nInUse;
      public bool[] inUse;
      public bool[] inUse16;
      public byte[] seqToUnseq;

      public byte[] mtfa;
      public int[] mtfbase;
      public byte[] selector;
      public byte[] selectorMtf;
      public byte[][] len;

      public int[][] limit;
      public int[][] m_base;
      public int[][] perm;
      public int[] minLens;

      public int save_i;
      public int save_j;
      public int save_t;
      public int save_alphaSize;
      public int save_nGroups;
      public int save_nSelectors;
      public int save_EOB;
      public int save_groupNo;
      public int save_groupPos;
      public int save_nextSym;
      public int save_nblockMAX;
      public int save_nblock;
      public int save_es;
      public int save_N;
      public int save_curr;
      public int save_zt;
      public int save_zn;
      public int save_zvec;
      public int save_zj;
      public int save_gSel;
      public int save_gMinlen;
      public int[] save_gLimit;
      public int[] save_gBase;
      public int[] save_gPerm;
    }

    #region Tables of the decompression state

    public static UInt32 GET_LL( ref DState s, UInt32 i )
    {
      return ( UInt32 )s.ll16[ i ] | ( ( ( UInt32 )( s.ll4[ i >> 1 ] >> ( int )( ( i << 2 ) & 0x4 ) ) & 0xF ) << 16 );
    }

    public static void SET_LL( ref DState s, int i, int n )
    {
      s.ll16[ i ] = ( UInt16 )( n & 0xFFFF );

      int high = n >> 16;

      if( ( i & 1 ) == 0 )
        s.ll4[ i >> 1 ] = ( byte )( ( s.ll4[ i >> 1 ] & 0xF0 ) | high );
      else
        s.ll4[ i >> 1 ] = ( byte )( ( s.ll4[ i >> 1 ] & 0x0F ) | ( high << 4 ) );
    }

    /// <summary>
    /// Next byte of the block from tt; false when tPos is out of the block (corrupt data).
    /// </summary>
    public static bool BZ_GET_FAST( ref DState s, ref int k0 )
    {
      if( s.tPos >= ( UInt32 )100000 * ( UInt32 )s.blockSize100k )
        return false;

      s.tPos = s.tt[ s.tPos ];
      k0 = ( int )( s.tPos & 0xFF );
      s.tPos >>= 8;
      return true;
    }

    /// <summary>
    /// Next byte of the block from ll16 and ll4, the small-memory tables.
    /// </summary>
    public static bool BZ_GET_SMALL( ref DState s, ref int k0 )
    {
      if( s.tPos >= ( UInt32 )100000 * ( UInt32 )s.blockSize100k )
        return false;

      // The byte is the one whose cumulative count range holds tPos.
      int low = 0;
      int high = 256;

      while( high - low > 1 )
      {
        int middle = ( low + high ) >> 1;

        if( s.tPos >= s.cftab[ middle ] )
          low = middle;
        else
          high = middle;
      }

      k0 = low;
      s.tPos = GET_LL( ref s, s.tPos );
      return true;
    }

    #endregion

    #region Compression

    private class Compression
    {
      public MemoryStream output = new MemoryStream();
      public BZip2OutputStream coder;
      public int outputPosition;
      public bool finished;
    }

    public static BZReturnValue BZ2_bzCompressInit( ref bz_stream strm, int blockSize100k, int verbosity, int workFactor, char bSmallSig )
    {
      if( blockSize100k < 1 || blockSize100k > 9 || bSmallSig != 0 )
        return BZReturnValue.BZ_PARAM_ERROR;

      Compression compression = new Compression();
      compression.coder = new BZip2OutputStream( compression.output, blockSize100k );
      compression.coder.IsStreamOwner = false;

      strm.state = compression;
      strm.total_in = 0;
      strm.total_out = 0;
      return BZReturnValue.BZ_OK;
    }

    /// <summary>
    /// Takes all the input, and gives as much compressed data as fits in the output. BZ_FINISH
    /// ends the stream. SharpZipLib ends a block only when it is full or at the end, so
    /// BZ_FLUSH gives what is ready.
    /// </summary>
    public static BZReturnValue BZ2_bzCompress( ref bz_stream strm, BZActions action )
    {
      Compression compression = strm.state as Compression;

      if( compression == null )
        return BZReturnValue.BZ_PARAM_ERROR;

      if( strm.avail_in > 0 )
      {
        compression.coder.Write( strm.next_in, ( int )strm.next_in_index, ( int )strm.avail_in );
        strm.next_in_index += strm.avail_in;
        strm.total_in += strm.avail_in;
        strm.avail_in = 0;
      }

      if( action == BZActions.BZ_FINISH && !compression.finished )
      {
        compression.coder.Close();
        compression.finished = true;
      }

      bool pending = CopyOutput( ref strm, compression.output, ref compression.outputPosition );

      switch( action )
      {
        case BZActions.BZ_FINISH:
          return pending ? BZReturnValue.BZ_FINISH_OK : BZReturnValue.BZ_STREAM_END;
        case BZActions.BZ_FLUSH:
          return pending ? BZReturnValue.BZ_FLUSH_OK : BZReturnValue.BZ_RUN_OK;
        default:
          return BZReturnValue.BZ_RUN_OK;
      }
    }

    public static BZReturnValue BZ2_bzCompressEnd( ref bz_stream strm )
    {
      Compression compression = strm.state as Compression;

      if( compression == null )
        return BZReturnValue.BZ_PARAM_ERROR;

      if( !compression.finished )
        compression.coder.Dispose();

      strm.state = null;
      return BZReturnValue.BZ_OK;
    }

    #endregion

    #region Decompression

    /// <summary>
    /// SharpZipLib reads its input as it needs it, so it runs on a worker thread that reads what
    /// the calls give, through the same adapters as the LZMA engine.
    /// </summary>
    private class Decompression
    {
      public AutoResetEvent signal;
      public LZMAInputStream input;
      public LZMAOutputStream output;
      public Thread worker;
      public ulong supplied;
      public bool inputGiven;
      public byte[] pending = new byte[ 0 ];
      public int pendingPosition;
      public volatile bool ended;
      public volatile Exception exception;

      public void Decompress()
      {
        try
        {
          using( BZip2InputStream coder = new BZip2InputStream( input ) )
          {
            coder.IsStreamOwner = false;

            byte[] buffer = new byte[ 0x10000 ];
            int read;

            while( ( read = coder.Read( buffer, 0, buffer.Length ) ) > 0 )
              output.Write( buffer, 0, read );
          }
        }
        catch( Exception e )
        {
          exception = e;
        }
        finally
        {
          ended = true;
          signal.Set();
        }
      }
    }

    public static BZReturnValue BZ2_bzDecompressInit( ref bz_stream strm, int verbosity, bool small, char bSmallSig )
    {
      if( bSmallSig != 0 )
        return BZReturnValue.BZ_PARAM_ERROR;

      Decompression decompression = new Decompression();
      decompression.signal = new AutoResetEvent( false );
      decompression.input = new LZMAInputStream( decompression.signal );
      decompression.output = new LZMAOutputStream( 0x10000 );

      strm.state = decompression;
      strm.total_in = 0;
      strm.total_out = 0;
      return BZReturnValue.BZ_OK;
    }

    /// <summary>
    /// Gives the input to the decoder and as much decoded data as fits in the output. The input
    /// counts as taken only once its decoded data is all given, as bzlib does when the output is
    /// full; at the end of the stream, the input past it is left in avail_in.
    /// </summary>
    public static BZReturnValue BZ2_bzDecompress( ref bz_stream strm )
    {
      Decompression decompression = strm.state as Decompression;

      if( decompression == null )
        return BZReturnValue.BZ_PARAM_ERROR;

      if( !decompression.inputGiven && strm.avail_in > 0 && !decompression.ended )
      {
        decompression.input.Write( strm.next_in, ( int )strm.next_in_index, ( int )strm.avail_in, false );
        decompression.supplied += strm.avail_in;
        decompression.inputGiven = true;

        if( decompression.worker == null )
        {
          decompression.worker = new Thread( new ThreadStart( decompression.Decompress ) );
          decompression.worker.IsBackground = true;
          decompression.worker.Start();
        }

        decompression.signal.WaitOne();

        lock( decompression.output.SynchronizingObject )
        {
          decompression.pending = decompression.output.ToArray();
          decompression.pendingPosition = 0;
          decompression.output.SetLength( 0 );
        }
      }

      int count = ( int )Math.Min( strm.avail_out, ( uint )( decompression.pending.Length - decompression.pendingPosition ) );

      Array.Copy( decompression.pending, decompression.pendingPosition, strm.next_out, strm.next_out_index, count );
      decompression.pendingPosition += count;
      strm.next_out_index += ( uint )count;
      strm.avail_out -= ( uint )count;
      strm.total_out += ( ulong )count;

      if( decompression.pendingPosition < decompression.pending.Length )
        return BZReturnValue.BZ_OK;

      if( decompression.inputGiven )
      {
        // The bytes after the end of the stream were not read by the decoder.
        uint unread = decompression.ended ? ( uint )( decompression.supplied - decompression.input.TotalReadCount ) : 0;
        uint taken = strm.avail_in - Math.Min( unread, strm.avail_in );

        strm.next_in_index += taken;
        strm.avail_in -= taken;
        strm.total_in += taken;
        decompression.inputGiven = false;
      }

      if( decompression.exception != null )
        return BZReturnValue.BZ_DATA_ERROR;

      return decompression.ended ? BZReturnValue.BZ_STREAM_END : BZReturnValue.BZ_OK;
    }

    public static BZReturnValue BZ2_bzDecompressEnd( ref bz_stream strm )
    {
      Decompression decompression = strm.state as Decompression;

      if( decompression == null )
        return BZReturnValue.BZ_PARAM_ERROR;

      // A decoder still waiting for input stops when its input is closed.
      decompression.input.Close();

      if( decompression.worker != null )
        decompression.worker.Join();

      decompression.output.Close();
      decompression.signal.Close();
      strm.state = null;
      return BZReturnValue.BZ_OK;
    }

    #endregion

    /// <summary>
    /// Copies what fits of the data not yet given; true when some is left.
    /// </summary>
    private static bool CopyOutput( ref bz_stream strm, MemoryStream output, ref int position )
    {
      int count = ( int )Math.Min( strm.avail_out, ( uint )( output.Length - position ) );

      Array.Copy( output.GetBuffer(), position, strm.next_out, strm.next_out_index, count );
      position += count;
      strm.next_out_index += ( uint )count;
      strm.avail_out -= ( uint )count;
      strm.total_out += ( ulong )count;

      return ( position < output.Length );
    }
  }
}
