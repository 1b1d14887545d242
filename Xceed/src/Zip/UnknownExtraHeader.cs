/*
 * Preserves an extra field whose signature has no dedicated handler. It keeps the field's raw
 * bytes separately for the local and the central header and writes each copy back unchanged.
 */
using System;

namespace Xceed.Zip
{
  internal class UnknownExtraHeader : ExtraHeader
  {
    private byte[] m_localData;
    private byte[] m_centralData;

    public UnknownExtraHeader( short signature )
      : base( signature )
    {
    }

    public override ExtraHeader CreateInstance( ItemHeader header )
    {
      // Unlike the handlers that return themselves, this one holds data read for a single item, so
      // it cannot serve as a template.
      throw new NotSupportedException( "An UnknownExtraHeader cannot be used as a template." );
    }

    public override bool Read( ItemHeader header, ItemHeader.TransientData transientData, byte[] data,
      int offset, int size, bool fromCentralHeader )
    {
      if( header == null )
        throw new ArgumentNullException( "header" );
      if( data == null )
        throw new ArgumentNullException( "data" );
      if( ( offset < 0 ) || ( offset > data.Length ) )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset is out of range." );
      if( ( size < 0 ) || ( ( offset + size ) > data.Length ) )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "size", size, "The size is out of range." );

      // Each side keeps its own copy, so a field present in only one header is written back only
      // to that header.
      if( fromCentralHeader )
      {
        m_centralData = new byte[ size ];

        if( size > 0 )
          Array.Copy( data, offset, m_centralData, 0, size );
      }
      else
      {
        m_localData = new byte[ size ];

        if( size > 0 )
          Array.Copy( data, offset, m_localData, 0, size );
      }

      return true;
    }

    public override short Write( ItemHeader header, ItemHeader.TransientData transientData, System.IO.BinaryWriter writer, bool forCentralHeader )
    {
      if( header == null )
        throw new ArgumentNullException( "header" );
      if( writer == null )
        throw new ArgumentNullException( "writer" );

      byte[] data = ( forCentralHeader ? m_centralData : m_localData );

      // Null means this side was never read, and returning 0 emits no bytes for that header.
      if( data == null )
        return 0;

      writer.Write( Signature );
      writer.Write( (short)data.Length );

      if( data.Length > 0 )
        writer.Write( data );

      return (short)( data.Length + 4 );
    }
  }
}
