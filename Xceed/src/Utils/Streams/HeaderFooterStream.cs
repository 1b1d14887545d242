using System;
using System.IO;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
    /// <summary>
    /// Wraps a non-seekable stream and counts the bytes that pass through it, so Position can be
    /// read and Seek can skip forward by reading and discarding.
    /// </summary>
    internal class ForwardSeekableStream : Stream, ITransientStream
    {
        #region Constructors

        public ForwardSeekableStream(
            Stream innerStream )
        {
            if( innerStream == null )
                throw new ArgumentNullException( "innerStream" );
            // A seekable inner stream is rejected; this wrapper only adds forward seeking to
            // streams that lack it.
            if( innerStream.CanSeek )
                throw new ArgumentException( "Cannot create a ForwardSeekableStream around an already seekable stream.", "innerStream" );

            m_innerStream = innerStream;
        }

        public ForwardSeekableStream(
            Stream innerStream,
            long offset )
            : this( innerStream )
        {
            // Counting starts at offset, so Position, Length and absolute seeks are measured from
            // this base rather than from zero.
            m_position = offset;
        }

        #endregion

        #region Public Members

        public Stream InnerStream
        {
            get
            {
                return m_innerStream;
            }
        }

        public bool Transient
        {
            get
            {
                return m_transient;
            }
            set
            {
                CheckIfDisposed();

                m_transient = value;
            }
        }

        #endregion

        #region Stream Implementation

        public override bool CanRead
        {
            get
            {
                return m_innerStream.CanRead;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return false;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return m_innerStream.CanWrite;
            }
        }

        public override long Length
        {
            get
            {
                // The length is the count of bytes read or written so far, which is the same value
                // as Position.
                return m_position;
            }
        }

        public override long Position
        {
            get
            {
                return m_position;
            }

            set
            {
                Seek( value, SeekOrigin.Begin );
            }
        }

        public override void Flush()
        {
            m_innerStream.Flush();
        }

        public override int Read( byte[] buffer, int offset, int count )
        {
            int read = 0;

            try
            {
                read = m_innerStream.Read( buffer, offset, count );
                return read;
            }
            finally
            {
                // Only bytes actually returned move the position; if the inner Read throws, read
                // is still 0 and nothing is added.
                m_position += read;
            }
        }

        public override int ReadByte()
        {
            int b = m_innerStream.ReadByte();

            if( b != -1 )
                m_position += 1;

            return b;
        }

        public override long Seek( long offset, SeekOrigin origin )
        {
            if( !Enum.IsDefined( typeof( SeekOrigin ), origin ) )
                throw new ArgumentException( "Invalid enumeration value.", "origin" );

            if( origin == SeekOrigin.End )
                throw new NotSupportedException( "Cannot seek from the end of the stream." );

            long offsetFromCurrent = 0;

            if( origin == SeekOrigin.Current )
            {
                if( offset < 0 )
                    throw new NotSupportedException( "Cannot seek backward." );

                offsetFromCurrent = offset;
            }
            else
            {
                // Absolute targets are compared with the counted position, so any target behind it
                // is refused.
                if( offset < m_position )
                    throw new NotSupportedException( "Cannot seek backward." );

                offsetFromCurrent = offset - m_position;
            }

            // Skipping forward works by reading and discarding bytes; a write-only stream can only
            // accept a zero-length move.
            if( m_innerStream.CanRead )
            {
                // The scratch buffer is the skip distance capped at 32768 bytes; for example,
                // skipping 100000 bytes takes at least four reads: three of 32768 and one of 1696.
                byte[] buf = new byte[ ( offsetFromCurrent < c_MaximumTempBufferSize ) ? offsetFromCurrent : c_MaximumTempBufferSize ];

                while( offsetFromCurrent != 0 )
                {
                    // This goes through this class's Read so that each skipped byte advances
                    // m_position.
                    int read = Read( buf, 0, (int)( ( offsetFromCurrent < buf.Length ) ? offsetFromCurrent : buf.Length ) );

                    // At the end of the inner data the skip stops early, so the returned position
                    // can be short of the requested one.
                    if( read == 0 )
                        break;

                    offsetFromCurrent -= read;
                }
            }
            else
            {
                if( offsetFromCurrent != 0 )
                    throw new NotSupportedException( "Cannot seek a non-seekable write-only stream." );
            }

            return m_position;
        }

        public override void SetLength( long value )
        {
            throw new NotSupportedException( "Cannot set the length of this stream." );
        }

        public override void Write( byte[] buffer, int offset, int count )
        {
            m_innerStream.Write( buffer, offset, count );
            // The position grows by count, taking the inner Write as having accepted every byte.
            m_position += count;
        }

        public override void WriteByte( byte value )
        {
            m_innerStream.WriteByte( value );
            m_position += 1;
        }

        #endregion Stream Implementation

        #region Protected Members

        protected override void Dispose( bool disposing )
        {
            // dispose can be called multiple times, even when the object has been finalized.
            // therefore we must call the innerStream only once.
            if( !m_disposed )
            {
                // A finalizer call passes disposing false and leaves the inner stream alone;
                // Transient also leaves it open for the caller.
                if( disposing && !m_transient )
                    m_innerStream.Close();

                m_innerStream = null;
                m_disposed = true;
            }
        }

        #endregion

        #region Private Members

        private void CheckIfDisposed()
        {
            if( m_disposed )
                throw new ObjectDisposedException( "ForwardSeekableStream", "Cannot access a stream once it has been closed." );
        }

        #endregion Private Members

        #region Private Fields

        private const long c_MaximumTempBufferSize = 32768;

        private bool m_disposed = false;

        private Stream m_innerStream;
        private long m_position = 0;
        private bool m_transient;

        #endregion Private Fields
    }

    /// <summary>
    /// Reads from the inner stream while always holding back the last ReservedFooter bytes, which
    /// GetFooter returns once the data has been consumed.
    /// </summary>
    internal class HeaderFooterStream : Stream
    {
        #region Constructors

        public HeaderFooterStream(
            Stream innerStream )
        {
            if( innerStream == null )
                throw new ArgumentNullException( "innerStream" );

            m_innerStream = innerStream;
        }

        #endregion

        #region Stream Overrides

        public override bool CanRead
        {
            get
            {
                CheckIfDisposed();
                return m_innerStream.CanRead;
            }
        }

        public override bool CanSeek
        {
            get
            {
                CheckIfDisposed();
                return m_innerStream.CanSeek;
            }
        }

        public override bool CanWrite
        {
            get
            {
                CheckIfDisposed();
                return m_innerStream.CanWrite;
            }
        }

        public override long Length
        {
            get
            {
                CheckIfDisposed();
                return m_innerStream.Length;
            }
        }

        public override long Position
        {
            get
            {
                CheckIfDisposed();
                return m_innerStream.Position;
            }

            set
            {
                CheckIfDisposed();
                m_innerStream.Position = value;
            }
        }

        public Stream InnerStream
        {
            get
            {
                CheckIfDisposed();
                return m_innerStream;
            }
        }

        public int ReservedFooter
        {
            get
            {
                CheckIfDisposed();
                return m_reservedFooter;
            }

            set
            {
                CheckIfDisposed();

                if( value < 0 )
                    ThrowException.ThrowArgumentOutOfRangeException( "ReservedFooter", value, "The reserved footer size must be greater than zero." );

                // The size can still change until the first Read buffers footer bytes, and after
                // that it cannot.
                if( m_bufferedFooterSize != 0 )
                    throw new NotSupportedException( "An attempt was made to set the reserved footer twice." );

                m_reservedFooter = value;
                m_bufferedFooter = new byte[ value ];
            }
        }

        public bool Transient
        {
            get
            {
                CheckIfDisposed();
                return m_transient;
            }
            set
            {
                CheckIfDisposed();
                m_transient = value;
            }
        }

        public override void Flush()
        {
            CheckIfDisposed();
            m_innerStream.Flush();
        }

        public override long Seek( long offset, SeekOrigin origin )
        {
            CheckIfDisposed();
            return m_innerStream.Seek( offset, origin );
        }

        public override void SetLength( long value )
        {
            CheckIfDisposed();
            m_innerStream.SetLength( value );
        }

        public override int Read( byte[] buffer, int offset, int count )
        {
            CheckIfDisposed();

            // After a zero-byte result for a non-empty request, later reads return 0 without
            // reading from the inner stream again.
            if( m_endOfStream )
                return 0;

            int read = 0;

            if( m_reservedFooter == 0 )
            {
                read = m_innerStream.Read( buffer, offset, count );
            }
            else
            {
                // We must ensure that there will be no data left in footerBuffer.
                byte[] b = buffer;
                int o = offset;
                int c = count;
                bool copyFromTempBuffer = false;

                // A small request is read into a temporary buffer of footer plus count, so that
                // count bytes can still be returned after the footer is held back.
                if( count <= m_reservedFooter )
                {
                    b = new byte[ m_reservedFooter + count ];
                    o = 0;
                    c = m_reservedFooter + count;
                    copyFromTempBuffer = true;
                }

                // Return any data stored in the footer's buffer, if any.
                if( m_bufferedFooterSize > 0 )
                {
                    // The bytes held back by the previous Read come first, because they come
                    // before the new data in stream order.
                    Array.Copy( m_bufferedFooter, 0, b, o, m_bufferedFooterSize );
                    o += m_bufferedFooterSize;
                    c -= m_bufferedFooterSize;
                }

                // If (c == 0), it means that buffer is large enough to receive all the m_bufferedFooter's data plus the reservedFooter.
                // Since there could be data reserved in innerStream, we must read from it until there is no data left, or
                // c == m_reservedFooter.
                read = m_bufferedFooterSize;

                // The inner stream may return fewer bytes than asked for, so the loop repeats
                // until the space is full or the inner stream returns 0.
                while( c > 0 )
                {
                    int r = m_innerStream.Read( b, o, c );
                    if( r == 0 )
                        break;

                    read += r;
                    o += r;
                    c -= r;
                }

                // If fewer bytes than the footer size exist, a whole footer cannot be held back.
                if( read < m_reservedFooter )
                    throw new IOException( "There is not enough data in the stream." );

                // The last ReservedFooter bytes gathered become the new held-back footer. For
                // example, with a footer of 4 and a count of 10, the 4 held-back bytes plus 6 new
                // ones fill the 10 bytes, the last 4 are kept back, and Read returns 6.
                Array.Copy( b, o - m_reservedFooter, m_bufferedFooter, 0, m_reservedFooter );
                m_bufferedFooterSize = m_reservedFooter;
                read -= m_reservedFooter;

                if( copyFromTempBuffer )
                    Array.Copy( b, 0, buffer, offset, read );
            }

            if( read == 0 && count > 0 )
                m_endOfStream = true;

            return read;
        }

        public override void Write( byte[] buffer, int offset, int count )
        {
            CheckIfDisposed();
            m_innerStream.Write( buffer, offset, count );
        }
        #endregion Stream Overrides

        #region Public Members

        public int GetFooter( byte[] buffer, int index )
        {
            CheckIfDisposed();

            if( buffer == null )
                throw new ArgumentNullException( "buffer" );

            if( index < 0 )
                ThrowException.ThrowArgumentOutOfRangeException( "index", index, "The index cannot be less than zero." );

            // The buffer needs room for ReservedFooter bytes starting at index.
            if( buffer.Length - index < ReservedFooter )
                throw new ArgumentException( "The buffer cannot hold all the buffered footer.", "buffer" );

            if( ReservedFooter > 0 )
                Array.Copy( m_bufferedFooter, 0, buffer, index, ReservedFooter );

            return ReservedFooter;
        }
        #endregion

        ~HeaderFooterStream()
        {
            // Runs with disposing false, so the inner stream is not closed from the finalizer
            // thread.
            Dispose( false );
        }

        #region Protected Members

        protected override void Dispose( bool disposing )
        {
            // dispose can be called multiple times, even when the object has been finalized.
            // therefore we must call the innerStream only once.
            if( !m_disposed )
            {
                if( disposing && !m_transient )
                    m_innerStream.Close();

                m_innerStream = null;
                m_disposed = true;
            }
        }

        #endregion Protected Members

        #region Private Members

        private void CheckIfDisposed()
        {
            if( m_disposed )
                throw new ObjectDisposedException( "TransientStream", "Cannot access a stream once it has been closed." );

            // After disposal m_disposed is already set, so this check catches a stream whose inner
            // stream was never set.
            if( m_innerStream == null )
                throw new InvalidOperationException( "An attempt was made to dispose of a non-initialized FormattedChecksumStream." );
        }
        #endregion Private Members

        #region Private Fields

        private bool m_disposed = false;

        private Stream m_innerStream = null;

        private int m_reservedFooter = 0;
        private byte[] m_bufferedFooter = null;
        private int m_bufferedFooterSize = 0;

        private bool m_transient = false;
        private bool m_endOfStream = false;

        #endregion Private Fields
    }
}
