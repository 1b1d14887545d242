/*
 * Compresses data with a PPMd encoder that lives in a separate assembly and is reached only
 * through reflection. The constructor resolves the encoder type once, caches it in a static field,
 * creates an instance, checks the model parameters and calls Initialize, which forwards them to
 * the encoder's InitializeEncoder. Each Compress call then invokes EncodeStream repeatedly,
 * passing input and output positions and reading back the counts it updates by reference, and
 * grows a reusable output buffer until all input is consumed. On the final chunk the encoder is
 * uninitialized once its input is exhausted, and repeated empty flushes are skipped.
 */
using System;
using System.Reflection;
using Xceed.Compression.CompressionEngine.Managed;
using Xceed.Utils.Exceptions;

namespace Xceed.Compression
{
    internal class ManagedPPMdCompressor : Compressor
    {
        /// <summary>
        /// Defaults used by the assembly-only constructor; DEFAULT_MAX_ORDER also serves as the
        /// upper limit of the maxOrder check.
        /// </summary>
        public const Byte DEFAULT_MAX_ORDER           = 16;
        public const Byte DEFAULT_SUB_ALLOCATOR_SIZE  = 64;
        public const Int32 DEFAULT_MR_METHOD          = 0;

        /// <summary>
        /// Output buffer reused across calls and returned directly, so its bytes are valid only
        /// until the next Compress.
        /// </summary>
        private Byte[] m_compressionBuffer;
        /// <summary>
        /// Set by an empty non-final call and cleared by any call that gets past the repeated-flush
        /// check, so only consecutive empty calls are collapsed.
        /// </summary>
        private Boolean m_flushCalled;
        /// <summary>
        /// Encoder instance created by reflection; every operation on it goes through InvokeMember
        /// on m_ppmdEncoderType.
        /// </summary>
        private Object m_ppmdEncoder;
        /// <summary>
        /// Shared by all instances and filled by the first constructor call; later constructors use
        /// the cached type and do not look in the assembly they are given.
        /// </summary>
        private static Type m_ppmdEncoderType;

        public ManagedPPMdCompressor( Assembly ppmdAssembly )
            : this( DEFAULT_MAX_ORDER, DEFAULT_SUB_ALLOCATOR_SIZE, DEFAULT_MR_METHOD, ppmdAssembly )
        {
        }

        public ManagedPPMdCompressor( Int32 maxOrder, Int32 subAllocatorSize, Int32 method, Assembly ppmdAssembly )
        {
            //present solely to trigger license validation at construct time
            Licenser.VerifyLicense( FeatureID.PPMd );

            try
            {
                if( m_ppmdEncoderType == null )
                    m_ppmdEncoderType = ppmdAssembly.GetType( "Xceed.Compression.PPMd.PPMdEncoder" );

                // Any failure here, including a type that was not found, is rethrown as a
                // TargetInvocationException carrying the original error.
                m_ppmdEncoder = Activator.CreateInstance( m_ppmdEncoderType );
            }
            catch( Exception ex )
            {
                //The assembly must be Copy Local for this to work
                throw new TargetInvocationException( "Xceed.Compression.PPMd.dll must be referenced as " +
                    "Copy Local in order to use PPMd CompressionMethod", ex );
            }

            // Parameters are checked only after the encoder exists, so a missing assembly is
            // reported before an out-of-range argument.
            if( method < 0 || method > 2 )
                throw new ArgumentOutOfRangeException( "method",
                    "Method of model restoration must be between 0 and 2 inclusively" );

            if( maxOrder < 2 || maxOrder > DEFAULT_MAX_ORDER )
                throw new ArgumentException( "maxOrder",
                    "Maximum model order must be between 2 and 16 inclusively" );

            if( subAllocatorSize < 2 || subAllocatorSize > 256 )
                throw new ArgumentException( "subAllocatorSize",
                    "SubAllocator size must be between 2 and 256 inclusively" );

            Initialize( maxOrder, subAllocatorSize, method );
        }


        public void Initialize( Int32 maxOrder, Int32 subAllocatorSize, Int32 method )
        {
            try
            {
                // The encoder receives the values as UInt32 in the order maxOrder, method,
                // subAllocatorSize, which differs from this method's own parameter order.
                Object[] args = { (UInt32)maxOrder, (UInt32)method, (UInt32)subAllocatorSize };

                m_ppmdEncoderType.InvokeMember( "InitializeEncoder", BindingFlags.InvokeMethod, null,
                    m_ppmdEncoder, args );
            }
            catch( Exception ex )
            {
                throw new TargetInvocationException( "Error while calling InitializeEncoder method", ex );
            }
        }


        public override int Compress( byte[] buffer, int offset, int count, bool endOfData, out byte[] compressed )
        {
            if( buffer == null )
                throw new System.ArgumentNullException( "buffer", "The buffer parameter cannot be null." );

            if( offset < 0 )
                ThrowException.ThrowArgumentOutOfRangeException( "offset", offset,
                    "The offset parameter must be zero." );

            if( count < 0 )
                ThrowException.ThrowArgumentOutOfRangeException( "count", count,
                    "The count parameter cannot be less than zero." );

            if( count > ( buffer.Length - offset ) )
                ThrowException.ThrowArgumentOutOfRangeException( "count", count,
                    "The count parameter exceeds the buffer's remaining length after offset." );

            try
            {
                int compressedSize = 0;

                //To match the behavior of the 5.7 ZLib wrapper, the second Flush() is ignored.
                //(It doesn't matter, because Flush() was changed to remember the first flush,
                //and then ignore the extra one.)
                if( ( count == 0 ) && ( m_flushCalled == true ) && ( endOfData == false ) )
                {
                    // Returns without calling the encoder and leaves the flag set, so each further
                    // empty non-final call is also skipped.
                    compressed = new Byte[ 0 ];
                    return 0;
                }

                // Count of output bytes produced so far in this call; it is also the offset where
                // the next EncodeStream pass writes.
                uint ctorOutputBufferLength=0;
                // Input bytes still to encode; EncodeStream updates it by reference, and the loop
                // ends when it reaches zero.
                uint ctorInputBufferLength;
                if( count > 0 )
                {
                    // Make more space for the compressed data (n + n / 9 + 12).
                    compressedSize = count + ( count / 9 ) + 12;
                    // For 900 input bytes the output buffer starts at 900 + 100 + 12 = 1012 bytes.
                    ctorInputBufferLength = (UInt32)count;
                }
                else
                {
                    // 64K min size, i.e. the "BUFLENGTH" const from ZLib.
                    compressedSize = 65536;
                    // With zero input the do loop still makes one EncodeStream call, and on a
                    // final call that pass also triggers UnInitializeEncoder.
                    ctorInputBufferLength = 0;
                }

                uint ctorInputBufferOffset = (UInt32)offset;

                if( m_compressionBuffer == null || m_compressionBuffer.Length < compressedSize )
                {
                    m_compressionBuffer = new byte[ compressedSize ];
                }
                else
                {
                    // compressedSize must equal the buffer length, because the output positions
                    // below are derived from outputBuffer.Length.
                    compressedSize = m_compressionBuffer.Length;
                }

                m_flushCalled = false;
                
                if( count == 0 )
                {
                    // The encoder is told nothing about flushing; an empty non-final call differs
                    // from a data call only by its zero input length.
                    m_flushCalled = true;
                }


                byte[] outputBuffer;
                uint outbufferLengthRemaining;

                ctorInputBufferOffset = (UInt32)offset;

                do
                {
                    // Re-read on every pass, so a buffer enlarged at the end of the previous pass
                    // is the one written to.
                    outputBuffer = m_compressionBuffer;

                    uint currentOutputBufferOffset = ctorOutputBufferLength;
                    // The space passed to the encoder is whatever lies past the bytes already
                    // written in this call.
                    outbufferLengthRemaining = (uint)compressedSize - ctorOutputBufferLength;
                    try
                    {
                        // The argument order is fixed by EncodeStream: input, input length, input
                        // offset, output, output space, output offset, and the end flag as 1 or 0.
                        object[] ctorArgs =
                             {
                            buffer,
                            ctorInputBufferLength,
                            ctorInputBufferOffset,
                            outputBuffer,
                            outbufferLengthRemaining,
                            currentOutputBufferOffset,
                            (endOfData == true ? 1 : 0)
                      };

                        ParameterModifier[] paramMods = new ParameterModifier[ ctorArgs.Length ];
                        ParameterModifier byRefModifier = new ParameterModifier( 1 );
                        byRefModifier[0] = true;
                        // Marking slots 1 and 4 as by-reference makes InvokeMember copy the
                        // updated input length and output space back into ctorArgs, which the next
                        // lines read.
                        paramMods[1] = byRefModifier;
                        paramMods[4] = byRefModifier;

                        m_ppmdEncoderType.InvokeMember( "EncodeStream", BindingFlags.InvokeMethod, null,
                          m_ppmdEncoder, ctorArgs, paramMods, null, null );

                        ctorInputBufferLength = (uint)ctorArgs[ 1 ];
                        outbufferLengthRemaining = (uint)ctorArgs[ 4 ];
                    }
                    catch( Exception ex )
                    {
                        throw new TargetInvocationException( "Error while calling EncodeStream method", ex );
                    }

                    // Uninitialization runs on the final call's last pass, the one where the
                    // encoder reports no input left; that same condition ends the loop.
                    if( ( endOfData == true ) && ( ctorInputBufferLength == 0 ) )
                    {
                        try
                        {
                            m_ppmdEncoderType.InvokeMember( "UnInitializeEncoder", BindingFlags.InvokeMethod, null, m_ppmdEncoder, new object[] {} );
                        }
                        catch( Exception ex )
                        {
                            throw new TargetInvocationException( "Error while calling UnInitializeEncoder method", ex );
                        }
                    }


                    // Calculate how much compressed data we're returning.
                    ctorOutputBufferLength = (UInt32)( outputBuffer.Length - outbufferLengthRemaining );


                    // See if we need to make the output buffer bigger, because it has to be all filled with data
                    // and that we still need to compress some data.
                    if( ( outbufferLengthRemaining == 0 ) && ( ctorInputBufferLength != 0 ) )
                    {
                        // The buffer grows only when the output is full and input remains.
                        // Example: a 1012-byte buffer filled while input is left becomes 66548
                        // bytes, and the next pass writes at 1012 with 65536 bytes free.
                        compressedSize += 65536;

                        if( m_compressionBuffer.Length < compressedSize )
                        {
                            byte[] tempBuffer = new byte[ compressedSize ];
                            m_compressionBuffer.CopyTo( tempBuffer, 0 );
                            m_compressionBuffer = tempBuffer;
                            tempBuffer = null;
                        }
                    }

                    // Restarts the input at the first unconsumed byte: with offset 0, count 1000
                    // and 400 bytes left, the next pass reads from 600.
                    ctorInputBufferOffset = (UInt32)( offset + count - ctorInputBufferLength );
                } while( ctorInputBufferLength != 0 );                


                // Returns the shared buffer; the result counts the output bytes written during
                // this call.
                compressed = outputBuffer;

                return ( outputBuffer.Length - (int)outbufferLengthRemaining );
            }
            catch( CompressionException )
            {
                throw;
            }
            catch( System.Exception ex )
            {
                // A TargetInvocationException from the reflection calls is not a
                // CompressionException, so it reaches this filter, which either rethrows it or
                // wraps it in CompressionInternalException.
                if( ExceptionFilter.IsPublicException( ex ) )
                    throw;

                throw new CompressionInternalException( ex );
            }
        }
    }
}
