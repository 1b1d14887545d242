/*
 * Wraps another stream and forwards every Stream member to it, each forwarded member first
 * throwing ObjectDisposedException once this wrapper has been disposed. Disposal only drops the
 * reference to the inner stream and sets the disposed flag. It never flushes or closes the inner
 * stream, so whoever created that stream still owns it and must close it. Transient always reports
 * true and accepts only true. InnerStream is not guarded by the disposed check and simply returns
 * null after disposal.
 */
using System;
using System.IO;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Strings;
using Xceed.Utils.Collections;

namespace Xceed.Utils.Streams
{
    internal class TransientStream : Stream, ITransientStream
    {
        #region Constructors

        /// <summary>
        /// Throws ArgumentNullException when innerStream is null, so every forwarding member can
        /// rely on a non-null inner stream until disposal.
        /// </summary>
        public TransientStream( Stream innerStream )
        {
            if( innerStream == null )
                throw new ArgumentNullException( "innerStream" );

            m_innerStream = innerStream;
        }

        private TransientStream() { }

        #endregion

        #region Destructor

        /// <summary>
        /// Dispose ignores its flag, so finalization does exactly what explicit disposal does: it
        /// clears the reference and leaves the inner stream open.
        /// </summary>
        ~TransientStream()
        {
            this.Dispose( false );
        }

        #endregion

        #region Transient Property

        /// <summary>
        /// Setting true is a no-op; only false throws InvalidOperationException.
        /// </summary>
        public bool Transient
        {
            get
            {
                // A TransientStream always act like its inner stream is a temporary one,
                // this way it will never be closed when being disposed (destructor call).
                return true;
            }
            set
            {
                // The Transient cannot be set to false,
                // a temporary stream should always be a temporary one.
                if( value == false )
                    throw new InvalidOperationException( "The TransientStream class does not allow the Transient property to be set to false." );
            }
        }

        #endregion

        #region InnerStream Property

        /// <summary>
        /// Not guarded by CheckIfDisposed, so it can be read after disposal and then returns null.
        /// </summary>
        public Stream InnerStream
        {
            get
            {
                return m_innerStream;
            }
        }

        #endregion

        #region Stream Members

        #region CanRead Property

        public override bool CanRead
        {
            get
            {
                this.CheckIfDisposed();
                return m_innerStream.CanRead;
            }
        }

        #endregion

        #region CanSeek Property

        public override bool CanSeek
        {
            get
            {
                this.CheckIfDisposed();
                return m_innerStream.CanSeek;
            }
        }

        #endregion

        #region CanWrite Property

        public override bool CanWrite
        {
            get
            {
                this.CheckIfDisposed();
                return m_innerStream.CanWrite;
            }
        }

        #endregion

        #region Length Property

        public override long Length
        {
            get
            {
                this.CheckIfDisposed();
                return m_innerStream.Length;
            }
        }

        #endregion

        #region Position Property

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

        #region Flush Method

        public override void Flush()
        {
            this.CheckIfDisposed();
            m_innerStream.Flush();
        }

        #endregion

        #region Seek Method

        public override long Seek( long offset, SeekOrigin origin )
        {
            this.CheckIfDisposed();
            return m_innerStream.Seek( offset, origin );
        }

        #endregion

        #region SetLength Method

        public override void SetLength( long value )
        {
            this.CheckIfDisposed();
            m_innerStream.SetLength( value );
        }

        #endregion

        #region Read Method

        /// <summary>
        /// No argument checks here: buffer, offset and count go unchanged to the inner stream,
        /// which validates them and returns 0 at its end.
        /// </summary>
        public override int Read( byte[] buffer, int offset, int count )
        {
            this.CheckIfDisposed();
            return m_innerStream.Read( buffer, offset, count );
        }

        #endregion

        #region Write Method

        public override void Write( byte[] buffer, int offset, int count )
        {
            this.CheckIfDisposed();
            m_innerStream.Write( buffer, offset, count );
        }

        #endregion

        #region ReadByte Method

        public override int ReadByte()
        {
            this.CheckIfDisposed();
            return m_innerStream.ReadByte();
        }

        #endregion

        #region WriteByte Method

        public override void WriteByte( byte value )
        {
            this.CheckIfDisposed();
            m_innerStream.WriteByte( value );
        }

        #endregion

        #region Dispose Method

        /// <summary>
        /// The disposing flag is not consulted, and the inner stream is neither flushed nor closed
        /// on either path. A second call finds m_disposed already set and does nothing.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( !m_disposed )
            {
                m_innerStream = null;

                m_disposed = true;
            }
        }

        #endregion

        #endregion

        #region Private Members

        /// <summary>
        /// Called first by every forwarding member, so after disposal they throw
        /// ObjectDisposedException instead of a NullReferenceException from the cleared field.
        /// </summary>
        private void CheckIfDisposed()
        {
            if( m_disposed == true )
                throw new ObjectDisposedException( "TransientStream", "Cannot access a stream once it has been closed." );
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Set once by Dispose and never reset; it turns every later forwarded call into an
        /// ObjectDisposedException.
        /// </summary>
        private bool m_disposed;
        private Stream m_innerStream;

        #endregion
    }
} // namespace Xceed.Utils.Streams
