/*
 * Reads and writes the Zip64 extended-information extra field. The field holds a 64-bit
 * uncompressed size, a 64-bit compressed size, a 64-bit local header offset and a 32-bit disk
 * number, each present only when needed. Read decides which fields exist from the header values
 * already parsed and takes them in that fixed order. Write decides from the header's current
 * values and keeps both sizes together in a local header. Both use uint.MaxValue and
 * ushort.MaxValue as the thresholds that mark a value too large for the ordinary field.
 */
using System;

namespace Xceed.Zip
{
  internal class Zip64ExtraHeader : ExtraHeader
  {
    public const short Zip64Signature = 0x0001;

    public Zip64ExtraHeader()
      : base( Zip64Signature )
    {
    }

    public override bool Volatile
    {
      get
      {
        //Should not be copied to the central header by the Combiner.
        return true;
      }
    }

    public override ExtraHeader CreateInstance( ItemHeader header )
    {
      return this;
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

      // Note: we shouldn't really try to revert to a regular 32-bit header here. The reason we enable
      // Zip64 here is that we can't wait until we have another way to know that Zip64 is necessary,
      // because by then it will be too late (the headers will already have been written...)
      bool fieldsExpanded = ( ( header.UncompressedSize >= uint.MaxValue )
          || ( ( header.CompressedSize >= uint.MaxValue ) && !fromCentralHeader ) );

      // In a local header, both sizes are read whenever either one is marked; in a central header,
      // each size is read only if its own field is marked.
      bool compressedSizePresent = ( ( header.CompressedSize >= uint.MaxValue ) || ( fieldsExpanded && !fromCentralHeader ) );

      // This is set before parsing, so the header records the block even when none of its fields
      // are present.
      header.HasZip64ExtraHeader = true;

      if( fieldsExpanded )
      {
        if( size < 8 )
          throw new InvalidZipStructureException( "The Zip64 extra header's reported size is too small." );

        // The checked conversion throws OverflowException for a stored value above long.MaxValue.
        header.UncompressedSize = checked( (long)BitConverter.ToUInt64( data, offset ) );

        size -= 8;
        offset += 8;
      }

      if( compressedSizePresent )
      {
        if( size < 8 )
          throw new InvalidZipStructureException( "The Zip64 extra header's reported size is too small." );

        header.CompressedSize = checked( (long)BitConverter.ToUInt64( data, offset ) );

        size -= 8;
        offset += 8;
      }

      if( fromCentralHeader )
      {
        // The local header offset and the disk number exist only in central headers, and they come
        // after the sizes.
        if( header.LocalHeaderOffset >= uint.MaxValue )
        {
          if( size < 8 )
            throw new InvalidZipStructureException( "The Zip64 extra header's reported size is too small." );

          header.LocalHeaderOffset = checked( (long)BitConverter.ToUInt64( data, offset ) );

          size -= 8;
          offset += 8;
        }

        if( header.LocalHeaderDisk >= ushort.MaxValue )
        {
          if( size < 4 )
            throw new InvalidZipStructureException( "The Zip64 extra header's reported size is too small." );

          header.LocalHeaderDisk = BitConverter.ToUInt32( data, offset );

          size -= 4;
          offset += 4;
        }
      }

      return true;
    }

    public override short Write( ItemHeader header, ItemHeader.TransientData transientData, System.IO.BinaryWriter writer, bool forCentralHeader )
    {
      if( header == null )
        throw new ArgumentNullException( "header" );
      if( writer == null )
        throw new ArgumentNullException( "writer" );

      bool streaming = header.Streaming;
      bool uncompressedSizePresent = ( header.UncompressedSize >= uint.MaxValue );
      bool compressedSizePresent = ( header.CompressedSize >= uint.MaxValue );

      //Never write 64bit info for one size but not the other, otherwise
      //ZipFile.Copy() fails when copying a 64 -> 32 -> 64.
      if( !forCentralHeader && ( uncompressedSizePresent != compressedSizePresent ) )
      {
        compressedSizePresent = uncompressedSizePresent = true;
      }

      // In a central header, the offset and the disk number are each written only when their value
      // reaches the marking threshold.
      bool localOffsetPresent = ( forCentralHeader && !( header.LocalHeaderOffset < uint.MaxValue ) );
      bool localDiskPresent = ( forCentralHeader && !( header.LocalHeaderDisk < ushort.MaxValue ) );

      // Example: a local header with a 5,000,000,000-byte compressed size also writes the
      // uncompressed size, so size is 16 and the method returns 20.
      int size =
        ( uncompressedSizePresent ? 8 : 0 )
        + ( compressedSizePresent ? 8 : 0 )
        + ( localOffsetPresent ? 8 : 0 )
        + ( localDiskPresent ? 4 : 0 );

      // When no field is needed, nothing is written, except in a streaming local header, which
      // still gets an empty 4-byte block.
      if( size == 0 && ( !streaming || forCentralHeader ) )
        return 0;

      if( !streaming )
        Licenser.VerifyLicense( FeatureID.Zip64 );

      // Signature
      writer.Write( Signature );

      // Size
      writer.Write( (ushort)size );

      // New values
      if( uncompressedSizePresent )
        writer.Write( checked( (ulong)header.UncompressedSize ) );

      if( compressedSizePresent )
        writer.Write( checked( (ulong)header.CompressedSize ) );

      if( localOffsetPresent )
        writer.Write( checked( (ulong)header.LocalHeaderOffset ) );

      if( localDiskPresent )
        writer.Write( header.LocalHeaderDisk );

      // A central block with both sizes and the offset gives 24 + 4.
      return (short)( size + 4 );
    }
  }
}
