/*
 * Reads and writes a Unicode path extra field holding a version byte, a CRC-32 of the item's raw
 * stored filename and the name in UTF-8. Read accepts the field only when the version is 1 and the
 * CRC matches the raw name; otherwise it returns false and leaves the header unchanged. Write
 * builds the field from the header's transient filename data.
 */
using System;
using System.Text;
using System.IO;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Streams;

namespace Xceed.Zip
{
  internal class UTF8FilenameExtraHeader : ExtraHeader
  {
    public const short UTF8FilenameSignature = 0x7075;

    public UTF8FilenameExtraHeader()
      : base( UTF8FilenameSignature )
    {
    }

    public override ExtraHeader CreateInstance( ItemHeader header )
    {
      return this;
    }

    public override bool Read( ItemHeader header, ItemHeader.TransientData transientData,
      byte[] data, int offset, int size, bool fromCentralHeader )
    {
      if( header == null )
        throw new ArgumentNullException( "header" );
      if( data == null )
        throw new ArgumentNullException( "data" );
      if( ( offset < 0 ) || ( offset > data.Length ) )
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset is out of range." );
      if( ( size < 0 ) || ( ( offset + size ) > data.Length ) )
        ThrowException.ThrowArgumentOutOfRangeException( "size", size, "The size is out of range." );

      // The version byte (1) plus the CRC-32 (4) make the 5-byte minimum; whatever follows is the
      // UTF-8 name, which may be empty.
      int requiredSize = 5;

      if( size < requiredSize )
        throw new InvalidZipStructureException( "The Info-Zip Unicode path extra header's reported size is too small." );

      byte version = data[ offset ];
      offset += 1;

      if( version != 1 )
        return false;

      UInt32 crc32 = BitConverter.ToUInt32( data, offset );
      offset += 4;

      if( transientData.RawFileName == null )
        throw new InvalidOperationException( string.Format(
          "ItemHeader for \"{0}\" didn't provide a raw filename to UTF8FilenameExtraHeader.Read().", header.FileName ) );

      UInt32 nameCrc32 = (UInt32)ChecksumStream.CalculateCrc32(
        transientData.RawFileName, 0, transientData.RawFileName.Length, 0 );

      if( nameCrc32 != crc32 )
        return false;

      int length = ( size - requiredSize );

      if( length > 0 )
      {
        //Fix the FileName to run on Windows FS
        string name = ( Encoding.UTF8.GetString( data, offset, length ).Replace(
                          '/', Path.DirectorySeparatorChar ) );
        offset += length;
        name = ItemHeader.FixFilename( name );

        // The decoded name replaces FileName only when it was read from the central header or when
        // the header is streaming.
        if( fromCentralHeader || header.Streaming )
          header.FileName = name;
      }

      return true;
    }

    public override short Write( ItemHeader header, ItemHeader.TransientData transientData, System.IO.BinaryWriter writer, bool forCentralHeader )
    {
      if( header == null )
        throw new ArgumentNullException( "header" );
      if( writer == null )
        throw new ArgumentNullException( "writer" );

      // Writes nothing and returns 0 when Unicode names are limited to non-ASCII ones and this
      // name is pure ASCII.
      if( header.UnicodeOnNonASCIIOnly && !transientData.FileNameContainsNonASCII )
        return 0;

      if( transientData.FileNameArray == null )
        throw new InvalidOperationException( string.Format(
          "ItemHeader for \"{0}\" didn't provide a filename char array to UTF8FilenameExtraHeader.Write().", header.FileName ) );

      if( transientData.RawFileName == null )
        throw new InvalidOperationException( string.Format(
          "ItemHeader for \"{0}\" didn't provide a raw filename to UTF8FilenameExtraHeader.Write().", header.FileName ) );

      writer.Write( Signature );
      // Example: a name whose UTF-8 form takes 6 bytes gives dataSize 5 + 6 = 11 and a return
      // value of 15 with the signature and size fields.
      short dataSize = 5;

      byte[] utf8Bytes = Encoding.UTF8.GetBytes( transientData.FileNameArray );

      dataSize += (short)utf8Bytes.Length;

      writer.Write( dataSize );
      writer.Write( (byte)1 ); // version

      // The CRC is computed over the raw filename bytes, the same input Read checks against, which
      // ties the field to that stored name.
      UInt32 crc32 = (UInt32)ChecksumStream.CalculateCrc32( transientData.RawFileName, 0, transientData.RawFileName.Length, 0 );

      writer.Write( crc32 );

      if( utf8Bytes.Length > 0 )
        writer.Write( utf8Bytes );

      return (short)( dataSize + 4 );
    }
  }
}
