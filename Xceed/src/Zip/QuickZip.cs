/*
 * Offers one-call static operations to list, add to, extract from and delete from a zip file on
 * disk, each built on a ZipArchive over a DiskFile. Most Zip and Unzip overloads only fill in
 * defaults and forward, ending in one full Zip or one full Unzip. Those methods store user
 * callbacks by name in the shared mg_quickZipCompression and subscribe static handlers to
 * ZipEvents; the handlers look the callbacks up again when events fire. GetZipContents, Zip and
 * Unzip clear that table first, and failures raised as FileSystemException are rethrown wrapped in
 * QuickZipException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.FileSystem.Quick;
using Xceed.Zip.Sfx;
namespace Xceed.Zip
{

  public static class QuickZip
  {
    /// <summary>
    /// Set by each Zip and Unzip run and read by OnItemProgression to pass on an abort request;
    /// every call shares it.
    /// </summary>
    private static MultipleItemListFolder mg_multipleItemListFolder = null;
    /// <summary>
    /// Created once and reused by every call. It holds the callback table plus the helpers that
    /// list items and build copy lists.
    /// </summary>
    private static QuickZipCompression mg_quickZipCompression= new QuickZipCompression();

    #region Related to GetZipContents

    /// <summary>
    /// Forwards with an empty password and recursion on.
    /// </summary>
    public static QuickZipItem[] GetZipContents( string zipFileName, params string[] fileMasks )
    {
      return GetZipContents( zipFileName, string.Empty, true, fileMasks );
    }

    /// <summary>
    /// Forwards with an empty password and the caller's choice of recursion.
    /// </summary>
    public static QuickZipItem[] GetZipContents( string zipFileName,
      bool recursive, params string[] fileMasks)
    {
      return GetZipContents( zipFileName, string.Empty, recursive, fileMasks );
    }

    /// <summary>
    /// Lists the archive items that match fileMasks, as QuickZipItem objects. A null argument or a
    /// missing file throws ArgumentNullException or ArgumentException, which the catch below does
    /// not wrap.
    /// </summary>
    public static QuickZipItem[] GetZipContents( string zipFileName, string decryptionPassword,
      bool recursive, params string[] fileMasks)
    {
      // Clears callbacks that an earlier call left in the shared table.
      mg_quickZipCompression.ResetUserData();

      QuickZipItem[] result = null;

      try
      {
        if( zipFileName == null )
          throw new ArgumentNullException( "zipFileName" );

        if( decryptionPassword == null )
          throw new ArgumentNullException( "decryptionPassword" );

        var diskFile = new DiskFile( zipFileName );

        if( !diskFile.Exists )
          throw new ArgumentException( "The zip file must exist.", "zipFileName" );

        var zipEvents = new ZipEvents();
        var zipArchive = new ZipArchive( zipEvents, null, diskFile );
        zipArchive.DefaultDecryptionPassword = decryptionPassword;

        AbstractQuickActionItem[] contents
          = mg_quickZipCompression.GetFolderContents( zipArchive, recursive, fileMasks );

        // Each listed item must be a QuickZipItem, or ConvertToQuickZipItem throws
        // InvalidCastException.
        result = Array.ConvertAll<AbstractQuickActionItem, QuickZipItem>( contents, ConvertToQuickZipItem );
      }
      catch( FileSystemException ex )
      {
        throw new QuickZipException( "An error occurred while removing files from the zip file.", ex );
      }

      // Callers always get an array, never null.
      if( result == null )
        result = new QuickZipItem[ 0 ];

      return result;
    }

    #endregion

    #region Related to Zip

    #region Zip(zipFileName, filesToZip)

    /// <summary>
    /// Adds files with no password, Compatible encryption, and replace, recursive and preserve
    /// paths all on. It forwards through the overload that takes an encryption method, then the
    /// split overload, to the full Zip.
    /// </summary>
    public static void Zip( string zipFileName, params string[] filesToZip )
    {
      Zip( zipFileName, string.Empty, EncryptionMethod.Compatible, true, true, true, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, replaceExistingFiles, recursive, preservePaths, filesToZip)

    /// <summary>
    /// Same defaults as above, with the three flags chosen by the caller.
    /// </summary>
    public static void Zip( string zipFileName, bool replaceExistingFiles, bool recursive,
      bool preservePaths, params string [] filesToZip )
    {
      Zip( zipFileName, string.Empty, EncryptionMethod.Compatible,
        replaceExistingFiles, recursive, preservePaths, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, replaceExistingFiles, recursive, preservePaths, filesToZip)

    /// <summary>
    /// Forwards straight to the full Zip with Deflated compression, no splitting, no SFX prefix and
    /// no callbacks.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword,
      bool replaceExistingFiles, bool recursive, bool preservePaths, params string [] filesToZip )
    {
      Zip( zipFileName, encryptionPassword, EncryptionMethod.Compatible, CompressionMethod.Deflated,
        replaceExistingFiles, recursive, preservePaths,
        0, SplitNameFormat.None, null, null, null, null, null, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, encryptionMethod, replaceExistingFiles, recursive, preservePaths, filesToZip)

    /// <summary>
    /// Routes through the split overload with splitSize 0 and SplitNameFormat.None, so no split
    /// parts are made.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword, EncryptionMethod encryptionMethod,
      bool replaceExistingFiles, bool recursive, bool preservePaths,
      params string [] filesToZip )
    {
      Zip( zipFileName, encryptionPassword, encryptionMethod,
        replaceExistingFiles, recursive, preservePaths,
        0, SplitNameFormat.None, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, encryptionMethod, compressionMethod, replaceExistingFiles, recursive, preservePaths, filesToZip)

    /// <summary>
    /// Lets the caller choose the compression method; splitting, SFX and callbacks stay off.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword, EncryptionMethod encryptionMethod,
      CompressionMethod compressionMethod, bool replaceExistingFiles, bool recursive, bool preservePaths,
      params string [] filesToZip )
    {
      Zip( zipFileName, encryptionPassword, encryptionMethod, compressionMethod,
        replaceExistingFiles, recursive, preservePaths,
        0, SplitNameFormat.None, null, null, null, null, null, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, replaceExistingFiles, recursive, preservePaths, splitSize, splitNameFormat, filesToZip)

    /// <summary>
    /// A splitSize above 0 needs a splitNameFormat other than None, or the full Zip throws
    /// ArgumentException.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword, bool replaceExistingFiles,
      bool recursive, bool preservePaths, long splitSize, SplitNameFormat splitNameFormat,
      params string [] filesToZip )
    {
      Zip( zipFileName, encryptionPassword, EncryptionMethod.Compatible, CompressionMethod.Deflated,
        replaceExistingFiles, recursive, preservePaths,
        splitSize, splitNameFormat, null, null, null, null, null, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, encryptionMethod, replaceExistingFiles, recursive, preservePaths, splitSize, splitNameFormat, filesToZip)

    /// <summary>
    /// Fills in Deflated compression and no SFX prefix or callbacks.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword, EncryptionMethod encryptionMethod,
      bool replaceExistingFiles, bool recursive, bool preservePaths,
      long splitSize, SplitNameFormat splitNameFormat, params string [] filesToZip )
    {
      Zip( zipFileName, encryptionPassword, encryptionMethod, CompressionMethod.Deflated,
        replaceExistingFiles, recursive, preservePaths,
        splitSize, splitNameFormat, null, null, null, null, null, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, replaceExistingFiles, recursive, preservePaths, diskRequiredCallback, userParams, filesToZip)

    /// <summary>
    /// Passing a non-null diskRequiredCallback turns spanning on, since the full Zip sets
    /// AllowSpanning only in that case.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword,
      bool replaceExistingFiles, bool recursive, bool preservePaths,
      DiskRequiredCallback diskRequiredCallback,
      object userParams, params string[] filesToZip )
    {
      Zip( zipFileName, encryptionPassword, EncryptionMethod.Compatible, CompressionMethod.Deflated,
        replaceExistingFiles, recursive, preservePaths,
        0, SplitNameFormat.None, null, diskRequiredCallback, null, null, userParams, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, encrypionMethod, replaceExistingFiles, recursive, preservePaths, diskRequiredCallback, userParams, filesToZip)

    /// <summary>
    /// Same as the previous overload, plus an encryption method.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword, EncryptionMethod encryptionMethod,
      bool replaceExistingFiles, bool recursive, bool preservePaths,
      DiskRequiredCallback diskRequiredCallback, object userParams, params string[] filesToZip )
    {
      Zip( zipFileName, encryptionPassword, encryptionMethod, CompressionMethod.Deflated,
        replaceExistingFiles, recursive, preservePaths,
        0, SplitNameFormat.None, null, diskRequiredCallback, null, null, userParams, filesToZip );
    }

    #endregion

    #region Zip(zipFileName,encryptionPassword, encryptionMethod, replaceExistingFiles, recursive, preservePaths, splitSize, splitNameFormat, diskRequiredCallback, userParams, filesToZip)

    /// <summary>
    /// Internal counterpart of the split overload that also takes a disk callback and userParams.
    /// </summary>
    internal static void Zip( string zipFileName, string encryptionPassword, EncryptionMethod encryptionMethod,
      bool replaceExistingFiles, bool recursive, bool preservePaths,
      long splitSize, SplitNameFormat splitNameFormat,
      DiskRequiredCallback diskRequiredCallback, object userParams, params string [] filesToZip )
    {
      Zip( zipFileName, encryptionPassword, encryptionMethod, CompressionMethod.Deflated,
        replaceExistingFiles, recursive, preservePaths,
        splitSize, splitNameFormat, null, diskRequiredCallback, null, null, userParams, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, replaceExistingFiles, recursive, preservePaths, sfx, filesToZip)

    /// <summary>
    /// Adds an SFX prefix and forwards through the overload below with no callbacks.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword,
      bool replaceExistingFiles, bool recursive, bool preservePaths,
      XceedSfxPrefix sfx, params string[] filesToZip )
    {
      Zip( zipFileName, encryptionPassword,
        replaceExistingFiles, recursive, preservePaths,
        sfx, null, null, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, replaceExistingFiles, recursive, preservePaths, sfx, diskRequiredCallback, userParams filesToZip)

    /// <summary>
    /// Forwards with Compatible encryption, Deflated compression and no splitting.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword,
      bool replaceExistingFiles, bool recursive, bool preservePaths,
      XceedSfxPrefix sfx, DiskRequiredCallback diskRequiredCallback, object userParams,
      params string[] filesToZip )
    {
      Zip( zipFileName, encryptionPassword, EncryptionMethod.Compatible, CompressionMethod.Deflated,
        replaceExistingFiles, recursive, preservePaths, 0, SplitNameFormat.None, sfx,
        diskRequiredCallback, null, null, userParams, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, encryptionMethod, replaceExistingFiles, recursive, preservePaths, splitSize, splitNameFormat, sfx, diskRequiredCallback, byteProgressionCallback, itemProgressionCallback, userParams, filesToZip)

    /// <summary>
    /// Same as the full Zip, with compressionMethod fixed to Deflated.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword, EncryptionMethod encryptionMethod,
      bool replaceExistingFiles, bool recursive, bool preservePaths, long splitSize,
      SplitNameFormat splitNameFormat, XceedSfxPrefix sfx, DiskRequiredCallback diskRequiredCallback,
      ByteProgressionCallback byteProgressionCallback, ItemProgressionCallback itemProgressionCallback,
      object userParams, params string[] filesToZip)
    {
      Zip( zipFileName, encryptionPassword, encryptionMethod, CompressionMethod.Deflated,
        replaceExistingFiles, recursive, preservePaths, splitSize, splitNameFormat, sfx,
        diskRequiredCallback, byteProgressionCallback, itemProgressionCallback, userParams, filesToZip );
    }

    #endregion

    #region Zip(zipFileName, encryptionPassword, encryptionMethod, compressionMethod, replaceExistingFiles, recursive, preservePaths, splitSize, splitNameFormat, sfx, diskRequiredCallback, byteProgressionCallback, itemProgressionCallback, userParams, filesToZip)

    /// <summary>
    /// Checks the arguments, wires callbacks, builds a ZipArchive over the target file and sets its
    /// defaults for new entries. It then lists the matching disk items and copies them in within
    /// one batch update. Argument errors propagate as thrown, while FileSystemException is wrapped.
    /// </summary>
    public static void Zip( string zipFileName, string encryptionPassword, EncryptionMethod encryptionMethod,
      CompressionMethod compressionMethod, bool replaceExistingFiles, bool recursive, bool preservePaths,
      long splitSize, SplitNameFormat splitNameFormat, XceedSfxPrefix sfx,
      DiskRequiredCallback diskRequiredCallback, ByteProgressionCallback byteProgressionCallback,
      ItemProgressionCallback itemProgressionCallback, object userParams, params string[] filesToZip )
    {
      mg_quickZipCompression.ResetUserData();

      ZipArchive zipArchive = null;
      ZipEvents zipEvents = null;

      try
      {
        if( zipFileName == null )
          throw new ArgumentNullException( "zipFileName" );

        if( encryptionPassword == null )
          throw new ArgumentNullException( "encryptionPassword" );

        // Rejects values cast from integers that match no EncryptionMethod member.
        if( Enum.IsDefined( typeof( EncryptionMethod ), encryptionMethod ) == false )
          throw new ArgumentException( "Unknown encryption method." );

        if( splitSize > 0 && splitNameFormat == SplitNameFormat.None )
          throw new ArgumentException( "The splitNameFormat cannot be None if splitSize is greater than 0.", "splitNameFormat" );

        if( filesToZip == null )
          throw new ArgumentNullException( "filesToZip" );

        // Assign all the user defined callbacks to the appropriate events located in the ZipEvents object.
        zipEvents = new ZipEvents();
        // Each callback is stored under a fixed name that its handler uses to fetch it. A handler
        // is subscribed only when its callback is non-null, so handlers run only for callbacks
        // that were stored. The same userParams object is stored with all three.
        if( diskRequiredCallback != null )
        {
          zipEvents.DiskRequired += new DiskRequiredEventHandler( OnDiskRequired );
          mg_quickZipCompression.AddUserData( "DiskRequired", diskRequiredCallback, userParams );
        }
        if( byteProgressionCallback != null )
        {
          zipEvents.ByteProgression += new ByteProgressionEventHandler( OnByteProgression );
          mg_quickZipCompression.AddUserData( "ByteProgression", byteProgressionCallback, userParams );
        }
        if( itemProgressionCallback != null )
        {
          zipEvents.ItemProgression += new ItemProgressionEventHandler( OnItemProgression );
          mg_quickZipCompression.AddUserData( "ItemProgression", itemProgressionCallback, userParams );
        }

        DiskFile diskFile = new DiskFile( zipFileName );

        zipArchive = new ZipArchive( zipEvents, null, diskFile );

        // An existing archive spread over more than one disk or split part cannot be updated here.
        if( zipArchive.DiskNumber > 1 )
          throw new NotSupportedException( "QuickZip does not support updating spanned or split zip files." );

        // Without a disk callback, nobody could answer a disk request, so spanning stays off.
        zipArchive.AllowSpanning = ( diskRequiredCallback != null );
        zipArchive.DefaultEncryptionPassword = encryptionPassword;
        zipArchive.DefaultEncryptionMethod = encryptionMethod;
        // 0x100 is 256, one of the three strengths AesEncryptionStream accepts.
        zipArchive.DefaultEncryptionStrength = 0x100;
        zipArchive.SplitNameFormat = splitNameFormat;
        zipArchive.SplitSize = splitSize;

        // SFX output rejects BZip2 and PPMd; every other method passes this check.
        if( sfx != null && (compressionMethod == CompressionMethod.BZip2 || compressionMethod == CompressionMethod.PPMd) )
          throw new NotSupportedException( "SFX module does not support BZip2 and PPMd compression methods" );

        zipArchive.DefaultCompressionMethod = compressionMethod;

        // The changes made in this block are grouped under one AutoBatchUpdate, which is disposed
        // when the block exits, whether it ends normally or by exception.
        using( new AutoBatchUpdate( zipArchive ) )
        {
          if( sfx != null )
            zipArchive.SfxPrefix = sfx;

          // The negated filter built from the archive's own full name is applied both when listing
          // sources and when copying, so the zip file being written is kept out of its own
          // contents.
          FullNameFilter zipArchiveFilter = new FullNameFilter( diskFile.FullName );
          NotFilter notZipArchiveFilter = new NotFilter( zipArchiveFilter );

          var itemList = mg_quickZipCompression.CreateItemListFromPaths(
            zipArchive, true, filesToZip, recursive, notZipArchiveFilter );

          // Kept in the static field so OnItemProgression can set AbortCurrentOperation while the
          // copy runs.
          mg_multipleItemListFolder = new MultipleItemListFolder( itemList, preservePaths );
          mg_multipleItemListFolder.CopyFilesTo(
            zipEvents, null, zipArchive, recursive, replaceExistingFiles, notZipArchiveFilter );
        }
      }
      catch( FileSystemException ex )
      {
        throw new QuickZipException( "An error occurred while adding files to the zip file.", ex );
      }
    }

    #endregion

    #endregion

    #region Related to Unzip

    #region Unzip(zipFileName, destinationFolder, filesToUnzip)

    /// <summary>
    /// Extracts with no password, all three flags on and no callbacks.
    /// </summary>
    public static void Unzip( string zipFileName, string destinationFolder, params string[] filesToUnzip )
    {
      Unzip( zipFileName, destinationFolder, string.Empty, true, true, true, null, null, filesToUnzip );
    }

    #endregion

    #region Unzip(zipFileName, destinationFolder, replaceExistingFiles, recursive, preservePaths, filesToUnzip)

    /// <summary>
    /// Extracts with no password and no callbacks, using the caller's flags.
    /// </summary>
    public static void Unzip( string zipFileName, string destinationFolder,
      bool replaceExistingFiles, bool recursive, bool preservePaths, params string[] filesToUnzip )
    {
      Unzip( zipFileName, destinationFolder, string.Empty,
        replaceExistingFiles, recursive, preservePaths, null, null, filesToUnzip );
    }

    #endregion

    #region Unzip(zipFileName, destinationFolder, decryptionPassword, replaceExistingFiles, recursive, preservePaths, filesToUnzip)

    /// <summary>
    /// Extracts with a password and no callbacks.
    /// </summary>
    public static void Unzip( string zipFileName, string destinationFolder, string decryptionPassword,
      bool replaceExistingFiles, bool recursive, bool preservePaths, params string [] filesToUnzip )
    {
      Unzip( zipFileName, destinationFolder, decryptionPassword,
        replaceExistingFiles, recursive, preservePaths, null, null, filesToUnzip );
    }

    #endregion

    #region Unzip(zipFileName, destinationFolder, decryptionPassword, replaceExistingFiles, recursive, preservePaths, diskRequiredCallback, userParams, filesToUnzip)

    /// <summary>
    /// Adds only the disk callback; no progress callbacks are given.
    /// </summary>
    public static void Unzip( string zipFileName, string destinationFolder, string decryptionPassword,
      bool replaceExistingFiles, bool recursive, bool preservePaths,
      DiskRequiredCallback diskRequiredCallback, object userParams, params string [] filesToUnzip )
    {
      Unzip( zipFileName, destinationFolder, decryptionPassword,
        replaceExistingFiles, recursive, preservePaths, diskRequiredCallback, null, null, userParams, filesToUnzip );
    }

    #endregion

    #region Unzip(zipFileName, destinationFolder, decryptionPassword, replaceExistingFiles, recursive, preservePaths, diskRequiredCallback, byteProgressionCallback, itemProgressionCallback, userParams , filesToUnzip)

    /// <summary>
    /// Follows the same steps as the full Zip, in the other direction. The archive gets a default
    /// decryption password, items are listed from it, and they are copied into a DiskFolder built
    /// from destinationFolder.
    /// </summary>
    public static void Unzip( string zipFileName, string destinationFolder, string decryptionPassword,
      bool replaceExistingFiles, bool recursive, bool preservePaths,
      DiskRequiredCallback diskRequiredCallback, ByteProgressionCallback byteProgressionCallback,
      ItemProgressionCallback itemProgressionCallback, object userParams,
      params string [] filesToUnzip )
    {
      mg_quickZipCompression.ResetUserData();

      try
      {
        if( zipFileName == null )
          throw new ArgumentNullException( "zipFileName" );

        if( decryptionPassword == null )
          throw new ArgumentNullException( "decryptionPassword" );

        // An empty list is rejected with ArgumentNullException too, so callers must name at least
        // one path or mask.
        if( filesToUnzip == null || filesToUnzip.Length == 0 )
          throw new ArgumentNullException( "filesToUnzip" );

        DiskFile diskFile = new DiskFile( zipFileName );

        if( !diskFile.Exists )
          throw new ArgumentException( "The zip file must exist.", "zipFileName" );

        ZipEvents zipEvents = new ZipEvents();

        #region Assign all the user defined callbacks to the corresponding events

        if( diskRequiredCallback != null )
        {
          zipEvents.DiskRequired += new DiskRequiredEventHandler( OnDiskRequired );
          mg_quickZipCompression.AddUserData( "DiskRequired", diskRequiredCallback, userParams );
        }
        if( byteProgressionCallback != null )
        {
          zipEvents.ByteProgression += new ByteProgressionEventHandler( OnByteProgression );
          mg_quickZipCompression.AddUserData( "ByteProgression", byteProgressionCallback, userParams );
        }
        if( itemProgressionCallback != null )
        {
          zipEvents.ItemProgression += new ItemProgressionEventHandler( OnItemProgression );
          mg_quickZipCompression.AddUserData( "ItemProgression", itemProgressionCallback, userParams );
        }
        #endregion

        ZipArchive zipArchive = new ZipArchive( zipEvents, null, diskFile );
        zipArchive.DefaultDecryptionPassword = decryptionPassword;

        DiskFolder destinationDiskFolder = new DiskFolder( destinationFolder );

        FullNameFilter zipArchiveFilter = new FullNameFilter( diskFile.FullName );
        NotFilter notZipArchiveFilter = new NotFilter( zipArchiveFilter );

        // Uses the same exclusion filter as Zip when building the list, with false as the second
        // argument where Zip passes true.
        List<FileSystemItem> itemList = mg_quickZipCompression.CreateItemListFromPaths( zipArchive,
          false, filesToUnzip, recursive, notZipArchiveFilter );

        mg_multipleItemListFolder = new MultipleItemListFolder( itemList, preservePaths );

        // Unlike Zip, the copy filter here is "*.*" rather than the archive-exclusion filter.
        mg_multipleItemListFolder.CopyFilesTo( zipEvents, null, destinationDiskFolder,
          recursive, replaceExistingFiles, "*.*" );
      }
      catch( FileSystemException ex )
      {
        throw new QuickZipException( "An error occurred while extracting files from the zip file.", ex );
      }
    }

    #endregion

    #endregion

    #region Removing

    #region Remove(zipFileName, filesToRemove)

    /// <summary>
    /// Removes recursively.
    /// </summary>
    public static void Remove( string zipFileName, params string [] filesToRemove )
    {
      Remove( zipFileName, true, filesToRemove );
    }

    #endregion

    #region Remove(zipFileName, recursive, filesToRemove)

    /// <summary>
    /// Splits each entry of filesToRemove into a folder inside the archive and a file mask. Every
    /// matching file in that folder, and in its subfolders when recursive is true, is deleted, all
    /// within one batch update. No callbacks are involved, so the shared table is neither read nor
    /// cleared.
    /// </summary>
    public static void Remove( string zipFileName, bool recursive, params string[] filesToRemove )
    {
      if( zipFileName == null )
        throw new ArgumentNullException( "zipFileName" );

      if( filesToRemove == null || filesToRemove.Length == 0 )
        throw new ArgumentNullException( "filesToRemove" );

      DiskFile diskFile = new DiskFile( zipFileName );

      if( !diskFile.Exists )
        throw new ArgumentException( "The zip file must exist.", "zipFileName" );

      ZipArchive zipArchive = new ZipArchive( diskFile );

      // Removing from a multi-part archive is refused before any change is made.
      if( zipArchive.DiskNumber > 1 )
        throw new NotSupportedException( "QuickZip does not support removing files from a spanned or split zip file." );

      using( new AutoBatchUpdate( zipArchive ) )
      {
        #region Deletion process
        try
        {
          // Examples with the backslash separator: "docs\*.txt" gives folder "docs\" and mask
          // "*.txt". "readme.txt" gives the root folder and mask "readme.txt". "docs\" gives an
          // empty mask, which becomes "*".
          foreach( string item in filesToRemove )
          {
            string path = string.Empty;

            try
            {
              path = Path.GetDirectoryName(item);
            }
            catch( PathTooLongException ex )
            {
              // Rethrown as a file system error that names the offending item.
              throw new FileSystemIOException(
                @"The parent's full name is too long for item : " + item, null, ex);
            }

            string searchFilter = Path.GetFileName(item);

            // Adding a root if the path is empty, if not all function calls made afterwards fail.
            if( string.IsNullOrEmpty( path ) )
              path = Path.DirectorySeparatorChar.ToString();

            // GetDirectoryName drops the trailing separator, so it is added back. A path already
            // ending in either separator, such as the root set just above, is left as is.
            if( !path.EndsWith( Path.DirectorySeparatorChar.ToString() ) &&
              !path.EndsWith( Path.AltDirectorySeparatorChar.ToString() ) )
            {
              path += Path.DirectorySeparatorChar;
            }

            if( String.IsNullOrEmpty( searchFilter ) )
              searchFilter = "*";

            // A missing folder throws ArgumentException, which the catch below does not wrap, and
            // any deletions already made in this batch stand as far as this code is concerned.
            AbstractFolder parentFolder = zipArchive.GetFolder( path );

            if( !parentFolder.Exists )
            {
              throw new ArgumentException(
                "The folder does not exist in the zip file: " + path, "filesToRemove" );
            }

            // The recursive flag also widens the search into subfolders.
            foreach( AbstractFile file in parentFolder.GetFiles( recursive, searchFilter ) )
            {
              try
              {
                file.Delete();
              }
              catch( ItemDoesNotExistException )
              {
                // This exception should be ignored since the file was deleted
                // from the zip file already as part of a recursive call.
              }
            }
          }
        }
        catch( FileSystemException ex )
        {
          throw new QuickZipException( "An error occurred while removing files from the zip file.", ex );
        }
        #endregion
      }
    }
    #endregion

    #endregion

    /// <summary>
    /// Deleting requests are never handled. Otherwise the user callback is asked only when the
    /// proposed action is Abort or the reason is Updating, and its answer is mapped: true gives
    /// Retry, false gives Abort. In every other case the action the archive set is kept.
    /// </summary>
    private static void OnDiskRequired( object sender, DiskRequiredEventArgs e )
    {
      if( e.Reason != DiskRequiredReason.Deleting )
      {
        if( e.Action == DiskRequiredAction.Abort || e.Reason == DiskRequiredReason.Updating )
        {
          object[] userData = mg_quickZipCompression.GetUserData( "DiskRequired" );
          // userData holds the callback at index 0 and userParams at index 1, as stored by
          // AddUserData.
          DiskRequiredCallback myDelegate = ( DiskRequiredCallback )userData[ 0 ];
          object userParams = userData[ 1 ];

          e.Action = ( myDelegate.Invoke( e.ZipFile.FullName, e.DiskNumber, userParams ) ) ?
            ( DiskRequiredAction.Retry ) : ( DiskRequiredAction.Abort );
        }
      }
    }

    /// <summary>
    /// Passes the current file's processed bytes, total and percent, then the same three for all
    /// files, to the stored callback.
    /// </summary>
    private static void OnByteProgression( object sender, ByteProgressionEventArgs e )
    {
      object[] userData = mg_quickZipCompression.GetUserData( "ByteProgression" );
      ByteProgressionCallback myDelegate = ( ByteProgressionCallback )userData[ 0 ];
      object userParams = userData[ 1 ];

      myDelegate.Invoke( e.CurrentItem.FullName,
        e.CurrentFileBytes.Processed, e.CurrentFileBytes.Total, e.CurrentFileBytes.Percent,
        e.AllFilesBytes.Processed, e.AllFilesBytes.Total, e.AllFilesBytes.Percent, userParams );
    }

    /// <summary>
    /// The callback receives abort set to false each time, and its value is written to
    /// AbortCurrentOperation after every event. A later event that leaves it false therefore clears
    /// a request made earlier.
    /// </summary>
    private static void OnItemProgression( object sender, ItemProgressionEventArgs e )
    {
      object[] userData = mg_quickZipCompression.GetUserData( "ItemProgression" );
      ItemProgressionCallback myDelegate = ( ItemProgressionCallback )userData[ 0 ];
      object userParams = userData[ 1 ];

      bool abort = false;

      myDelegate.Invoke( e.CurrentItem.FullName,
        e.AllItems.Processed, e.AllItems.Total, e.AllItems.Percent, ref abort, userParams );

      mg_multipleItemListFolder.AbortCurrentOperation = abort;
    }

    /// <summary>
    /// A direct cast, so a listed item that is not a QuickZipItem throws InvalidCastException.
    /// </summary>
    private static QuickZipItem ConvertToQuickZipItem( AbstractQuickActionItem item )
    {
      return ( QuickZipItem )item;
    }

    /// <summary>
    /// Gets the current item's bytes processed, total and percent, then the same three for all
    /// files, plus userParams.
    /// </summary>
    public delegate void ByteProgressionCallback( string currentItemName,
      long currentItemBytesProcessed, long currentItemTotalBytes, byte currentItemPercent,
      long allFilesBytesProcessed, long allFilesTotalBytes, byte allFilesPercent, object userParams );

    /// <summary>
    /// Returning true retries the disk request and returning false aborts it, as mapped in
    /// OnDiskRequired.
    /// </summary>
    public delegate bool DiskRequiredCallback( string zipFileName, int diskNumber, object userParams );

    /// <summary>
    /// Setting abort to true asks the running copy to stop through AbortCurrentOperation.
    /// </summary>
    public delegate void ItemProgressionCallback( string currentItemName, long itemsProcessed,
      long totalItemsCount, byte totalItemsPercent, ref bool abort, object userParams );
  }
}
