using System;

using Xceed.Compression;

namespace Xceed.Zip.ReaderWriter
{
  internal enum ZipWriterState
  {
    ACQUIRE_LOCAL_HEADER,
    WRITE_LOCAL_HEADER,
    WRITE_DATA,
    WRITE_DATA_DESCRIPTOR,
    WRITE_CENTRAL_DIRECTORY
  }

  /// <summary>
  /// What ZipWriter is given for the next item: its name, comment and how it is stored.
  /// </summary>
  public class ZipItemLocalHeader
  {
    public ZipItemLocalHeader( string fileName )
    {
      FileName = fileName;
    }

    public string FileName;
    public string Comment = string.Empty;
    public bool IsFolder;
    public CompressionMethod CompressionMethod = CompressionMethod.Deflated;
    public CompressionLevel CompressionLevel = CompressionLevel.Normal;
    public EncryptionMethod EncryptionMethod = EncryptionMethod.Compatible;
    public string EncryptionPassword = string.Empty;
  }

  /// <summary>
  /// What ZipWriter writes in the end header: the zip file's comment.
  /// </summary>
  public class ZipEndHeader
  {
    internal string m_zipComment = string.Empty;
    internal ushort m_zipCommentLength;
  }

  /// <summary>
  /// The header of an item that ZipWriter writes, with the extra headers that zip files get.
  /// </summary>
  internal class ReaderWriterItemInfo : ItemHeader
  {
    public ReaderWriterItemInfo( ZipItemLocalHeader localHeader )
      : base( localHeader.FileName )
    {
    }

    public static ExtraHeaderList AvailableExtraHeaders
    {
      get { return ZipHandler.AvailableExtraHeaders; }
    }
  }
}
