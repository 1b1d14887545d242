/*
 * Reads and writes the extended timestamp extra field of a zip item header, which holds a flags
 * byte followed by 32-bit Unix times. Read checks the flags byte and skips the modification time.
 * From the local header only, it fills the header's last-access and creation times. Write always
 * emits the modification time. In the local header, it also appends the access and creation times
 * whenever the header holds values other than DateTime.MinValue.
 */
using System;
using Xceed.Utils.Dates;
using Xceed.Utils.Exceptions;

namespace Xceed.Zip
{
  internal class ExtendedTimeStampExtraHeader : ExtraHeader
  {
    public const short ExtendedTimeStampSignature = 0x5455;
    public ExtendedTimeStampExtraHeader()
      : base( ExtendedTimeStampSignature )
    {
    }

    public override ExtraHeader CreateInstance( ItemHeader header )
    {
      // Returns this same instance rather than a new one, so the object carries no per-item state.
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
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset is out of range." );
      if( ( size < 0 ) || ( ( offset + size ) > data.Length ) )
        ThrowException.ThrowArgumentOutOfRangeException( "size", size, "The size is out of range." );

      // The flags byte is the one field every block must have, so an empty block is rejected
      // before data[offset] is read.
      if( size < 1 )
        throw new InvalidZipStructureException( "The Extended TimeStamp extra header's reported size is too small." );

      // Bit 1 marks the modification time, bit 2 the access time and bit 4 the creation time; each
      // set bit adds one 4-byte value, in that order.
      bool modificationTimePresent = ( ( data[ offset ] & 1 ) == 1 );
      bool accessTimePresent = ( ( data[ offset ] & 2 ) == 2 );
      bool creationTimePresent = ( ( data[ offset ] & 4 ) == 4 );

      offset++;
      size--;

      // modificationTimePresent does not need to be parsed because the header
      // already contains the value inside the LastModified property.
      if( modificationTimePresent )
      {
        if( size < 4 )
          throw new InvalidZipStructureException( "The Extended TimeStamp extra header's reported size is too small." );

        offset += 4;
        size -= 4;
      }

      // Access and creation times are taken only from the local header, and each length check runs
      // before BitConverter reads four bytes.
      if( accessTimePresent && !fromCentralHeader )
      {
        if( size < 4 )
          throw new InvalidZipStructureException( "The Extended TimeStamp extra header's reported size is too small." );

        // A value already set on the header is kept; only a still-unset MinValue is replaced.
        if( header.LastAccessedDateTime == DateTime.MinValue )
          header.LastAccessedDateTime = Dates.FromUnixDateTime( BitConverter.ToUInt32( data, offset ) );

        offset += 4;
        size -= 4;
      }

      if( creationTimePresent && !fromCentralHeader )
      {
        if( size < 4 )
          throw new InvalidZipStructureException( "The Extended TimeStamp extra header's reported size is too small." );

        if( header.CreationDateTime == DateTime.MinValue )
          header.CreationDateTime = Dates.FromUnixDateTime( BitConverter.ToUInt32( data, offset ) );

        offset += 4;
        size -= 4;
      }

      return true;
    }

    public override short Write( ItemHeader header, ItemHeader.TransientData transientData, System.IO.BinaryWriter writer, bool forCentralHeader )
    {
      if( header == null )
        throw new ArgumentNullException( "header" );
      if( writer == null )
        throw new ArgumentNullException( "writer" );

      writer.Write( Signature );

      byte flags;
      if( forCentralHeader )
      {
        // The central block holds one flags byte plus the 4-byte modification time, which is 5
        // data bytes and 9 bytes in all with the signature and size fields.
        writer.Write( (short)5 ); // datasize

        flags = 1; // modification date

        // If access or creation date are not MinValue by default, we have to write the times
        // to the local header and reference them in the flags, to have them in the central header too.
        if( header.LastAccessedDateTime != DateTime.MinValue )
          flags |= 2;

        if( header.CreationDateTime != DateTime.MinValue )
          flags |= 4;

        writer.Write( flags );

        writer.Write( Dates.ToUnixDateTime( header.LastModifiedDateTime ) );

        return 9;
      }
      else
      {
        // Example for the local block: with both access and creation times set, flags becomes 7
        // and dataSize is 5 + 4 + 4 = 13. The method then returns 17, counting the signature and
        // size fields.
        flags = 1;
        short dataSize = 5;

        if( header.LastAccessedDateTime != DateTime.MinValue )
        {
          flags |= 2;
          dataSize += 4;
        }

        if( header.CreationDateTime != DateTime.MinValue )
        {
          flags |= 4;
          dataSize += 4;
        }

        writer.Write( dataSize );
        writer.Write( flags );

        writer.Write( Dates.ToUnixDateTime( header.LastModifiedDateTime ) );

        if( ( flags & 2 ) == 2 )
          writer.Write( Dates.ToUnixDateTime( header.LastAccessedDateTime ) );
        if( ( flags & 4 ) == 4 )
          writer.Write( Dates.ToUnixDateTime( header.CreationDateTime ) );

        return (short)( dataSize + 4 );
      }
    }
  }
}
