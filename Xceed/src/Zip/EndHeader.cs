using System;
using System.IO;

namespace Xceed.Zip
{
  /// <summary>
  /// The end of central directory record (APPNOTE 4.3.16), with the Zip64 record and locator
  /// (4.3.14, 4.3.15) that carry the values too large for it.
  /// </summary>
  internal class EndHeader
  {
    public const int Signature = 0x06054B50;
    public const int SpanningSignature = 0x08074B50;

    public EndHeader()
    {
    }

    public EndHeader( EndHeader copy )
    {
      DiskNumber = copy.DiskNumber;
      CentralDiskNumber = copy.CentralDiskNumber;
      CentralHeadersCurrentDisk = copy.CentralHeadersCurrentDisk;
      CentralHeadersTotal = copy.CentralHeadersTotal;
      CentralDirectorySize = copy.CentralDirectorySize;
      CentralDirectoryOffset = copy.CentralDirectoryOffset;
      Offset = copy.Offset;
      ZipComment = copy.ZipComment;
      Zip64EndHeaderDiskNumber = copy.Zip64EndHeaderDiskNumber;
      Zip64EndHeaderOffset = copy.Zip64EndHeaderOffset;
      m_zip64Found = copy.m_zip64Found;
    }

    /// <summary>
    /// Reads the record that follows the signature.
    /// </summary>
    public EndHeader( BinaryReader reader )
    {
      Offset = reader.BaseStream.Position - 4;
      DiskNumber = reader.ReadUInt16();
      CentralDiskNumber = reader.ReadUInt16();
      CentralHeadersCurrentDisk = reader.ReadUInt16();
      CentralHeadersTotal = reader.ReadUInt16();
      CentralDirectorySize = reader.ReadUInt32();
      CentralDirectoryOffset = reader.ReadUInt32();

      ushort commentLength = reader.ReadUInt16();
      ZipComment = Xceed.Utils.Strings.Encoding.OEMEncoding.GetString( reader.ReadBytes( commentLength ) );

      // A field at its maximum tells that the Zip64 record holds the value.
      m_zip64Found = ( DiskNumber == 0xFFFF ) || ( CentralDiskNumber == 0xFFFF )
        || ( CentralHeadersCurrentDisk == 0xFFFF ) || ( CentralHeadersTotal == 0xFFFF )
        || ( CentralDirectorySize == 0xFFFFFFFF ) || ( CentralDirectoryOffset == 0xFFFFFFFF );
    }

    public uint DiskNumber;
    public uint CentralDiskNumber;
    public ulong CentralHeadersCurrentDisk;
    public ulong CentralHeadersTotal;
    public ulong CentralDirectorySize;
    public long CentralDirectoryOffset;
    public long Offset;
    public string ZipComment = string.Empty;
    public uint Zip64EndHeaderDiskNumber;
    public long Zip64EndHeaderOffset;

    /// <summary>
    /// True when the values need the Zip64 record, when read or to be written.
    /// </summary>
    public bool Zip64Format
    {
      get
      {
        return m_zip64Found || ( DiskNumber >= 0xFFFF ) || ( CentralDiskNumber >= 0xFFFF )
          || ( CentralHeadersCurrentDisk >= 0xFFFF ) || ( CentralHeadersTotal >= 0xFFFF )
          || ( CentralDirectorySize >= 0xFFFFFFFF ) || ( CentralDirectoryOffset >= 0xFFFFFFFF );
      }
    }

    /// <summary>
    /// Reads the locator that follows its signature.
    /// </summary>
    public void ReadZip64EndLocator( BinaryReader reader )
    {
      Zip64EndHeaderDiskNumber = reader.ReadUInt32();
      Zip64EndHeaderOffset = reader.ReadInt64();
      reader.ReadUInt32(); // total number of disks
    }

    /// <summary>
    /// Reads the Zip64 record that follows its signature.
    /// </summary>
    public void ReadZip64EndHeader( BinaryReader reader )
    {
      reader.ReadUInt64(); // size of the rest of the record
      reader.ReadUInt16(); // version made by
      reader.ReadUInt16(); // version needed
      DiskNumber = reader.ReadUInt32();
      CentralDiskNumber = reader.ReadUInt32();
      CentralHeadersCurrentDisk = reader.ReadUInt64();
      CentralHeadersTotal = reader.ReadUInt64();
      CentralDirectorySize = reader.ReadUInt64();
      CentralDirectoryOffset = reader.ReadInt64();
    }

    /// <summary>
    /// Writes the Zip64 record at the current position, and its locator after it.
    /// </summary>
    public void WriteZip64EndHeader( Stream stream )
    {
      BinaryWriter writer = new BinaryWriter( stream );

      writer.Write( Zip64EndHeader.Signature );
      writer.Write( ( ulong )44 );
      writer.Write( ( ushort )ZipVersionField.VerZip64 );
      writer.Write( ( ushort )ZipVersionField.VerZip64 );
      writer.Write( DiskNumber );
      writer.Write( CentralDiskNumber );
      writer.Write( CentralHeadersCurrentDisk );
      writer.Write( CentralHeadersTotal );
      writer.Write( CentralDirectorySize );
      writer.Write( CentralDirectoryOffset );

      writer.Write( Zip64EndLocator.Signature );
      writer.Write( Zip64EndHeaderDiskNumber );
      writer.Write( Zip64EndHeaderOffset );
      writer.Write( DiskNumber + 1 );
      writer.Flush();
    }

    public void WriteToStream( Stream stream )
    {
      BinaryWriter writer = new BinaryWriter( stream );
      bool zip64 = Zip64Format;
      byte[] comment = Xceed.Utils.Strings.Encoding.OEMEncoding.GetBytes( ZipComment ?? string.Empty );

      writer.Write( Signature );
      writer.Write( zip64 ? ( ushort )0xFFFF : ( ushort )DiskNumber );
      writer.Write( zip64 ? ( ushort )0xFFFF : ( ushort )CentralDiskNumber );
      writer.Write( zip64 ? ( ushort )0xFFFF : ( ushort )CentralHeadersCurrentDisk );
      writer.Write( zip64 ? ( ushort )0xFFFF : ( ushort )CentralHeadersTotal );
      writer.Write( zip64 ? 0xFFFFFFFF : ( uint )CentralDirectorySize );
      writer.Write( zip64 ? 0xFFFFFFFF : ( uint )CentralDirectoryOffset );
      writer.Write( ( ushort )comment.Length );
      writer.Write( comment );
      writer.Flush();
    }

    private bool m_zip64Found;
  }

  internal static class Zip64EndHeader
  {
    public const int Signature = 0x06064B50;
  }

  internal static class Zip64EndLocator
  {
    public const int Signature = 0x07064B50;
  }
}
