/*
 * Decompresses LZMA data on a separate worker thread, mirroring the compressor. Each Decompress
 * call feeds bytes to an input stream, waits on the shared event, and returns what the Decoder has
 * written since the previous call. The worker first reads a header chosen by HeaderType. It then
 * decodes until the data or the given sizes end. At the end, the total bytes supplied minus the
 * bytes the decoder consumed is reported as remaining, so the caller can recover bytes that follow
 * the compressed data.
 */
using System;
using System.Threading;
using System.Reflection;
using Xceed.Compression.Formats;
using System.IO;
using SevenZip.Compression.LZMA;
using Xceed.Compression.CompressionEngine.Managed;
using Xceed.Utils.Exceptions;

namespace Xceed.Compression
{
    public class ManagedLZMADecompressor : Decompressor, IDisposable
    {
        #region Public

        #region Constructor

        public ManagedLZMADecompressor()
            : this( -1, -1, LZMAHeaderType.Properties )
        {
        }

        public ManagedLZMADecompressor( LZMAHeaderType headerType )
            : this( -1, -1, headerType )
        {
        }

        /// <summary>
        /// A size of -1 means unknown and is passed unchanged to the decoder's Code call.
        /// </summary>
        public ManagedLZMADecompressor( long compressedSize, long uncompressedSize, LZMAHeaderType headerType )
        {
            //verify the license before usage
            Licenser.VerifyLicense( FeatureID.LZMA );

            m_compressedSize = compressedSize;
            m_uncompressedSize = uncompressedSize;
            m_headerType = headerType;
        }

        /// <summary>
        /// The finalizer passes false, so only the references are dropped, and the streams and
        /// event are left unclosed.
        /// </summary>
        ~ManagedLZMADecompressor()
        {
            this.Dispose( false );
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <param name="disposing">
        /// true to release both the managed and unmanaged resources; 
        /// false to releaseonly the unmanaged resources.
        /// </param>
        protected virtual void Dispose( bool disposing )
        {
            if( m_signal != null )
            {
                if( disposing )
                {
                    m_inputStream.Close();
                    m_outputStream.Close();
                    m_signal.Close();
                }

                m_decoder = null;
                m_lzmaThread = null;

                System.GC.Collect( 2, System.GCCollectionMode.Forced ); // we need to force the collect to eliminate the unmanaged object stored at the moment

                m_inputStream = null;
                m_outputStream = null;
                m_signal = null;
            }
        }

        #endregion Constructor

        #region Decompress

        public override int Decompress( byte[] buffer, int offset, int count, ref bool endOfData, out byte[] decompressed, out int remaining )
        {
            // A call with no input returns empty without touching the worker, unless it is the
            // first one to carry endOfData. After decoding ends, every such call returns 0 with
            // remaining 0.
            if( count <= 0 && ( !endOfData || m_endOfData ) )
            {
                // Decompress is called with nothing to do.
                decompressed = new byte[0];
                remaining = 0;
                return decompressed.Length;
            }

            try
            {
                // Created once per instance. A decoder configured earlier through
                // SetLZMAProperties is kept.
                if( m_signal == null )
                {
                    m_signal = new AutoResetEvent( false );
                    m_inputStream = new LZMAInputStream( m_signal );
                    m_outputStream = new LZMAOutputStream( 0x10000 ); // 64KB
                    if( m_decoder == null )
                        m_decoder = new Decoder();

                    m_lzmaThread = new Thread( new ThreadStart( DecompressThread ) );
                    m_lzmaThread.Start();
                }

                // Counts every byte handed in, including any that follow the compressed data, for
                // the remaining count computed below.
                m_suppliedSize += (ulong)count;

                m_inputStream.Write( buffer, offset, count, endOfData );
                if( endOfData )
                    m_inputStream.SignalEndOfData();

                m_signal.WaitOne();

                if( endOfData )
                {
                    // Joins only when the caller says the input is finished. The worker can also
                    // finish earlier on its own, which is reported through endOfData below.
                    m_lzmaThread.Join();
                    m_lzmaThread = null;
                    m_decoder = null;
                }

                if( m_exception != null )
                    throw new TargetInvocationException( m_exception );

                lock( m_outputStream.SynchronizingObject )
                {
                    decompressed = m_outputStream.ToArray();
                    // Emptied after each copy, so each call returns only newly decoded bytes.
                    m_outputStream.SetLength( 0 );
                }

                // Assigns the worker's flag back to the caller's ref parameter and then tests it,
                // so the caller learns the stream ended even when it did not pass endOfData.
                if( endOfData = m_endOfData )
                {
                    // For example, 1000 bytes supplied with 940 read by the decoder leaves 60
                    // trailing bytes, returned as remaining.
                    ulong remainingSize = m_suppliedSize - m_inputStream.TotalReadCount;

                    if( remainingSize > (ulong)int.MaxValue )
                        throw new OverflowException( "The remaining data after LZMA compressed data is " + remainingSize + " bytes, which is larger than an 32-bit integer can take." );

                    remaining = (int)remainingSize;
                }
                else
                {
                    remaining = 0;
                }

                return decompressed.Length;
            }
            catch( CompressionException )
            {
                throw;
            }
            catch( Exception e )
            {
                if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( e ) )
                    throw;

                throw new CompressionInternalException( e );
            }
        }

        #endregion Decompress

        #region private methods

        /// <summary>
        /// This is the method used on the other thread, started by Decompress, to do the real work. 
        /// </summary>
        /// <remarks>
        /// AutoResetEvent is used here to signal other threads about the progress.
        /// </remarks>
        private void DecompressThread()
        {
            try
            {
                if( m_headerType == LZMAHeaderType.Zip )
                {
                    // Only the first four bytes are filled: major version, minor version, and the
                    // little-endian property length.
                    byte[] zipLZMAHeader = new byte[9];
                    Read( m_inputStream, zipLZMAHeader, 0, 4 );

                    byte major = zipLZMAHeader[ 0 ];
                    byte minor = zipLZMAHeader[ 1 ];
                    ushort lzmaPropertiesLength = BitConverter.ToUInt16( zipLZMAHeader, 2 );

                    // Only version bytes with a major value above 4 are refused. The minor value
                    // is used only in the message.
                    if( major > 4 )
                        throw new NotSupportedException( String.Format( "LZMA version {0}.{1} is not supported.", major, minor ) );

                    // Reads exactly as many property bytes as the header announces, and skips them
                    // only when the Properties bit is clear.
                    if( ( m_headerType & LZMAHeaderType.Properties ) != 0 )
                    {
                        zipLZMAHeader = new byte[ lzmaPropertiesLength ];
                        Read( m_inputStream, zipLZMAHeader, 0, lzmaPropertiesLength );
                        m_decoder.SetDecoderProperties( zipLZMAHeader );
                    }
                }
                else if( ( m_headerType & LZMAHeaderType.Properties ) != 0 )
                {
                    // Without a Zip header, the properties are a fixed 5 bytes at the start of the
                    // data.
                    byte[] options = new byte[ 5 ];
                    Read( m_inputStream, options, 0, 5 );
                    m_decoder.SetDecoderProperties( options );
                }

                // When the header carries no properties, the decoder must already have them from
                // SetLZMAProperties.
                m_decoder.Code( m_inputStream, m_outputStream, m_compressedSize, m_uncompressedSize, null );
                m_endOfData = true;
            }
            catch( Exception ex )
            {
                m_exception = ex;
                m_endOfData = true;
            }
            finally
            {
                AutoResetEvent signal = m_signal;
                try
                {
                    if( signal != null )
                        signal.Set();
                }
                catch( ObjectDisposedException )
                {
                }
            }
        }

        /// <summary>
        /// Used when the properties are stored outside the data. Call it before the first
        /// Decompress, because the worker reuses this decoder rather than creating a new one.
        /// </summary>
        public void SetLZMAProperties( byte[] properties )
        {
            if( properties == null )
                throw new ArgumentNullException( "properties" );

            if( m_decoder == null )
                m_decoder = new Decoder();

            m_decoder.SetDecoderProperties( properties );
        }

        #endregion

        #endregion

        #region Public Properties

        public LZMAHeaderType HeaderType
        {
            get
            {
                return m_headerType;
            }
            set
            {
                m_headerType = value;
            }
        }

        public long CompressedSize
        {
            get
            {
                return m_compressedSize;
            }
            set
            {
                m_compressedSize = value;
            }
        }

        public long UncompressedSize
        {
            get
            {
                return m_uncompressedSize;
            }
            set
            {
                m_uncompressedSize = value;
            }
        }

        #endregion

        #region Internal

        #region private methods

        /// <summary>
        /// Loops because a single Read may return fewer bytes than requested. It returns a short
        /// total when the stream reports 0, and callers do not check that total.
        /// </summary>
        int Read( Stream stream, byte[] data, int offset, int length )
        {
            int total = 0;
            while( total < length )
            {
                int read = stream.Read( data, offset, length - total );
                if( read <= 0 )
                    return total;

                offset += read;
                total += read;
            }

            return total;
        }

        #endregion

        #endregion

        #region private Fields

        private long m_compressedSize;
        private long m_uncompressedSize;

        /// <summary>
        /// Unsigned running total of all bytes passed to Decompress.
        /// </summary>
        private ulong m_suppliedSize;

        //managed LZMA
        private LZMAHeaderType m_headerType;
        private Decoder m_decoder;
        private AutoResetEvent m_signal;
        private LZMAInputStream m_inputStream;
        private LZMAOutputStream m_outputStream;
        private Thread m_lzmaThread;
        private volatile bool m_endOfData;
        private volatile Exception m_exception;

        #endregion --------
    }
}
