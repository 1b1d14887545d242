using Xceed.Compression.CompressionEngine.Managed;
using Xceed.Utils.Exceptions;

namespace Xceed.Compression
{
    /// <summary>
    /// Inflates raw or zlib-wrapped Deflate data chunk by chunk into one reusable output buffer.
    /// </summary>
    internal class ManagedDeflateDecompressor : Decompressor
    {
        private Xceed.Compression.CompressionEngine.Managed.z_stream_s m_zstream;
        private byte[] m_decompressionBuffer;
        /// <summary>
        /// When false, final input that does not reach the stream end is accepted instead of
        /// throwing.
        /// </summary>
        private bool m_enforceFormatIntegrity;

        public ManagedDeflateDecompressor()
            : this(false, true)
        {
        }

        public ManagedDeflateDecompressor(bool useZlibHeaders)
            : this(useZlibHeaders, true)
        {
        }

        public ManagedDeflateDecompressor(bool useZlibHeaders, bool enforceFormatIntegrity)
        {
            m_enforceFormatIntegrity = enforceFormatIntegrity;

            try
            {
                m_zstream = new z_stream_s();
                // A negative window size selects raw Deflate without the zlib header.
                int windowBits = useZlibHeaders ? MaxWindowBits : -MaxWindowBits;

                if (Xceed.Compression.CompressionEngine.Managed.XZLib.InflateInit2(ref m_zstream, Method, windowBits) != ReturnCode.Z_OK)
                    throw new CompressionException("Unable to initialize the managed deflate decompression engine.");
            }
            catch (CompressionException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                if (ExceptionFilter.IsPublicException(ex))
                    throw;

                throw new CompressionInternalException(ex);
            }
        }

        public virtual int Method
        {
            get
            {
                return 8;
            }
        }

        public virtual int MaxWindowBits
        {
            get
            {
                return 15;
            }
        }

        public override int Decompress(byte[] buffer, int offset, int count, ref bool endOfData, out byte[] decompressed, out int remaining)
        {
            if (buffer == null)
                throw new System.ArgumentNullException("buffer", "The buffer parameter cannot be null.");

            if (offset < 0)
                ThrowException.ThrowArgumentOutOfRangeException("offset", offset, "The offset parameter must be zero.");

            if (count < 0)
                ThrowException.ThrowArgumentOutOfRangeException("count", count, "The count parameter cannot be less than zero.");

            if (count > (buffer.Length - offset))
                ThrowException.ThrowArgumentOutOfRangeException("count", count, "The count parameter exceeds the buffer's remaining length after offset.");
            
            // The native and managed interfaces differ at final flush when the source data length == 0.
            // Inflate will report no end of data when getting a count == 0 and it had reported no
            // end of stream on a previous non-zero count. 
            // However, if it's also the first piece of data (i.e., no previous non-zero count), in which case
            // it indicates end of stream, with no end of data (as expected).
            // The native z_inflate indicates end of data and end of stream in that case because of its 
            // input buffer handling.
            if ((count == 0) && (m_zstream.total_in == 0))
			{
                // Empty input before any input has been consumed ends the stream at once without
                // calling the engine.
                endOfData = true;
                decompressed = new byte[0];
                remaining = 0;

				return 0;
			}

            try
            {
                int decompressedSize = count * 2;

                m_zstream.next_in = buffer;
                m_zstream.next_in_index = (uint)offset;
                m_zstream.avail_in = (uint)count;

                // Implicit flush (when source count == 0) buffer has size BUFLENGTH (65536)
                if (count == 0)
                    decompressedSize = 65536;

                // A few rules here:
                //  - make sure the buffer is at least decompressedSize big
                //  - make sure that decompressedSize reflects the buffer length, instead of our guess.
                if (m_decompressionBuffer == null || m_decompressionBuffer.Length < decompressedSize)
                {
                    m_decompressionBuffer = new byte[decompressedSize];
                }
                else
                {
                    // Since the allocated buffer may be larger than required, set decompressedSize to the actual 
                    // buffer size to prevent repeated buffer allocation as data is streamed.
                    decompressedSize = m_decompressionBuffer.Length;
                }

                m_zstream.next_out = m_decompressionBuffer;
                m_zstream.next_out_index = 0;
                m_zstream.avail_out = (uint)decompressedSize;

                ulong totalOutBefore = m_zstream.total_out;

                // When end of data is hit, pass in an extra byte that is marked EOF.
                // The extra byte is not required when count == 0
                if (endOfData)
                {
                    // A zero byte is appended after the input as extra input at end of data; it is
                    // subtracted from remaining later.
                    byte[] bufferEndOfData = new byte[count + 1];

                    if (count > 0)
                        System.Array.Copy(buffer, offset, bufferEndOfData, 0, count);

                    m_zstream.next_in = bufferEndOfData;
                    m_zstream.next_in_index = 0;
                    m_zstream.avail_in = (uint)count + 1;

                    ReturnCode returnValue = XZLib.Inflate(ref m_zstream, FlushValue.Z_FINISH);

                    // Under Z_FINISH, Z_OK and Z_BUF_ERROR both mean more output space is needed,
                    // so the buffer grows before each further pass.
                    while ((returnValue == ReturnCode.Z_OK) || (returnValue == ReturnCode.Z_BUF_ERROR))
                    {
                        // Make sure the buffer is bigger, since we need to eventually get all the decompressed data,
                        // because of the endOfData flag.
                        decompressedSize += decompressedSize < 268435456 ? decompressedSize : 134217728;

                        byte[] tempBuffer = new byte[decompressedSize];
                        m_decompressionBuffer.CopyTo(tempBuffer, 0);
                        m_decompressionBuffer = tempBuffer;

                        m_zstream.next_out = m_decompressionBuffer;
                        m_zstream.next_out_index = (uint)(m_zstream.total_out - totalOutBefore);
                        m_zstream.avail_out = (uint)decompressedSize - (uint)(m_zstream.total_out - totalOutBefore);

                        ulong totalOutLast = m_zstream.total_out;

                        returnValue = XZLib.Inflate(ref m_zstream, FlushValue.Z_FINISH);
                        if (totalOutLast == m_zstream.total_out)
                        {
                            // A pass that produces no output is turned into a data error so the
                            // loop cannot spin forever.
                            returnValue = ReturnCode.Z_DATA_ERROR;
                        }
                    }

                    // The extra appended byte is removed from the unconsumed count so it is never
                    // reported as caller input.
                    if (m_zstream.avail_in > 0)
                        m_zstream.avail_in--;

                    // Without format enforcement, whatever was produced is returned even if the
                    // stream end was not reached.
                    if ((returnValue == ReturnCode.Z_STREAM_END) ||
                        (m_enforceFormatIntegrity == false))
                    {
                        decompressedSize = (int)(m_zstream.total_out - totalOutBefore);
                    }
                    else
                    {
                        throw new CompressionException("Expected end of stream not found");
                    }
                }
                else
                {
                    FlushValue eFlushValue = FlushValue.Z_NO_FLUSH;

                    if (count == 0)
                        eFlushValue = FlushValue.Z_SYNC_FLUSH;

                    ReturnCode returnValue = XZLib.Inflate(ref m_zstream, eFlushValue);

                    while ((m_zstream.avail_out == 0) && (m_zstream.avail_in != 0))
                    {
                        decompressedSize += decompressedSize < 268435456 ? decompressedSize : 134217728;

                        byte[] tempBuffer = new byte[decompressedSize];
                        m_decompressionBuffer.CopyTo(tempBuffer, 0);
                        m_decompressionBuffer = tempBuffer;

                        m_zstream.next_out = m_decompressionBuffer;
                        m_zstream.next_out_index = (uint)(m_zstream.total_out - totalOutBefore);
                        m_zstream.avail_out = (uint)decompressedSize - (uint)(m_zstream.total_out - totalOutBefore);

                        returnValue = XZLib.Inflate(ref m_zstream, eFlushValue);
                    }

                    if (returnValue == ReturnCode.Z_OK)
                    {
                        decompressedSize = (int)(m_zstream.total_out - totalOutBefore);
                    }
                    else
                    {
                        if (returnValue == ReturnCode.Z_STREAM_END)
                        {
                            decompressedSize = (int)(m_zstream.total_out - totalOutBefore);
                            // Reaching the stream end on a non-final call tells the caller through
                            // endOfData.
                            endOfData = true;
                        }
                        else
                        {
                            throw new CompressionException("Expected end of stream not found");
                        }
                    }
                }

                decompressed = m_decompressionBuffer;
                remaining = (int)m_zstream.avail_in;

                return decompressedSize;
            }
            catch (CompressionException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                if (ExceptionFilter.IsPublicException(ex))
                    throw;

                throw new CompressionInternalException(ex);
            }
        }
    }
}
