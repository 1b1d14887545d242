using System;
using System.IO;
using System.Threading;

namespace Xceed.Compression.CompressionEngine.Managed
{
  /// <summary>
  /// The input of an LZMA coder that runs on its own thread. The caller writes the data as it
  /// comes; the coder reads it, and when it has read all of it, it signals the caller and waits
  /// for more or for the end of the data.
  /// </summary>
  internal class LZMAInputStream : Stream
  {
    public LZMAInputStream( AutoResetEvent signal )
    {
      if( signal == null )
        throw new ArgumentNullException( "signal" );

      m_signal = signal;
    }

    public ulong TotalReadCount
    {
      get { return m_totalReadCount; }
    }

    public void Write( byte[] buffer, int offset, int count, bool endOfData )
    {
      lock( m_lock )
      {
        m_data.Seek( 0, SeekOrigin.End );
        m_data.Write( buffer, offset, count );

        if( endOfData )
          m_endOfData = true;

        Monitor.PulseAll( m_lock );
      }
    }

    public void SignalEndOfData()
    {
      lock( m_lock )
      {
        m_endOfData = true;
        Monitor.PulseAll( m_lock );
      }
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      lock( m_lock )
      {
        while( ( m_readPosition == m_data.Length ) && !m_endOfData && !m_closed )
        {
          // All the data given so far is read: the caller may return, and give more.
          m_signal.Set();
          Monitor.Wait( m_lock );
        }

        int available = ( int )Math.Min( count, m_data.Length - m_readPosition );

        Array.Copy( m_data.GetBuffer(), m_readPosition, buffer, offset, available );
        m_readPosition += available;
        m_totalReadCount += ( ulong )available;

        if( m_readPosition == m_data.Length )
        {
          m_data.SetLength( 0 );
          m_readPosition = 0;
        }

        return available;
      }
    }

    public override void Close()
    {
      lock( m_lock )
      {
        m_closed = true;
        Monitor.PulseAll( m_lock );
      }

      base.Close();
    }

    public override bool CanRead
    {
      get { return true; }
    }

    public override bool CanSeek
    {
      get { return false; }
    }

    public override bool CanWrite
    {
      get { return false; }
    }

    public override long Length
    {
      get { throw new NotSupportedException(); }
    }

    public override long Position
    {
      get { return ( long )m_totalReadCount; }
      set { throw new NotSupportedException(); }
    }

    public override void Flush()
    {
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      throw new NotSupportedException();
    }

    public override void SetLength( long value )
    {
      throw new NotSupportedException();
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.Write( buffer, offset, count, false );
    }

    private readonly object m_lock = new object();
    private readonly MemoryStream m_data = new MemoryStream();
    private AutoResetEvent m_signal;
    private long m_readPosition;
    private ulong m_totalReadCount;
    private bool m_endOfData;
    private bool m_closed;
  }

  /// <summary>
  /// The output of an LZMA coder that runs on its own thread. The coder writes into it while the
  /// caller takes what is there, both holding SynchronizingObject.
  /// </summary>
  internal class LZMAOutputStream : MemoryStream
  {
    public LZMAOutputStream( int capacity )
      : base( capacity )
    {
    }

    public object SynchronizingObject
    {
      get { return m_synchronizingObject; }
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      lock( m_synchronizingObject )
        base.Write( buffer, offset, count );
    }

    public override void WriteByte( byte value )
    {
      lock( m_synchronizingObject )
        base.WriteByte( value );
    }

    private readonly object m_synchronizingObject = new object();
  }
}
