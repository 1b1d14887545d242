// Stand-in for the LZMA SDK's C# coders (SevenZip.Compression.LZMA.Encoder and Decoder), which are
// not in the repository. Written from their callers in Xceed; the coding itself is handed on
// to the LZMA coder of the SharpCompress package. Compiled into Xceed, whose SevenZip
// interfaces (ICoder.cs) it implements.
using System;
using System.IO;

using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
  /// <summary>
  /// LZMA encoder. Dictionary size, fast bytes and the end marker are taken from the properties;
  /// the literal and position bits and the match finder are SharpCompress's (3, 0, 2 and bt4,
  /// the defaults), and WriteCoderProperties writes the properties actually used.
  /// </summary>
  internal class Encoder : ICoder, ISetCoderProperties, IWriteCoderProperties
  {
    public void SetCoderProperties( CoderPropID[] propIDs, object[] properties )
    {
      for( int i = 0; i < propIDs.Length; i++ )
      {
        switch( propIDs[ i ] )
        {
          case CoderPropID.DictionarySize:
            m_dictionarySize = ( int )properties[ i ];
            break;
          case CoderPropID.NumFastBytes:
            m_numFastBytes = ( int )properties[ i ];
            break;
          case CoderPropID.EndMarker:
            m_endMarker = ( bool )properties[ i ];
            break;
        }
      }
    }

    public void WriteCoderProperties( Stream outStream )
    {
      byte[] properties = new LzmaStream( this.EncoderProperties, false, Stream.Null ).Properties;

      outStream.Write( properties, 0, properties.Length );
    }

    public void Code( Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress )
    {
      using( LzmaStream lzma = new LzmaStream( this.EncoderProperties, false, outStream ) )
      {
        byte[] buffer = new byte[ 0x10000 ];
        long total = 0;
        int read;

        while( ( inSize < 0 || total < inSize )
          && ( read = inStream.Read( buffer, 0, ( int )( inSize < 0 ? buffer.Length : Math.Min( buffer.Length, inSize - total ) ) ) ) > 0 )
        {
          lzma.Write( buffer, 0, read );
          total += read;

          if( progress != null )
            progress.SetProgress( total, -1 );
        }
      }
    }

    private LzmaEncoderProperties EncoderProperties
    {
      get { return new LzmaEncoderProperties( m_endMarker, m_dictionarySize, m_numFastBytes ); }
    }

    private int m_dictionarySize = 1 << 22;
    private int m_numFastBytes = 32;
    private bool m_endMarker;
  }

  /// <summary>
  /// LZMA decoder for the 5-byte properties that the encoder writes.
  /// </summary>
  internal class Decoder : ICoder, ISetDecoderProperties
  {
    public void SetDecoderProperties( byte[] properties )
    {
      if( properties.Length < 5 )
        throw new InvalidParamException();

      m_properties = properties;
    }

    public void Code( Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress )
    {
      // Not disposed: disposing would close inStream, which belongs to the caller.
      LzmaStream lzma = new LzmaStream( m_properties, inStream, inSize, outSize );
      byte[] buffer = new byte[ 0x10000 ];
      long total = 0;
      int read;

      while( ( read = lzma.Read( buffer, 0, buffer.Length ) ) > 0 )
      {
        outStream.Write( buffer, 0, read );
        total += read;

        if( progress != null )
          progress.SetProgress( -1, total );
      }

      if( outSize >= 0 && total != outSize )
        throw new DataErrorException();
    }

    private byte[] m_properties;
  }
}
