/*
 * Wraps a stream and applies ZCrypt to the bytes that pass through. In encrypt mode the 12-byte
 * header is prepared in the constructor and written to the inner stream just before the first data
 * write, or at disposal when forced. In decrypt mode the constructor immediately reads and checks
 * the header from the inner stream. Read decrypts in place in the caller's buffer, while Write
 * encrypts a private copy, leaving the caller's data unchanged. Position and Seek are forwarded
 * as-is, but the cipher state follows the sequence of bytes processed, so data must be read or
 * written sequentially from just after the header.
 */
using System;
using System.IO;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
    internal class ZCryptStream : Stream
    {
        #region Constructors
        /// <summary>
        /// Leaves forceWriteHeader false, so an encrypting stream that never receives a Write emits
        /// no header.
        /// </summary>
        public ZCryptStream( Stream inner, string password, long userSeed, bool encrypt )
            : this( inner, password, userSeed, encrypt, false )
        {
        }

        /// <summary>
        /// m_header starts empty and only the encrypt path replaces it, so a non-empty m_header
        /// marks encrypt mode. The decrypt path reads from inner right away and can throw
        /// ZCryptException on a wrong password.
        /// </summary>
        public ZCryptStream( Stream inner, string password, long userSeed, bool encrypt, bool forceWriteHeader )
        {
            if( inner == null )
                throw new System.ArgumentNullException( "inner" );

            if( password == null )
                throw new System.ArgumentNullException( "password" );

            if( password.Length == 0 )
                throw new System.ArgumentException( "The password is an empty string.", "password" );

            m_header = new byte[ 0 ];

            m_forceWriteHeader = forceWriteHeader;
            m_innerStream = inner;

            if( encrypt == true )
            {
                m_zcrypt = new ZCrypt( password, userSeed, out m_header );
            }
            else
            {
                m_zcrypt = new ZCrypt( inner, password, userSeed );
            }
        }

        private ZCryptStream()
        {
        }
        #endregion

        #region Destructor
        ~ZCryptStream()
        {
            this.Dispose( false );
        }
        #endregion
        #region Stream Members

        #region Properties

        #region CanRead
        public override bool CanRead
        {
            get
            {
                this.CheckIfDisposed();
                return ( m_innerStream.CanRead ) ? true : false;
            }
        }

        #endregion

        #region CanSeek
        public override bool CanSeek
        {
            get
            {
                this.CheckIfDisposed();
                return ( m_innerStream.CanSeek ) ? true : false;
            }
        }

        #endregion

        #region CanWrite
        public override bool CanWrite
        {
            get
            {
                this.CheckIfDisposed();
                return ( m_innerStream.CanWrite ) ? true : false;
            }
        }
        #endregion

        #region Length
        public override long Length
        {
            get
            {
                this.CheckIfDisposed();
                return m_innerStream.Length;
            }
        }

        #endregion

        #region Position
        public override long Position
        {
            get
            {
                this.CheckIfDisposed();
                return m_innerStream.Position;
            }
            set
            {
                this.CheckIfDisposed();
                m_innerStream.Position = value;
            }
        }


        #endregion

        #region Transient Property

        /// <summary>
        /// False by default, in which case explicit disposal closes the inner stream; set it to
        /// true to keep the inner stream open.
        /// </summary>
        public bool Transient
        {
            get
            {
                this.CheckIfDisposed();
                return m_transient;
            }
            set
            {
                this.CheckIfDisposed();
                m_transient = value;
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Dispose()
        /// <summary>
        /// Only explicit disposal touches the inner stream: it writes the forced header, flushes,
        /// then closes the stream unless Transient is set. Flush failures are swallowed, but Close
        /// is outside the try. A finalizer call skips all of this and only drops the reference,
        /// since the inner stream may itself be finalized by then.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( m_disposed == false )
            {
                if( disposing == true )
                {

                    try
                    {
                        // We want to force the write of the header even if there is no data added or encrypted.
                        if( ( m_forceWriteHeader == true ) && ( m_headerWritten == false ) && ( m_header.Length > 0 ) )
                        {
                            m_innerStream.Write( m_header, 0, m_header.Length );
                            m_headerWritten = true;
                        }

                        this.Flush();
                    }
                    catch
                    {
                        // the innerStream can be Closed before.
                        // So if an error occur while flushing, just ignore it.
                    }

                    // Close the stream if we're not in transient mode.
                    if( this.Transient == false )
                        m_innerStream.Close();
                }

                m_innerStream = null;
                m_disposed = true;
            }
        }
        #endregion

        #region Flush()
        public override void Flush()
        {
            this.CheckIfDisposed();
            m_innerStream.Flush();
        }

        #endregion

        #region Seek()
        public override long Seek( long offset, SeekOrigin origin )
        {
            this.CheckIfDisposed();
            return m_innerStream.Seek( offset, origin );
        }

        #endregion

        #region SetLength()
        public override void SetLength( long value )
        {
            this.CheckIfDisposed();
            m_innerStream.SetLength( value );
        }
        #endregion

        #region Read()
        /// <summary>
        /// Decrypts only the bytes actually returned; a zero-byte read at the end leaves the cipher
        /// state untouched.
        /// </summary>
        public override int Read( byte[] buffer, int offset, int count )
        {
            this.CheckIfDisposed();

            if( this.CanRead == false )
                throw new NotSupportedException( "The stream does not support reading." );
            if( buffer == null )
                throw new ArgumentNullException( "buffer" );
            if( offset < 0 )
                ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
            if( count < 0 )
                ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
            // offset is already known to be non-negative, so buffer.Length - offset cannot
            // overflow.
            if( count > unchecked( buffer.Length - offset ) )
                ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

            int actualNbBytesRead = m_innerStream.Read( buffer, offset, count );
            if( actualNbBytesRead != 0 )
                m_zcrypt.Decrypt( buffer, offset, actualNbBytesRead );

            return actualNbBytesRead;
        }
        #endregion

        #region Write()
        public override void Write( byte[] buffer, int offset, int count )
        {
            this.CheckIfDisposed();

            if( this.CanWrite == false )
                throw new NotSupportedException( "The stream does not support writing." );
            if( buffer == null )
                throw new ArgumentNullException( "buffer" );
            if( offset < 0 )
                ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
            if( count < 0 )
                ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
            if( count > unchecked( buffer.Length - offset ) )
                ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

            // Write the header if it hasn't already been done, only if the header has been created.
            if( ( m_headerWritten == false ) && ( m_header.Length > 0 ) )
            {
                m_innerStream.Write( m_header, 0, m_header.Length );
                m_headerWritten = true;
            }

            // Encrypting a copy keeps the caller's buffer as plaintext.
            byte[] cryptedBuffer = new byte[ count ];
            Buffer.BlockCopy( buffer, offset, cryptedBuffer, 0, count );
            m_zcrypt.Crypt( cryptedBuffer, 0, count );
            m_innerStream.Write( cryptedBuffer, 0, count );
        }

        #endregion

        #endregion

        #endregion

        #region Private Methods

        private void CheckIfDisposed()
        {
            if( m_disposed == true )
                throw new ObjectDisposedException( "ZCryptStream", "Cannot access a stream once it has been closed." );
        }

        #endregion

        #region Fields
        private bool m_disposed;

        private Stream m_innerStream;
        private ZCrypt m_zcrypt;

        private bool m_transient;

        /// <summary>
        /// Empty in decrypt mode; in encrypt mode it holds the already encrypted 12-byte header.
        /// </summary>
        private byte[] m_header;

        private bool m_forceWriteHeader;
        /// <summary>
        /// Set by whichever of Write or Dispose emits the header first, so the header is written at
        /// most once.
        /// </summary>
        private bool m_headerWritten;

        #endregion
    }
}
