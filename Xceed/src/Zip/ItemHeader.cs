/*
 * Holds one zip entry's metadata and converts it to and from the three on-disk records that
 * describe an entry: the central directory header, the local header and the trailing data
 * descriptor. Reading starts with ReadCentralHeader, through ReadHeader or directly, which fills
 * every property. ReadLocalHeader then either fills them (when Streaming) or checks the local copy
 * against them. Writing runs WriteHeader (local header) before the entry data, WriteFooter
 * (descriptor, only when the descriptor flag is set) after it, and WriteCentralHeader later, using
 * the offset and disk that WriteHeader captured. Every record is first built in a MemoryStream,
 * and the extra fields are parsed and produced by ExtraHeader objects that receive this item and a
 * per-call TransientData scratch object.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using Xceed.Compression;
using Xceed.Utils.Dates;
using Xceed.Utils.Storage;
using Xceed.Utils.Streams;

namespace Xceed.Zip
{
  internal class ItemHeader : StorageItem
  {
    /// <summary>
    /// Little-endian record markers written at the start of each central, local and descriptor
    /// record; the read methods here expect the caller to have already consumed them.
    /// </summary>
    public const uint CentralSignature = 0x02014B50;
    public const uint LocalSignature = 0x04034B50;
    public const uint DescriptorSignature = 0x08074b50;
    #region Public Constructors

    public ItemHeader()
      : this( string.Empty )
    {
    }

    public ItemHeader( string filename )
      : this( filename, null )
    {
    }

    /// <summary>
    /// A null extraHeaders gets a fresh list, so ExtraHeaders is never null. The empty-name
    /// constructor skips the default extra headers, which lets a header be built bare and then
    /// filled by a read.
    /// </summary>
    public ItemHeader( string filename, ExtraHeaderList extraHeaders )
    {
      if( extraHeaders == null )
        extraHeaders = new ExtraHeaderList();

      m_extraHeaders = extraHeaders;
      m_fileName = filename;

      // A name ending in the platform separator, such as "dir\" on Windows, marks the item as a
      // folder by setting the Directory bit in the external attributes.
      if( filename.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
      {
        IsFolder = true;
      }

      if( !string.IsNullOrEmpty( filename ) )
      {
        // We add the default extra fields only if we are filling an item header with a file.
        foreach( ExtraHeader extraHeader in ZipHandler.DefaultExtraHeaders )
        {
          // Each default header is cloned through CreateInstance bound to this item, so items
          // never share extra-header instances with the static default list.
          m_extraHeaders.Add( extraHeader.CreateInstance( this ) );
        }
      }
    }

    #endregion

    #region StorageItem Members

    public override long CurrentHeaderSize
    {
      get
      {
        // The size is measured by building the complete local header, extra fields included. That
        // call also rewrites GeneralBitFlags, VersionNeeded and possibly VersionMadeBy, just as a
        // real write would.
        byte[] array = WriteLocalHeader( ZipHandler.AvailableExtraHeaders );

        return array.Length;
      }
    }

    public override long CurrentFooterSize
    {
      get
      {
        // 16 bytes is the signature, CRC and two 4-byte sizes (4+4+4+4); 24 bytes is the same with
        // two 8-byte sizes (4+4+8+8). Without the descriptor flag no footer is written, so 0 is
        // returned.
        if( HasDescriptorHeader )
        {
          // The choice is keyed on HasZip64ExtraHeader and Streaming, while WriteDescriptorHeader
          // picks the width from the sizes and Streaming. The two must give the same answer for the
          // footer size to match.
          if( !HasZip64ExtraHeader && !Streaming )
            return 16;
          else
            return 24;
        }

        return 0;
      }
    }

    public override string FullName
    {
      get
      {
        return FileName;
      }
      set
      {
        FileName = value;
      }
    }

    public override bool RequiresUpdateOnMove
    {
      get
      {
        // need to update offsets since a whole new 'segment' is being created
        return true;
      }
    }

    /// <summary>
    /// Reads only the central record, through the BinaryReader owned by the ZipReadStream, so that
    /// reader and stream stay in step. The local header is not touched here; Location.Offset is
    /// pointed at it for later access.
    /// </summary>
    public override long ReadHeader( Stream source )
    {
      if( !( source is ZipReadStream ) )
        throw new System.ArgumentException( "source must be of type ZipRefreshStream" );

      BinaryReader reader = ( (ZipReadStream)source ).BinaryReader;

      System.Diagnostics.Debug.Assert( reader.BaseStream == source );

      ReadCentralHeader( reader );

      // The ItemHeader need to update its Location based on information it gathered while reading the header
      Location.Offset = m_localHeaderOffset;

      // The returned size is the constant 4 whatever ReadCentralHeader consumed.
      // ReadCentralHeader's own return value is discarded.
      long headerSize = 4;
      State = StorageItemState.UpToDate;
      return headerSize;
    }

    public override uint DiskNumber()
    {
      return m_diskNumberStart;
    }

    /// <summary>
    /// Nothing is read from source; the caller is told to advance by the compressed size read from
    /// the central record, which is only correct once that size is known.
    /// </summary>
    public override long SkipData( Stream source )
    {
      return CompressedSize;
    }

    /// <summary>
    /// The disk and offset are captured from Location before writing, because the central header
    /// written later must point back at this local header.
    /// </summary>
    public override long WriteHeader( Stream dest )
    {
      LocalHeaderDisk = Location.DiskNumber;
      LocalHeaderOffset = Location.Offset;

      int headerSize;

      // We have to use WriteLocalHeader, since the central header was not
      // finished until the content was entirely processed.
      WriteLocalHeader( dest, out headerSize );

      var footerSize = CurrentFooterSize;

      // With no descriptor to follow, the item is complete after its local header; otherwise it
      // stays pending until WriteFooter writes the descriptor.
      if( footerSize == 0 )
        State = StorageItemState.UpToDate;

      Location.FooterSize = footerSize;

      return headerSize;
    }

    /// <summary>
    /// Writes the descriptor and marks the item UpToDate only when the descriptor flag is set;
    /// otherwise nothing is written and 0 is returned.
    /// </summary>
    public override long WriteFooter( Stream dest )
    {
      int writtenBytes = 0;

      if( HasDescriptorHeader )
      {
        WriteDescriptorHeader( dest, out writtenBytes );
        State = StorageItemState.UpToDate;
      }

      return writtenBytes;
    }
    #endregion

    #region Public Properties


    public ZipVersionField VersionMadeBy
    {
      get
      {
        return m_versionMadeBy;
      }
      set
      {
        m_versionMadeBy = value;
      }
    }

    public ZipVersionField VersionNeeded
    {
      get
      {
        return m_versionNeeded;
      }
      set
      {
        m_versionNeeded = value;
      }
    }

    public ZipGeneralBitFlags GeneralBitFlags
    {
      get
      {
        return m_generalBitFlags;
      }
      set
      {
        m_generalBitFlags = value;
      }
    }

    public ZipCompressionMethod CompressionMethod
    {
      get
      {
        return m_compressionMethod;
      }
      set
      {
        m_compressionMethod = value;
      }
    }

    public Xceed.Compression.CompressionLevel CompressionLevel
    {
      get
      {
        return m_compressionLevel;
      }
      set
      {
        m_compressionLevel = value;
      }
    }

    public ZipInternalFlags InternalFileAttribs
    {
      get
      {
        return m_internalFileAttribs;
      }
      set
      {
        m_internalFileAttribs = value;
      }
    }

    public ZipDOSAttributes ExternalFileAttribs
    {
      get
      {
        return m_externalFileAttribs;
      }
      set
      {
        m_externalFileAttribs = value;
      }
    }

    /// <summary>
    /// While CanChangeDates is false, assignments to all three date properties are silently
    /// ignored. ReadExtraHeaders forces the flag back to true when it finishes.
    /// </summary>
    public DateTime LastModifiedDateTime
    {
      get
      {
        return m_lastModifiedDateTime;
      }
      set
      {
        if( CanChangeDates )
          m_lastModifiedDateTime = value;
      }
    }

    public DateTime LastAccessedDateTime
    {
      get
      {
        return m_lastAccessedDateTime;
      }
      set
      {
        if( CanChangeDates )
          m_lastAccessedDateTime = value;
      }
    }

    public DateTime CreationDateTime
    {
      get
      {
        return m_creationDateTime;
      }
      set
      {
        if( CanChangeDates )
          m_creationDateTime = value;
      }
    }

    public bool CanChangeDates
    {
      get
      {
        return m_canChangeDates;
      }
      set
      {
        m_canChangeDates = value;
      }
    }

    /// <summary>
    /// Selects the reading mode. When true, ReadLocalHeader copies local header values into this
    /// item instead of checking them, and every parsed extra header is kept. When writing, it
    /// forces 8-byte descriptor sizes and the Zip64 version.
    /// </summary>
    public bool Streaming
    {
      get
      {
        return m_streaming;
      }
      set
      {
        m_streaming = value;
      }
    }

    /// <summary>
    /// Consulted by ReadDescriptorHeader and CurrentFooterSize to choose 8-byte sizes in the
    /// descriptor.
    /// </summary>
    public bool HasZip64ExtraHeader
    {
      get
      {
        return m_zip64;
      }
      set
      {
        m_zip64 = value;
      }
    }

    public uint Crc32
    {
      get
      {
        return m_crc32;
      }
      set
      {
        m_crc32 = value;
      }
    }

    public long CompressedSize
    {
      get
      {
        return m_compressedSize;
      }
      set
      {
        m_compressedSize = value;
      }
    }

    public long UncompressedSize
    {
      get
      {
        return m_uncompressedSize;
      }
      set
      {
        m_uncompressedSize = value;
      }
    }

    public uint LocalHeaderDisk
    {
      get
      {
        return m_diskNumberStart;
      }
      set
      {
        m_diskNumberStart = value;
      }
    }

    /// <summary>
    /// Holds the value read from the central record, or the Location.Offset captured by
    /// WriteHeader. It is written clamped to 32 bits by SafeUInt32.
    /// </summary>
    public long LocalHeaderOffset
    {
      get
      {
        return m_localHeaderOffset;
      }
      set
      {
        m_localHeaderOffset = value;
      }
    }

    public string FileName
    {
      get
      {
        return m_fileName;
      }
      set
      {
        m_fileName = value;
      }
    }

    public ExtraHeaderList ExtraHeaders
    {
      get
      {
        return m_extraHeaders;
      }
    }

    public string FileComment
    {
      get
      {
        return m_fileComment;
      }
      set
      {
        m_fileComment = value;
      }
    }

    // ZipGeneralBitFlags helper functions
    public bool Encrypted
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        // The bit helpers below each test, set or clear a single bit in their backing field,
        // leaving all other bits unchanged.
        return ( ( (ushort)m_generalBitFlags & (ushort)ZipGeneralBitFlags.Encrypted ) != 0 );
      }
      [System.Diagnostics.DebuggerStepThrough()]
      set
      {
        if( value ) //Mark this item as Encrypted.
          m_generalBitFlags = (ZipGeneralBitFlags)( (ushort)m_generalBitFlags | (ushort)ZipGeneralBitFlags.Encrypted );
        else
          m_generalBitFlags = (ZipGeneralBitFlags)( (ushort)m_generalBitFlags & ~(ushort)ZipGeneralBitFlags.Encrypted );
      }
    }

    /// <summary>
    /// Starts true because the field default in m_generalBitFlags includes DescriptorHeader, so new
    /// items get a descriptor footer unless this is cleared.
    /// </summary>
    public bool HasDescriptorHeader
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        return ( ( (ushort)m_generalBitFlags & (ushort)ZipGeneralBitFlags.DescriptorHeader ) != 0 );
      }
      [System.Diagnostics.DebuggerStepThrough()]
      set
      {
        if( value ) //Mark this item as having a data descriptor header.
          m_generalBitFlags = (ZipGeneralBitFlags)( (ushort)m_generalBitFlags | (ushort)ZipGeneralBitFlags.DescriptorHeader );
        else
          m_generalBitFlags = (ZipGeneralBitFlags)( (ushort)m_generalBitFlags & ~(ushort)ZipGeneralBitFlags.DescriptorHeader );
      }
    }

    /// <summary>
    /// Decides text encoding: when clear, names and comments use the OEM code page; when set, UTF-8
    /// is used, subject to UnicodeOnNonASCIIOnly on write.
    /// </summary>
    public bool LanguageEncoding
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        return ( ( (ushort)m_generalBitFlags & (ushort)ZipGeneralBitFlags.LanguageEncoding ) != 0 );
      }
      [System.Diagnostics.DebuggerStepThrough()]
      set
      {
        if( value ) 
          m_generalBitFlags = (ZipGeneralBitFlags)( (ushort)m_generalBitFlags | (ushort)ZipGeneralBitFlags.LanguageEncoding );
        else
          m_generalBitFlags = (ZipGeneralBitFlags)( (ushort)m_generalBitFlags & ~(ushort)ZipGeneralBitFlags.LanguageEncoding );
      }
    }
    // ZipInternalFlags helper functions
    public bool IsTextFile
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        return ( ( (ushort)m_internalFileAttribs & (ushort)ZipInternalFlags.Text ) != 0 );
      }
      [System.Diagnostics.DebuggerStepThrough()]
      set
      {
        if( value ) //Mark this item as a text file.
          m_internalFileAttribs = (ZipInternalFlags)( (ushort)m_internalFileAttribs | (ushort)ZipInternalFlags.Text );
        else
          m_internalFileAttribs = (ZipInternalFlags)( (ushort)m_internalFileAttribs & ~(ushort)ZipInternalFlags.Text );
      }
    }
    //ZipDOSAttributes helper functions
    public bool IsFolder
    {
      [System.Diagnostics.DebuggerStepThrough()]
      get
      {
        // Set automatically by the constructor and by both header readers when the name ends in a
        // separator, in addition to whatever the read attributes say.
        return ( ( m_externalFileAttribs & ZipDOSAttributes.Directory ) != 0 );
      }
      [System.Diagnostics.DebuggerStepThrough()]
      set
      {
        if( value ) //Mark this item as a folder.
          m_externalFileAttribs |= ZipDOSAttributes.Directory;
        else //Change it to a normal file.
          m_externalFileAttribs &= ~ZipDOSAttributes.Directory;
      }
    }

    /// <summary>
    /// Translates between the six DOS bits handled here and System.IO.FileAttributes. Other bits on
    /// either side are dropped in translation.
    /// </summary>
    public FileAttributes FileAttributes
    {
      get
      {
        FileAttributes fileAttribs = (FileAttributes)0;

        if( ( m_externalFileAttribs & ZipDOSAttributes.ReadOnly ) != 0 )
          fileAttribs |= FileAttributes.ReadOnly;

        if( ( m_externalFileAttribs & ZipDOSAttributes.Hidden ) != 0 )
          fileAttribs |= FileAttributes.Hidden;

        if( ( m_externalFileAttribs & ZipDOSAttributes.System ) != 0 )
          fileAttribs |= FileAttributes.System;

        if( ( m_externalFileAttribs & ZipDOSAttributes.Directory ) != 0 )
          fileAttribs |= FileAttributes.Directory;

        if( ( m_externalFileAttribs & ZipDOSAttributes.Archive ) != 0 )
          fileAttribs |= FileAttributes.Archive;

        if( ( m_externalFileAttribs & ZipDOSAttributes.Compressed ) != 0 )
          fileAttribs |= FileAttributes.Compressed;

        // An item with none of the six bits reports FileAttributes.Normal rather than 0.
        if( (int)fileAttribs == 0 )
          return FileAttributes.Normal;
        else
          return fileAttribs;
      }
      set
      {
        ZipDOSAttributes newAttribs = ZipDOSAttributes.Normal;

        if( ( value & FileAttributes.ReadOnly ) != 0 )
          newAttribs |= ZipDOSAttributes.ReadOnly;

        if( ( value & FileAttributes.Hidden ) != 0 )
          newAttribs |= ZipDOSAttributes.Hidden;

        if( ( value & FileAttributes.System ) != 0 )
          newAttribs |= ZipDOSAttributes.System;

        if( ( value & FileAttributes.Directory ) != 0 )
          newAttribs |= ZipDOSAttributes.Directory;

        if( ( value & FileAttributes.Archive ) != 0 )
          newAttribs |= ZipDOSAttributes.Archive;

        if( ( value & FileAttributes.Compressed ) != 0 )
          newAttribs |= ZipDOSAttributes.Compressed;

        // Only the low 16 bits are replaced; the upper 16 bits of the stored external attributes
        // survive. For example, an input of ReadOnly|Hidden replaces the low bits with
        // Normal|ReadOnly|Hidden.
        m_externalFileAttribs &= ~( (ZipDOSAttributes)0xFFFF );
        m_externalFileAttribs |= newAttribs;
      }
    }

    /// <summary>
    /// Recomputed on every call from the current LastModifiedDateTime, keeping only the DOS time
    /// word and discarding the date word.
    /// </summary>
    public ushort EncryptionKey
    {
      get
      {
        ushort dosDate;
        ushort dosTime;

        Dates.ToDosDateTime( m_lastModifiedDateTime, out dosDate, out dosTime );

        return dosTime;
      }
    }

    /// <summary>
    /// Lazily derives the DOS time from LastModifiedDateTime when the stored value is 0, and caches
    /// it. If the conversion throws, the result stays 0 and the conversion is retried on the next
    /// call.
    /// </summary>
    public ushort OriginalEncryptionKey
    { 
      get 
      {
        // m_originalLastModFileTime can be equal to 0, in the case of Winzip compatible AES encryption.
        // We need to know the original one from LastModifiedDateTime...
        if( m_originalLastModFileTime == 0 )
        {
          // lets compute a DosTime from LastModifiedDateTime
          try
          {
            ushort dosDate, dosTime;
            Dates.ToDosDateTime( LastModifiedDateTime, out dosDate, out dosTime );
            m_originalLastModFileTime = dosTime;
          }
          catch( Exception )
          {
            // we let m_originalLastModFileTime be equal to 0. 
          }
        }

        return m_originalLastModFileTime; 
      }

      set { m_originalLastModFileTime = value; } 
    }

    public Xceed.Zip.EncryptionMethod EncryptionMethod
    {
      get { return m_encryptionMethod; }
      set { m_encryptionMethod = value; }
    }

    public int EncryptionStrength
    {
      get { return m_encryptionStrength; }
      set { m_encryptionStrength = value; }
    }

    public short EncryptionVendorVersion
    {
      get { return m_encryptionVendorVersion; }
      set { m_encryptionVendorVersion = value; }
    }

    /// <summary>
    /// When true, UTF-8 is used on write only if the name (or, in the central header, the comment)
    /// has a character of code 128 or more. For example, with the language bit set, "a.txt" is
    /// written in OEM and "é.txt" in UTF-8.
    /// </summary>
    public bool UnicodeOnNonASCIIOnly
    {
      get
      {
        return m_unicodeOnNonASCIIOnly;
      }
      set
      {
        m_unicodeOnNonASCIIOnly = value;
      }
    }

    public bool UsesLZMAEndOfStreamMarker
    {
      get
      {
        return ( ( (ushort)m_generalBitFlags & (ushort)ZipGeneralBitFlags.LZMAEOS ) != 0 );
      }

      // The setter clears both low compression-level bits before optionally setting the EOS bit,
      // so setting false leaves both level bits and the EOS bit as cleared by that mask.
      set
      {
        //ZipGeneralBitFlags are stored on the 2 first bits
        m_generalBitFlags = ( m_generalBitFlags & (ZipGeneralBitFlags) ~( ZipGeneralBitFlags.LowestCompLevel | ZipGeneralBitFlags.LowCompLevel ) );

        // set EOS marker
        if( value )
          m_generalBitFlags = (ZipGeneralBitFlags)( m_generalBitFlags | ZipGeneralBitFlags.LZMAEOS );
      }
    }
    #endregion

    #region Public Static Methods

    /// <summary>
    /// Converts an archive name to the internal form with a leading separator. On Windows,
    /// "a/b.txt" becomes "\a\b.txt", and "/a" becomes "\a" after replacement and then "\.\a", so a
    /// rooted name stays distinguishable.
    /// </summary>
    public static string FixFilename( string filename )
    {
      filename = filename.Replace( '/', System.IO.Path.DirectorySeparatorChar );

      if( filename.StartsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
        return System.IO.Path.DirectorySeparatorChar.ToString() + "." + filename;
      else
        return System.IO.Path.DirectorySeparatorChar.ToString() + filename;
    }

    /// <summary>
    /// Reverses FixFilename by removing one leading separator and turning separators into '/'. For
    /// example, "\a\b.txt" gives "a/b.txt" and "\.\a" gives "./a".
    /// </summary>
    public static string UnfixFilename( string filename )
    {
      if( filename.StartsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
        return filename.Substring( 1 ).Replace( System.IO.Path.DirectorySeparatorChar, '/' );

      return filename.Replace( System.IO.Path.DirectorySeparatorChar, '/' );
    }

    /// <summary>
    /// Clamps rather than wraps: 5,000,000,000 yields 0xFFFFFFFF, while 4,000,000,000 passes
    /// through unchanged.
    /// </summary>
    public static uint SafeUInt32( long value )
    {
      if( value > 0xFFFFFFFF )
        return 0xFFFFFFFF;

      return (uint)value;
    }

    public static uint SafeUInt32( ulong value )
    {
      if( value > 0xFFFFFFFF )
        return 0xFFFFFFFF;

      return (uint)value;
    }

    /// <summary>
    /// Same clamping idea for 16-bit fields. For example, disk number 70000 is written as 0xFFFF.
    /// </summary>
    public static ushort SafeUInt16( long value )
    {
      if( value > 0xFFFF )
        return 0xFFFF;

      return (ushort)value;
    }

    public static ushort SafeUInt16( ulong value )
    {
      if( value > 0xFFFF )
        return 0xFFFF;

      return (ushort)value;
    }

    public static ushort SafeUInt16( uint value )
    {
      if( value > 0xFFFF )
        return 0xFFFF;

      return (ushort)value;
    }

    /// <summary>
    /// Recovers a level from the two low flag bits, which applies only to Deflated and Deflated64;
    /// Stored gives None and any other method gives Normal. LowCompLevel, like LowestCompLevel,
    /// yields Lowest here.
    /// </summary>
    public static CompressionLevel ToCompressionLevel(
      ZipCompressionMethod compressionMethod,
      ZipGeneralBitFlags generalBitFlags )
    {
      if( (ushort)compressionMethod == (ushort)ZipCompressionMethod.Stored )
        return CompressionLevel.None;
      else
      {
        if( compressionMethod == ZipCompressionMethod.Deflated
          || compressionMethod == ZipCompressionMethod.Deflated64 )
        {
          switch( ( generalBitFlags & ( ZipGeneralBitFlags.LowestCompLevel | ZipGeneralBitFlags.LowCompLevel ) ) )
          {
            case ZipGeneralBitFlags.LowestCompLevel:
              return CompressionLevel.Lowest;
            case ZipGeneralBitFlags.LowCompLevel:
              return CompressionLevel.Lowest;
            case ZipGeneralBitFlags.MaxCompLevel:
              return CompressionLevel.Highest;
            default:
              return CompressionLevel.Normal;
          }
        }
      }

      return CompressionLevel.Normal;
    }

    /// <summary>
    /// For Deflated and Deflated64 the result holds only the level bit pattern, with all other
    /// input bits dropped; for other methods the input is returned unchanged. Example: Normal maps
    /// to NormalCompLevel, a level between Lowest and Normal maps to LowCompLevel, and Lowest or
    /// below maps to LowestCompLevel.
    /// </summary>
    public static ZipGeneralBitFlags ToZipGeneralBitFlags( 
      ZipGeneralBitFlags generalBitFlags,
      CompressionLevel compressionLevel,
      ZipCompressionMethod compressionMethod
      )
    {
      if( compressionMethod == ZipCompressionMethod.Deflated
        || compressionMethod == ZipCompressionMethod.Deflated64
        )
      {
        generalBitFlags = (ZipGeneralBitFlags)( (ushort)generalBitFlags & ( (ushort)~( ZipGeneralBitFlags.LowestCompLevel | ZipGeneralBitFlags.LowCompLevel ) ) );

        if( compressionLevel >= CompressionLevel.Highest )
          generalBitFlags = ZipGeneralBitFlags.MaxCompLevel;
        else if( compressionLevel < CompressionLevel.Highest
          && compressionLevel >= CompressionLevel.Normal )
          generalBitFlags = ZipGeneralBitFlags.NormalCompLevel;
        else if( compressionLevel < CompressionLevel.Normal
          && compressionLevel > CompressionLevel.Lowest )
          generalBitFlags = ZipGeneralBitFlags.LowCompLevel;
        else
          generalBitFlags = ZipGeneralBitFlags.LowestCompLevel;
      }

      return generalBitFlags;
    }
    #endregion

    #region WriteCentralHeader Methods

    /// <summary>
    /// Uses the handler-wide list of known extra headers to decide which extra-field types get a
    /// typed parser.
    /// </summary>
    public long ReadCentralHeader( BinaryReader reader )
    {
      return ReadCentralHeader( reader, ZipHandler.AvailableExtraHeaders );
    }

    /// <summary>
    /// Expects the reader to be just past the 4-byte central signature. Returns the bytes consumed,
    /// excluding the signature and the comment.
    /// </summary>
    public long ReadCentralHeader( BinaryReader reader, ExtraHeaderList availableExtraHeaders )
    {
      if( reader == null )
        throw new System.ArgumentNullException( "reader" );

      // 0x2A (42) is the fixed central record after the signature: six 2-byte fields, three 4-byte
      // fields, five 2-byte fields, then two 4-byte fields. With a 10-byte name and 8-byte extra
      // field, the result is 60.
      long headerSize = 0x2A;

      VersionMadeBy = (ZipVersionField)reader.ReadUInt16();
      VersionNeeded = (ZipVersionField)reader.ReadUInt16();
      GeneralBitFlags = (ZipGeneralBitFlags)reader.ReadUInt16();
      CompressionMethod = (ZipCompressionMethod)reader.ReadUInt16();
      // CompressionLevel can't be written, but it can be computed thanks to CompressionMethod and GeneralBitFlags
      CompressionLevel = ToCompressionLevel( m_compressionMethod, m_generalBitFlags );

      // Warning: variable are inversed in Compress. This is WAD, since this is what the standard says.
      ushort dosTime = reader.ReadUInt16();
      ushort dosDate = reader.ReadUInt16();

      try
      {
        // An invalid DOS date or time is ignored, and the date keeps its previous value.
        LastModifiedDateTime = Dates.FromDosDateTime( dosDate, dosTime );
      }
      catch
      {
      }

      Crc32 = reader.ReadUInt32();
      CompressedSize = reader.ReadUInt32();
      UncompressedSize = reader.ReadUInt32();

      ushort filenameLength = reader.ReadUInt16();
      ushort extraFieldLength = reader.ReadUInt16();
      ushort commentLength = reader.ReadUInt16();

      // The comment length is deliberately left out of the returned size, even though the comment
      // bytes are consumed below.
      headerSize += filenameLength + extraFieldLength;

      LocalHeaderDisk = reader.ReadUInt16();
      InternalFileAttribs = (ZipInternalFlags)reader.ReadUInt16();
      ExternalFileAttribs = (ZipDOSAttributes)reader.ReadUInt32();
      // Offset and sizes here are 32-bit values; extra fields parsed later run after these
      // assignments, so any values they set on this item replace these.
      LocalHeaderOffset = reader.ReadUInt32();

      ItemHeader.TransientData textData = new ItemHeader.TransientData();
      // Passing true means the name is decoded as UTF-8 whenever the language bit is set, and as
      // OEM otherwise.
      Encoding effEncoding = GetEffectiveTextEncoding( true );

      if( filenameLength == 0 )
        FileName = string.Empty;
      else
      {
        byte[] filenameRaw = reader.ReadBytes( filenameLength );
        textData.RawFileName = filenameRaw;

        if( filenameRaw.Length != filenameLength )
          throw new EndOfStreamException( "Unexpected end of stream while reading a central header from a zip file." );

        string filename = effEncoding.GetString(
          filenameRaw, 0, filenameRaw.Length ).Replace( '/', System.IO.Path.DirectorySeparatorChar );

        // Converts to the internal leading-separator form before the folder test, so "dir/" from
        // the archive becomes "\dir\" and is marked as a folder.
        filename = FixFilename( filename );

        if( filename.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
        {
          // HACK: the InternalFileAttribs does not give us the right value at times...
          IsFolder = true;
        }
        FileName = filename;
      }

      // Reset the comment, to ensure the fact the user may give one in the extrafield
      // is always overidded by the one in the central header.
      FileComment = string.Empty;

      // Cleared so that only the extra fields present in this central record remain on the item.
      // The comment is emptied first so that an extra-field reader can supply one.
      ExtraHeaders.Clear();

      if( extraFieldLength > 0 )
      {
        byte[] extraFieldRaw = reader.ReadBytes( extraFieldLength );

        if( extraFieldRaw.Length != extraFieldLength )
          throw new EndOfStreamException( "Unexpected end of stream while reading a central header from a zip file." );

        // The TransientData carries the raw name bytes to the extra-field readers, and lets them
        // record a comment CRC for the check below.
        ReadExtraHeaders( availableExtraHeaders, extraFieldRaw, true, textData );
      }

      if( commentLength != 0 )
      {
        byte[] fileCommentRaw = reader.ReadBytes( commentLength );
        textData.RawFileComment = fileCommentRaw;

        if( fileCommentRaw.Length != commentLength )
          throw new EndOfStreamException( "Unexpected end of stream while reading a central header from a zip file." );

        // When an extra field supplied a comment, it stands if no CRC was recorded (0) or its CRC
        // equals the CRC of the raw central comment bytes; otherwise the decoded central comment
        // replaces it.
        if( string.IsNullOrEmpty( FileComment ) )
          FileComment = effEncoding.GetString( fileCommentRaw, 0, fileCommentRaw.Length );
        else if( textData.FileCommentCrc32 != 0 )
        {
          // need to check if the comment read in the extrafield is the right one.
          // This is to solve a WinZip intricacy described in CR 6020. In summary, the
          // fileComment can be encoded either in the central dir, either in the extra
          // field. It is not necessary that the two codings are the same, so we take the one
          // in the central dir... if it has the right Crc32.

          uint crc32 = (uint)ChecksumStream.CalculateCrc32( textData.RawFileComment, 0, textData.RawFileComment.Length, 0 );

          if( crc32 != textData.FileCommentCrc32 )
            FileComment = effEncoding.GetString( fileCommentRaw, 0, fileCommentRaw.Length );
        }
      }

      // Stored after the extra fields are read, so the raw DOS time from this record wins over
      // anything set during extra-field parsing; the encrypted write paths reuse it.
      m_originalLastModFileTime = dosTime;

      return headerSize;
    }

    /// <summary>
    /// Requires an IZipStream somewhere in the stream stack. Returns the position where the record
    /// starts: if Position is 1000 after writing 60 bytes, the result is 940.
    /// </summary>
    public long WriteCentralHeader( Stream stream, out int size )
    {
      IZipStream zipstream = StreamStack.Find<IZipStream>( stream );
      if( zipstream == null )
        throw new System.ArgumentException( "stream must contain a IZipStream somewhere in the stack" );

      byte[] array = WriteCentralHeader( ZipHandler.AvailableExtraHeaders );
      size = array.Length;

      zipstream.WriteNoBreak( stream, array, 0, size );

      return stream.Position - size;
    }

    /// <summary>
    /// Builds the full central record in memory, including the signature. The name, extra field and
    /// comment lengths are checked-cast to ushort, so any of them over 65535 bytes throws
    /// OverflowException.
    /// </summary>
    public byte[] WriteCentralHeader( ExtraHeaderList availableExtraHeaders )
    {
      ItemHeader.TransientData textData = new ItemHeader.TransientData();

      string filename = UnfixFilename( FileName );
      textData.FileNameArray = filename.ToCharArray();
      textData.FileCommentArray = FileComment.ToCharArray();

      // The ASCII scan only matters when UnicodeOnNonASCIIOnly is set; otherwise both flags stay
      // false and the language bit alone selects UTF-8.
      if( UnicodeOnNonASCIIOnly )
      {
        if( System.Array.Exists( textData.FileNameArray, c => c >= 128 ) )
          textData.FileNameContainsNonASCII = true;

        if( System.Array.Exists( textData.FileCommentArray, c => c >= 128 ) )
          textData.FileCommentContainsNonASCII = true;
      }

      // The same encoding is used for name and comment, so a non-ASCII comment also forces a
      // pure-ASCII name into UTF-8.
      Encoding effEncoding = GetEffectiveTextEncoding( textData.ContainsNonASCII() );

      byte[] filenameRaw = effEncoding.GetBytes( textData.FileNameArray );
      textData.RawFileName = filenameRaw;

      byte[] commentRaw = effEncoding.GetBytes( textData.FileCommentArray );
      textData.RawFileComment = commentRaw;

      // Extra fields are produced after the raw name and comment bytes exist, because their
      // writers receive them through textData.
      byte[] extraField = WriteExtraHeaders( availableExtraHeaders, true, textData );
      textData = null;

      using( var stream = new MemoryStream() )
      {
        BinaryWriter writer = new BinaryWriter( stream );

        try
        {
          writer.Write( CentralSignature );

          writer.Write( (ushort)VersionMadeBy );
          writer.Write( (ushort)VersionNeeded );
          writer.Write( (ushort)GeneralBitFlags );

          // For WinZip AES encryption, the method field holds the WinZipAes code instead of
          // CompressionMethod.
          if( Encrypted && this.EncryptionMethod == Xceed.Zip.EncryptionMethod.WinZipAes )
            writer.Write( (ushort)ZipCompressionMethod.WinZipAes );
          else
            writer.Write( (ushort)CompressionMethod );

          ushort dosTime;
          ushort dosDate;

          Xceed.Utils.Dates.Dates.ToDosDateTime( LastModifiedDateTime, out dosDate, out dosTime );

          // m_originalLastModFileTime must be a Dos Time, the code is not valid without this condition
          if( Encrypted && this.EncryptionMethod == Xceed.Zip.EncryptionMethod.Compatible && m_originalLastModFileTime != 0 )
          {
            dosTime = m_originalLastModFileTime;
          }

          // Warning: variables are inversed in the DateDos class. This is WAD, since this is what the standard says.
          writer.Write( dosTime );
          writer.Write( dosDate );

          writer.Write( Crc32 );

          writer.Write( SafeUInt32( CompressedSize ) );
          writer.Write( SafeUInt32( UncompressedSize ) );

          writer.Write( checked( (ushort)filenameRaw.Length ) );
          writer.Write( checked( (ushort)extraField.Length ) );
          writer.Write( checked( (ushort)commentRaw.Length ) );

          // The local header disk number is 32 bits in memory but 16 bits here, so values over
          // 65535 are clamped to 0xFFFF.
          writer.Write( SafeUInt16( LocalHeaderDisk ) );
          writer.Write( (ushort)InternalFileAttribs );
          writer.Write( (uint)ExternalFileAttribs );
          writer.Write( SafeUInt32( LocalHeaderOffset ) );

          if( filenameRaw.Length > 0 )
            writer.Write( filenameRaw );

          if( extraField.Length > 0 )
            writer.Write( extraField );

          if( commentRaw.Length > 0 )
            writer.Write( commentRaw );
        }
        finally
        {
          writer.Close();
        }

        byte[] result = stream.ToArray();

        return result;
      }
    }
    #endregion

    #region WriteLocalHeader Methods

    /// <summary>
    /// These overloads default the extra-header list to the handler's AvailableExtraHeaders and
    /// discard the size when it is not requested.
    /// </summary>
    public bool ReadLocalHeader( BinaryReader reader )
    {
      int headerSize;
      return ReadLocalHeader( reader, ZipHandler.AvailableExtraHeaders, out headerSize );
    }

    public bool ReadLocalHeader( BinaryReader reader, out int headerSize )
    {
      return ReadLocalHeader( reader, ZipHandler.AvailableExtraHeaders, out headerSize );
    }

    public bool ReadLocalHeader( BinaryReader reader, ExtraHeaderList availableExtraHeaders )
    {
      int headerSize;
      return ReadLocalHeader( reader, availableExtraHeaders, out headerSize );
    }

    /// <summary>
    /// Expects the reader just past the local signature. Returns false when a non-streaming item's
    /// local values disagree with those from the central record; headerSize receives the bytes
    /// consumed after the signature.
    /// </summary>
    public bool ReadLocalHeader( BinaryReader reader, ExtraHeaderList availableExtraHeaders, out int headerSize )
    {
      if( reader == null )
        throw new System.ArgumentNullException( "reader" );

      bool streaming = Streaming;

      // 0x1A (26) is the fixed local record after the signature: five 2-byte fields, three 4-byte
      // fields and two 2-byte lengths. A 10-byte name with no extra field gives 36.
      headerSize = 0x1A;

      ZipVersionField versionNeeded = (ZipVersionField)reader.ReadUInt16();
      ZipGeneralBitFlags generalBitFlags = (ZipGeneralBitFlags)reader.ReadUInt16();
      ZipCompressionMethod compressionMethod = (ZipCompressionMethod)reader.ReadUInt16();

      // Warning: variable are inversed in Compress. This is WAD, since this is what the standard says.
      UInt16 dosTime = reader.ReadUInt16();
      UInt16 dosDate = reader.ReadUInt16();
      DateTime dateTime = DateTime.MinValue;

      try
      {
        // An unreadable DOS date leaves DateTime.MinValue, which is only applied to the item in
        // streaming mode.
        dateTime = Dates.FromDosDateTime( dosDate, dosTime );
      }
      catch
      {
      }

      uint crc32 = reader.ReadUInt32();
      long compressedSize = reader.ReadUInt32();
      long uncompressedSize = reader.ReadUInt32();

      ushort filenameLength = reader.ReadUInt16();
      ushort extraFieldLength = reader.ReadUInt16();

      headerSize += filenameLength + extraFieldLength;

      // In streaming mode there is no central record read first, so the local values become the
      // item's values. Otherwise they are kept only in locals for comparison.
      if( streaming )
      {
        VersionNeeded = versionNeeded;
        GeneralBitFlags = generalBitFlags;
        CompressionMethod = compressionMethod;
        CompressionLevel = ToCompressionLevel( compressionMethod, generalBitFlags );
        LastModifiedDateTime = dateTime;
        Crc32 = crc32;
        CompressedSize = compressedSize;
        UncompressedSize = uncompressedSize;
      }

      ItemHeader.TransientData textData = new ItemHeader.TransientData();

      if( filenameLength > 0 )
      {
        byte[] filenameRaw = reader.ReadBytes( filenameLength );

        if( filenameRaw.Length != filenameLength )
          throw new EndOfStreamException( "Unexpected end of stream while reading a local header from a zip file." );

        textData.RawFileName = filenameRaw;
        Encoding effEncoding = GetEffectiveTextEncoding( true );
        string filename = effEncoding.GetString(
          filenameRaw, 0, filenameRaw.Length ).Replace( '/', System.IO.Path.DirectorySeparatorChar );

        // Outside streaming mode the name is decoded but discarded, so the name from the central
        // record is kept.
        if( streaming )
        {
          filename = FixFilename( filename );

          if( filename.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
          {
            // keep support for 1.3.2 and less where this field was not
            // setup correctly.
            IsFolder = true;
          }

          FileName = filename;
        }
      }

      if( extraFieldLength > 0 )
      {
        byte[] extraFieldRaw = reader.ReadBytes( extraFieldLength );

        if( extraFieldRaw.Length != extraFieldLength )
          throw new EndOfStreamException( "Unexpected end of stream while reading a local header from a zip file." );

        // In non-streaming mode, known headers already loaded from the central record are reused
        // and read into directly. New ones parsed here are not kept (see ReadExtraHeaders).
        ReadExtraHeaders( availableExtraHeaders, extraFieldRaw, false, textData );
      }

      // Only the low 13 flag bits are compared. A mismatch adopts the local flags before reporting
      // failure, so the caller sees the local values.
      if( !streaming )
      {
        //GeneralBitFlags will be equal to the value found in the central header, so always check its header value.
        if( ( (ushort)generalBitFlags & 0x1FFF ) != ( (ushort)GeneralBitFlags & 0x1FFF ) )
        {
          //This can happen (ex. Winzip encrypted shrunk items.
          GeneralBitFlags = generalBitFlags;
          return false;
        }

        // A local method of Unknown is tolerated; any other difference in method or version needed
        // fails the check.
        if( versionNeeded != VersionNeeded
          || ( compressionMethod != ZipCompressionMethod.Unknown && compressionMethod != CompressionMethod ) )
        {
          return false;
        }

        //maybe this next if is Useless.
        if( !HasDescriptorHeader )
        {
          //If header is different, do not return... check also that these
          //values are different from its default ones before reporting failure.
          if( crc32 != Crc32 ||
            ( compressedSize != 0xFFFFFFFF && compressedSize != CompressedSize ||
            ( uncompressedSize != 0xFFFFFFFF && uncompressedSize != UncompressedSize ) ) )
          {
            // With no descriptor, the local CRC and sizes must match, except that a size of
            // 0xFFFFFFFF is accepted as a placeholder for a larger value.
            return false;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Same contract as the central writer: requires an IZipStream in the stack and returns the
    /// start position of the written record.
    /// </summary>
    public long WriteLocalHeader( Stream stream, out int size )
    {
      IZipStream zipstream = StreamStack.Find<IZipStream>( stream );
      if( zipstream == null )
        throw new System.ArgumentException( "stream must contain a IZipStream somewhere in the stack" );

      byte[] array = WriteLocalHeader( ZipHandler.AvailableExtraHeaders );
      size = array.Length;

      zipstream.WriteNoBreak( stream, array, 0, array.Length );

      return stream.Position - size;
    }

    /// <summary>
    /// Builds the local record in memory, including the signature. Before serializing, it updates
    /// GeneralBitFlags from the compression level and recomputes VersionNeeded (and sometimes
    /// VersionMadeBy) on this item.
    /// </summary>
    public byte[] WriteLocalHeader( ExtraHeaderList availableExtraHeaders )
    {
      bool streaming = Streaming;

      ItemHeader.TransientData textData = new ItemHeader.TransientData();

      // FileName is backslashed... replace it by forward slashes.
      string filename = UnfixFilename( FileName );

      textData.FileNameArray = filename.ToCharArray();

      // Only the name is scanned, because the local record carries no comment.
      if( UnicodeOnNonASCIIOnly )
      {
        if( System.Array.Exists( textData.FileNameArray, c => c >= 128 ) )
          textData.FileNameContainsNonASCII = true;
      }

      Encoding effEncoding = GetEffectiveTextEncoding( textData.ContainsNonASCII() );

      byte[] filenameRaw = effEncoding.GetBytes( textData.FileNameArray );
      textData.RawFileName = filenameRaw;

      // Extra fields are written for the local record, which may differ from the central ones. The
      // OR that follows leaves the flags unchanged for non-deflate methods, since
      // ToZipGeneralBitFlags returns its input in that case.
      byte[] extraField = WriteExtraHeaders( availableExtraHeaders, false, textData );

      // Replace the general bitflags with the one derived from the compression level
      GeneralBitFlags |= ToZipGeneralBitFlags( GeneralBitFlags, CompressionLevel, CompressionMethod );

      // Optimize the version needed based on content.
      VersionNeeded = ZipVersionField.VerRecent;
      // The checks run in order, and later ones overwrite earlier ones. For example, a BZip2 item
      // in streaming mode first gets VerZip64 and then VerBZip2, while a Deflate64 item over 4 GB
      // ends with VerZip64.
      if( CompressionMethod == ZipCompressionMethod.Deflated64 )
        VersionNeeded = ZipVersionField.VerDeflate64;
      // Streaming forces the Zip64 version, matching the 8-byte sizes that WriteDescriptorHeader
      // uses in streaming mode.
      if( CompressedSize >= 0xFFFFFFFF || UncompressedSize >= 0xFFFFFFFF || streaming )
        VersionNeeded = ZipVersionField.VerZip64;

      if( CompressionMethod == ZipCompressionMethod.BZip2 )
      {
        VersionNeeded = ZipVersionField.VerBZip2;
        VersionMadeBy = ZipVersionField.VerBZip2;
      }
      else if( CompressionMethod == ZipCompressionMethod.BWT )
      {
        VersionNeeded = ZipVersionField.VerRecent;
        VersionMadeBy = ZipVersionField.VerDeflate64;
      }

      // LZMA is checked last, so it overrides every earlier version choice for both fields.
      if( CompressionMethod == ZipCompressionMethod.LZMA )
      {
        VersionNeeded = ZipVersionField.VerLanguageEncoding;
        VersionMadeBy = ZipVersionField.VerLanguageEncoding;
      }

      using( var stream = new MemoryStream() )
      {
        BinaryWriter writer = new BinaryWriter( stream );

        try
        {
          writer.Write( LocalSignature );

          writer.Write( (ushort)VersionNeeded );
          writer.Write( (ushort)GeneralBitFlags );

          if( Encrypted && this.EncryptionMethod == Xceed.Zip.EncryptionMethod.WinZipAes )
            writer.Write( (ushort)ZipCompressionMethod.WinZipAes );
          else
            writer.Write( (ushort)CompressionMethod );

          // Warning: variables are inversed in the DateDos class. This is WAD, since this is what the standard says.
          ushort dosTime = 0x0;
          ushort dosDate = 0x0;

          // An unset date writes 0 for both words. The original DOS time is also substituted only
          // in this branch, so encrypted items with no date still get 0.
          if( LastModifiedDateTime != DateTime.MinValue ) // tests shows that this default value corresponds to the local time 1980-01-01 00:00:00, not GMT time
          {
            Xceed.Utils.Dates.Dates.ToDosDateTime( LastModifiedDateTime, out dosDate, out dosTime );

            if( Encrypted && this.EncryptionMethod == Xceed.Zip.EncryptionMethod.Compatible && m_originalLastModFileTime != 0 )
            {
              dosTime = m_originalLastModFileTime;
            }
          }

          writer.Write( dosTime );
          writer.Write( dosDate );

          writer.Write( Crc32 );

          // Sizes at or above 4 GB appear as 0xFFFFFFFF here; the CRC and sizes written are the
          // values at header time, which the descriptor may later restate.
          writer.Write( SafeUInt32( CompressedSize ) );
          writer.Write( SafeUInt32( UncompressedSize ) );

          writer.Write( checked( (ushort)filenameRaw.Length ) );
          writer.Write( checked( (ushort)extraField.Length ) );

          if( filenameRaw.Length > 0 )
            writer.Write( filenameRaw );

          if( extraField.Length > 0 )
            writer.Write( extraField );
        }
        finally
        {
          writer.Close();
        }

        byte[] result = stream.ToArray();

        return result;
      }
    }
    #endregion

    #region WriteDescriptorHeader Methods

    /// <summary>
    /// Expects the reader positioned at the CRC, since no signature is read here. Returns true when
    /// the descriptor matches; on a mismatch it adopts the descriptor values and returns Streaming.
    /// </summary>
    public bool ReadDescriptorHeader( BinaryReader reader )
    {
      if( reader == null )
        throw new System.ArgumentNullException( "reader" );

      // This local shadows the Crc32 property, which is why the comparisons and assignments below
      // go through this.Crc32.
      uint Crc32 = reader.ReadUInt32();
      long compressedSize, uncompressedSize;

      // 8-byte sizes are expected when either known size reaches 0xFFFFFFFF or the Zip64 flag is
      // set. This does not consult Streaming, unlike WriteDescriptorHeader.
      if( CompressedSize >= 0xFFFFFFFF || UncompressedSize >= 0xFFFFFFFF
        || HasZip64ExtraHeader )
      {
        compressedSize = checked( (long)reader.ReadUInt64() );
        uncompressedSize = checked( (long)reader.ReadUInt64() );
      }
      else
      {
        compressedSize = reader.ReadUInt32();
        uncompressedSize = reader.ReadUInt32();
      }

      if( Crc32 != this.Crc32 || compressedSize != CompressedSize
        || uncompressedSize != UncompressedSize )
      {
        // The descriptor header should match, if not, something is really wrong...
        Debug.Assert( false );

        // When in streaming mode, the descriptor header is mandatory so we update
        // the element's header to reflect the one found in the descriptor header.
        bool isStreaming;

        if( !Streaming )
          isStreaming = false;
        else
          isStreaming = true;

        // The descriptor values replace the item's CRC and sizes in both modes; only the return
        // value differs by mode.
        this.Crc32 = Crc32;
        this.CompressedSize = compressedSize;
        this.UncompressedSize = uncompressedSize;

        return isStreaming;
      }

      return true;
    }

    /// <summary>
    /// Writes the descriptor through the stack's IZipStream and returns its start position, as the
    /// other stream writers do.
    /// </summary>
    public long WriteDescriptorHeader( Stream stream, out int size )
    {
      IZipStream zipstream = StreamStack.Find<IZipStream>( stream );
      if( zipstream == null )
        throw new System.ArgumentException( "stream must contain a IZipStream somewhere in the stack" );

      byte[] array = WriteDescriptorHeader();
      size = array.Length;

      zipstream.WriteNoBreak( stream, array, 0, array.Length );

      return stream.Position - size;
    }

    /// <summary>
    /// Always begins with DescriptorSignature. Checked casts throw OverflowException for negative
    /// sizes, and for sizes over 32 bits in the 4-byte branch.
    /// </summary>
    public byte[] WriteDescriptorHeader()
    {
      using( var stream = new MemoryStream() )
      {
        BinaryWriter writer = new BinaryWriter( stream );

        try
        {
          writer.Write( DescriptorSignature );

          writer.Write( Crc32 );

          // The width rule here is size- or Streaming-based; CurrentFooterSize uses
          // HasZip64ExtraHeader or Streaming, so both must agree for the footer size reported in
          // advance to match.
          if( CompressedSize >= 0xFFFFFFFF || UncompressedSize >= 0xFFFFFFFF || Streaming )
          {
            writer.Write( checked( (ulong)CompressedSize ) );
            writer.Write( checked( (ulong)UncompressedSize ) );
          }
          else
          {
            writer.Write( checked( (uint)CompressedSize ) );
            writer.Write( checked( (uint)UncompressedSize ) );
          }
        }
        finally
        {
          writer.Close();
        }

        return stream.ToArray();
      }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Walks the extra field as a chain of records, each a 2-byte type, a 2-byte data length and
    /// then that many data bytes. A truncated or malformed tail is silently dropped rather than
    /// thrown.
    /// </summary>
    private void ReadExtraHeaders( ExtraHeaderList availableExtraHeaders, byte[] extraField, bool fromCentralHeader, ItemHeader.TransientData textData )
    {
      if( extraField == null )
        throw new System.ArgumentNullException( "extraField" );

      int extraFieldIndex = 0;
      int size = extraField.Length;

      try
      {
        // Need to set CanChangeDate since sub headers can
        // override it.
        CanChangeDates = true;

        while( extraFieldIndex < size )
        {
          // Fewer than 4 bytes cannot hold a record header. For example, 2 leftover bytes at the
          // end stop the loop.
          if( size - extraFieldIndex < 4 )
          {
            break;
          }

          short type = BitConverter.ToInt16( extraField, extraFieldIndex );
          // The length is read as an unsigned 16-bit value.
          int length = BitConverter.ToUInt16( extraField, extraFieldIndex + 2 );
          extraFieldIndex += 4;

          // With 12 bytes total and a record claiming length 10 at index 4, only 8 bytes remain,
          // so parsing stops there. A claimed length of 8 fits exactly, leaving the index at 12
          // and ending the loop.
          if( size - extraFieldIndex < length )
          {
            break;
          }

          bool cloneHeader = false;
          ExtraHeader header = null;

          // For local headers, a header of the same type already on the item is reused, so local
          // data is read into the instance created from the central record.
          if( !fromCentralHeader )
            header = ExtraHeaders.Find( type );

          // search to see if the extra field is supported by the handler or if their is a
          // custom header in place instead of the predefined ones.
          if( header == null )
          {
            header = availableExtraHeaders.Find( type );

            if( header != null )
            {
              header = header.CreateInstance( this );
              // Volatile headers are parsed but not kept; WriteExtraHeaders regenerates them on
              // every write.
              cloneHeader = !header.Volatile;
            }
          }

          // unknown extra field.
          if( header == null )
          {
            // Unrecognized types are still parsed into an UnknownExtraHeader and kept, so central
            // records keep them when written back.
            header = new UnknownExtraHeader( type );
            cloneHeader = true;
          }

          try
          {
            // A structure error in one record ends parsing of the rest, while the records read
            // before it stay on the item.
            header.Read( this, textData, extraField, extraFieldIndex, length, fromCentralHeader );
          }
          catch( InvalidZipStructureException )
          {
            // The extra header is not as was expected. We stop right now. If the header is known we keep the info read so far.
            break;
          }

          extraFieldIndex += length;

          // Central records keep only non-volatile parsed headers. Local records keep nothing new
          // unless streaming, where every parsed header, volatile ones included, is kept.
          if( ( cloneHeader && fromCentralHeader ) || Streaming )
            ExtraHeaders.Add( header );
        }
      }
      finally
      {
        // Whatever an extra-field reader did to CanChangeDates, the date setters are enabled again
        // once parsing ends or throws.
        CanChangeDates = true;
      }
    }

    /// <summary>
    /// Output order is the item's own headers first, then a fresh instance of every volatile
    /// available header. A volatile type already present on the item is therefore written twice.
    /// </summary>
    private byte[] WriteExtraHeaders( ExtraHeaderList availableExtraHeaders, bool forCentralHeader, ItemHeader.TransientData textData )
    {
      byte[] extraHeader;

      using( var stream = new MemoryStream() )
      {
        BinaryWriter writer = new BinaryWriter( stream );
        try
        {
          // write custom fields
          foreach( ExtraHeader header in ExtraHeaders )
          {
            // Each header decides what to emit for the central or local record and can use the raw
            // name and comment bytes in textData.
            header.Write( this, textData, writer, forCentralHeader );
          }

          // write volatile fields (always custom).
          foreach( ExtraHeader header in availableExtraHeaders )
          {
            if( header.Volatile )
            {
              ExtraHeader newHeader = header.CreateInstance( this );
              newHeader.Write( this, textData, writer, forCentralHeader );
            }
          }
        }
        finally
        {
          writer.Close();
        }

        extraHeader = stream.ToArray();
      }

      return extraHeader;
    }

    public Encoding GetEffectiveTextEncoding( bool containsNonASCII )
    {
      return GetEffectiveTextEncoding( m_generalBitFlags, m_unicodeOnNonASCIIOnly, containsNonASCII );
    }

    /// <summary>
    /// Without the language bit, the result is always the OEM encoding. With it, UTF-8 is chosen
    /// unless UnicodeOnNonASCIIOnly is set and the text is pure ASCII, in which case OEM is used.
    /// </summary>
    public Encoding GetEffectiveTextEncoding( ZipGeneralBitFlags generalBitFlags, bool unicodeOnNonASCIIOnly, bool containsNonASCII )
    {
      if( ( (ushort)generalBitFlags & (ushort)ZipGeneralBitFlags.LanguageEncoding ) == 0 )
        return Xceed.Utils.Strings.Encoding.OEMEncoding;
      else
      {
        if( !unicodeOnNonASCIIOnly || ( unicodeOnNonASCIIOnly && containsNonASCII != false ) )
          return Encoding.UTF8;
      }

      return Xceed.Utils.Strings.Encoding.OEMEncoding;
    }
    #endregion

    #region Internal Class TransientData

    /// <summary>
    /// Scratch data for one header read or write, passed to every extra-header reader or writer
    /// during that call and then dropped. It is not stored on the item.
    /// </summary>
    public class TransientData
    {
      public bool ContainsNonASCII()
      {
        return ( FileNameContainsNonASCII || FileCommentContainsNonASCII );
      }

      public byte[] RawFileName;
      public byte[] RawFileComment;
      public bool FileNameContainsNonASCII;
      public bool FileCommentContainsNonASCII;
      public char[] FileNameArray;
      public char[] FileCommentArray;
      /// <summary>
      /// Zero means no comment CRC was recorded; ReadCentralHeader then keeps an extra-field
      /// comment without comparing.
      /// </summary>
      public uint FileCommentCrc32;
    }
    #endregion

    #region Private Fields

    private ZipVersionField m_versionMadeBy = ZipVersionField.VerZip64;
    private ZipVersionField m_versionNeeded = ZipVersionField.VerRecent;
    /// <summary>
    /// Starting with the descriptor flag set means new items are written with a descriptor footer,
    /// and CurrentFooterSize reports 16 or 24 for them.
    /// </summary>
    private ZipGeneralBitFlags m_generalBitFlags = ZipGeneralBitFlags.DescriptorHeader;
    private ZipCompressionMethod m_compressionMethod;
    private Xceed.Compression.CompressionLevel m_compressionLevel = Xceed.Compression.CompressionLevel.Normal;
    private uint m_crc32;
    private long m_compressedSize;
    private long m_uncompressedSize;
    private ZipInternalFlags m_internalFileAttribs;
    private ZipDOSAttributes m_externalFileAttribs;
    private uint m_diskNumberStart;
    private long m_localHeaderOffset;
    /// <summary>
    /// DateTime.MinValue stands for no date: WriteLocalHeader then writes zero DOS date and time.
    /// </summary>
    private DateTime m_lastModifiedDateTime = DateTime.MinValue;
    private DateTime m_lastAccessedDateTime = DateTime.MinValue;
    private DateTime m_creationDateTime = DateTime.MinValue;
    private string m_fileName = string.Empty;
    /// <summary>
    /// Raw DOS time from the last central read or set by the caller. A value of 0 means unknown,
    /// and OriginalEncryptionKey then fills it from LastModifiedDateTime.
    /// </summary>
    private ushort m_originalLastModFileTime;
    private string m_fileComment = string.Empty;
    private ExtraHeaderList m_extraHeaders;
    private bool m_canChangeDates = true;
    private bool m_streaming;
    private bool m_zip64;
    private bool m_unicodeOnNonASCIIOnly;
    private Xceed.Zip.EncryptionMethod m_encryptionMethod = Xceed.Zip.EncryptionMethod.Compatible;
    private int m_encryptionStrength = 256;
    private short m_encryptionVendorVersion = 2;
    #endregion
  }
}
