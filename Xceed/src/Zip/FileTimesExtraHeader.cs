using System;
using Xceed.Utils.Exceptions;

namespace Xceed.Zip
{
  /// <summary>
  /// Block of three 8-byte FILETIME values (modification, access, creation) stored as a tagged map
  /// after a 4-byte reserved field.
  /// </summary>
  internal class FileTimesExtraHeader : ExtraHeader
  {
    public const short FileTimesSignature = 0x000a;
    private const short FileTimesTag = 0x0001;

    public FileTimesExtraHeader()
      : base( FileTimesSignature )
    {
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
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset is out of range." );
      if( ( size < 0 ) || ( ( offset + size ) > data.Length ) )
        ThrowException.ThrowArgumentOutOfRangeException( "size", size, "The size is out of range." );

      if( size < 4 )
        throw new InvalidZipStructureException( "The FileTimes extra header's reported size is too small." );

      // Position is relative to offset. Each entry is a 2-byte tag, a 2-byte map size, then
      // mapSize data bytes.
      int position = 4; // Reserved
      while( position < size )
      {
        // Every entry needs 4 bytes for its tag and size before its data.
        if( ( position + 4 ) > size )
          throw new InvalidZipStructureException( "The FileTimes extra header's reported size is too small." );
        short tag = BitConverter.ToInt16( data, offset + position );
        int mapSize = BitConverter.ToUInt16( data, offset + position + 2 );
        position += 4;

        // Some writers omit the 2-bytes fields 'FileTime map tag' and 'FileTime map size'
        // and leave them zeroed, so we replace them by the true tag and map size values.
        if( ( tag == 0 ) && ( mapSize == 0 ) && ( ( size - position ) == 24 ) )
        {
          tag = FileTimesTag;
          mapSize = (short)( size - position );
        }

        // The entry's data must end within the reported block size.
        if( ( position + mapSize ) > size )
          throw new InvalidZipStructureException( "The FileTimes extra header's reported size is too small." );

        switch( tag )
        {
          case FileTimesTag:
          {
            //Map Size should always be 24 since we are storing three 8-byte dates
            if( mapSize < 24 )
              throw new InvalidZipStructureException( "The FileTimes extra header contains an invalid map size." );

            // Dates are applied only from the central block; the local block's map is stepped
            // over.
            if( fromCentralHeader )
            {
              //modTime, accessTime, creationTime
              header.LastModifiedDateTime = DateTime.FromFileTime( BitConverter.ToInt64( data, offset + position ) );
              header.LastAccessedDateTime = DateTime.FromFileTime( BitConverter.ToInt64( data, offset + position + 8 ) );
              header.CreationDateTime = DateTime.FromFileTime( BitConverter.ToInt64( data, offset + position + 16 ) );

              //We want the header to handle the dates as-is, otherwise, they would get converted to UTC and
              //there would be a mismatch between the local and central headers every time.
              header.CanChangeDates = false;
            }

            // Advancing by mapSize rather than 24 keeps any following entry aligned when a map is
            // larger.
            position += mapSize;
            break;
          }
          default:
          {
            // Unknown tag, we skip the data
            position += mapSize;
            break;
          }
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

      //Only the central header need a FileTimes extra header, since the local 
      //header is used to (re)create the CentralHeader.
      if( forCentralHeader )
      {
        writer.Write( Signature );
        // 32 = 4 reserved + 2 tag + 2 map size + 24 data bytes.
        writer.Write( (short)32 ); // size
        writer.Write( (int)0 ); // reserved

        writer.Write( (short)1 ); // tag = time map
        writer.Write( (short)( 3 * 8 ) ); //map size = 24
        DateTime dt = header.LastModifiedDateTime;
        //Prepare the Case where no LastAccessedDateTime and/or CreationDateTime are to be written
        long lastModifiedTicks = dt.ToFileTime();

        //Append mtime, atime, ctime.
        writer.Write( lastModifiedTicks );

        //Files without LastAccessDateTime
        if( header.LastAccessedDateTime == DateTime.MinValue )
        {
          // All three slots are always filled; a MinValue date is written as the modification
          // time.
          writer.Write( lastModifiedTicks );
        }
        else
        {
          writer.Write( header.LastAccessedDateTime.ToFileTime() );
        }
        //Files without CreationDateTime
        if( header.CreationDateTime == DateTime.MinValue )
        {
          writer.Write( lastModifiedTicks );
        }
        else
        {
          writer.Write( header.CreationDateTime.ToFileTime() );
        }

        // Local headers get no block and the method returns 0.
        return 32 + 4; // 4 = the size of tag + size = 2 + 2
      }

      return 0;
    }
  }
}
