using System;
using System.IO;

namespace Xceed.Utils.Streams
{
  internal enum ChecksumType
  {
    CRC32
  }

  /// <summary>
  /// Passes data through to its inner stream and computes the CRC-32 (zip polynomial) of what is
  /// read or written. Given an expected checksum, reading to the end verifies it.
  /// </summary>
  internal class ChecksumStream : Stream, ITransientStream
  {
    public ChecksumStream( Stream inner, ChecksumType type )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      m_innerStream = inner;
    }

    public ChecksumStream( Stream inner, ChecksumType type, int expectedChecksum )
      : this( inner, type )
    {
      m_expectedChecksum = unchecked( ( uint )expectedChecksum );
      m_verify = true;
    }

    public int Checksum
    {
      get { return unchecked( ( int )m_checksum ); }
    }

    public Stream InnerStream
    {
      get { return m_innerStream; }
    }

    public bool Transient
    {
      get { return m_transient; }
      set { m_transient = value; }
    }

    public static uint CalculateCrc32( byte[] buffer, int offset, int count, uint crc32 )
    {
      uint crc = ~crc32;

      for( int i = offset; i < offset + count; i++ )
        crc = mg_table[ ( crc ^ buffer[ i ] ) & 0xFF ] ^ ( crc >> 8 );

      return ~crc;
    }

    /// <summary>
    /// One step of the CRC-32 register, without the pre and post inversions.
    /// </summary>
    public static uint UniqueCrc32( uint crc, uint value )
    {
      return mg_table[ ( crc ^ value ) & 0xFF ] ^ ( crc >> 8 );
    }

    public override bool CanRead
    {
      get { return m_innerStream.CanRead; }
    }

    public override bool CanSeek
    {
      get { return false; }
    }

    public override bool CanWrite
    {
      get { return m_innerStream.CanWrite; }
    }

    public override long Length
    {
      get { return m_innerStream.Length; }
    }

    public override long Position
    {
      get { return m_innerStream.Position; }
      set { throw new NotSupportedException(); }
    }

    public override void Flush()
    {
      m_innerStream.Flush();
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      throw new NotSupportedException();
    }

    public override void SetLength( long value )
    {
      throw new NotSupportedException();
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      int read = m_innerStream.Read( buffer, offset, count );

      m_checksum = CalculateCrc32( buffer, offset, read, m_checksum );

      if( read == 0 && count > 0 && m_verify && m_checksum != m_expectedChecksum )
        throw new IOException( "The checksum of the data read does not match the expected checksum." );

      return read;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      m_checksum = CalculateCrc32( buffer, offset, count, m_checksum );
      m_innerStream.Write( buffer, offset, count );
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && m_innerStream != null && !m_transient )
        m_innerStream.Close();

      base.Dispose( disposing );
    }

    private static uint[] CreateTable()
    {
      uint[] table = new uint[ 256 ];

      for( uint n = 0; n < 256; n++ )
      {
        uint c = n;

        for( int k = 0; k < 8; k++ )
          c = ( ( c & 1 ) != 0 ) ? ( 0xEDB88320 ^ ( c >> 1 ) ) : ( c >> 1 );

        table[ n ] = c;
      }

      return table;
    }

    private static readonly uint[] mg_table = CreateTable();

    private Stream m_innerStream;
    private bool m_transient;
    private uint m_checksum;
    private uint m_expectedChecksum;
    private bool m_verify;
  }
}
