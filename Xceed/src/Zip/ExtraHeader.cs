/* ---------------------------------------------------------------
 * ExtraHeader.cs
 * --------------
 *
 * ExtraHeader represents a Zip extra field (extra data block) for
 * which specific support is provided.
 *
 * --------------------------------------------------------------- */

using System;
using System.IO;
using System.Text;
using Xceed.FileSystem;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Streams;

namespace Xceed.Zip
{
  /// <summary>
  /// Base for handlers of one extra-field record type, identified by its 16-bit signature.
  /// </summary>
  internal abstract class ExtraHeader
  {
    #region Private Members

    private short m_signature;

    #endregion Private Members

    #region Public Methods
    #endregion Public Methods

    #region Private Methods

    private ExtraHeader()
    {
    }

    protected ExtraHeader( short signature )
    {
      m_signature = signature;
    }

    public short Signature
    {
      get
      {
        return m_signature;
      }
    }

    public virtual bool Volatile
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Both subclasses here return themselves, so one instance serves every item and must keep no
    /// per-item state.
    /// </summary>
    public abstract ExtraHeader CreateInstance( ItemHeader header );
    public abstract bool Read( ItemHeader header, ItemHeader.TransientData transientData, byte[] data, int offset, int size, bool fromCentralHeader );
    public abstract short Write( ItemHeader header, ItemHeader.TransientData transientData, BinaryWriter writer, bool forCentralHeader );

    #endregion Private Methods
  }

  /// <summary>
  /// This structure represents the WinZip AES extra header.
  /// Header ID 0x9901.
  /// </summary>
  internal class AesExtraHeader : ExtraHeader
  {
    /// <summary>
    /// Declared ushort because 0x9901 is outside the short range; the unchecked cast in the
    /// constructor keeps the same bit pattern.
    /// </summary>
    public const ushort AesSignature = 0x9901;
    public const short VendorVersion = 0x0002;
    public const short VendorID = 0x4541;

    public AesExtraHeader()
      : base( unchecked( (short)AesSignature ) )
    {
    }

    #region ExtraHeader Implementation

    public override bool Volatile
    {
      get
      {
        return true;
      }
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
      if( offset < 0 || offset > data.Length )
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset is out of range." );
      if( size < 0 || ( offset + size ) > data.Length )
        ThrowException.ThrowArgumentOutOfRangeException( "size", size, "The size is out of range." );

      // Seven bytes are needed: 2 version, 2 vendor, 1 strength and 2 compression method.
      if( size < 7 )
        throw new InvalidZipStructureException( "The FileTimes extra header's reported size is too small." );

      //7.2.11 AES Encryption
      short pversion = BitConverter.ToInt16( data, offset );
      ////2 bytes: vendor version (0x0002)
      short vendor = BitConverter.ToInt16( data, offset + 2 );
      ////2 bytes: vendor ID (0x4541)
      byte byte1 = data[offset + 4];
      ////1 byte : strength: 1=128bits, 2=192bits, 3=256bits
      short method = BitConverter.ToInt16( data, offset + 5 );
      ////2 bytes: compresion method

      switch( pversion )
      {
        // Vendor versions 1 and 2 are both read, and the version is kept on the header. Write
        // always emits VendorVersion.
        case 0x0001:
        case 0x0002:
          if( vendor != VendorID )
            throw new FileSystemNotSupportedException( "Unknown AES extra header vendor ID.", ( FileSystemItem )null );
          if( byte1 < 0x01 || byte1 > 0x03 )
            throw new InvalidZipStructureException( "The AES extra header contains an invalid strength value." );

          // Maps the strength byte to key bits: 1 gives 128, 2 gives 192, 3 gives 256.
          int encryptionStrength = ( ( byte1 * 64 ) + 64 );

          // The real compression method comes from this record and overwrites the header's. The
          // compression level is then recomputed from it.
          header.CompressionMethod = (ZipCompressionMethod)(ushort)method;
          header.CompressionLevel = ItemHeader.ToCompressionLevel( header.CompressionMethod,
              header.GeneralBitFlags );
          header.EncryptionMethod = EncryptionMethod.WinZipAes;
          header.EncryptionStrength = encryptionStrength;
          header.EncryptionVendorVersion = pversion;

          break;
        default:
          throw new FileSystemNotSupportedException( "Unknown AES extra header version.", ( FileSystemItem )null );
      }

      return true;
    }

    public override short Write( ItemHeader header, ItemHeader.TransientData transientData, BinaryWriter writer, bool forCentralHeader )
    {
      if( header == null )
        throw new ArgumentNullException( "header" );
      if( writer == null )
        throw new ArgumentNullException( "writer" );

      // Nothing is written unless the item is encrypted with WinZip AES.
      if( !( header.Encrypted && ( header.EncryptionMethod == EncryptionMethod.WinZipAes ) ) )
        return 0;

      writer.Write( Signature ); //7.2.11.1 Header ID - 0x9901

      //7.2.11.2 Data size (currently 7, but subject to possible increase in the future)
      writer.Write( (short)7 );

      //7.2.11.3 Integer (16bit) version number specific to the zip vendor
      writer.Write( VendorVersion );

      //7.2.11.4 2 byte character "AE"
      writer.Write( VendorID );

      //7.2.11.5 1 byte integer (1, 2 or 3)
      int byteValue = ( ( header.EncryptionStrength - 64 ) / 64 );
      // This is the inverse of the read mapping; for example 256 gives 3. Results outside 1 to 3
      // throw.
      if( byteValue < 1 || byteValue > 3 )
        throw new FileSystemInternalException( "Unexpected encryption strength while writing AES extra header." );
      writer.Write( (byte)byteValue );

      //Note: This part needs to be after encryption, too bad
      //7.2.11.6 2 byte integer
      writer.Write( (short)(ushort)( header.CompressionMethod ) );

      // 11 bytes: 2 signature, 2 size and 7 data.
      return 11;
    }

    #endregion
  }

  /// <summary>
  /// This structure represents an Info-Zip Unicode comment extra header. Header ID 0x6375.
  /// </summary>
  internal class UTF8CommentExtraHeader : ExtraHeader
  {
    #region Private Members

    public const short UTF8CommentSignature = 0x6375;

    #endregion Private Members

    #region Public Methods
    #endregion Public Methods

    #region Private Methods

    public UTF8CommentExtraHeader()
      : base( UTF8CommentSignature )
    {
    }

    #region ExtraHeader Implementation

    public override ExtraHeader CreateInstance( ItemHeader header )
    {
      return this;
    }

    public override bool Read( ItemHeader header, ItemHeader.TransientData transientData, byte[] data, int offset, int size, bool fromCentralHeader )
    {
      // Only the central-header copy is read; a local copy is reported as not consumed.
      if( !fromCentralHeader )
        return false;

      if( header == null )
        throw new ArgumentNullException( "header" );
      if( data == null )
        throw new ArgumentNullException( "data" );
      if( offset < 0 || offset > data.Length )
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset is out of range." );
      if( size < 0 || ( offset + size ) > data.Length )
        ThrowException.ThrowArgumentOutOfRangeException( "size", size, "The size is out of range." );

      const int minSize = 1 + 4; // version & crc32 of per item CRC32
      if( size < minSize )
        throw new InvalidZipStructureException( "The Info-Zip Unicode comment extra header's reported size is too small." );

      byte version = data[ offset ];
      offset++;
      // Other versions are skipped rather than treated as an error.
      if( version != 1 )
        return false; // we don't recognize version 2+, so just continue

      // Per item CRC32 of File Comment.
      transientData.FileCommentCrc32 = BitConverter.ToUInt32( data, offset );
      offset += 4;

      // Per item comment's UTF8 string.
      int countOfBytes = ( size - ( 1 + 4 ) );
      // An empty UTF-8 text leaves header.FileComment unchanged. The stored CRC is not compared
      // here.
      if( countOfBytes > 0 )
      {
        header.FileComment = Encoding.UTF8.GetString( data, offset, countOfBytes );
        offset += countOfBytes;
      }

      return true;
    }

    public override short Write( ItemHeader header, ItemHeader.TransientData transientData, BinaryWriter writer, bool forCentralHeader )
    {
      if( !forCentralHeader )
        return 0;

      if( header == null )
        throw new ArgumentNullException( "header" );
      if( writer == null )
        throw new ArgumentNullException( "writer" );

      // With UnicodeOnNonASCIIOnly set, the record is written only for comments containing
      // non-ASCII characters. An empty comment never writes it.
      if( header.UnicodeOnNonASCIIOnly && !transientData.FileCommentContainsNonASCII )
        return 0;
      if( String.IsNullOrEmpty( header.FileComment ) )
        return 0;
      // Both inputs are required: the char array supplies the UTF-8 text and the raw comment
      // supplies the CRC.
      if( transientData.FileCommentArray == null )
        throw new InvalidOperationException( "ItemHeader for \"" + header.FileName + "\" didn't provide a file comment char array to UTF8CommentExtraHeader.Write()." );
      if( transientData.RawFileComment == null )
        throw new InvalidOperationException( "ItemHeader for \"" + header.FileName + "\" didn't provide a raw file comment to UTF8CommentExtraHeader.Write()." );

      writer.Write( Signature );

      // Header block size
      const int headerSize = 1 + 4; // version & crc32 of per item CRC32 
      Int16 size = headerSize;

      // The Info-Zip UTF-8 Comment Extra Header should contain the UTF-8 translation of the item's comment field in the
      // standard ZIP headers.  If the comment in the local header is the same as the comment in the central header,
      // the comment in the file data may also be the empty string.

      // The comment string is transferred as UTF-8, but to make it reasonable for ASCII-only programs to find and dismiss this extra
      // header, we use raw UTF-8 with no terminating NULL so an ASCII-only program will see their expected "length" field
      // truncated to the end of a character that represents data they are not expecting.
      byte[] fileCommentUTF8 = Encoding.UTF8.GetBytes( transientData.FileCommentArray );
      // The comment length is capped at Int16.MaxValue before it is added to the 5-byte fixed
      // part.
      Int16 fileCommentSize = (Int16)Math.Min( fileCommentUTF8.Length, Int16.MaxValue );      
      size += fileCommentSize;

      // Example: a 12-byte UTF-8 comment gives a data size of 17.
      writer.Write( size ); // data size

      // Write version number.
      const byte version = 1;
      writer.Write( version );

      // Write CRC32 of the local header's comment field, which protects against a conversion tool or software changing
      // the comment and leaving the extra header comment stale.
      uint crc32 = unchecked( (uint)ChecksumStream.CalculateCrc32( transientData.RawFileComment, 0, transientData.RawFileComment.Length, 0 ) );
      writer.Write( crc32 );

      // Write comment.
      if( fileCommentSize > 0 )
        writer.Write( fileCommentUTF8 );

      // Returns the total size written, including the 4 bytes of signature and size before the data.
      return (short)( size + 4 );
    }

    #endregion ExtraHeader Implementation

    #endregion Private Methods
  } // class UTF8CommentExtraHeader

} // namespace Xceed.Zip
