using System;
using Xceed.Compression.CompressionEngine.Managed;

namespace Xceed.Compression
{
    /// <summary>
    /// A managed C# replacement for native BZip2 compression.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Port of <a href="http://www.bzip.org">BZip2</a>
    /// </para>
    /// </remarks>
    internal class ManagedBZip2Compressor : Compressor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagedBZip2Compressor"/>
        /// </summary>
        /// <param name="compressionLevel">
        /// Level of compression (1 (fast,lease compression) to 9 (slower, best compression)).
        /// </param>
        /// <param name="bSmallSig">
        /// Option decompression performance index vs memory usage.
        /// </param>
        /// <param name="workFactor">
        /// Option control compressor memory usage.
        /// </param>
        /// <param name="verbosity">
        /// Option for information displayed during compression and decompression.
        /// </param>
        public ManagedBZip2Compressor( int compressionLevel, char bSmallSig,
        int workFactor, int verbosity )
        {
            //verify the license before usage
            Licenser.VerifyLicense( FeatureID.BZip2_BWT );

            // Any non-public exception from initialization is wrapped as an internal compression
            // error.
            try
            {
                m_bzstream = new BZLib.bz_stream();
                BZLib.BZReturnValue retVal = BZLib.BZ2_bzCompressInit( ref m_bzstream, compressionLevel,
                                                verbosity, workFactor, bSmallSig );
                if( retVal != BZLib.BZReturnValue.BZ_OK )
                {
                    throw new CompressionException( "Unable to initialize the managed BZip2 compression engine." );
                }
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

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagedBZip2Compressor"/>
        /// </summary>
        /// <param name="compressionLevel">
        /// Level of compression (1 (fast,lease compression) to 9 (slower, best compression)).
        /// </param>
        /// <param name="bSmallSig">
        /// Option decompression performance index vs memory usage.
        /// </param>
        /// <param name="workFactor">
        /// Option control compressor memory usage.
        /// This version assume the default option value for verbosity.
        /// </param>
        public ManagedBZip2Compressor( int compressionLevel, char bSmallSig,
                                      int workFactor )
            : this( compressionLevel, bSmallSig, workFactor, 0 )
        {
            //verify the license before usage
            Licenser.VerifyLicense( FeatureID.BZip2_BWT );
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagedBZip2Compressor"/>
        /// </summary>
        /// <param name="compressionLevel">
        /// Level of compression (1 (fast,lease compression) to 9 (slower, best compression)).
        /// </param>
        /// <param name="bSmallSig">
        /// Option decompression performance index vs memory usage.
        /// This version assume the default option value for workFactor.
        /// </param>
        public ManagedBZip2Compressor( int compressionLevel, char bSmallSig )
            : this( compressionLevel, bSmallSig, 0, 0 )
        {
            //verify the license before usage
            Licenser.VerifyLicense( FeatureID.BZip2_BWT );
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagedBZip2Compressor"/>
        /// </summary>
        /// <param name="compressionLevel">
        /// Level of compression (1 (fast,lease compression) to 9 (slower, best compression)).
        /// </param>
        public ManagedBZip2Compressor( int compressionLevel )
            : this( compressionLevel, '\0', 0, 0 )
        {
            //verify the license before usage
            Licenser.VerifyLicense( FeatureID.BZip2_BWT );
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Compress the data to the given buffer using the BZip2 algorithm.
        /// </summary>
        /// <param name="buffer">
        /// Buffer containing data to sent to compression engine.
        /// </param>
        /// <param name="offset">
        /// Zero-based byte conter from which to begin reading from buffer.
        /// </param>
        /// <param name="count">
        /// The maximum number of bytes to compress from the buffer.
        /// </param>
        /// <param name="endOfData">
        /// True indicates that the input array contains the last 
        /// bytes of data to compress.
        /// </param>
        /// <param name="compressed">
        /// Output array of compressed data.
        /// </param>
        /// <returns>
        /// Number of bytes of data in the returned output buffer.
        /// </returns>
        public override int Compress( byte[] buffer, int offset, int count,
                                      bool endOfData, out byte[] compressed )
        {
            if( buffer == null )
                throw new ArgumentNullException( "buffer", "The buffer parameter cannot be null." );
            if( offset < 0 )
                Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset parameter must be zero." );
            if( count < 0 )
                Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter cannot be less than zero." );
            if( ( count > buffer.Length - offset ) )
                Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter exceeds the buffer's remaining length after offset." );

            try
            {
                int estimateSize = 0;

                // An empty call right after a flush, not ending the stream, returns nothing
                // instead of flushing again.
                if( ( count == 0 ) && ( m_flushCalled ) && ( !endOfData ) )
                {
                    compressed = new byte[ 0 ];
                    return 0;
                }

                if( count > 0 )
                {
                    // Starting output size is the input plus a ninth plus 12 bytes, e.g. 9,000
                    // bytes gives 10,012.
                    estimateSize = ( int )count + ( int )( count / ( double )9.0 ) + 12;
                    m_bzstream.next_in = buffer;
                    m_bzstream.next_in_index = ( uint )offset;
                    m_bzstream.avail_in = ( uint )count;
                }
                else
                {
                    // With no input, the call only flushes or finishes, so it starts from one 64
                    // KB step.
                    estimateSize = CompBufferSizeIncrement;
                    m_bzstream.next_in = null;
                    m_bzstream.next_in_index = 0;
                    m_bzstream.avail_in = 0;
                }

                if( ( m_compressionBuffer == null ) || ( m_compressionBuffer.Length < estimateSize ) )
                {
                    m_compressionBuffer = new byte[ estimateSize ];
                }
                else
                {
                    // A larger buffer kept from an earlier call is used whole.
                    estimateSize = m_compressionBuffer.Length;
                }

                // total_out grows across calls, so output for this call is measured from this
                // starting point.
                ulong startTotalOut = m_bzstream.total_out;
                BZLib.BZReturnValue retVal = BZLib.BZReturnValue.BZ_FINISH_OK;

                if( endOfData )
                {
                    do
                    {
                        // Every pass of the finish loop grows the buffer by 64 KB, keeping bytes
                        // already written, until the library reports stream end.
                        estimateSize += CompBufferSizeIncrement;
                        if( m_compressionBuffer.Length < estimateSize )
                        {
                            byte[] tempBuffer = new byte[ estimateSize ];
                            m_compressionBuffer.CopyTo( tempBuffer, 0 );
                            m_compressionBuffer = tempBuffer;
                        }

                        m_bzstream.next_out = m_compressionBuffer;
                        // Output resumes where the last pass stopped inside the same buffer.
                        m_bzstream.next_out_index = ( uint )( m_bzstream.total_out - startTotalOut );
                        m_bzstream.avail_out = ( uint )estimateSize - (uint)( m_bzstream.total_out - startTotalOut );

                        retVal = BZLib.BZ2_bzCompress( ref m_bzstream, BZLib.BZActions.BZ_FINISH );

                    } while( retVal == BZLib.BZReturnValue.BZ_FINISH_OK );

                    if( retVal == BZLib.BZReturnValue.BZ_STREAM_END )
                    {
                        estimateSize = ( int )( m_bzstream.total_out - startTotalOut );
                        // The stream is ended on every finish path, success or failure, so its
                        // state is released.
                        BZLib.BZ2_bzCompressEnd( ref m_bzstream );
                    }
                    else
                    {
                        if( retVal == BZLib.BZReturnValue.BZ_FINISH_OK )
                        {
                            BZLib.BZ2_bzCompressEnd( ref m_bzstream );
                            throw new CompressionException( "BZIP2: Out of compressor buffer" );
                        }
                        else
                        {
                            BZLib.BZ2_bzCompressEnd( ref m_bzstream );
                            throw new CompressionException( "BZIP2: Expected end of stream not found" );
                        }
                    }
                }
                else
                {
                    BZLib.BZActions action = BZLib.BZActions.BZ_RUN;
                    m_flushCalled = false;
                    if( count == 0 )
                    {
                        // Count zero without endOfData means flush, so already supplied input is
                        // pushed out as output.
                        m_flushCalled = true;
                        action = BZLib.BZActions.BZ_FLUSH;
                    }
                    do
                    {
                        m_bzstream.next_out = m_compressionBuffer;
                        m_bzstream.next_out_index = ( uint )( m_bzstream.total_out - startTotalOut );
                        m_bzstream.avail_out = ( uint )estimateSize - (uint)( m_bzstream.total_out - startTotalOut );

                        retVal = BZLib.BZ2_bzCompress( ref m_bzstream, action );

                        // If there is no more room
                        if( ( m_bzstream.avail_out == 0 ) &&
                            ( ( m_bzstream.avail_in != 0 ) || ( BZLib.BZReturnValue.BZ_FLUSH_OK == retVal ) ) )
                        {
                            estimateSize += CompBufferSizeIncrement;
                            if( m_compressionBuffer.Length < estimateSize )
                            {
                                byte[] tempBuffer = new byte[ estimateSize ];
                                m_compressionBuffer.CopyTo( tempBuffer, 0 );
                                m_compressionBuffer = tempBuffer;
                            }
                        }
                    }
                    // Flush keeps going while the library reports it has more flush output.
                    while( ( ( ( m_bzstream.avail_out == 0 ) && ( m_bzstream.avail_in != 0 ) ) ) ||
                           ( BZLib.BZReturnValue.BZ_FLUSH_OK == retVal ) );

                    if( retVal == BZLib.BZReturnValue.BZ_RUN_OK || ( retVal == BZLib.BZReturnValue.BZ_FLUSH_OK ) )
                    {
                        estimateSize = ( int )( m_bzstream.total_out - startTotalOut );
                    }
                    else
                    {
                        throw new CompressionException( "BZIP2: Expected end of stream not found" );
                    }
                }

                // The returned array is the shared internal buffer and may be longer than the
                // returned count; only the first count bytes are valid and it is overwritten on
                // the next call.
                compressed = m_compressionBuffer;
                return estimateSize;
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

        #endregion Public methods

        #region private fields

        /// <summary>
        /// Growth step and minimum buffer size of 64 KB.
        /// </summary>
        private const int CompBufferSizeIncrement = 0x10000;

        private BZLib.bz_stream m_bzstream;          // compressor state
        private byte[] m_compressionBuffer;          // a buffer for compressed data
        private bool m_flushCalled;

        #endregion private fields
    }
}
