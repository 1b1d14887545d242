/*
 * Manages one open zip archive on top of a generic storage handler. A static table maps each zip
 * file to one shared, reference-counted handler, which is created and refreshed on the first
 * request and disposed when the last reference is released. Reads go through cached seekable
 * streams, copied into memory when the source cannot seek, and through ReadEndHeader, which finds
 * the end header by searching backward and follows any Zip64 locator. Writes go through OpenWrite,
 * which picks the target file or asks the session for disk 0 of a split set. Flush then writes the
 * central directory and end headers, renames or rekeys the output, and deletes leftover parts.
 * ChangeDisk raises the disk-required event and switches the current file while streams are
 * blocked.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security;

using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Streams;
using Xceed.Utils.Storage;
using Xceed.Zip.Sfx;

namespace Xceed.Zip
{
  internal sealed class ZipHandler : StorageHandler, IDisposable
  {
    #region Static

    /// <summary>
    /// Builds two lists that share the same header instances. All seven header kinds are available,
    /// but only the unicode, file-times, UTF-8 filename and UTF-8 comment headers are on by
    /// default. Extended timestamp, Zip64 and AES are available but must be added explicitly.
    /// </summary>
    static ZipHandler()
    {
      // Every new handler starts with this folder, which is the system temp path, as its temp
      // folder.
      mg_defaultTempFolder = new DiskFolder( Path.GetTempPath() );

      mg_availableExtraHeaders = new ExtraHeaderList();
      mg_defaultExtraHeaders = new ExtraHeaderList();

      UnicodeExtraHeader unicodeHeader = new UnicodeExtraHeader();
      FileTimesExtraHeader fileTimesHeader = new FileTimesExtraHeader();
      ExtendedTimeStampExtraHeader extendedTimeStampHeader = new ExtendedTimeStampExtraHeader();
      Zip64ExtraHeader zip64Header = new Zip64ExtraHeader();
      AesExtraHeader aesHeader = new AesExtraHeader();
      UTF8FilenameExtraHeader utf8FilenameHeader = new UTF8FilenameExtraHeader();
      UTF8CommentExtraHeader utf8CommentHeader = new UTF8CommentExtraHeader();

      mg_availableExtraHeaders.Add( unicodeHeader );
      mg_availableExtraHeaders.Add( fileTimesHeader );
      mg_availableExtraHeaders.Add( extendedTimeStampHeader );
      mg_availableExtraHeaders.Add( zip64Header );
      mg_availableExtraHeaders.Add( aesHeader );
      mg_availableExtraHeaders.Add( utf8FilenameHeader );
      mg_availableExtraHeaders.Add( utf8CommentHeader );

      mg_defaultExtraHeaders.Add( unicodeHeader );
      mg_defaultExtraHeaders.Add( fileTimesHeader );
      mg_defaultExtraHeaders.Add( utf8FilenameHeader );
      mg_defaultExtraHeaders.Add( utf8CommentHeader );
    }

    /// <summary>
    /// Maps a zip file to its shared handler. The key is the file as returned by
    /// DeduceSplitNameFormat, which can be the last part of a split set, and is later replaced by
    /// LastZipFile. All access happens under SyncRoot.
    /// </summary>
    private static HybridDictionary mg_zipHandlerTable = new HybridDictionary();

    #endregion

    #region Constructors

    /// <summary>
    /// Private, so instances come only from GetZipHandler, which registers them in the table. The
    /// current file and the last zip file both start as the given file, and the active split format
    /// starts as the deduced one.
    /// </summary>
    private ZipHandler( FileSystemEventsSession session, AbstractFile zipFile, SplitNameFormat splitNameFormat )
      : base( zipFile )
    {
      if( zipFile == null )
        throw new ArgumentNullException( "zipFile" );

      m_zipFile = zipFile;
      m_currentFile = zipFile;
      m_tempFolder = mg_defaultTempFolder;
      m_splitNameFormat = splitNameFormat;
      m_activeSplitNameFormat = splitNameFormat;
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Counts GetZipHandler callers. It starts at 1 for the creator, and RemoveZipHandler disposes
    /// the handler when it reaches zero. AddRef and Release below call the base class's
    /// AddReference and ReleaseReference, not this field.
    /// </summary>
    private int m_referenceCount = 1;
    private bool m_disposed;

    private AbstractFile m_zipFile;
    /// <summary>
    /// Snapshot of the zip's write time and size, set by OnReadingCentralDirectory and OpenWrite.
    /// MaxValue means no time has been recorded yet.
    /// </summary>
    private DateTime m_lastWriteTime = DateTime.MaxValue;
    private long m_lastSize;

    private Dirtiness m_dirty;

    /// <summary>
    /// Null until an archive is read or written. ReadEndHeader, OpenWrite and WriteZipToStream
    /// create it; ResetContents and Dispose clear it. LastDiskNumber reports uint.MaxValue while it
    /// is null.
    /// </summary>
    private EndHeader m_endHeader;

    private string m_defaultDecryptionPassword = string.Empty;
    private string m_defaultEncryptionPassword = string.Empty;

    private EncryptionMethod m_defaultEncryptionMethod = EncryptionMethod.Compatible;
    /// <summary>
    /// Key size in bits; the setter accepts only 128, 192 or 256.
    /// </summary>
    private int m_defaultEncryptionStrength = 256;
    private TextEncoding m_defaultTextEncoding = TextEncoding.Auto;
    private UnicodeUsagePolicy m_defaultDefaultUnicodeUsagePolicy = UnicodeUsagePolicy.AllFilesDefault;
    private CompressionMethod m_defaultCompressionMethod = Xceed.Compression.CompressionMethod.Deflated;
    private CompressionLevel m_defaultCompressionLevel = CompressionLevel.Normal;

    private int m_folderCount;
    private int m_fileCount;

    /// <summary>
    /// Reset to zero at the start of every WriteZipToStream.
    /// </summary>
    private long m_compressedSizeTotal;
    private long m_uncompressedSizeTotal;

    private SfxPrefix m_sfxPrefix;
    private SfxPrefixStorageItem m_sfxPrefixStorageItem;

    private long m_splitSize;
    /// <summary>
    /// The format the user chose for the next write. m_activeSplitNameFormat is the one ChangeDisk
    /// uses to name parts, and it differs while Flush deletes leftover parts of the previous set.
    /// </summary>
    private SplitNameFormat m_splitNameFormat;
    private SplitNameFormat m_activeSplitNameFormat;
    private bool m_allowSpanning;
    /// <summary>
    /// Idle read streams that RawOpenRead reuses. PrepareForReading pushes them, and Dispose closes
    /// any left over.
    /// </summary>
    private Stack<Stream> m_cachedStreams = new Stack<Stream>();
    private List<Stream> m_busyStreams = new List<Stream>();
    private AbstractFolder m_tempFolder;
    /// <summary>
    /// In-memory copy of a zip whose stream could not seek, made by PrepareForReading. While it is
    /// set, RawOpenRead opens streams on it instead of the zip.
    /// </summary>
    private AbstractFile m_cachedFile;
    /// <summary>
    /// The part file now being read or written. With splitting it differs from m_zipFile, which
    /// names the last part or the archive's own name.
    /// </summary>
    private AbstractFile m_currentFile;
    /// <summary>
    /// uint.MaxValue means no disk has been selected yet; OpenWrite and CanSplit test for it.
    /// </summary>
    private uint m_currentDisk = uint.MaxValue;

    private static AbstractFolder mg_defaultTempFolder;

    private static ExtraHeaderList mg_availableExtraHeaders;
    private static ExtraHeaderList mg_defaultExtraHeaders;

    /// <summary>
    /// Set by PreventStreams for the length of ChangeDisk; locking twice throws.
    /// </summary>
    private bool m_preventStreams;

    #endregion

    #region Public Properties

    public string ZipComment
    {
      get
      {
        CheckIfDisposed();

        return m_endHeader.ZipComment;
      }
      set
      {
        CheckIfDisposed();
      }
    }

    public string DefaultDecryptionPassword
    {
      get
      {
        return m_defaultDecryptionPassword;
      }
      set
      {
        m_defaultDecryptionPassword = value;
      }
    }
    public string DefaultEncryptionPassword
    {
      get
      {
        return m_defaultEncryptionPassword;
      }
      set
      {
        m_defaultEncryptionPassword = value;
      }
    }

    public EncryptionMethod DefaultEncryptionMethod
    {
      get
      {
        return m_defaultEncryptionMethod;
      }
      set
      {
        // Enum.IsDefined also rejects undefined numeric values cast to the enum.
        if( !Enum.IsDefined( typeof( EncryptionMethod ), value ) )
          throw new ArgumentException( "Unknown encryption method." );

        m_defaultEncryptionMethod = value;
      }
    }

    public int DefaultEncryptionStrength
    {
      get
      {
        return m_defaultEncryptionStrength;
      }
      set
      {
        switch( value )
        {
          case 128:
          case 192:
          case 256:
            m_defaultEncryptionStrength = value;
            break;

          default:
            throw new ArgumentException( "Invalid encryption strength. Possible values are 128, 192 and 256." );
        }
      }
    }

    public Xceed.Compression.CompressionMethod DefaultCompressionMethod
    {
      get
      {
        return m_defaultCompressionMethod;
      }
      set
      {
        // Deflate64, BZip2/BWT and PPMd each need their feature verified. Verification throws
        // before the field changes, so a refused method leaves the old default in place.
        if( value == CompressionMethod.Deflated64 )
          Licenser.VerifyLicense( FeatureID.Deflate64 );
        else if( value == CompressionMethod.BWT || value == CompressionMethod.BZip2 )
          Licenser.VerifyLicense( FeatureID.BZip2_BWT );
        else if( value == CompressionMethod.PPMd )
          Licenser.VerifyLicense( FeatureID.PPMd );

        m_defaultCompressionMethod = value;
      }
    }

    public Xceed.Compression.CompressionLevel DefaultCompressionLevel
    {
      get
      {
        return m_defaultCompressionLevel;
      }
      set
      {
        m_defaultCompressionLevel = value;
      }
    }

    public TextEncoding DefaultTextEncoding
    {
      get
      {
        return m_defaultTextEncoding;
      }

      set
      {
        m_defaultTextEncoding = value;
      }
    }

    public UnicodeUsagePolicy DefaultDefaultUnicodeUsagePolicy
    {
      get
      {
        return m_defaultDefaultUnicodeUsagePolicy;
      }

      set
      {
        m_defaultDefaultUnicodeUsagePolicy = value;
      }
    }

    public int FolderCount
    {
      get
      {
        CheckIfDisposed();

        return m_folderCount;
      }
    }

    public int FileCount
    {
      get
      {
        CheckIfDisposed();

        return m_fileCount;
      }
    }

    public long CompressedSizeTotal
    {
      get
      {
        CheckIfDisposed();

        return m_compressedSizeTotal;
      }
    }

    public long UncompressedSizeTotal
    {
      get
      {
        CheckIfDisposed();

        return m_uncompressedSizeTotal;
      }
    }

    public Dirtiness Dirty
    {
      get
      {
        CheckIfDisposed();

        return m_dirty;
      }
      set
      {
        CheckIfDisposed();

        m_dirty = value;
      }
    }

    public SfxPrefix SfxPrefix
    {
      get
      {
        CheckIfDisposed();

        return m_sfxPrefix;
      }
      set
      {
        CheckIfDisposed();

        // Opens an empty-events session and holds a reference around the swap. The early return
        // below still runs the finally, so the reference is always released.
        FileSystemEventsSession session = FileSystemEvents.Empty.CreateSession( this, null );

        AddReference();

        try
        {
          if( object.ReferenceEquals( m_sfxPrefix, value ) )
            return;

          // The old prefix is unhooked and its storage item marked Discarded before the new one is
          // hooked. SetSfxPrefix creates that item the first time a non-null prefix arrives.
          ClearSfxPrefix();
          SetSfxPrefix( value );

          // For a null value the item keeps the Discarded state set by ClearSfxPrefix, so asking
          // the storage to update it covers removing the prefix as well as replacing it.
          if( m_sfxPrefixStorageItem != null )
          {
            if( value != null )
              m_sfxPrefixStorageItem.State = StorageItemState.NeedUpdate;

            MainStorage.RequiresUpdate( m_sfxPrefixStorageItem );
          }
        }
        finally
        {
          ReleaseReference( session );
        }
      }
    }

    public long SplitSize
    {
      get
      {
        CheckIfDisposed();

        return m_splitSize;
      }
      set
      {
        // The feature check for a nonzero size runs before the disposed check. Zero means no
        // splitting, as tested by OpenWrite and CanSplit.
        if( value != 0 )
          Licenser.VerifyLicense( FeatureID.Spanning );

        CheckIfDisposed();

        if( value < 0 )
          ThrowException.ThrowArgumentOutOfRangeException( "SplitSize", value, "The split size cannot be less than zero." );

        m_splitSize = value;
      }
    }

    public SplitNameFormat SplitNameFormat
    {
      get
      {
        CheckIfDisposed();

        return m_splitNameFormat;
      }
      set
      {
        CheckIfDisposed();

        if( !Enum.IsDefined( typeof( SplitNameFormat ), value ) )
          throw new ArgumentException( "Unknown split name format value.", "SplitNameFormat" );

        m_splitNameFormat = value;
      }
    }

    public bool AllowSpanning
    {
      get
      {
        CheckIfDisposed();

        return m_allowSpanning;
      }
      set
      {
        if( value )
          Licenser.VerifyLicense( FeatureID.Spanning );

        CheckIfDisposed();

        m_allowSpanning = value;
      }
    }

    public AbstractFile CurrentZipFile
    {
      get
      {
        CheckIfDisposed();

        return m_currentFile;
      }
    }

    /// <summary>
    /// The disk currently open. LastDiskNumber instead comes from the end header, which sits on the
    /// final disk of the set.
    /// </summary>
    public uint CurrentDiskNumber
    {
      get
      {
        CheckIfDisposed();

        return m_currentDisk;
      }
    }

    public AbstractFile LastZipFile
    {
      get
      {
        CheckIfDisposed();

        return m_zipFile;
      }
    }

    public uint LastDiskNumber
    {
      get
      {
        CheckIfDisposed();

        if( m_endHeader == null )
          return uint.MaxValue;

        return m_endHeader.DiskNumber;
      }
    }

    public static ExtraHeaderList AvailableExtraHeaders
    {
      get
      {
        return mg_availableExtraHeaders;
      }
    }

    public static ExtraHeaderList DefaultExtraHeaders
    {
      get
      {
        // The list is static, so if extra headers are not allowed it is emptied for every handler
        // the first time it is read, and stays empty.
        if( ( mg_defaultExtraHeaders.Count > 0 ) && !Licenser.AllowExtraHeaders )
          mg_defaultExtraHeaders.Clear();

        return mg_defaultExtraHeaders;
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Every AddRef and Release variant collapses onto the same base reference count; the session
    /// and stream arguments are not used.
    /// </summary>
    public void AddRef( FileSystemEventsSession session )
    {
      AddReference();
    }

    public void AddRefModify( FileSystemEventsSession session )
    {
      AddRef( session );
    }

    public void AddRefStream( FileSystemEventsSession session )
    {
      AddRef( session );
    }

    public void Release( FileSystemEventsSession session )
    {
      ReleaseReference();
    }

    public void ReleaseModify( FileSystemEventsSession session )
    {
      Release( session );
    }

    public void ReleaseStream( FileSystemEventsSession session, Stream stream )
    {
      Release( session );
    }

    /// <summary>
    /// A non-reentrant flag. Each call must be matched by exactly one AllowStreams, which
    /// ChangeDisk does in a finally block.
    /// </summary>
    public void PreventStreams()
    {
      if( m_preventStreams )
        throw new FileSystemInternalException( "An attempt was made to lock the ZipHandler when it is already locked." );

      m_preventStreams = true;
    }

    public void AllowStreams( bool reading )
    {
      // Throws unless PreventStreams came first.
      if( !m_preventStreams )
        throw new FileSystemInternalException( "An attempt was made to unlock the ZipHandler when it is already unlocked." );

      try
      {

      }
      finally
      {
        m_preventStreams = false;
      }
    }

    public Stream RawOpenRead( FileSystemEventsSession session )
    {
      // The stream reference is taken before opening, so the catch block must release it if
      // opening fails.
      AddRefStream( session );

      Stream stream = null;

      try
      {
        // With no idle stream, a new one is opened on the in-memory copy if one exists, otherwise
        // on the current part. An idle stream is instead rewound to offset 0 for reuse.
        if( m_cachedStreams.Count == 0 )
        {
          if( m_cachedFile != null )
            stream = m_cachedFile.OpenRead( session.Events, session.UserData );
          else
            stream = CurrentZipFile.OpenRead( session.Events, session.UserData );
        }
        else
        {
          stream = m_cachedStreams.Pop();
          stream.Seek( 0, SeekOrigin.Begin );
        }
      }
      catch
      {
        ReleaseStream( session, stream );

        throw;
      }

      // Only reached on success, so failed opens never enter the busy list.
      m_busyStreams.Add( stream );

      return stream;
    }

    public void OnReadingCentralDirectory( AbstractFile zipFile )
    {
      // If the file cannot report its size or time, the error is swallowed and the earlier values
      // stay.
      try
      {
        m_lastSize = zipFile.Size;
        m_lastWriteTime = zipFile.LastWriteDateTime;
      }
      catch
      {
      }
    }

    public AbstractFile OpenWrite( FileSystemEventsSession session, AbstractFile file )
    {
      // A new archive has no end header yet. It gets an empty one, no selected disk, a size of 0
      // and the zip's current write time.
      if( m_endHeader == null )
      {
        m_endHeader = new EndHeader();
        m_currentDisk = uint.MaxValue;

        try
        {
          m_lastSize = 0;
          m_lastWriteTime = m_zipFile.LastWriteDateTime;
        }
        catch
        {
        }
      }

      // Splitting applies when a split size is set, or when the existing archive already ends past
      // disk 0. For example, SplitSize 0 with CurrentDiskNumber 2 gives true, while
      // CurrentDiskNumber MaxValue (no archive yet) gives false.
      bool spanning = ( SplitSize > 0 ) || ( CurrentDiskNumber > 0 && CurrentDiskNumber != uint.MaxValue );

      // The write works on a new end header built from the previous one.
      m_endHeader = new EndHeader( m_endHeader );

      if( spanning )
      {
        m_activeSplitNameFormat = m_splitNameFormat;

        // The user's naming format becomes active, and the session is asked for disk 0. The cast
        // gives null for non-zip sessions, and ChangeDisk then raises no event.
        ChangeDisk( session as ZipEventsSession, 0, DiskRequiredReason.Updating );
      }
      else
      {
        // Without splitting, output goes straight to the given file, treated as disk 0.
        m_currentFile = file;
        m_currentDisk = 0;
      }

      return m_currentFile;
    }

    public void ChangeDisk( ZipEventsSession session, uint diskNumber, DiskRequiredReason reason )
    {
      // Streams stay blocked until the finally block restores them, whether the call succeeds or
      // throws.
      PreventStreams();

      try
      {
        DiskRequiredAction action = DiskRequiredAction.Fail;

        // The default action is Continue only when a split naming format is active, or when
        // updating disk 0. Otherwise it is Fail, so unless a handler changes it the call throws.
        if( ( m_activeSplitNameFormat != SplitNameFormat.None ) ||
            ( reason == DiskRequiredReason.Updating && CurrentDiskNumber == 0 ) )
            action = DiskRequiredAction.Continue;

        // The event gets the proposed part file from GetSplitFile, a 1-based disk number
        // (diskNumber 0 is reported as 1), and the current split size.
        DiskRequiredEventArgs e = new DiskRequiredEventArgs( reason,
                                                             GetSplitFile( LastZipFile, LastDiskNumber, diskNumber, m_activeSplitNameFormat ),
                                                             ( int )( diskNumber + 1 ),
                                                             SplitSize,
                                                             action );

        while( true )
        {
          if( session != null )
            session.OnDiskRequired( e );

          if( e.Action == DiskRequiredAction.Fail )
            throw new ZipIOException( "The required disk was not inserted or the required zip file part was not provided." );

          // The handler may change the split size, and the new value is adopted.
          if( e.SplitSize != m_splitSize )
            m_splitSize = e.SplitSize;

          // For reading, the proposed file must exist. For updating or deleting, any file is
          // accepted.
          if( reason != DiskRequiredReason.Reading || e.ZipFile.Exists )
          {
            m_currentFile = e.ZipFile;
            // Points the base storage at the new part as well.
            MainFile = e.ZipFile;
            m_currentDisk = diskNumber;
            break;
          }

          // A missing part for reading re-raises the event with Fail, giving the handler another
          // chance. With no session, the next pass throws.
          e.Action = DiskRequiredAction.Fail;
        }
      }
      finally
      {
        AllowStreams( reason == DiskRequiredReason.Reading );
      }
    }

    public ZipItemHandlerToken GetItemToken( string fullName )
    {
      // The item is looked up without creating it; the 'as' cast yields null for anything that is
      // not a ZipItemHandler.
      return new ZipItemHandlerToken( GetItem( fullName, false ) as ZipItemHandler );
    }

    /// <summary>
    /// A null result means no replacement exception is produced. File-system exceptions are only
    /// filled in place with the missing zip file or item, and public exceptions pass unchanged.
    /// NotSupportedException and any other exception are wrapped.
    /// </summary>
    public static Exception PrepareException( Exception exception, FileSystemItem item, AbstractFile zipFile )
    {
      FileSystemException fse = exception as FileSystemException;

      if( fse != null )
      {
        ZipException ze = exception as ZipException;

        if( ze != null )
        {
          if( ze.ZipFile == null )
            ze.ZipFile = zipFile;
        }
        else if( fse.Item == null )
        {
          fse.Item = item;
        }

        return null;
      }

      if( exception is NotSupportedException )
        return new FileSystemNotSupportedException( item, exception );

      if( ExceptionFilter.IsPublicException( exception ) )
        return null;

      return new FileSystemInternalException( item, exception );
    }

    public static ZipHandler GetZipHandler( FileSystemEventsSession session, AbstractFile zipFile )
    {
      if( zipFile == null )
        throw new ArgumentNullException( "zipFile" );

      // May replace zipFile with the highest-numbered part of a split set, and that part then
      // becomes the table key.
      SplitNameFormat nameFormat = DeduceSplitNameFormat( ref zipFile );

      object key = zipFile;

      lock( mg_zipHandlerTable.SyncRoot )
      {
        if( mg_zipHandlerTable.Contains( key ) )
        {
          ZipHandler handler = ( ZipHandler )mg_zipHandlerTable[ key ];

          // An existing handler only gains a reference and is not refreshed again.
          handler.AddHandlerReference();

          return handler;
        }

        ZipHandler newHandler = new ZipHandler( session, zipFile, nameFormat );
        mg_zipHandlerTable.Add( key, newHandler );

        // If the first load fails, the handler is removed and disposed before rethrowing, so the
        // table never keeps a half-loaded handler.
        try
        {
          newHandler.Refresh( session );
        }
        catch
        {
          mg_zipHandlerTable.Remove( key );
          newHandler.Dispose();
          throw;
        }

        return newHandler;
      }
    }

    /// <summary>
    /// Adds a reference to a handler already in the table. It throws if its LastZipFile is not a
    /// key, but does not check that the stored value is this handler.
    /// </summary>
    public static ZipHandler GetZipHandler( ZipHandler handler )
    {
      if( handler == null )
        throw new ArgumentNullException( "handler" );

      object key = handler.LastZipFile;

      lock( mg_zipHandlerTable.SyncRoot )
      {
        if( !mg_zipHandlerTable.Contains( key ) )
          throw new FileSystemInternalException( "Missing ZipHandler in main table." );

        handler.AddHandlerReference();

        return handler;
      }
    }

    /// <summary>
    /// Rekeys the table after the handler's file changes; the old key must map to this very
    /// handler. Flush calls it when the last part keeps its own name.
    /// </summary>
    public static void UpdateZipHandlerKey( ZipHandler handler, AbstractFile oldZipFile, AbstractFile newZipFile )
    {
      if( handler == null )
        throw new ArgumentNullException( "handler" );

      if( oldZipFile == null )
        throw new ArgumentNullException( "oldZipFile" );

      if( newZipFile == null )
        throw new ArgumentNullException( "newZipFile" );

      object key = oldZipFile;

      lock( mg_zipHandlerTable.SyncRoot )
      {
        if( !mg_zipHandlerTable.Contains( key ) )
          throw new FileSystemInternalException( "Missing ZipHandler in main table." );

        ZipHandler oldHandler = ( ZipHandler )mg_zipHandlerTable[ key ];

        if( oldHandler != handler )
          throw new FileSystemInternalException( "Invalid ZipHandler in main table." );

        mg_zipHandlerTable.Remove( key );

        key = newZipFile;

        mg_zipHandlerTable.Add( key, handler );
      }
    }

    public static void RemoveZipHandler( ZipHandler handler )
    {
      if( handler == null )
        throw new ArgumentNullException( "handler" );

      // A handler that is already disposed is ignored, because it has already been removed from
      // the table.
      if( handler.m_disposed )
        return;

      object key = handler.LastZipFile;

      lock( mg_zipHandlerTable.SyncRoot )
      {
        if( !mg_zipHandlerTable.Contains( key ) )
          throw new FileSystemInternalException( "Missing ZipHandler in main table." );

        ZipHandler oldHandler = ( ZipHandler )mg_zipHandlerTable[ key ];

        if( oldHandler != handler )
          throw new FileSystemInternalException( "Invalid ZipHandler in main table." );

        // Each call drops one reference; only the last one removes the handler and disposes it,
        // under the lock.
        if( handler.ReleaseHandlerReference() )
        {
          mg_zipHandlerTable.Remove( key );
          handler.Dispose();
        }
      }
    }

    public static string GetParentFullName( string fullName )
    {
      try
      {
        // With a backslash separator, "\a\b\" trims to "\a\b", whose directory is "\a", so the
        // result is "\a\". Likewise "\a\" gives "\".
        string s = Path.GetDirectoryName( fullName.TrimEnd( Path.DirectorySeparatorChar ) );
        string s0 = s.TrimEnd( Path.DirectorySeparatorChar );
        return s0 + ( ( Path.DirectorySeparatorChar ) );
      }
      catch( PathTooLongException ex )
      {
        throw new FileSystemIOException( "The parent's full name is too long for item : " + fullName, null, ex );
      }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Factory overrides that the base handler calls to build the zip-specific storage and item
    /// handlers. The root item is named with a single backslash.
    /// </summary>
    protected override Storage CreateStorage( AbstractFile file )
    {
      return new ZipStorage( this, file );
    }

    protected override StorageItemHandler CreateItemHandler( StorageItem item )
    {
      return new ZipItemHandler( this, ( ItemHeader )item );
    }

    protected override StorageItemHandler CreateItemHandler( string fullName, bool exists )
    {
      return new ZipItemHandler( this, fullName, exists );
    }

    protected override StorageItemHandler CreateRootItemHandler()
    {
      return new ZipItemHandler( this, "\\" );
    }

    public override void RenameItem( StorageItemHandler itemHandler, string currentFullName, string newFullName )
    {
      base.RenameItem( itemHandler, currentFullName, newFullName );
    }

    protected override Stream OnPreparingRefreshStream( FileSystemEventsSession session, FileShare share, Stream stream )
    {
      stream = base.OnPreparingRefreshStream( session, share, stream );

      // Wraps the base stream in a ZipRefreshStream bound to the main storage, with a BinaryReader
      // over the wrapper itself, so header parsing during refresh reads through the wrapper.
      ZipRefreshStream zipStream = new ZipRefreshStream( session, ( ZipStorage )MainStorage, stream, false );
      zipStream.BinaryReader = new BinaryReader( zipStream );

      return zipStream;
    }

    #endregion

    #region Properties

    public override bool CanSplit
    {
      get
      {
        // False only when there is no split size, spanning is off, and the archive is single-disk
        // (last disk 0) or not written yet (MaxValue). An existing archive ending on disk 3 can
        // split even with SplitSize 0.
        if( ( ( m_splitSize <= 0 ) && !m_allowSpanning ) &&
            ( LastDiskNumber == 0 || LastDiskNumber == uint.MaxValue ) )
          return false;

        return true;
      }
    }

    #endregion

    #region Private

    public void Flush( FileSystemEventsSession session, Stream stream )
    {
      CheckIfDisposed();

      ZipEventsSession zipSession = session as ZipEventsSession;

      try
      {
        // This only sets up the byte total for progress reporting before the write.
        MoveFilesToKeep( session );

        // Saved before writing, because the write replaces the end header and its disk number. The
        // deletion step below needs the old last disk and the old naming format.
        uint previousDiskNumber = LastDiskNumber;
        SplitNameFormat previousSplitFormat = m_activeSplitNameFormat;

        m_activeSplitNameFormat = m_splitNameFormat;

        BinaryWriter writer = new BinaryWriter( stream );

        try
        {
          WriteZipToStream( session, writer );
        }
        finally
        {
          // Closing the BinaryWriter also closes the output stream it was given.
          writer.Close();
        }

        // With these two formats the last part was written under a numbered name and is moved over
        // the archive's own name, replacing it. Other formats keep the part's name, which becomes
        // the table key and the new m_zipFile.
        if( ( SplitNameFormat == SplitNameFormat.PkZip ) ||
            ( SplitNameFormat == SplitNameFormat.WinZip ) )
        {
          m_currentFile.MoveTo( m_zipFile, true );
          m_currentFile = m_zipFile;
        }
        else
        {
          UpdateZipHandlerKey( this, m_zipFile, m_currentFile );
          m_zipFile = m_currentFile;
        }

        // If the new set is shorter than the old one, the extra parts are requested with the old
        // naming format and deleted. For example, an old last disk 4 and a new last disk 1 delete
        // disks 2, 3 and 4. Failures are swallowed, and the user's format is restored in the
        // finally block.
        if( LastDiskNumber < previousDiskNumber && previousDiskNumber != uint.MaxValue )
        {
          m_activeSplitNameFormat = previousSplitFormat;

          try
          {
            for( uint diskNumber = LastDiskNumber + 1; diskNumber <= previousDiskNumber; ++diskNumber )
            {
              ChangeDisk( zipSession, diskNumber, DiskRequiredReason.Deleting );

              try
              {
                m_currentFile.Delete();
              }
              catch
              {
              }
            }
          }
          catch
          {
          }
          finally
          {
            m_activeSplitNameFormat = m_splitNameFormat;
          }
        }
      }
      catch( FileSystemIOException ex )
      {
        throw new ZipIOException( m_zipFile, ex );
      }
      catch( IOException ex )
      {
        throw new ZipIOException( m_zipFile, ex );
      }
    }

    protected override void ResetContents()
    {
      // The end header, the selected disk and the prefix are cleared before the base reset
      // discards the items.
      m_endHeader = null;
      m_currentDisk = uint.MaxValue;
      ClearSfxPrefix();

      base.ResetContents();
    }

    /// <summary>
    /// Detects a split set from sibling file names and can redirect zipFile to its last part. For
    /// "backup.zip": "backup.z01" means WinZip and "backup.zip.z01" means PkZip. If only
    /// "backup.z02" exists, the remaining format is returned. Because "ip" does not parse as a
    /// number, the file counts as the first part, and the "backup.z*" file with the highest number,
    /// say "backup.z05" (5), replaces zipFile. For "backup.z03", "03" parses, so zipFile is kept.
    /// </summary>
    private static SplitNameFormat DeduceSplitNameFormat( ref AbstractFile zipFile )
    {
      string name = Path.GetFileNameWithoutExtension( zipFile.Name );
      string extension = Path.GetExtension( zipFile.Name );

      if( extension.Length > 1 )
      {
        AbstractFolder folder = zipFile.ParentFolder;

        if( folder.GetFile( name + extension.Substring( 0, 2 ) + "01" ).Exists )
          return SplitNameFormat.WinZip;

        if( folder.GetFile( zipFile.Name + extension.Substring( 0, 2 ) + "01" ).Exists )
          return SplitNameFormat.PkZip;

        AbstractFile nextDisk = folder.GetFile( name + extension.Substring( 0, 2 ) + "02" );

        if( nextDisk.Exists )
        {
          bool lastPart = true;

          try
          {
            int.Parse( extension.Substring( 2 ) );
            lastPart = false;
          }
          catch
          {
          }

          if( lastPart )
          {
            AbstractFile[] files = folder.GetFiles( false, name + extension.Substring( 0, 2 ) + "*" );

            int number = 2;
            AbstractFile lastPartCandidate = nextDisk;

            foreach( AbstractFile f in files )
            {
              try
              {
                // Parses the digits after "name" plus the two extension characters. Names like
                // "backup.zip" fail to parse and are skipped.
                int partNumber = int.Parse( f.Name.Substring( name.Length + 2 ) );

                if( partNumber > number )
                {
                  number = partNumber;

                  lastPartCandidate = f;
                }
              }
              catch
              {
              }
            }

            zipFile = lastPartCandidate;
          }

          return SplitNameFormat.XceedZipActiveX;
        }
      }

      return SplitNameFormat.None;
    }

    internal EndHeader ReadEndHeader( BinaryReader reader, ZipStream stream )
    {
      CheckIfDisposed();

      if( reader == null )
        throw new ArgumentNullException( "reader" );
      if( stream == null )
        throw new ArgumentNullException( "stream" );
      if( !stream.CanRead )
        throw new ArgumentException( "The stream must be readable.", "stream" );
      if( !stream.CanSeek )
        throw new ArgumentException( "The stream must be seekable.", "stream" );

      try
      {
        // The end header is the last record, so the search runs backward from the end of the
        // stream.
        stream.Seek( 0, SeekOrigin.End );

        StreamSearcher searcher = new StreamSearcher( stream );

        if( !searcher.ReverseFind( EndHeader.Signature ) )
          throw new InvalidZipStructureException( "The zip end header signature could not be found in the zip file.", m_zipFile );

        // Parses the header at the position the search leaves, and the current disk becomes the
        // one named in the header.
        m_endHeader = new EndHeader( reader );

        m_currentDisk = m_endHeader.DiskNumber;

        if( m_endHeader.Zip64Format )
        {
          Licenser.VerifyLicense( FeatureID.Zip64 );

          // A Zip64 flag without a locator found leaves the classic header values as they are.
          if( searcher.ReverseFind( Zip64EndLocator.Signature, true ) )
          {
            m_endHeader.ReadZip64EndLocator( reader );

            if( m_endHeader.Zip64Format )
            {
              // The Zip64 end header may sit on an earlier disk, which is requested for reading
              // first.
              if( m_endHeader.DiskNumber != m_endHeader.Zip64EndHeaderDiskNumber )
                stream.ChangeDisk( m_endHeader.Zip64EndHeaderDiskNumber, DiskRequiredReason.Reading );

              stream.Seek( m_endHeader.Zip64EndHeaderOffset, SeekOrigin.Begin );

              byte[] temp = reader.ReadBytes( 4 );

              // Fewer than 4 bytes means the offset pointed at or past the end of the stream.
              if( temp.Length != 4 )
                throw new InvalidZipStructureException( "Could not find a Zip64 End Header where one was expected.", m_zipFile );

              if( BitConverter.ToInt32( temp, 0 ) != Zip64EndHeader.Signature )
                throw new InvalidZipStructureException( "Could not find a Zip64 End Header where one was expected.", m_zipFile );

              m_endHeader.ReadZip64EndHeader( reader );
            }
          }
        }

        return m_endHeader;
      }
      catch( FileSystemIOException ex )
      {
        throw new ZipIOException( m_zipFile, ex );
      }
      catch( IOException ex )
      {
        throw new ZipIOException( m_zipFile, ex );
      }
    }

    /// <summary>
    /// Only sets the session's byte total, and only when the session is a zip session whose events
    /// ask for content byte progress. No data is moved here.
    /// </summary>
    private void MoveFilesToKeep( FileSystemEventsSession session )
    {
      ZipEventsSession zipSession = session as ZipEventsSession;

      if( zipSession != null )
      {
        if( !zipSession.Events.WantsGatheringZipContentByteProgression )
          return;

        long totalBytes = CountBytesToKeep();

        zipSession.InitializeTotalBytes( totalBytes );
      }
    }

    /// <summary>
    /// Sums compressed sizes of existing files only; folders add nothing. This differs from
    /// CalculateTotals, which also counts persistent folders.
    /// </summary>
    private long CountBytesToKeep()
    {
      long totalBytes = 0;

      foreach( ZipItemHandler itemHandler in this.ItemHandlers )
      {
        if( !itemHandler.Exists || itemHandler.IsFolder )
          continue;

        totalBytes += itemHandler.CompressedSize;
      }

      return totalBytes;
    }

    private void WriteZipToStream( FileSystemEventsSession session, BinaryWriter writer )
    {
      CheckIfDisposed();

      if( writer == null )
        throw new ArgumentNullException( "writer" );

      m_folderCount = 0;
      m_fileCount = 0;
      m_compressedSizeTotal = 0;
      m_uncompressedSizeTotal = 0;

      ZipEventsSession zipSession = session as ZipEventsSession;

      try
      {
        // Progress totals are set before any bytes are written.
        if( zipSession != null )
        {
          long totalItems, totalBytes;
          CalculateTotals( out totalItems, out totalBytes );

          zipSession.InitializeTotalItems( totalItems );
          zipSession.InitializeTotalBytes( totalBytes );
        }

        // A spanning signature starts the output whenever spanning is allowed or a split size is
        // set.
        bool hasSpanned = AllowSpanning || SplitSize > 0;

        if( hasSpanned )
          writer.Write( EndHeader.SpanningSignature );

        if( zipSession != null )
          zipSession.OnBuildingZipItemCompletion();

        if( m_endHeader == null )
        {
          m_endHeader = new EndHeader();
          m_currentDisk = 0;
        }

        // These fields are zeroed because each item's WriteCentralHeader receives m_endHeader and
        // fills them in as it writes.
        m_endHeader.CentralDirectoryOffset = 0;
        m_endHeader.CentralDirectorySize = 0;
        m_endHeader.CentralDiskNumber = 0;
        m_endHeader.CentralHeadersCurrentDisk = 0;
        m_endHeader.CentralHeadersTotal = 0;

        WriteCentralDirectory( writer );

        Stream currentDiskStream = writer.BaseStream;

        {
          m_endHeader.DiskNumber = CurrentDiskNumber;

          if( m_endHeader.Zip64Format )
          {
            Licenser.VerifyLicense( FeatureID.Zip64 );

            m_endHeader.Zip64EndHeaderDiskNumber = CurrentDiskNumber;
            m_endHeader.Zip64EndHeaderOffset = currentDiskStream.Position;
            m_endHeader.WriteZip64EndHeader( currentDiskStream );

            // If the header's disk no longer matches CurrentDiskNumber after writing, the write
            // crossed onto a new disk. The header is then rewritten at offset 0 of that disk, with
            // 0 entries on the disk, and must end exactly where the first attempt ended.
            if( m_endHeader.Zip64EndHeaderDiskNumber != CurrentDiskNumber )
            {
              m_endHeader.Zip64EndHeaderDiskNumber = CurrentDiskNumber;
              m_endHeader.CentralHeadersCurrentDisk = 0;
              m_endHeader.Zip64EndHeaderOffset = 0;

              long position = writer.BaseStream.Position;

              writer.Seek( 0, SeekOrigin.Begin );

              m_endHeader.WriteZip64EndHeader( currentDiskStream );

              if( m_endHeader.Zip64EndHeaderDiskNumber != CurrentDiskNumber || currentDiskStream.Position != position )
                throw new FileSystemInternalException( "The Zip64 ending header spanned on the last disk and could not be rewritten to the same position." );
            }
          }

          // The classic end header is written last, after any Zip64 records, using the same
          // cross-disk rewrite rule.
          m_endHeader.DiskNumber = CurrentDiskNumber;
          m_endHeader.Offset = currentDiskStream.Position;
          m_endHeader.WriteToStream( currentDiskStream );

          if( m_endHeader.DiskNumber != CurrentDiskNumber )
          {
            m_endHeader.DiskNumber = CurrentDiskNumber;
            m_endHeader.CentralHeadersCurrentDisk = 0;
            m_endHeader.Offset = 0;

            long position = writer.BaseStream.Position;

            writer.Seek( 0, SeekOrigin.Begin );

            m_endHeader.WriteToStream( currentDiskStream );

            if( m_endHeader.DiskNumber != CurrentDiskNumber || currentDiskStream.Position != position )
              throw new FileSystemInternalException( "The ending header spanned on the last disk and could not be rewritten to the same position." );
          }
        }
      }
      catch( FileSystemIOException ex )
      {
        throw new ZipIOException( m_zipFile, ex );
      }
      catch( IOException ex )
      {
        throw new ZipIOException( m_zipFile, ex );
      }
    }

    /// <summary>
    /// Counts existing files and persistent folders, adding the compressed size of each, including
    /// folders.
    /// </summary>
    private void CalculateTotals( out long totalItems, out long totalBytes )
    {
      totalItems = 0;
      totalBytes = 0;

      foreach( ZipItemHandler itemHandler in this.ItemHandlers )
      {
        if( !itemHandler.Exists )
          continue;

        if( itemHandler.IsFolder && !itemHandler.FolderPersistent )
          continue;

        totalItems += 1;
        totalBytes += itemHandler.CompressedSize;
      }
    }

    /// <summary>
    /// Uses the same filter as CalculateTotals, so the reported item total matches the headers
    /// written. Null handlers are skipped.
    /// </summary>
    private void WriteCentralDirectory( BinaryWriter writer )
    {
      if( writer == null )
        throw new ArgumentNullException( "writer" );

      foreach( ZipItemHandler itemHandler in this.ItemHandlers )
      {
        if( itemHandler == null || !itemHandler.Exists )
          continue;

        if( itemHandler.IsFolder && !itemHandler.FolderPersistent )
          continue;

        itemHandler.WriteCentralHeader( writer.BaseStream, m_endHeader );
      }
    }

    private void WriteSfxPrefix( IZipStream zipStream, Stream stream )
    {
      if( zipStream == null )
        throw new ArgumentNullException( "zipStream" );
      if( stream == null )
        throw new ArgumentNullException( "stream" );
      if( !stream.CanWrite )
        throw new ArgumentException( "The stream must be writable.", "stream" );

      // With no prefix nothing is written, but the arguments are still checked.
      if( m_sfxPrefix == null )
        return;

      // Breaking is disabled on the zip stream while the prefix is written and re-enabled in
      // finally, even if the write fails.
      zipStream.AllowBreak = false;

      try
      {
        m_sfxPrefix.WriteSfxPrefix( stream );
      }
      finally
      {
        zipStream.AllowBreak = true;
      }
    }

    /// <summary>
    /// Unsubscribing stops changes to the old prefix from flagging this archive. The storage item
    /// is kept, but marked Discarded.
    /// </summary>
    private void ClearSfxPrefix()
    {
      INotifyChanges notifier = m_sfxPrefix;

      if( notifier != null )
        notifier.Changed -= new ChangedEventHandler( this.SfxPrefixChanged );

      m_sfxPrefix = null;

      if( m_sfxPrefixStorageItem != null )
        m_sfxPrefixStorageItem.State = StorageItemState.Discarded;
    }

    /// <summary>
    /// Does not unhook the previous prefix, so callers call ClearSfxPrefix first, as the setter
    /// does. The storage item is created once and reused for later prefixes.
    /// </summary>
    internal void SetSfxPrefix( SfxPrefix prefix )
    {
      INotifyChanges notifier = prefix as INotifyChanges;

      if( notifier != null )
        notifier.Changed += new ChangedEventHandler( this.SfxPrefixChanged );

      m_sfxPrefix = prefix;

      if( ( prefix != null ) && ( m_sfxPrefixStorageItem == null ) )
        m_sfxPrefixStorageItem = new SfxPrefixStorageItem( this );
    }

    /// <summary>
    /// Uses the same reference bracket as the setter. The storage item exists here, because
    /// SetSfxPrefix creates it whenever it hooks a non-null prefix.
    /// </summary>
    private void SfxPrefixChanged( object sender, EventArgs e )
    {
      FileSystemEventsSession session = FileSystemEvents.Empty.CreateSession( this, null );

      AddReference();

      try
      {
        m_sfxPrefixStorageItem.State = StorageItemState.NeedUpdate;

        MainStorage.RequiresUpdate( m_sfxPrefixStorageItem );
      }
      finally
      {
        ReleaseReference( session );
      }
    }

    private AbstractFile GetSplitFile( AbstractFile zipFile, uint lastDiskNumber, uint currentDiskNumber, SplitNameFormat splitNameFormat )
    {
      if( splitNameFormat == SplitNameFormat.None )
        return zipFile;

      string name = Path.GetFileNameWithoutExtension( zipFile.Name );
      string extension = Path.GetExtension( zipFile.Name );

      if( ( extension == null ) || ( extension.Length < 2 ) )
        extension = ".zip";

      // Both disk numbers become 1-based. In the default unchecked context, the MaxValue "unknown"
      // marker wraps to 0, which the test below treats as unknown.
      ++currentDiskNumber;
      ++lastDiskNumber;

      // Under this format disk 1 always takes a ".zip" name; for "data.zip" the other disks become
      // "data.z02", "data.z03", and so on.
      if( currentDiskNumber == 1 && splitNameFormat == SplitNameFormat.XceedZipActiveX )
        name += ".zip";
      else
      {
        // Under PkZip or WinZip, the known last disk uses the archive's own name.
        if( lastDiskNumber != 0 && currentDiskNumber == lastDiskNumber )
          if( splitNameFormat == SplitNameFormat.PkZip || splitNameFormat == SplitNameFormat.WinZip )
            return zipFile;

        if( splitNameFormat == SplitNameFormat.PkZip )
        {
          // PkZip for "data.zip": disk 3 gives "data.zip.z03", and disks above 99 give
          // "data.zip.100". WinZip would give "data.z03".
          if( currentDiskNumber > 99 )
            name += extension + "." + currentDiskNumber.ToString( "D2" );
          else
            name += extension + extension.Substring( 0, 2 ) + currentDiskNumber.ToString( "D2" );
        }
        else
          name += extension.Substring( 0, 2 ) + currentDiskNumber.ToString( "D2" );
      }

      return zipFile.ParentFolder.GetFile( name );
    }

    private void AddHandlerReference()
    {
      // The checked context throws OverflowException instead of wrapping.
      m_referenceCount = checked( m_referenceCount + 1 );
    }

    private bool ReleaseHandlerReference()
    {
      if( m_referenceCount == 0 )
        throw new FileSystemInternalException( "Invalid ZipHandler reference count." );

      // Returns true when this release brings the count to zero; releasing at zero throws.
      return ( m_referenceCount = checked( m_referenceCount - 1 ) ) == 0;
    }

    private void PrepareForReading()
    {
      if( m_cachedFile == null )
      {
        Stream stream = null;

        // Exactly one idle stream is reused; any other count opens a new stream on the current
        // part.
        if( m_cachedStreams.Count == 1 )
          stream = m_cachedStreams.Pop();
        else
          stream = CurrentZipFile.OpenRead();

        // A seekable source is simply cached, and it returns before the try block, so it is not
        // closed.
        if( stream.CanSeek )
        {
          m_cachedStreams.Push( stream );
          return;
        }

        // A non-seekable source is copied in full into a new memory file, which is reopened for
        // reading and cached. On failure the memory file is deleted and cleared, so the next call
        // starts over.
        Stream tempStream = null;

        try
        {
          m_cachedFile = new MemoryFile();
          m_cachedFile.Create();

          tempStream = m_cachedFile.OpenWrite( true );

          if( !tempStream.CanSeek )
            throw new FileSystemNotSupportedException( "Files created in the TempFolder must provide seekable streams.", TempFolder );

          StreamCopy.Copy( stream, tempStream, -1 );

          tempStream.Close();
          tempStream = m_cachedFile.OpenRead();

          m_cachedStreams.Push( tempStream );
        }
        catch
        {
          if( tempStream != null )
            tempStream.Close();

          if( m_cachedFile != null )
          {
            if( m_cachedFile.Exists )
              m_cachedFile.Delete();

            m_cachedFile = null;
          }

          throw;
        }
        finally
        {
          // Closes the non-seekable source in both success and failure, since reads now come from
          // the copy.
          stream.Close();
        }
      }
      else
      {
        // With a memory copy already present, each call adds one more read stream on it.
        Stream stream = m_cachedFile.OpenRead();

        m_cachedStreams.Push( stream );
      }
    }

    #endregion

    #region Dispose

    public void Dispose()
    {
      Dispose( true );
      GC.SuppressFinalize( this );
    }

    ~ZipHandler()
    {
      Dispose( false );
    }

    /// <summary>
    /// Runs once. Cached streams are closed only on the Dispose path, because on the finalizer path
    /// they may already be finalized. Unhooking the prefix happens on both paths.
    /// </summary>
    private void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        ClearSfxPrefix();

        if( disposing && m_cachedStreams != null )
        {
          while( m_cachedStreams.Count > 0 )
            m_cachedStreams.Pop().Close();
        }

        m_cachedStreams = null;
        m_busyStreams = null;
        m_cachedFile = null;
        m_endHeader = null;

        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
        throw new ObjectDisposedException( "ZipHandler", "Cannot access a disposed object." );
    }

    #endregion

    /// <summary>
    /// Represents the self-extractor prefix as a storage item with an empty name, no data and a
    /// fixed key at offset 0 of disk 0. It is written but never read back, since ReadHeader throws.
    /// </summary>
    private class SfxPrefixStorageItem : StorageItem
    {
      public SfxPrefixStorageItem( ZipHandler handler )
        : base( new Key() )
      {
        if( handler == null )
          throw new ArgumentNullException( "handler" );

        this.Handler = handler;
        State = StorageItemState.UpToDate;
      }

      public ZipHandler Handler;

      /// <summary>
      /// Measures the prefix by writing it into a positioned wrapper over Stream.Null and taking
      /// the change in position. Without a prefix the size is 0.
      /// </summary>
      public override long CurrentHeaderSize
      {
        get
        {
          SfxPrefix prefix = Handler.SfxPrefix;

          if( prefix != null )
          {
            long size = 0;

            using( Stream stream = new PositionedStream( Stream.Null ) )
            {
              size = stream.Position;
              prefix.WriteSfxPrefix( stream );
              size = checked( stream.Position - size );
            }

            return size;
          }

          return 0;
        }
      }

      public override string FullName
      {
        get
        {
          return string.Empty;
        }
        set
        {
        }
      }

      public override bool RequiresUpdateOnMove
      {
        get
        {
          return false;
        }
      }

      /// <summary>
      /// Updating in place is allowed only when this is the storage's only item.
      /// </summary>
      public override bool AllowsUpdateInPlace
      {
        get
        {
          bool allow = false;

          Storage storage = this.Location.Storage;

          if( storage.Items.Count == 1 )
            allow = true;

          return allow;
        }
      }

      public override long ReadHeader( Stream source )
      {
        throw new NotSupportedException();
      }

      public override long SkipData( Stream source )
      {
        return 0;
      }

      public override long WriteHeader( Stream dest )
      {
        SfxPrefix prefix = Handler.SfxPrefix;

        // Marked up to date first, even when there is no prefix to write.
        State = StorageItemState.UpToDate;

        if( prefix != null )
        {
          // The destination's stream stack must contain an IZipStream, so WriteSfxPrefix can turn
          // breaking off on it.
          IZipStream zipStream = StreamStack.Find<IZipStream>( dest );

          if( zipStream == null )
            throw new ArgumentException( "stream must contain a IZipStream somewhere in the stack" );

          long headerSize = 0;

          headerSize = dest.Position;
          Handler.WriteSfxPrefix( zipStream, dest );
          headerSize = checked( dest.Position - headerSize );

          // The returned size is the one CurrentHeaderSize measures.
          headerSize = this.CurrentHeaderSize;

          return headerSize;
        }

        return 0;
      }

      /// <summary>
      /// The setters ignore their values, so the prefix always stays at offset 0 of disk 0.
      /// </summary>
      private new class Key : StorageKey
      {
        public override long Offset
        {
          get
          {
            return 0;
          }
          set
          {
          }
        }

        public override uint DiskNumber
        {
          get
          {
            return 0;
          }
          set
          {
          }
        }
      }
    }
  }
}
