/*
 * ZippedFolder exposes one folder inside a zip archive as an AbstractFolder, and ZipArchive is the
 * root folder that also exposes archive-wide settings. Each instance gets a ZipHandler from
 * ZipHandler.GetZipHandler and passes it back to RemoveZipHandler in its finalizer. Every parent,
 * child, file and root object made from an instance shares that same handler. Most members look up
 * the folder's entry by its separator-wrapped full name through GetItemToken, inside a using
 * block, so the token is disposed once the read or write is done. Failures are passed to
 * ZipHandler.PrepareException, which either supplies a replacement exception or lets the original
 * be rethrown. ZipArchive's BeginUpdate and EndUpdate hand sessions to the shared handler to batch
 * changes.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Xceed;
using Xceed.Utils;
using Xceed.Utils.Strings;
using Xceed.Utils.Storage;
using Xceed.Utils.Exceptions;
using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.Zip;
using Xceed.Zip.Sfx;

namespace Xceed.Zip
{
  /// <summary>
  /// A folder inside a zip archive, identified by a full name that starts and ends with the
  /// directory separator; the root is the separator alone.
  /// </summary>
  public class ZippedFolder : AbstractFolder
  {
    /// <summary>
    /// Obtained from ZipHandler.GetZipHandler and released in the finalizer; it is shared by every
    /// item made from this folder.
    /// </summary>
    internal ZipHandler m_zipHandler = null;
    /// <summary>
    /// The full name is the key passed to GetItemToken, for example "\docs\2\". It is the bare
    /// separator for the root, and the DoName setter replaces it after a successful rename.
    /// </summary>
    internal string m_fullName = string.Empty;

    #region Constructors

    /// <summary>
    /// Uses the empty event set and no user data, so no caller callbacks are raised while the
    /// handler is obtained.
    /// </summary>
    public ZippedFolder( AbstractFile zipFile, string folderName )
      : this( FileSystemEvents.Empty, null, zipFile, folderName )
    {
    }

    public ZippedFolder( FileSystemEvents events, object userData, AbstractFile zipFile, string folderName )
    {
      // The license is verified before any argument is checked, so an unlicensed call fails even
      // when its arguments are invalid.
      Licenser.VerifyLicense();

      if( events == null )
        throw new ArgumentNullException( "events" );

      if( zipFile == null )
        throw new ArgumentNullException( "zipFile" );

      if( folderName == null )
        throw new ArgumentNullException( "folderName" );

      // Only trailing whitespace is trimmed; leading spaces stay part of the name.
      folderName = folderName.TrimEnd();

      // Example: "   " is trimmed to "", which is rejected here. "docs  " becomes "docs" and goes
      // on.
      if( folderName.Length == 0 )
        throw new ArgumentException( "The folder name is empty or contains only whitespace.", "folderName" );

      // The invalid-character test runs on the trimmed name before either separator is normalized.
      if( folderName.IndexOfAny( InvalidChars ) != -1 )
        throw new ArgumentException( "The folder name contains invalid characters.", "folderName" );

      // Normalized form: with backslash as separator, "docs/2" becomes "\docs\2\".
      folderName = folderName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      // With backslash as the separator, "docs" becomes "\docs\" after the two checks below, and
      // "/" becomes "\" and is left as is.
      string separator = Path.DirectorySeparatorChar.ToString();

      // Together with the next check, this keeps the invariant that every full name starts and
      // ends with the separator, which DoGetFile and DoGetFolder rely on when they concatenate
      // child names.
      if( !folderName.StartsWith( separator ) )
        folderName = separator + folderName;

      if( !folderName.EndsWith( separator ) )
        folderName = folderName + separator;

      try
      {
        // The session is created with this object as its item while m_fullName is still empty,
        // because the name is assigned only after the handler is obtained.
        FileSystemEventsSession session = events.CreateSession( this, userData );
        m_zipHandler = ZipHandler.GetZipHandler( session, zipFile );
      }
      catch( Exception except )
      {
        // The zipFile overload is used because m_zipHandler is not yet set, and the one-argument
        // overload reads it.
        Exception prepared = this.PrepareException( except, zipFile );
        // PrepareException may return a replacement exception; null means the original is rethrown
        // with throw, keeping its stack trace.
        if( prepared != null )
          throw prepared;

        throw;
      }

      // The name and root flag are set only on success. If an exception escapes, the object keeps
      // an empty name and a null handler.
      m_fullName = folderName;
      // A name of length one is the bare separator, that is, the archive root.
      m_isRoot = ( folderName.Length == 1 );
    }

    /// <summary>
    /// Unlike the public constructor, fullName is not normalized; callers must already pass the
    /// separator-wrapped form.
    /// </summary>
    internal ZippedFolder( ZipHandler handler, string fullName )
    {
      // Items built internally must come from an existing handler. A null handler is rejected
      // before any reference to it is taken.
      if( handler == null )
        throw new ArgumentNullException( "handler" );

      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      // The handler is obtained through GetZipHandler, not stored directly, so that the
      // RemoveZipHandler call in the finalizer is balanced by this call, the same as for the
      // public constructor.
      m_zipHandler = ZipHandler.GetZipHandler( handler );
      m_fullName = fullName;
      m_isRoot = ( fullName.Length == 1 );
    }

    /// <summary>
    /// The handler is released only when the garbage collector finalizes this object, so the
    /// release does not happen at a predictable time.
    /// </summary>
    ~ZippedFolder()
    {
      // The handler is null when the constructor threw before it was assigned.
      if( m_zipHandler != null )
        ZipHandler.RemoveZipHandler( m_zipHandler );
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Virtual so ZipArchive can make both get and set always target the archive comment.
    /// </summary>
    public virtual string Comment
    {
      get
      {
        try
        {
          // The root folder reads and writes the archive comment; any other folder uses its own
          // entry comment.
          if( m_isRoot )
            return m_zipHandler.ZipComment;

          // For a non-root folder, the comment is read from the entry found under m_fullName. The
          // token is disposed as soon as the value is returned.
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.FileComment;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          if( m_isRoot )
          {
            m_zipHandler.ZipComment = value;
          }
          else
          {
            using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
            {
              token.ZipItemHandler.FileComment = value;
            }
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Reported one-based, with 0 used for the uint.MaxValue marker.
    /// </summary>
    public virtual int DiskNumber
    {
      get
      {
        try
        {
          uint diskNumber;

          // The root reports the archive's last disk.
          if( m_isRoot )
          {
            diskNumber = m_zipHandler.LastDiskNumber;
          }
          else
          {
            using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
            {
              diskNumber = token.ZipItemHandler.DiskNumber;
            }
          }

          // uint.MaxValue maps to 0; any other stored value is made one-based, so a stored 0 is
          // reported as 1.
          if( diskNumber == uint.MaxValue )
            return 0;

          // Example: a stored value of 2 is reported as 3.
          return ( int )diskNumber + 1;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Unlike most members here, neither accessor passes exceptions through PrepareException.
    /// Errors from GetItemToken or the header list reach the caller unchanged.
    /// </summary>
    public ExtraHeaders ExtraHeaders
    {
      get
      {
        // Starts from None and ORs in one flag per recognized header. An entry holding both
        // Unicode and FileTimes headers yields Unicode | FileTimes.
        ExtraHeaders headers = ExtraHeaders.None;

        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          foreach( ExtraHeader header in token.ZipItemHandler.ExtraHeaders )
          {
            switch( header.Signature )
            {
              // Only these three signatures are mapped to flags; other extra headers on the entry
              // are ignored.
              case 0x000A:
                headers |= ExtraHeaders.FileTimes;
                break;

              case 0x5455:
                headers |= ExtraHeaders.ExtendedTimeStamp;
                break;

              case 0x554E:
                headers |= ExtraHeaders.Unicode;
                break;
            }
          }
        }

        return headers;
      }
      set
      {
        // Per entry, only Unicode, FileTimes and ExtendedTimeStamp are accepted; the UTF-8 flags
        // are rejected here, though DefaultExtraHeaders allows them.
        if( ( value & ( ExtraHeaders.Unicode | ExtraHeaders.FileTimes | ExtraHeaders.ExtendedTimeStamp ) ) != value )
          throw new ArgumentException( "Unknown extra header flag.", "DefaultExtraHeaders" );

        // Example: Unicode | FileTimes passes the mask check above. A value that includes
        // UTF8Filename loses that bit when masked, no longer equals itself, and throws.
        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          try
          {
            ZipItemHandler itemHandler = token.ZipItemHandler;

            // Find looks headers up by signature. The result decides whether the Unicode header is
            // added or removed.
            ExtraHeader header = itemHandler.ExtraHeaders.Find( 0x554E );

            if( ( value & ExtraHeaders.Unicode ) == ExtraHeaders.Unicode )
            {
              // A header is added only when missing and removed only when present, and the archive
              // is marked dirty only when something changed.
              if( header == null )
              {
                itemHandler.ExtraHeaders.Add( new UnicodeExtraHeader() );
                m_zipHandler.Dirty = Dirtiness.Dirty;
              }
            }
            else if( header != null )
            {
              itemHandler.ExtraHeaders.Remove( header );
              m_zipHandler.Dirty = Dirtiness.Dirty;
            }

            // The same add-when-missing and remove-when-present rule applied to the FileTimes
            // header.
            header = itemHandler.ExtraHeaders.Find( 0x000A );

            if( ( value & ExtraHeaders.FileTimes ) == ExtraHeaders.FileTimes )
            {
              if( header == null )
              {
                itemHandler.ExtraHeaders.Add( new FileTimesExtraHeader() );
                m_zipHandler.Dirty = Dirtiness.Dirty;
              }
            }
            else if( header != null )
            {
              itemHandler.ExtraHeaders.Remove( header );
              m_zipHandler.Dirty = Dirtiness.Dirty;
            }

            // The same rule for the extended timestamp header. Afterwards the entry holds exactly
            // the three headers that value selects, and any other headers are untouched.
            header = itemHandler.ExtraHeaders.Find( 0x5455 );

            if( ( value & ExtraHeaders.ExtendedTimeStamp ) == ExtraHeaders.ExtendedTimeStamp )
            {
              if( header == null )
              {
                itemHandler.ExtraHeaders.Add( new ExtendedTimeStampExtraHeader() );
                m_zipHandler.Dirty = Dirtiness.Dirty;
              }
            }
            else if( header != null )
            {
              itemHandler.ExtraHeaders.Remove( header );
              m_zipHandler.Dirty = Dirtiness.Dirty;
            }
          }
          finally
          {
            // RequiresUpdate runs even when nothing changed or a step threw.
            m_zipHandler.RequiresUpdate();
          }
        }
      }
    }

    /// <summary>
    /// The host is the archive file that holds this folder, read from the handler's LastZipFile.
    /// </summary>
    public override AbstractFile HostFile
    {
      get
      {
        return m_zipHandler.LastZipFile;
      }
    }

    /// <summary>
    /// Reports the entry's encoding flag. There is no setter, so the encoding cannot be changed
    /// through this folder.
    /// </summary>
    public virtual TextEncoding TextEncoding
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            // The entry's language-encoding flag selects Unicode; otherwise the default encoding
            // is reported.
            return token.ZipItemHandler.LanguageEncoding ? TextEncoding.Unicode : TextEncoding.Default;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// A true UnicodeOnNonASCIIOnly flag on the entry reports NonASCIIOnly. A false flag reports
    /// Always.
    /// </summary>
    public virtual UnicodeUsagePolicy UnicodeUsagePolicy
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.UnicodeOnNonASCIIOnly ? UnicodeUsagePolicy.NonASCIIOnly : UnicodeUsagePolicy.Always;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    #endregion

    #region Protected Properties

    /// <summary>
    /// Derived from m_fullName on every read instead of being stored, so it follows renames.
    /// </summary>
    protected override string DoName
    {
      get
      {
        try
        {
          // The trailing separator is trimmed first so GetFileName returns the last segment:
          // "\docs\2\" gives "2". For the root the result is empty.
          return StringHelper.ReplaceNull( Path.GetFileName( m_fullName.TrimEnd( Path.DirectorySeparatorChar ) ) );
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      // Example: parent "\docs\" and value "3" give "\docs\3\". The trailing separator keeps the
      // folder-name invariant.
      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            // The new name is placed under the same parent and ends with the separator; value is
            // not validated here.
            string newFullName = token.ItemHandler.ParentFullName + value + Path.DirectorySeparatorChar;
            token.ItemHandler.RenameTo( newFullName );
            // m_fullName changes only after RenameTo succeeds, so a failed rename leaves this
            // object pointing at the old entry.
            m_fullName = newFullName;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Returns the separator-wrapped form, so "\docs\2\" is exposed with both separators.
    /// </summary>
    protected override string DoFullName
    {
      get
      {
        try
        {
          return m_fullName;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Attributes are read from and written to the entry. A setter call is passed straight to the
    /// entry handler.
    /// </summary>
    protected override FileAttributes DoAttributes
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.FileAttributes;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            token.ZipItemHandler.FileAttributes = value;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Declares whether DoCreationDateTime applies. Every folder except the root answers true.
    /// </summary>
    protected override bool DoHasCreationDateTime
    {
      get
      {
        // The root has no entry of its own, so the base copy logic skips its creation and access
        // times.
        if( DoIsRoot )
          return false;

        return true;
      }
    }

    /// <summary>
    /// Read from and written to the entry found by full name. No date validation happens here,
    /// because EnsureDateIsValid is overridden to do nothing.
    /// </summary>
    protected override DateTime DoCreationDateTime
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.CreationDateTime;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            token.ZipItemHandler.CreationDateTime = value;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// The getter has no MinValue filter. Only the setter ignores DateTime.MinValue.
    /// </summary>
    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.LastModifiedDateTime;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            // MinValue is ignored, which is what the base getter returns when a retry is declined,
            // so the entry is not stamped with it.
            if( value != DateTime.MinValue )
              token.ZipItemHandler.LastModifiedDateTime = value;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Same rule as DoHasCreationDateTime: the root reports no last-access time.
    /// </summary>
    protected override bool DoHasLastAccessDateTime
    {
      get
      {
        if( DoIsRoot )
          return false;

        return true;
      }
    }

    /// <summary>
    /// Access times are passed through to the entry handler unchanged in both directions.
    /// </summary>
    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ZipItemHandler.LastAccessDateTime;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            token.ZipItemHandler.LastAccessDateTime = value;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Each call builds a new object over the shared handler, so two calls never return the same
    /// instance.
    /// </summary>
    protected override AbstractFolder DoParentFolder
    {
      get
      {
        try
        {
          // The root has no parent.
          if( IsRoot )
            return null;

          // When the parent name has length one, the branch below returns a ZipArchive. Otherwise
          // the parent is a plain ZippedFolder over the same handler.
          string parentFullName = ZipHandler.GetParentFullName( m_fullName );

          // A parent of length one is the root, which is exposed as a ZipArchive so that
          // archive-level members apply.
          if( parentFullName.Length == 1 )
            return new ZipArchive( m_zipHandler );

          // The internal constructor is used because parentFullName is already separator-wrapped
          // and needs no normalization.
          return new ZippedFolder( m_zipHandler, parentFullName );
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Because ZipArchive derives from ZippedFolder, IsSameAs treats this result as the same as any
    /// root folder over the same handler.
    /// </summary>
    protected override AbstractFolder DoRootFolder
    {
      get
      {
        try
        {
          // Each call builds a new ZipArchive over the same handler.
          return new ZipArchive( m_zipHandler );
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Building a folder object never creates an entry, so this can be false until DoCreate runs.
    /// </summary>
    protected override bool DoExists
    {
      get
      {
        try
        {
          using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
          {
            return token.ItemHandler.Exists;
          }
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// The children come from the entry handler's list. Each child's IsFolder flag decides whether
    /// it becomes a ZippedFolder or a ZippedFile, and the order of that list is kept.
    /// </summary>
    protected override FileSystemItem[] DoGetChildItems( FileSystemEventsSession session )
    {
      try
      {
        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          List<StorageItemHandler> childHandlers = new List<StorageItemHandler>();
          // Each child is wrapped as a new folder or file object sharing this handler.
          token.ZipItemHandler.GetChildItems( childHandlers, true );

          // The list is sized to the child count because exactly one item is added per child
          // handler.
          List<FileSystemItem> items = new List<FileSystemItem>( childHandlers.Count );

          foreach( ZipItemHandler childHandler in childHandlers )
          {
            if( childHandler.IsFolder )
              items.Add( new ZippedFolder( m_zipHandler, childHandler.FullName ) );
            else
              items.Add( new ZippedFile( m_zipHandler, childHandler.FullName ) );
          }

          return items.ToArray();
        }
      }
      catch( Exception except )
      {
        Exception prepared = this.PrepareException( except );
        if( prepared != null )
          throw prepared;

        throw;
      }
    }

    /// <summary>
    /// Example: "\docs\" plus "a.txt" gives "\docs\a.txt". File names carry no trailing separator,
    /// unlike folder names.
    /// </summary>
    protected override AbstractFile DoGetFile( FileSystemEventsSession session, string fileName )
    {
      try
      {
        // m_fullName already ends with the separator, so simple concatenation forms the child
        // path; fileName is not validated here.
        return new ZippedFile( m_zipHandler, m_fullName + fileName );
      }
      catch( Exception except )
      {
        Exception prepared = this.PrepareException( except );
        if( prepared != null )
          throw prepared;

        throw;
      }
    }

    /// <summary>
    /// Example: "\docs\" plus "img" gives "\docs\img\", which keeps the folder invariant for the
    /// internal constructor.
    /// </summary>
    protected override AbstractFolder DoGetFolder( FileSystemEventsSession session, string folderName )
    {
      try
      {
        string fullName;

        // An empty name returns a new object for this same folder.
        if( folderName.Length == 0 )
          fullName = m_fullName;
        else
          fullName = m_fullName + folderName + Path.DirectorySeparatorChar;

        return new ZippedFolder( m_zipHandler, fullName );
      }
      catch( Exception except )
      {
        Exception prepared = this.PrepareException( except );
        if( prepared != null )
          throw prepared;

        throw;
      }
    }

    /// <summary>
    /// Creation goes through the shared handler. The entry is only added after both checks below
    /// pass.
    /// </summary>
    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      try
      {
        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          // The existence check comes first, so an existing item throws ItemAlreadyExistsException
          // even when its parent is missing.
          if( token.ItemHandler.Exists )
            throw new ItemAlreadyExistsException( this );

          // A missing parent is reported as an internal exception, not a user error, because the
          // message calls it unexpected.
          if( !ParentFolder.Exists )
            throw new FileSystemInternalException(
              "An unexpected attempt was made to create an item in a folder that does not exist.", this );

          token.ItemHandler.Create();
        }
      }
      catch( Exception except )
      {
        Exception prepared = this.PrepareException( except );
        if( prepared != null )
          throw prepared;

        throw;
      }
    }

    /// <summary>
    /// Removal goes through the entry handler of this folder. What happens to its children is up to
    /// that handler.
    /// </summary>
    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      try
      {
        using( ZipItemHandlerToken token = m_zipHandler.GetItemToken( m_fullName ) )
        {
          // Deleting a missing folder throws rather than being a no-op.
          if( !token.ItemHandler.Exists )
            throw new ItemDoesNotExistException( this );

          token.ItemHandler.Delete();
        }
      }
      catch( Exception except )
      {
        Exception prepared = this.PrepareException( except );
        if( prepared != null )
          throw prepared;

        throw;
      }
    }

    /// <summary>
    /// The refresh applies to the shared handler, so every item built over it sees the refreshed
    /// state, not just this folder.
    /// </summary>
    protected override void DoRefresh( FileSystemEventsSession session )
    {
      try
      {
        m_zipHandler.Refresh( session );
      }
      catch( Exception except )
      {
        Exception prepared = this.PrepareException( except );
        if( prepared != null )
          throw prepared;

        throw;
      }
    }

    /// <summary>
    /// AddRefStream is called before the try block, so ReleaseStream runs only when the reference
    /// was actually taken.
    /// </summary>
    protected override FileSystemItem ListCopyTo( FileSystemEventsSession session, bool replaceExistingFiles )
    {
      // The archive stream is referenced for the whole copy and released in finally, even when the
      // copy throws.
      m_zipHandler.AddRefStream( session );

      try
      {
        return base.ListCopyTo( session, replaceExistingFiles );
      }
      finally
      {
        m_zipHandler.ReleaseStream( session, null );
      }
    }

    /// <summary>
    /// Zip folders skip the base 1980–2107 date check.
    /// </summary>
    protected override void EnsureDateIsValid( DateTime value )
    {
    }

    /// <summary>
    /// Every path is treated as relative to this folder.
    /// </summary>
    protected override bool IsPathRooted( string path )
    {
      // Because of this, a path such as "\x" passed to base methods is resolved under this folder
      // instead of from the archive root.
      return false;
    }

    /// <summary>
    /// The comment is copied first and the base properties afterwards. Only a FileSystemException
    /// from the comment is ignored, and any other exception skips the base call.
    /// </summary>
    protected override void DoApplyPropertiesTo( FileSystemEventsSession session, FileSystemItem targetItem )
    {
      try
      {
        // Folders and files each get the comment through their own Comment property. Targets of
        // other types get only the base properties.
        ZippedFolder targetFolder = targetItem as ZippedFolder;

        if( targetFolder != null )
        {
          // A target that rejects the comment with FileSystemException still gets the base
          // properties applied afterwards.
          try
          {
            targetFolder.Comment = this.Comment;
          }
          catch( FileSystemException )
          {
          }
        }
        else
        {
          ZippedFile targetFile = targetItem as ZippedFile;

          if( targetFile != null )
          {
            try
            {
              targetFile.Comment = this.Comment;
            }
            catch( FileSystemException )
            {
            }
          }
        }
      }
      catch( Exception except )
      {
        Exception prepared = this.PrepareException( except );
        if( prepared != null )
          throw prepared;

        throw;
      }

      base.DoApplyPropertiesTo( session, targetItem );
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Only another ZippedFolder, including a ZipArchive, can match. A ZippedFile with the same
    /// name never does.
    /// </summary>
    public override bool IsSameAs( FileSystemItem target )
    {
      if( target == null )
        return false;

      // Example: a ZipArchive and a ZippedFolder named "\" that share one handler compare as the
      // same.
      ZippedFolder targetFolder = target as ZippedFolder;

      if( targetFolder == null )
        return false;

      // Items are the same only when they share the same handler instance and have equal full
      // names, compared case-sensitively.
      if( object.ReferenceEquals( m_zipHandler, targetFolder.m_zipHandler ) )
        return m_fullName == targetFolder.m_fullName;

      return false;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Tags the error with this folder and the handler's last zip file. It must not be used before
    /// m_zipHandler is assigned.
    /// </summary>
    private Exception PrepareException( Exception exception )
    {
      return ZipHandler.PrepareException( exception, this, m_zipHandler.LastZipFile );
    }

    /// <summary>
    /// Used only while the constructor is still obtaining the handler and the zip file is known
    /// only from the argument.
    /// </summary>
    private Exception PrepareException( Exception exception, AbstractFile zipFile )
    {
      return ZipHandler.PrepareException( exception, this, zipFile );
    }

    #endregion
  }

  public partial class ZipArchive : ZippedFolder, IBatchUpdateable
  {
    #region Constructors

    /// <summary>
    /// Delegates with the empty event set and no user data, as the folder constructor does.
    /// </summary>
    public ZipArchive( AbstractFile zipFile )
      : this( FileSystemEvents.Empty, null, zipFile )
    {
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Reads and writes the archive comment through the handler directly, never through an entry
    /// token.
    /// </summary>
    public override string Comment
    {
      get
      {
        try
        {
          // Always the archive comment, even though this object is also a folder.
          return m_zipHandler.ZipComment;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        // The length check counts characters; 65535 is the largest value the zip comment length
        // field holds.
        if( value.Length > 65535 )
          throw new ArgumentException( "The zip comment can not exceed 65535 characters." );

        // Example: a 65536-character value is rejected before the handler is touched, while 65535
        // characters are passed through.
        try
        {
          m_zipHandler.ZipComment = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// The archive-level password and encryption defaults that follow are stored on the shared
    /// handler, so every item built over that handler sees the same values.
    /// </summary>
    public virtual string DefaultDecryptionPassword
    {
      get
      {
        try
        {
          return m_zipHandler.DefaultDecryptionPassword;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.DefaultDecryptionPassword = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    public virtual string DefaultEncryptionPassword
    {
      get
      {
        try
        {
          return m_zipHandler.DefaultEncryptionPassword;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.DefaultEncryptionPassword = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// The method, strength, compression method and level defaults below are also kept on the
    /// handler. No values are range-checked here.
    /// </summary>
    public virtual EncryptionMethod DefaultEncryptionMethod
    {
      get
      {
        try
        {
          return m_zipHandler.DefaultEncryptionMethod;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.DefaultEncryptionMethod = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    public virtual int DefaultEncryptionStrength
    {
      get
      {
        try
        {
          return m_zipHandler.DefaultEncryptionStrength;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.DefaultEncryptionStrength = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    public virtual CompressionMethod DefaultCompressionMethod
    {
      get
      {
        try
        {
          return m_zipHandler.DefaultCompressionMethod;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.DefaultCompressionMethod = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    public virtual CompressionLevel DefaultCompressionLevel
    {
      get
      {
        try
        {
          return m_zipHandler.DefaultCompressionLevel;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.DefaultCompressionLevel = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Unlike the neighbouring properties, this one and the next do not pass exceptions through
    /// PrepareException.
    /// </summary>
    public virtual TextEncoding DefaultTextEncoding
    {
      get
      {
        return m_zipHandler.DefaultTextEncoding;
      }
      set
      {
        m_zipHandler.DefaultTextEncoding = value;
      }
    }

    /// <summary>
    /// Maps to the handler's DefaultDefaultUnicodeUsagePolicy property under its own name.
    /// </summary>
    public virtual UnicodeUsagePolicy DefaultUnicodeUsagePolicy
    {
      get
      {
        return m_zipHandler.DefaultDefaultUnicodeUsagePolicy;
      }
      set
      {
        m_zipHandler.DefaultDefaultUnicodeUsagePolicy = value;
      }
    }

    /// <summary>
    /// Returns the same handler value as HostFile.
    /// </summary>
    public AbstractFile ZipFile
    {
      get
      {
        try
        {
          return m_zipHandler.LastZipFile;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// The self-extractor prefix is held on the handler and forwarded in both directions.
    /// </summary>
    public SfxPrefix SfxPrefix
    {
      get
      {
        try
        {
          return m_zipHandler.SfxPrefix;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.SfxPrefix = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// The split size, name format and spanning flag that follow are forwarded to the handler
    /// without checks here.
    /// </summary>
    public long SplitSize
    {
      get
      {
        try
        {
          return m_zipHandler.SplitSize;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.SplitSize = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    public SplitNameFormat SplitNameFormat
    {
      get
      {
        try
        {
          return m_zipHandler.SplitNameFormat;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.SplitNameFormat = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    public bool AllowSpanning
    {
      get
      {
        try
        {
          return m_zipHandler.AllowSpanning;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.AllowSpanning = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Static and shared by all archives in the process.
    /// </summary>
    public static AbstractFolder DefaultTempFolder
    {
      get
      {
        return StorageHandler.DefaultTempFolder;
      }
      set
      {
        StorageHandler.DefaultTempFolder = value;
      }
    }

    /// <summary>
    /// A per-handler setting, as opposed to the static DefaultTempFolder above, which is kept on
    /// StorageHandler for the whole process.
    /// </summary>
    public AbstractFolder TempFolder
    {
      get
      {
        try
        {
          return m_zipHandler.TempFolder;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
      set
      {
        try
        {
          m_zipHandler.TempFolder = value;
        }
        catch( Exception except )
        {
          Exception prepared = this.PrepareException( except );
          if( prepared != null )
            throw prepared;

          throw;
        }
      }
    }

    /// <summary>
    /// Static: changes affect new entries in every archive, not just this one.
    /// </summary>
    public static ExtraHeaders DefaultExtraHeaders
    {
      // Recognizes five signatures, two more than the per-entry getter, so UTF-8 filename and
      // comment flags can be reported.
      get
      {
        ExtraHeaders headers = ExtraHeaders.None;

        foreach( ExtraHeader header in ZipHandler.DefaultExtraHeaders )
        {
          switch( header.Signature )
          {
            case 0x554E:
              headers |= ExtraHeaders.Unicode;
              break;

            case 0x000A:
              headers |= ExtraHeaders.FileTimes;
              break;

            case 0x5455:
              headers |= ExtraHeaders.ExtendedTimeStamp;
              break;

            case 0x7075:
              headers |= ExtraHeaders.UTF8Filename;
              break;

            case 0x6375:
              headers |= ExtraHeaders.UTF8Comment;
              break;
          }
        }

        return headers;
      }
      // Example: Unicode | UTF8Comment passes the mask. The Unicode header is added if missing,
      // the UTF-8 comment header likewise, and any FileTimes, ExtendedTimeStamp or UTF8Filename
      // headers present are removed.
      set
      {
        // Unlike the per-entry setter, the UTF-8 filename and comment flags are accepted here.
        if( ( value & ( ExtraHeaders.Unicode | ExtraHeaders.FileTimes | ExtraHeaders.ExtendedTimeStamp
          | ExtraHeaders.UTF8Filename | ExtraHeaders.UTF8Comment ) ) != value )
          throw new ArgumentException( "Unknown extra header flag.", "DefaultExtraHeaders" );

        // Each flag adds its header only when missing and removes it only when present, so setting
        // the same value twice changes nothing.
        ExtraHeader header = ZipHandler.DefaultExtraHeaders.Find( 0x554E );

        if( ( value & ExtraHeaders.Unicode ) == ExtraHeaders.Unicode )
        {
          if( header == null )
            ZipHandler.DefaultExtraHeaders.Add( new UnicodeExtraHeader() );
        }
        else if( header != null )
        {
          ZipHandler.DefaultExtraHeaders.Remove( header );
        }

        header = ZipHandler.DefaultExtraHeaders.Find( 0x000A );

        if( ( value & ExtraHeaders.FileTimes ) == ExtraHeaders.FileTimes )
        {
          if( header == null )
            ZipHandler.DefaultExtraHeaders.Add( new FileTimesExtraHeader() );
        }
        else if( header != null )
        {
          ZipHandler.DefaultExtraHeaders.Remove( header );
        }

        header = ZipHandler.DefaultExtraHeaders.Find( 0x5455 );

        if( ( value & ExtraHeaders.ExtendedTimeStamp ) == ExtraHeaders.ExtendedTimeStamp )
        {
          if( header == null )
            ZipHandler.DefaultExtraHeaders.Add( new ExtendedTimeStampExtraHeader() );
        }
        else if( header != null )
        {
          ZipHandler.DefaultExtraHeaders.Remove( header );
        }

        header = ZipHandler.DefaultExtraHeaders.Find( 0x7075 );

        if( ( value & ExtraHeaders.UTF8Filename ) == ExtraHeaders.UTF8Filename )
        {
          if( header == null )
            ZipHandler.DefaultExtraHeaders.Add( new UTF8FilenameExtraHeader() );
        }
        else if( header != null )
        {
          ZipHandler.DefaultExtraHeaders.Remove( header );
        }

        header = ZipHandler.DefaultExtraHeaders.Find( 0x6375 );

        if( ( value & ExtraHeaders.UTF8Comment ) == ExtraHeaders.UTF8Comment )
        {
          if( header == null )
            ZipHandler.DefaultExtraHeaders.Add( new UTF8CommentExtraHeader() );
        }
        else if( header != null )
        {
          ZipHandler.DefaultExtraHeaders.Remove( header );
        }
      }
    }

    #endregion

    #region IBatchUpdateable Members

    /// <summary>
    /// Must be paired with EndUpdate; each call hands the handler a new session.
    /// </summary>
    public void BeginUpdate()
    {
      // Uses the empty event set, so no caller callbacks are raised for the batch start.
      BeginUpdate( FileSystemEvents.Empty, null );
    }

    /// <summary>
    /// The session's CurrentItem is set to the archive before the handler's batch starts, so events
    /// raised during it refer to the archive.
    /// </summary>
    public void BeginUpdate( FileSystemEvents events, object userData )
    {
      if( events == null )
        throw new ArgumentNullException( "events" );

      try
      {
        FileSystemEventsSession session = events.CreateSession( this, userData );
        session.CurrentItem = this;
        m_zipHandler.BeginUpdate( session );
      }
      catch( Exception except )
      {
        Exception prepared = this.PrepareException( except );
        if( prepared != null )
          throw prepared;

        throw;
      }
    }

    /// <summary>
    /// Ends the batch with the empty event set and no user data.
    /// </summary>
    public void EndUpdate()
    {
      EndUpdate( FileSystemEvents.Empty, null );
    }

    /// <summary>
    /// A separate session is created here, so the end of a batch can use different events from its
    /// start.
    /// </summary>
    public void EndUpdate( FileSystemEvents events, object userData )
    {
      if( events == null )
        throw new ArgumentNullException( "events" );

      try
      {
        FileSystemEventsSession session = events.CreateSession( this, userData );
        session.CurrentItem = this;
        // Ends the batch started by BeginUpdate through the same shared handler.
        m_zipHandler.EndUpdate( session );
      }
      catch( Exception except )
      {
        Exception prepared = this.PrepareException( except );
        if( prepared != null )
          throw prepared;

        throw;
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// ZipArchive keeps its own copy because the ZippedFolder helpers are private. It likewise
    /// reports the handler's last zip file along with this archive.
    /// </summary>
    private Exception PrepareException( Exception except )
    {
      return ZipHandler.PrepareException( except, this, m_zipHandler.LastZipFile );
    }

    #endregion
  }
}
