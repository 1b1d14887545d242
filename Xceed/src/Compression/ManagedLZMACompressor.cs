/*
 * Compresses data with a managed LZMA Encoder that runs on a separate worker thread. The first
 * Compress call creates an event, an input stream that is handed that event, a 64 KB output stream
 * and the thread. Each call writes the caller's bytes into the input stream and waits on the
 * event. It then drains and empties the output stream under its lock. The final call joins the
 * thread and rethrows any error the worker recorded. The worker writes an optional header, then
 * encodes until the input ends, and sets the event on exit.
 */
using System;
using System.Threading;
using System.Reflection;
using Xceed.Compression.Formats;
using SevenZip.Compression.LZMA;
using System.IO;
using Xceed.Utils.Exceptions;
using Xceed.Compression.CompressionEngine.Managed;

namespace Xceed.Compression
{
    public class ManagedLZMACompressor : Compressor, IDisposable
    {
        #region Public

        #region Constructor

        public ManagedLZMACompressor()
            : this( CompressionLevel.Normal )
        {
        }

        /// <summary>
        /// The delegated constructor creates default options when given null, so SetTemplate always
        /// has an object to change.
        /// </summary>
        public ManagedLZMACompressor( CompressionLevel compressionLevel )
            : this( null, LZMAHeaderType.Properties )
        {
            m_options.SetTemplate( compressionLevel );
        }

        public ManagedLZMACompressor( CompressionLevel compressionLevel, LZMAHeaderType headerType )
            : this( null, headerType )
        {
            m_options.SetTemplate( compressionLevel );
        }

        /// <summary>
        /// The options object is stored as given, not copied, so later changes to it affect
        /// encoding until the worker starts.
        /// </summary>
        public ManagedLZMACompressor( LZMAOptions options, LZMAHeaderType headerType )
        {
            //verify the license before usage
            Licenser.VerifyLicense( FeatureID.LZMA );

            if( options == null )
                options = new LZMAOptions();

            m_options = options;
            m_headerType = headerType;
        }

        /// <summary>
        /// The finalizer passes false, so the streams and the event are not closed from the
        /// finalizer thread.
        /// </summary>
        ~ManagedLZMACompressor()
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
        /// false to release only the unmanaged resources.
        /// </param>
        protected virtual void Dispose( bool disposing )
        {
            // A non-null event means Compress has started a worker. Before the first Compress,
            // disposing does nothing.
            if( m_signal != null )
            {
                if( disposing )
                {
                    m_inputStream.Close();
                    m_outputStream.Close();
                    m_signal.Close();
                }

                m_encoder = null;
                m_lzmaThread = null;

                System.GC.Collect( 2, System.GCCollectionMode.Forced ); // we need to force the collect to eliminate the unmanaged object stored at the moment

                m_inputStream = null;
                m_outputStream = null;
                m_signal = null;
            }
        }

        #endregion Constructor

        #region Compress

        public override int Compress( byte[] buffer, int offset, int count, bool endOfData, out byte[] compressed )
        {
            // Returns an empty result without waking the worker. For example, count 0 with
            // endOfData false, or any call after the worker finished, gives 0 bytes.
            if( count <= 0 && ( !endOfData || m_endOfData ) )
            {
                // Compress is called with nothing to do.
                compressed = new byte[0];
                return compressed.Length;
            }

            try
            {
                // Starts the worker only once. An encoder created earlier by WriteLZMAProperties
                // is reused, keeping the properties it was given.
                if( m_signal == null )
                {
                    m_signal = new AutoResetEvent( false );
                    m_inputStream = new LZMAInputStream( m_signal );
                    m_outputStream = new LZMAOutputStream( 0x10000 ); // 64KB					
                    if( m_encoder == null )
                        m_encoder = new Encoder();

                    m_lzmaThread = new Thread( new ThreadStart( CompressThread ) );
                    m_lzmaThread.Start();
                }

                m_inputStream.Write( buffer, offset, count, endOfData );
                if( endOfData )
                    m_inputStream.SignalEndOfData();

                // Blocks until the event is set, either through the input stream or by the worker
                // when it finishes.
                m_signal.WaitOne();

                if( endOfData )
                {
                    // Waits for the worker to finish, so every encoded byte is in the output
                    // stream before it is drained below.
                    m_lzmaThread.Join();
                    m_lzmaThread = null;
                    m_encoder = null;
                }

                // Errors raised on the worker thread are stored there and reported here, on the
                // caller's thread.
                if( m_exception != null )
                    throw new TargetInvocationException( m_exception );

                lock (m_outputStream.SynchronizingObject )
                {
                    compressed = m_outputStream.ToArray();
                    // Truncates after copying, so each call returns only the bytes produced since
                    // the previous call.
                    m_outputStream.SetLength(0);
                }

                return compressed.Length;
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

        #endregion Compress

        #region private methods

        private void CompressThread()
        {
            try
            {
                // The Zip header is four bytes: two leading bytes, which the decompressor reads as
                // major and minor version, then the 2-byte property length 5.
                if( m_headerType == LZMAHeaderType.Zip )
                {
                    m_outputStream.WriteByte( 4 );
                    m_outputStream.WriteByte( 65 );

                    ushort lzmaPropertiesLength = 5;
                    m_outputStream.Write( BitConverter.GetBytes( lzmaPropertiesLength ), 0, 2 );
                }

                // With the Properties bit set, five property bytes follow. Otherwise the encoder
                // is only configured and the reader must get the properties some other way.
                if( ( m_headerType & LZMAHeaderType.Properties ) != 0 )
                    this.WriteLZMAProperties( m_outputStream );
                else
                    m_encoder.SetCoderProperties( m_options.PropertyIDs, m_options.Properties );

                // -1 for unspecified length
                m_encoder.Code( m_inputStream, m_outputStream, -1, -1, null );
                // Once this is set, later Compress calls with no input return empty at once.
                m_endOfData = true;
            }
            catch( Exception ex )
            {
                m_exception = ex;
                m_endOfData = true;
            }
            finally
            {
                // Copied to a local first because Dispose may null the field. If Dispose has
                // already closed the event, the resulting ObjectDisposedException is ignored.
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

        #endregion

        #endregion Compress

        #region public Properties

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

        #endregion

        #region Internal

        #region private methods

        /// <summary>
        /// Configures the encoder from the options and writes its property bytes. Calling it before
        /// Compress also leaves the configured encoder for the worker to reuse.
        /// </summary>
        public void WriteLZMAProperties( Stream stream )
        {
            if( stream == null )
                throw new ArgumentNullException( "stream" );

            if( m_encoder == null )
                m_encoder = new Encoder();

            m_encoder.SetCoderProperties( m_options.PropertyIDs, m_options.Properties );
            m_encoder.WriteCoderProperties( stream );
        }

        /// <summary>
        /// Returns the property bytes as an array instead, starting from a 5-byte buffer.
        /// </summary>
        public byte[] WriteLZMAProperties()
        {
            using( MemoryStream ms = new MemoryStream( 5 ) )
            {
                this.WriteLZMAProperties( ms );
                return ms.ToArray();
            }
        }

        #endregion

        #endregion

        #region private Fields

        private LZMAOptions m_options;
        //managed LZMA
        private LZMAHeaderType m_headerType;
        private Encoder m_encoder;
        private AutoResetEvent m_signal;
        private LZMAInputStream m_inputStream;
        private LZMAOutputStream m_outputStream;
        private Thread m_lzmaThread;
        /// <summary>
        /// Volatile because the worker thread writes this flag and the exception field below, and
        /// the calling thread reads them.
        /// </summary>
        private volatile bool m_endOfData;
        private volatile Exception m_exception;

        #endregion
    }
}
