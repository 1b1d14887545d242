using System;

namespace Xceed.Zip
{
  /// <summary>
  /// How zipped files are encrypted: the traditional zip encryption, or WinZip's AES.
  /// </summary>
  public enum EncryptionMethod
  {
    Compatible = 0,
    WinZipAes = 1
  }

  /// <summary>
  /// The encoding of file names and comments in the zip file.
  /// </summary>
  public enum TextEncoding
  {
    Auto,
    Default,
    Unicode,
    Utf8,
    CP437
  }

  /// <summary>
  /// When the Unicode extra header is written.
  /// </summary>
  public enum UnicodeUsagePolicy
  {
    AllFilesDefault,
    Always,
    Never,
    NonASCIIOnly
  }

  /// <summary>
  /// How the files of a split zip file are named.
  /// </summary>
  public enum SplitNameFormat
  {
    None,
    PkZip,
    WinZip,
    XceedZipActiveX
  }

  /// <summary>
  /// The extra headers written with each item.
  /// </summary>
  [Flags]
  public enum ExtraHeaders
  {
    None = 0x00,
    Unicode = 0x01,
    FileTimes = 0x02,
    ExtendedTimeStamp = 0x04,
    UTF8Filename = 0x08,
    UTF8Comment = 0x10
  }

  public enum DiskRequiredReason
  {
    Reading,
    Updating,
    Deleting
  }

  public enum DiskRequiredAction
  {
    Continue,
    Retry,
    Abort,
    Fail
  }

  /// <summary>
  /// Whether a zip file has changes that are not written yet.
  /// </summary>
  internal enum Dirtiness
  {
    Clean,
    Dirty
  }

  /// <summary>
  /// Compression method field of the zip headers (APPNOTE 4.4.5).
  /// </summary>
  internal enum ZipCompressionMethod : ushort
  {
    Stored = 0,
    Deflated = 8,
    Deflated64 = 9,
    BZip2 = 12,
    LZMA = 14,
    BWT = 18,
    PPMd = 98,
    WinZipAes = 99,
    Unknown = 0xFFFF
  }

  /// <summary>
  /// General purpose bit flags of the zip headers (APPNOTE 4.4.4).
  /// </summary>
  [Flags]
  internal enum ZipGeneralBitFlags : ushort
  {
    None = 0x0000,
    Encrypted = 0x0001,
    // Bits 1 and 2 give the deflate compression level.
    NormalCompLevel = 0x0000,
    MaxCompLevel = 0x0002,
    LowCompLevel = 0x0004,
    LowestCompLevel = 0x0006,
    // For LZMA, bit 1 tells that an end-of-stream marker ends the data.
    LZMAEOS = 0x0002,
    DescriptorHeader = 0x0008,
    LanguageEncoding = 0x0800
  }

  /// <summary>
  /// Internal file attributes of the central header (APPNOTE 4.4.14).
  /// </summary>
  [Flags]
  internal enum ZipInternalFlags : ushort
  {
    None = 0x0000,
    Text = 0x0001
  }

  /// <summary>
  /// MS-DOS attributes in the low word of the external file attributes.
  /// </summary>
  [Flags]
  internal enum ZipDOSAttributes : uint
  {
    Normal = 0x0000,
    ReadOnly = 0x0001,
    Hidden = 0x0002,
    System = 0x0004,
    Directory = 0x0010,
    Archive = 0x0020,
    Compressed = 0x0800
  }

  /// <summary>
  /// "Version needed to extract" values (APPNOTE 4.4.3): the zip version of a feature, times ten.
  /// </summary>
  internal enum ZipVersionField : ushort
  {
    VerRecent = 20,
    VerDeflate64 = 21,
    VerZip64 = 45,
    VerBZip2 = 46,
    VerLanguageEncoding = 63
  }
}
