/*
 * Exposes a byte range of another stream, starting at a fixed offset, as a stream of its own whose
 * positions start at zero. A length of -1 means the window has no fixed end and runs to the inner
 * stream's end. Every member turns window positions into inner positions by adding m_beginOffset,
 * and turns them back by subtracting it. For a non-seekable inner stream, m_position counts the
 * bytes read so that reads can still be clipped to the window. Disposing closes the inner stream
 * unless Transient is set.
 */
using System;
using System.IO;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
	internal class WindowStream : Stream, ITransientStream, IPassThroughStream
	{
		// Fields
		private bool m_disposed;

		/// <summary>
		/// Shared with callers. If it is moved outside the window directly, CheckInnerStream throws
		/// on the next positioned call.
		/// </summary>
		private Stream m_innerStream;
		private long m_beginOffset;
		/// <summary>
		/// Window size in bytes, or -1 for a window with no fixed end. Writes past the end of a
		/// bounded window make it larger.
		/// </summary>
		private long m_length;

		private bool m_innerSeekable;
		/// <summary>
		/// Bytes read so far through Read and EndRead. It is used only when the inner stream can't
		/// seek.
		/// </summary>
		private long m_position;

		/// <summary>
		/// When true, Dispose leaves the inner stream open.
		/// </summary>
		private bool m_transient;


		// Constructors.
		public WindowStream( Stream inner, long offset, long length )
		{
			if( inner == null ) throw new ArgumentNullException( "inner" );

			m_innerStream = inner;
			m_beginOffset = offset;
			m_length = length;

			// The assignment inside the condition also caches seekability for Read and Write. The
			// inner position is clamped into the window, so the CheckInnerStream call below
			// passes.
			if( m_innerSeekable = m_innerStream.CanSeek )
			{
				if( m_innerStream.Position < offset )
					m_innerStream.Position = offset;
				else if( length != -1 && m_innerStream.Position > offset + length )
					m_innerStream.Position = offset + length;
			}

			this.CheckInnerStream();
		}

		/// <summary>
		/// A length of -1 here gives a window with no fixed end that starts at the current
		/// position.
		/// </summary>
		public WindowStream( Stream inner, long length ) : this( inner, inner.Position, length )
		{
		}

		/// <summary>
		/// The window covers the bytes from the current position to the inner end. Its length is
		/// fixed at this moment and doesn't follow later growth of the inner stream.
		/// </summary>
		public WindowStream( Stream inner ) : this( inner, inner.Position, inner.Length - inner.Position )
		{
		}


		// Properties.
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
				this.CheckIfDisposed();
				m_transient = value;
			}
		}

		public override bool CanRead
		{
			get
			{
				this.CheckIfDisposed();
				return m_innerStream.CanRead;
			}
		}

		public override bool CanSeek
		{
			get
			{
				this.CheckIfDisposed();
				return m_innerStream.CanSeek;
			}
		}

		public override bool CanWrite
		{
			get
			{
				this.CheckIfDisposed();
				return m_innerStream.CanWrite;
			}
		}

		public override long Length
		{
			get
			{
				this.CheckIfDisposed();
				if( m_length != -1 )
					return m_length;
				else
				{
					// A window with no fixed end follows the inner stream's current length.
					if( m_innerStream.CanSeek )
						return m_innerStream.Length - m_beginOffset;
					else
						throw new NotSupportedException( "Cannot get the length of this non-seekable stream." );
				}
			}
		}

		public override long Position
		{
			get
			{
				this.CheckIfDisposed();
				this.CheckInnerStream();

				return m_innerStream.Position - m_beginOffset;
			}
			set
			{
				this.CheckIfDisposed();

				if( value < 0 )
					au.ThrowArgumentOutOfRangeException( "Position", value, "The posision in the stream cannot be set to a negative value." );
				// A window with no fixed end accepts any non-negative position.
				if( m_length != -1 && value > m_length )
					au.ThrowArgumentOutOfRangeException( "Position", value, "The position in the stream cannot be set beyond the end of the stream." );

				m_innerStream.Position = value + m_beginOffset;
			}
		}


		// Methods.
		public override void Flush()
		{
			this.CheckIfDisposed();
			m_innerStream.Flush();
		}

		public override long Seek( long offset, SeekOrigin origin )
		{
			this.CheckIfDisposed();
			this.CheckInnerStream();

			if( !SeekOrigin.IsDefined( typeof( SeekOrigin ), origin ) )
				au.ThrowArgumentOutOfRangeException( "origin", origin, "The seek origin is not a valid SeekOrigin member." );

			long windowPosition = 0;

			// Each case computes windowPosition, the target inside the window. It also rewrites
			// offset so it stays relative to the same origin on the inner stream. For Begin with
			// m_beginOffset 100 and offset 10, windowPosition is 10 and the inner offset is 110.
			switch( origin )
			{
				case SeekOrigin.Begin:
					windowPosition = offset;
					offset += m_beginOffset;
					break;

				case SeekOrigin.Current:
					windowPosition = m_innerStream.Position - m_beginOffset + offset;
					break;

				case SeekOrigin.End:
					if( m_length != -1 )
					{
						windowPosition = m_length + offset;
						// The inner end may lie past the window end, so the offset moves back by
						// that gap. With begin 100, length 50, inner length 200 and offset -5:
						// windowPosition is 45, the offset becomes -55, and the inner position is
						// 145, which is 100 + 45.
						offset -= ( m_innerStream.Length - m_beginOffset - m_length );
					}
					else
						windowPosition = m_innerStream.Length - m_beginOffset + offset;
					break;
			}

			// A target outside the window is clamped to its nearest edge by shifting offset by the
			// overshoot. A target of -7 is moved forward by 7, to window position 0.
			if( windowPosition < 0 )
				offset -= windowPosition;
			else
			{
				if( m_length != -1 )
				{
					if( windowPosition > m_length )
						offset -= ( windowPosition - m_length );
				}
			}

			// The inner result is translated back into a window position.
			return ( m_innerStream.Seek( offset, origin ) - m_beginOffset );
		}

		public override void SetLength( long value )
		{
			this.CheckIfDisposed();
			this.CheckInnerStream();

			// The window's start stays fixed, so the inner length must include the bytes before
			// it.
			m_innerStream.SetLength( m_beginOffset + value );
			if( m_length != -1 )
				m_length = value;
		}

		public override int Read( byte[] buffer, int offset, int count )
		{
			this.CheckIfDisposed();
			this.CheckInnerStream();

			if( !this.CanRead )
				throw new NotSupportedException( "The WindowStream object does not support reading." );

			if( buffer == null )
				throw new ArgumentNullException( "buffer" );
			if( offset < 0 )
				au.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
			if( count < 0 )
				au.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
			if( count > ( buffer.Length - offset ) )
				au.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

			if( m_length != -1 )
			{
				// A non-seekable inner stream has no Position, so the begin offset plus the count
				// of bytes read is used instead.
				long pointerPosition = ( m_innerSeekable ) ? m_innerStream.Position : m_beginOffset + m_position;

				// adjust the count if it would read beyond the end of the window.
				if( pointerPosition - m_beginOffset + count > m_length ) // will an inadjusted read go beyond the buffer?
					count = (int)( m_length - ( pointerPosition - m_beginOffset ) );
			}

			// The inner stream may return fewer bytes than asked, so m_position advances by the
			// actual count.
			count = m_innerStream.Read( buffer, offset, count );

			if( !m_innerSeekable )
				m_position += count;

			return count;
		}

		public override IAsyncResult BeginRead( byte[] buffer, int offset, int count, AsyncCallback callback, Object state )
		{
			if( !this.CanRead )
				throw new NotSupportedException( "This WindowStream object does not support reading." );

			if( buffer == null )
				throw new ArgumentNullException( "buffer", "The buffer parameter cannot be null." );
			if( offset < 0 )
				throw new ArgumentOutOfRangeException( "offset", "The offset parameter cannot be less than zero." );
			if( count < 0 )
				throw new ArgumentOutOfRangeException( "count", "The count parameter cannot be less than zero." );
			if( count > ( buffer.Length - offset ) )
				throw new ArgumentOutOfRangeException( "count", "The count parameter exceeds the buffer's remaining length after offset." );

			if( m_length != -1 )
			{
				// Clamped in the same way as in Read. m_position is updated only when EndRead
				// returns the actual count.
				long pointerPosition = ( m_innerSeekable ) ? m_innerStream.Position : m_beginOffset + m_position;

				// adjust the count if it would read beyond the end of the window.
				if( pointerPosition - m_beginOffset + count > m_length ) // will an inadjusted read go beyond the buffer?
					count = (int)( m_length - ( pointerPosition - m_beginOffset ) );
			}

			return m_innerStream.BeginRead( buffer, offset, count, callback, state );
		}

		public override int EndRead( IAsyncResult asyncResult )
		{
			int read = m_innerStream.EndRead( asyncResult );

			if( !m_innerSeekable )
				m_position += read;

			return read;
		}

		public override void Write( byte[] buffer, int offset, int count )
		{
			this.CheckIfDisposed();
			this.CheckInnerStream();

			if( !this.CanWrite )
				throw new NotSupportedException( "The WindowStream object does not support writing." );

			if( buffer == null )
				throw new ArgumentNullException( "buffer" );
			if( offset < 0 )
				au.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
			if( count < 0 )
				au.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
			if( count > ( buffer.Length - offset ) )
				au.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

			// A write that crosses the window end is refused only when inner bytes follow the
			// window. If the window ends at the inner end, the write extends both.
			if( m_length != -1 && m_innerSeekable )
			{
				long windowEnd = m_beginOffset + m_length;
				if( m_innerStream.Position + count > windowEnd && windowEnd < m_innerStream.Length )
					throw new IOException( "The write would go beyond the end of the window." );
			}

			long lastLength = ( m_length != -1 ) ? m_innerStream.Length : 0; // don't try to retrieve the length if we don't have to.
			m_innerStream.Write( buffer, offset, count );

			// The window grows by exactly the amount the inner stream grew. With the window ending
			// at inner length 150, writing 20 bytes at 145 makes the inner stream 165 bytes long
			// and adds 15 to m_length.
			if( m_length != -1 )
				m_length += ( m_innerStream.Length - lastLength );
		}

		public override IAsyncResult BeginWrite( byte[] buffer, int offset, int count, AsyncCallback callback, Object state )
		{
			this.CheckIfDisposed();
			this.CheckInnerStream();

			if( !this.CanWrite )
				throw new NotSupportedException( "This WindowStream object does not support writing." );

			if( buffer == null )
				throw new ArgumentNullException( "buffer" );
			if( offset < 0 )
				au.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
			if( count < 0 )
				au.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
			if( count > ( buffer.Length - offset ) )
				au.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

			return m_innerStream.BeginWrite( buffer, offset, count, callback, state );
		}

		public override void EndWrite( IAsyncResult asyncResult )
		{
			if( asyncResult == null )
				throw new ArgumentNullException( "buffer" );
			// Waits for the pending write to finish before ending it.
			if( !asyncResult.IsCompleted )
				asyncResult.AsyncWaitHandle.WaitOne();

			m_innerStream.EndWrite( asyncResult );

			// Bytes written past a bounded window's end grow the window, like Write.
			if( m_length != -1 && m_innerSeekable && m_innerStream.Position - m_beginOffset > m_length )
				m_length = m_innerStream.Position - m_beginOffset;
		}

		protected override void Dispose( bool disposing )
		{
			if( !m_disposed )
			{
				if( disposing && !m_transient )
					m_innerStream.Close();
				// Cleared even when the stream is transient. After this, any member that reaches
				// the inner stream fails.
				m_innerStream = null;

				m_disposed = true;
			}
		}

		private void CheckIfDisposed()
		{
			if( m_disposed )
				throw new ObjectDisposedException( "WindowStream", "Cannot access a stream once it has been closed." );
		}

		private WindowStream()
		{
		}

		/// <summary>
		/// The finalizer passes false, so it never closes the inner stream. It only marks this
		/// object as disposed.
		/// </summary>
		~WindowStream()
		{
			this.Dispose( false );
		}

		private void CheckInnerStream()
		{
			// A non-seekable inner stream has no position to check, so its reads depend on
			// m_position instead.
			if( m_innerStream.CanSeek )
			{
				if( m_innerStream.Position < m_beginOffset ||
					m_length != -1 && m_innerStream.Position > m_beginOffset + m_length )  
					throw new IOException( "The inner stream of the WindowStream has been accessed directly, preventing the WindowStream from working properly." );
			}
		}
	}
}
