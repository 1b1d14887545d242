using System;
using System.IO;
using System.Text;

using Xceed.Utils.Exceptions;

namespace Xceed.Zip
{
  /// <summary>
  /// Extra header 0x554E ("NU"): the item's name and comment in UTF-16. Its data is the number of
  /// characters of the name and of the comment (two 16-bit words), then the characters.
  /// </summary>
  internal class UnicodeExtraHeader : ExtraHeader
  {
    public const short UnicodeSignature = 0x554E;

    public UnicodeExtraHeader()
      : base( UnicodeSignature )
    {
    }

    public override ExtraHeader CreateInstance( ItemHeader header )
    {
      return this;
    }

    /// <summary>
    /// Data that does not have this layout is left alone (false).
    /// </summary>
    public override bool Read( ItemHeader header, ItemHeader.TransientData transientData, byte[] data, int offset, int size, bool fromCentralHeader )
    {
      if( header == null )
        throw new ArgumentNullException( "header" );
      if( data == null )
        throw new ArgumentNullException( "data" );
      if( ( offset < 0 ) || ( offset > data.Length ) )
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset is out of range." );
      if( ( size < 0 ) || ( ( offset + size ) > data.Length ) )
        ThrowException.ThrowArgumentOutOfRangeException( "size", size, "The size is out of range." );

      if( size < 4 )
        return false;

      int nameLength = BitConverter.ToUInt16( data, offset );
      int commentLength = BitConverter.ToUInt16( data, offset + 2 );

      if( size != 4 + ( ( nameLength + commentLength ) * 2 ) )
        return false;

      string name = Encoding.Unicode.GetString( data, offset + 4, nameLength * 2 );

      if( ( nameLength > 0 ) && ( fromCentralHeader || header.Streaming ) )
        header.FileName = ItemHeader.FixFilename( name.Replace( '/', Path.DirectorySeparatorChar ) );

      if( ( commentLength > 0 ) && fromCentralHeader )
        header.FileComment = Encoding.Unicode.GetString( data, offset + 4 + ( nameLength * 2 ), commentLength * 2 );

      return true;
    }

    public override short Write( ItemHeader header, ItemHeader.TransientData transientData, BinaryWriter writer, bool forCentralHeader )
    {
      if( header == null )
        throw new ArgumentNullException( "header" );
      if( writer == null )
        throw new ArgumentNullException( "writer" );

      if( header.UnicodeOnNonASCIIOnly && !transientData.ContainsNonASCII() )
        return 0;

      char[] name = transientData.FileNameArray ?? new char[ 0 ];
      char[] comment = ( forCentralHeader && transientData.FileCommentArray != null ) ? transientData.FileCommentArray : new char[ 0 ];
      short dataSize = ( short )( 4 + ( ( name.Length + comment.Length ) * 2 ) );

      writer.Write( Signature );
      writer.Write( dataSize );
      writer.Write( ( ushort )name.Length );
      writer.Write( ( ushort )comment.Length );
      writer.Write( Encoding.Unicode.GetBytes( name ) );
      writer.Write( Encoding.Unicode.GetBytes( comment ) );

      return (short)( dataSize + 4 );
    }
  }
}
