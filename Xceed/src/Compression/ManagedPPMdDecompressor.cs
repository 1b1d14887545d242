/*
 * Decompresses PPMd data through a decoder object created by reflection from a separately supplied
 * assembly. The constructor caches the decoder type in a static field and creates an instance.
 * Each Decompress call then invokes DecodeStream in a loop, doubling a reusable output buffer
 * whenever the decoder has used all free space, until the input is consumed or the decoder reports
 * end of data. An empty input chunk ends decoding outright by marking end of data and calling
 * UnInitializeDecoder.
 */
using System;
using System.Reflection;
using Xceed.Compression.CompressionEngine.Managed;
using Xceed.Utils.Exceptions;

namespace Xceed.Compression
{
    internal class ManagedPPMdDecompressor : Decompressor
    {
        /// <summary>
        /// Output buffer kept between calls and returned as is; it only grows, so its data is valid
        /// only until the next call.
        /// </summary>
        private Byte[] m_decompressionBuffer;
        private Object m_ppmdDecoder;
        /// <summary>
        /// Resolved once by the first constructor and shared; later instances do not look in the
        /// assembly passed to them.
        /// </summary>
        private static Type m_ppmdDecoderType;

        public ManagedPPMdDecompressor( Assembly ppmdAssembly )
        {
            Licenser.VerifyLicense( FeatureID.PPMd );

            try
            {
                if( m_ppmdDecoderType == null )
                    m_ppmdDecoderType = ppmdAssembly.GetType( "Xceed.Compression.PPMd.PPMdDecoder" );

                // Any failure here, a type that was not found included, surfaces as a
                // TargetInvocationException wrapping the original error.
                m_ppmdDecoder = Activator.CreateInstance( m_ppmdDecoderType );
            }
            catch( Exception ex )
            {
                //The assembly must be Copy Local for this to work
                throw new TargetInvocationException( "Xceed.Compression.PPMd.dll must be referenced " +
                    "as Copy Local in order to use PPMd CompressionMethod", ex );
            }
        }

        public override int Decompress( byte[] buffer, int offset, int count, ref bool endOfData,
          out byte[] decompressed, out int remaining )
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

            // An empty chunk always ends the stream, whatever endOfData held on entry, and
            // releases the decoder.
            if( count == 0 )
            {
                endOfData = true;
                decompressed = new byte[ 0 ];
                remaining = 0;

                try
                {
                    // This call sits outside the try below, so its failure reaches the caller as a
                    // TargetInvocationException without passing through ExceptionFilter.
                    m_ppmdDecoderType.InvokeMember( "UnInitializeDecoder", BindingFlags.InvokeMethod, null,
                        m_ppmdDecoder, new object[] { } );
                }
                catch( Exception ex )
                {
                    throw new TargetInvocationException( "Error while calling UnInitializeDecoder method", ex );
                }

                return 0;
            }

            int decompressedSize;

            try
            {
                // Implicit flush (when source count == 0) buffer has size BUFLENGTH (65536)
                if( count == 0 )
                    decompressedSize = 65536;
                else
                    // guess 2:1 compression
                    decompressedSize = count * 2;

                // make sure the buffer is at least decompressedSize big
                if( m_decompressionBuffer == null || m_decompressionBuffer.Length < decompressedSize )
                {
                    // The first guess is twice the input: 500 compressed bytes start with a
                    // 1000-byte buffer, or with the existing buffer if it is already larger.
                    m_decompressionBuffer = new byte[ decompressedSize ];
                }
                else
                {
                    // Since the allocated buffer may be larger than required, set decompressedSize to the actual 
                    // buffer size to prevent repeated buffer allocation as data is streamed.
                    decompressedSize = m_decompressionBuffer.Length;
                }

                uint ctorInputBufferLength = (uint)count;
                // Free output space; the decoder reduces it by reference as it writes, and zero
                // triggers a regrow on the next pass.
                uint ctorOutputBufferLength = (uint)m_decompressionBuffer.Length;
                uint offsetInputBuffer = (uint)offset;
                // Write position for the next pass, taken from DecodeStream's return value.
                uint currentOutputBufferOffset = 0;

                do
                {
                    if( ctorOutputBufferLength == 0 )
                    {
                        // Doubling keeps the decoded bytes: a full 1000-byte buffer becomes 2000
                        // bytes, and the free space becomes the 1000 added bytes past the existing
                        // data.
                        byte[] tempBuffer = new byte[ m_decompressionBuffer.Length * 2 ];
                        m_decompressionBuffer.CopyTo( tempBuffer, 0 );

                        ctorOutputBufferLength = (UInt32)( tempBuffer.Length - m_decompressionBuffer.Length );

                        m_decompressionBuffer = tempBuffer;
                    }

                    UInt32 outputBufferCount = 0;

                    try
                    {
                        // endOfData is passed by reference in slot 6, so the decoder can end the
                        // loop, and the caller sees its value through the ref parameter.
                        object[] decoderArgs =
                             {
                            buffer,
                            ctorInputBufferLength,
                            offsetInputBuffer,
                            m_decompressionBuffer,
                            ctorOutputBufferLength,
                            currentOutputBufferOffset,
                            endOfData
                      };

                        // Slots 1, 4 and 6 are marked by-reference so InvokeMember writes the
                        // updated input length, free space and end flag back into decoderArgs.
                        ParameterModifier[] paramMods = new ParameterModifier[ decoderArgs.Length ];
                        ParameterModifier byRefModifier = new ParameterModifier( 1 );
                        byRefModifier[0] = true;
                        paramMods[1] = byRefModifier;
                        paramMods[4] = byRefModifier;
                        paramMods[6] = byRefModifier;

                        object retValue = m_ppmdDecoderType.InvokeMember( "DecodeStream", BindingFlags.InvokeMethod,
                          null, m_ppmdDecoder, decoderArgs, paramMods,
                          null, null );

                        ctorInputBufferLength = (uint)decoderArgs[ 1 ];
                        ctorOutputBufferLength = (uint)decoderArgs[ 4 ];
                        endOfData = (bool)decoderArgs[ 6 ];
                        // The returned count becomes the write offset for the next pass.
                        outputBufferCount = (uint)retValue;

                    }
                    catch( Exception ex )
                    {
                        throw new TargetInvocationException( "Error while calling DecodeStream method", ex );
                    }


                    // The next read starts at the first unconsumed byte: offset 10, count 500 and
                    // 120 bytes left give 390.
                    offsetInputBuffer = (UInt32)( offset + ( count - ctorInputBufferLength ) );
                    currentOutputBufferOffset = outputBufferCount;
                } while( ( ctorInputBufferLength > 0 ) && ( endOfData != true ) );


                decompressed = m_decompressionBuffer;
                // Input the decoder did not consume is reported as remaining.
                remaining = (int)ctorInputBufferLength;

                // The output size is the buffer length minus the free space: a 2000-byte buffer
                // with 300 bytes free yields 1700.
                decompressedSize = (int)( m_decompressionBuffer.Length - ctorOutputBufferLength );
            }
            catch( CompressionException )
            {
                throw;
            }
            catch( Exception ex )
            {
                // Reflection failures arrive here as TargetInvocationException and are either
                // rethrown or wrapped in CompressionInternalException by this filter.
                if( ExceptionFilter.IsPublicException( ex ) )
                    throw;

                throw new CompressionInternalException( ex );
            }

            return decompressedSize;
        }
    }
}
