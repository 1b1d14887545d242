using Xceed.Compression.CompressionEngine.Managed;
using Xceed.Utils.Exceptions;

namespace Xceed.Compression
{
    /// <summary>
    /// Decompresses a BZip2 stream chunk by chunk, keeping one engine state and one reusable output
    /// buffer across calls.
    /// </summary>
    internal class ManagedBZip2Decompressor : Decompressor
    {
        private BZLib.bz_stream m_bzstream;
        private byte[] m_decompressionBuffer;

        public ManagedBZip2Decompressor(char bSmallSig, bool small, int verbosity)
        {
            // present solely to trigger license validation at construct time instead of runtime
            Licenser.VerifyLicense(FeatureID.BZip2_BWT);

            try
            {
                m_bzstream = new BZLib.bz_stream();

                // Any return other than BZ_OK is reported as a CompressionException.
                if (BZLib.BZ2_bzDecompressInit(ref m_bzstream, verbosity, small, bSmallSig) != Xceed.Compression.CompressionEngine.Managed.BZLib.BZReturnValue.BZ_OK)
                    throw new CompressionException("Unable to initialize the managed BZip2 decompression engine.");
            }
            catch (CompressionException)
            {
                // CompressionException is rethrown unchanged so the general handler below does not
                // wrap it.
                throw;
            }
            catch (System.Exception ex)
            {
                if (ExceptionFilter.IsPublicException(ex))
                    throw;

                // Non-public exceptions are wrapped so callers only ever see compression exception
                // types.
                throw new CompressionInternalException(ex);
            }
        }

        public ManagedBZip2Decompressor(char bSmallSig, bool small)
            : this(bSmallSig, small, 0)
        {
            // License verification also runs in this constructor, after the chained constructor
            // has verified it once.
            Licenser.VerifyLicense(FeatureID.BZip2_BWT);
        }

        public ManagedBZip2Decompressor(char bSmallSig)
            : this(bSmallSig, false, 0)
        {
            Licenser.VerifyLicense(FeatureID.BZip2_BWT);
        }

        public ManagedBZip2Decompressor()
            : this('\0', false, 0)
        {
            Licenser.VerifyLicense(FeatureID.BZip2_BWT);
        }

        /// <summary>
        /// Returns the number of decompressed bytes in decompressed, sets endOfData when the stream
        /// end is reached, and reports unconsumed input in remaining.
        /// </summary>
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
            // BZ2_bzDecompress will report no end of data when getting a count == 0 and it had reported no
            // end of stream on a previous non-zero count. 
            // However, if it's also the first piece of data (i.e., no previous non-zero count), in which case
            // it indicates end of stream, with no end of data (as expected).
            // The native BZ2_bzDecompress indicates end of data and end of stream in that case because of its 
            // input buffer handling.
            if ((count == 0) && (m_bzstream.total_in == 0))
			{
                // Empty input before any input has been consumed ends the stream at once without
                // calling the engine.
                endOfData = true;
                decompressed = new byte[0];
                remaining = 0;

				return 0;
			}

            int decompressedSize;

            try
            {
                // The first output size assumes 2:1 expansion; for example 1000 input bytes start
                // with a 2000-byte buffer.
                decompressedSize = count * 2;

                m_bzstream.next_in = buffer;
                m_bzstream.next_in_index = (uint)offset;
                m_bzstream.avail_in = (uint)count;

                // Implicit flush (when source count == 0) buffer has size BUFLENGTH (65536)
                if (count == 0)
                    decompressedSize = 65536;

                // The buffer is reallocated only when too small, so it is reused across calls and
                // its contents are overwritten each call.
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

                m_bzstream.next_out = m_decompressionBuffer;
                m_bzstream.next_out_index = 0;
                m_bzstream.avail_out = (uint)decompressedSize;

                ulong totalOutBefore = m_bzstream.total_out;

                // When end of data is hit, pass in an extra byte that is marked EOF.
                if (endOfData)
                {
                    // The input is copied into a buffer one byte longer; the trailing zero byte is
                    // the extra input passed at end of data.
                    byte[] bufferEndOfData = new byte[count + 1];

                    if (count > 0)
                        System.Array.Copy(buffer, offset, bufferEndOfData, 0, count);

                    m_bzstream.next_in = bufferEndOfData;
                    m_bzstream.next_in_index = 0;
                    m_bzstream.avail_in = (uint)count + 1;

                    BZLib.BZReturnValue returnValue = Xceed.Compression.CompressionEngine.Managed.BZLib.BZ2_bzDecompress(ref m_bzstream);

                    // Each pass resumes writing where total_out says the previous pass stopped, so
                    // earlier output in the buffer is kept.
                    while ((returnValue == Xceed.Compression.CompressionEngine.Managed.BZLib.BZReturnValue.BZ_OK) || (returnValue == Xceed.Compression.CompressionEngine.Managed.BZLib.BZReturnValue.BZ_OUTBUFF_FULL))
                    {
                        // Make sure the buffer is large enough
                        m_bzstream.next_out = m_decompressionBuffer;
                        m_bzstream.next_out_index = (uint)(m_bzstream.total_out - totalOutBefore);
                        m_bzstream.avail_out = ((uint)(decompressedSize) - (uint)(m_bzstream.total_out - totalOutBefore));

                        ulong totalOutLast = m_bzstream.total_out;

                        returnValue = Xceed.Compression.CompressionEngine.Managed.BZLib.BZ2_bzDecompress(ref m_bzstream);
                        // A pass that produces no output ends the loop by being treated as the end
                        // of the stream.
                        if (totalOutLast == m_bzstream.total_out)
                        {
                            // no increase to output despite a return OK indicates that the decompressed data
                            // was an even multiple of 65536 and that the next error code marked End of Data
                            returnValue = Xceed.Compression.CompressionEngine.Managed.BZLib.BZReturnValue.BZ_STREAM_END;
                        }
                        else
                        {
                            // See if we need to resize the buffer.
                            // Since we've set the endOfData flag it indicates that the deflate session
                            // pass the last bit of data passed in, so there won't be an infinite loop.
                            if (m_bzstream.avail_in != 0)
                            {
                                // The buffer doubles while below 256 MiB and then grows by 128
                                // MiB; for example 2000 becomes 4000, then 8000.
                                decompressedSize += decompressedSize < 268435456 ? decompressedSize : 134217728;

                                byte[] tempBuffer = new byte[decompressedSize];
                                m_decompressionBuffer.CopyTo(tempBuffer, 0);
                                m_decompressionBuffer = tempBuffer;
                            }
                        }
                    }

                    if (returnValue == Xceed.Compression.CompressionEngine.Managed.BZLib.BZReturnValue.BZ_STREAM_END)
                    {
                        decompressedSize = (int)(m_bzstream.total_out - totalOutBefore);
                        // The engine is ended on both paths, so this instance cannot decompress
                        // another stream after end of data.
                        Xceed.Compression.CompressionEngine.Managed.BZLib.BZ2_bzDecompressEnd(ref m_bzstream);
                    }
                    else
                    {
                        Xceed.Compression.CompressionEngine.Managed.BZLib.BZ2_bzDecompressEnd(ref m_bzstream);
                        throw new CompressionException("BZIP2: Expected end of stream not found");
                    }
                }
                else
                {
                    BZLib.BZReturnValue returnValue;

                    do
                    {
                        m_bzstream.next_out = m_decompressionBuffer;
                        m_bzstream.next_out_index = (uint)(m_bzstream.total_out - totalOutBefore);
                        m_bzstream.avail_out = ((uint)(decompressedSize) - (uint)(m_bzstream.total_out - totalOutBefore));

                        returnValue = Xceed.Compression.CompressionEngine.Managed.BZLib.BZ2_bzDecompress(ref m_bzstream);

                        // See if we need to resize the buffer.
                        if (m_bzstream.avail_in != 0)
                        {
                            decompressedSize += decompressedSize < 268435456 ? decompressedSize : 134217728;

                            byte[] tempBuffer = new byte[decompressedSize];
                            m_decompressionBuffer.CopyTo(tempBuffer, 0);
                            m_decompressionBuffer = tempBuffer;
                        }
                    } while ((m_bzstream.avail_out == 0) &&
                             (m_bzstream.avail_in > 0) &&
                             (returnValue == Xceed.Compression.CompressionEngine.Managed.BZLib.BZReturnValue.BZ_OK));

                    if (returnValue == Xceed.Compression.CompressionEngine.Managed.BZLib.BZReturnValue.BZ_OK)
                    {
                        decompressedSize = (int)(m_bzstream.total_out - totalOutBefore);
                    }
                    else
                    {
                        if (returnValue == Xceed.Compression.CompressionEngine.Managed.BZLib.BZReturnValue.BZ_STREAM_END)
                        {
                            decompressedSize = (int)(m_bzstream.total_out - totalOutBefore);
                            endOfData = true;
                        }
                        else
                        {
                            throw new CompressionException("BZIP2: Expected end of stream not found");
                        }
                    }
                }

                // The result is null rather than an empty array when no bytes were produced.
                if (decompressedSize > 0)
                    decompressed = m_decompressionBuffer;
                else
                    decompressed = null;

                // Input the engine did not consume is reported back so the caller can pass it
                // again.
                remaining = (int)m_bzstream.avail_in;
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

            return decompressedSize;
        }
    }
}
