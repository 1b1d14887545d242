/*
 * Compresses caller data chunk by chunk through a managed deflate engine whose stream state lives
 * in m_zstream for the object's whole lifetime. The constructor configures that state once from
 * the virtual Method and MaxWindowBits. Each Compress call feeds one chunk and grows a reusable
 * output buffer until the engine has taken all the input or, on the final chunk, has finished the
 * stream. An empty non-final chunk triggers a sync flush, and m_flushCalled turns an immediately
 * repeated flush into a no-op. Results come back in the shared buffer, so callers must consume
 * them before the next call.
 */
using Xceed.Compression.CompressionEngine.Managed;
using Xceed.Utils.Exceptions;

namespace Xceed.Compression
{
    internal class ManagedDeflateCompressor : Compressor
    {
        /// <summary>
        /// Engine state carried across every Compress call; total_out accumulates over the whole
        /// stream, so per-call sizes are taken as differences.
        /// </summary>
        private z_stream_s m_zstream;
        /// <summary>
        /// Output buffer reused between calls; it only grows and is handed out directly, so its
        /// contents are valid only until the next call.
        /// </summary>
        private byte[] m_compressionBuffer;
        /// <summary>
        /// Set only by an empty non-final call that performed a sync flush and cleared by any other
        /// non-final call, so two flushes in a row produce output only once.
        /// </summary>
        private bool m_flushCalled;

        public ManagedDeflateCompressor(int compressionLevel)
            : this(compressionLevel, false)
        {
        }

        public ManagedDeflateCompressor(int compressionLevel, bool useZlibHeaders)
        {
            try
            {
                m_zstream = new z_stream_s();
                // Negative window bits follow the zlib convention for raw deflate without the zlib
                // header and trailer; a positive value adds them.
                int windowBits = useZlibHeaders ? MaxWindowBits : -MaxWindowBits;

                // Memory level 8 and the default strategy are fixed; only the level, the method
                // and the window size vary with the caller or a subclass.
                if (Xceed.Compression.CompressionEngine.Managed.XZLib.DeflateInit2(m_zstream, compressionLevel, Method, windowBits, 8, CompressionStrategy.Z_DEFAULT_STRATEGY) != ReturnCode.Z_OK)
                    throw new CompressionException("Unable to initialize the managed deflate compression engine.");
            }
            catch (CompressionException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                // A failure that is not a CompressionException is rethrown unchanged when
                // ExceptionFilter.IsPublicException accepts it, and otherwise wrapped in
                // CompressionInternalException.
                if (ExceptionFilter.IsPublicException(ex))
                    throw;

                throw new CompressionInternalException(ex);
            }
        }

        /// <summary>
        /// Read virtually from the constructor, so an override such as ManagedDeflate64Compressor's
        /// value 9 is what DeflateInit2 receives; overrides must not rely on state assigned in a
        /// subclass constructor body, which has not run yet at that point.
        /// </summary>
        public virtual int Method
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Also read during construction; ManagedDeflate64Compressor raises it to 16, and the sign
        /// applied in the constructor selects whether headers are written.
        /// </summary>
        public virtual int MaxWindowBits
        {
            get
            {
                return 15;
            }
        }

        public override int Compress(byte[] buffer, int offset, int count, bool endOfData, out byte[] compressed)
        {
            if (buffer == null)
                throw new System.ArgumentNullException("buffer", "The buffer parameter cannot be null.");

            if (offset < 0)
                ThrowException.ThrowArgumentOutOfRangeException("offset", offset, "The offset parameter must be zero.");

            if (count < 0)
                ThrowException.ThrowArgumentOutOfRangeException("count", count, "The count parameter cannot be less than zero.");

            if (count > (buffer.Length - offset))
                ThrowException.ThrowArgumentOutOfRangeException("count", count, "The count parameter exceeds the buffer's remaining length after offset.");


            try
            {
                int compressedSize = 0;

                // To match the behavior of the 5.7 ZLib wrapper, the second Flush() is ignored.
                // (It doesn't matter, because Flush() was changed to remember the first flush, and then ignore the extra one.)
                if ((count == 0) && (m_flushCalled == true) && (endOfData == false))
                {
                    // Returns without touching the engine and leaves the flag set, so every
                    // further empty non-final call is also skipped until data or end of data
                    // arrives.
                    compressed = new byte[0];
                    return 0;
                }


                // The starting output size is only an estimate: for 900 input bytes it is 900 +
                // 100 + 12 = 1012, and the loops below add 64K whenever it runs short.
                if (count > 0)
                {
                    // Make more space for the compressed data (n + n / 9 + 12).
                    compressedSize = count + (count / 9) + 12;

                    m_zstream.next_in = buffer;
                    m_zstream.next_in_index = (uint)offset;
                    m_zstream.avail_in = (uint)count;
                }
                else
                {
                    // 64K min size, i.e. the "BUFLENGTH" const from ZLib.
                    compressedSize = 65536;

                    // An empty chunk gives the engine no input, so the Deflate call below only
                    // flushes or finishes what the engine already holds.
                    m_zstream.next_in = null;
                    m_zstream.next_in_index = 0;
                    m_zstream.avail_in = 0;
                }

                // The buffer never shrinks, so one large chunk leaves every later call with its
                // larger capacity.
                if (m_compressionBuffer == null || m_compressionBuffer.Length < compressedSize)
                {
                    m_compressionBuffer = new byte[compressedSize];
                }
                else
                {
                    // Since the allocated buffer may be larger than required, set compressedSize to the actual 
                    // buffer size to prevent repeated buffer allocation as data is streamed.
                    compressedSize = m_compressionBuffer.Length;
                }

                m_zstream.next_out = m_compressionBuffer;
                m_zstream.next_out_index = 0;
                m_zstream.avail_out = (uint)compressedSize;

                // total_out counts every byte produced since initialization, so subtracting this
                // snapshot gives both this call's output size and the write position after the
                // buffer is regrown.
                ulong totalOutBefore = m_zstream.total_out;

                if (endOfData)
                {
                    // Z_FINISH keeps returning Z_OK while output space runs out before the stream
                    // is complete; each pass of the loop appends to the enlarged buffer.
                    ReturnCode returnValue = XZLib.Deflate(m_zstream, FlushValue.Z_FINISH);

                    while (returnValue == ReturnCode.Z_OK)
                    {
                        // Make more space for the compressed data since we haven't
                        // reached the end of the stream (a full buffer does not 
                        // imply end of stream).
                        compressedSize += 65536;
                        byte[] tempBuffer = new byte[compressedSize];
                        // Copying keeps the bytes already produced in this call, which lie before
                        // the new write position.
                        m_compressionBuffer.CopyTo(tempBuffer, 0);
                        m_compressionBuffer = tempBuffer;

                        m_zstream.next_out = m_compressionBuffer;
                        m_zstream.next_out_index = (uint)(m_zstream.total_out - totalOutBefore);
                        // Example: if a 1012-byte buffer is full after the first pass, it becomes
                        // 66548 bytes, writing resumes at 1012, and 65536 bytes are free.
                        m_zstream.avail_out = (uint)compressedSize - (uint)(m_zstream.total_out - totalOutBefore);

                        returnValue = XZLib.Deflate(m_zstream, FlushValue.Z_FINISH);
                    }

                    // Any result other than Z_STREAM_END after the loop, an engine error for
                    // instance, is reported as a CompressionException.
                    if (returnValue == ReturnCode.Z_STREAM_END)
                    {
                        compressedSize = (int)(m_zstream.total_out - totalOutBefore);
                    }
                    else
                    {
                        throw new CompressionException("Expected end of stream not found");
                    }
                }
                else
                {
                    FlushValue eFlushValue = FlushValue.Z_NO_FLUSH;           

                    // Cleared on every non-final call, so only back-to-back empty calls are
                    // collapsed.
                    m_flushCalled = false;
                    if (count == 0)
                    {
                        m_flushCalled = true;
                        // A sync flush pushes pending compressed bits out to a byte boundary so
                        // the caller can pass them on before more data arrives.
                        eFlushValue = FlushValue.Z_SYNC_FLUSH;
                    }

                    ReturnCode returnValue = XZLib.Deflate(m_zstream, eFlushValue);

                    // The buffer grows only while the output is full and input remains; a full
                    // buffer with all input consumed ends the loop.
                    while ((m_zstream.avail_out == 0) && (m_zstream.avail_in != 0))
                    {
                        // Make more space for the compressed data, since
                        // the one provided was full.
                        compressedSize += 65536;
                        byte[] tempBuffer = new byte[compressedSize];
                        m_compressionBuffer.CopyTo(tempBuffer, 0);
                        m_compressionBuffer = tempBuffer;

                        m_zstream.next_out = m_compressionBuffer;
                        m_zstream.next_out_index = (uint)(m_zstream.total_out - totalOutBefore);
                        m_zstream.avail_out = (uint)compressedSize - (uint)(m_zstream.total_out - totalOutBefore);

                        returnValue = XZLib.Deflate(m_zstream, eFlushValue);
                    }

                    // Only Z_OK is accepted here; any other code from a non-final deflate becomes
                    // a CompressionException.
                    if (returnValue == ReturnCode.Z_OK)
                    {
                        compressedSize = (int)(m_zstream.total_out - totalOutBefore);
                    }
                    else
                    {
                        throw new CompressionException("Expected end of stream not found");
                    }
                }

                // The caller receives the shared buffer and must read only the first returned
                // count of bytes; the rest is stale or unused.
                compressed = m_compressionBuffer;

                return compressedSize;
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
