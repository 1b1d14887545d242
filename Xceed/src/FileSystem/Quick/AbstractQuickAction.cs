using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using Xceed.FileSystem;
using System.ComponentModel;

namespace Xceed.FileSystem.Quick
{
  /// <summary>
  /// Base class for all actions offered by Xceed Zip for .NET. 
  /// </summary>
  /// 
  /// <remarks>
  /// <para/>
  /// This class is an infrastructure member and not intended to be used in your code.
  /// </remarks>
  /// 
  [EditorBrowsable( EditorBrowsableState.Never )]
  public abstract class AbstractQuickAction
  {
    /// <summary> 
    /// Dictionnary containing the user data : the key is an event name and the value
    /// is the user's data object,
    /// </summary>
    protected System.Collections.Generic.SortedList<string, object[]> m_userDataList = new System.Collections.Generic.SortedList<string, object[]>();

    /// <summary>
    /// AbstractQuickAction Constructor.
    /// </summary>
    protected AbstractQuickAction()
    {
    }

    /// <summary>
    /// Called once for each file found by GetFolderContents, to wrap it in the derived item type.
    /// </summary>
    protected abstract AbstractQuickActionItem OnGetFolderContentItemFound( FileSystemItem fileSystemItem );

    /// <summary>
    /// Retreives the content of a specified folder. The path of the folder to 
    /// list must be specified. A filter can also be specified 
    /// so that only the items that match the filter are retrieved.
    /// <para/>
    /// Wildcards can be used with a filter (* matches any string, ? matches any char) and filters can
    /// be combined with a logical OR if a string array is given for the filters parameter. Full file system
    /// objects can also be passed as filters.
    /// </summary>
    /// 
    /// <param name="folderToList">The abstract folder to list.</param>
    /// <param name="recursive">Use true to list the subfolder folders too.</param>
    /// <param name="filters">Zero, one or more filters to be applied on the root folder and its contents.</param>
    /// 
    /// <returns>An array of <see cref="AbstractQuickActionItem"/> objects which represents the contents 
    /// of the disk folder.</returns>
    public AbstractQuickActionItem[] GetFolderContents( AbstractFolder folderToList, bool recursive, params string[] filters )
    {
      List<AbstractQuickActionItem> itemList = new List<AbstractQuickActionItem>();

      AbstractFile[] allFiles = null;

      // Two or more filters are combined into one OrFilter, so a file matching any of them is
      // returned. Zero or one filter is passed through unchanged, including null.
      if( filters != null && filters.Length > 1 )
        allFiles = folderToList.GetFiles( recursive, new OrFilter( filters ) );
      else
        allFiles = folderToList.GetFiles( recursive, filters );

      foreach( AbstractFile abstractFile in allFiles )
      {
        itemList.Add( OnGetFolderContentItemFound( abstractFile ) );
      }

      return itemList.ToArray();
    }

    /// <summary>
    /// Returns a list of file system items based on the specified file paths.
    /// </summary>
    /// 
    /// <param name="isFromLocalDisk">Set to true if the files are on disk, false otherwise.</param>
    /// <param name="sourceParentFolder">The source parent folder of all the items.</param>
    /// <param name="filePaths">The file paths to create the list from</param>
    /// <param name="recursive">Defines whether the list is recursive or not.</param>
    /// <param name="notFilter">A single not filter to apply on the item list.</param>
    /// 
    /// <returns>A list of file system items.</returns>
    public List<FileSystemItem> CreateItemListFromPaths( AbstractFolder sourceParentFolder, bool isFromLocalDisk, string[] filePaths, bool recursive, Filter notFilter )
    {
      List<FileSystemItem> listResult = new List<FileSystemItem>();

      foreach( string fileNameToAdd in filePaths )
      {
        // An empty entry aborts the whole call instead of being skipped.
        if( string.IsNullOrEmpty( fileNameToAdd ) )
          throw new NullReferenceException( "A null or empty file path was detected" );

        string sourceParentFolderToUse = string.Empty;

        try
        {
          // Splits each entry into a folder and a mask: "C:\data\*.txt" gives "C:\data" and
          // "*.txt".
          sourceParentFolderToUse = Path.GetDirectoryName( fileNameToAdd );
        }
        catch( PathTooLongException pe )
        {
          throw new FileSystemIOException( "The parent folder full name is too long for item : " + fileNameToAdd, null, pe );
        }

        string sourceFileMask = Path.GetFileName( fileNameToAdd );

        // With no folder part, a disk path means the current directory and any other path means
        // the root of sourceParentFolder.
        if( string.IsNullOrEmpty( sourceParentFolderToUse ) )
          if( isFromLocalDisk )
            sourceParentFolderToUse = ".";
          else
            sourceParentFolderToUse = Path.DirectorySeparatorChar.ToString();

        // An entry ending in a separator has no name part, so every file in that folder is taken.
        if( string.IsNullOrEmpty( sourceFileMask ) )
          sourceFileMask = "*";

        AbstractFolder directoryInfo = null;

        if( isFromLocalDisk )
        {
          try
          {
            directoryInfo = new DiskFolder( Path.GetFullPath( sourceParentFolderToUse ) );
          }
          catch( PathTooLongException pe )
          {
            throw new FileSystemIOException( "The parent folder full name is too long for item : " + sourceParentFolderToUse, null, pe );
          }
        }
        else
        {
          // A lone separator stands for sourceParentFolder itself.
          if( ( sourceParentFolderToUse == Path.DirectorySeparatorChar.ToString() ) 
            || ( sourceParentFolderToUse == Path.AltDirectorySeparatorChar.ToString() ) )
          {
            directoryInfo = sourceParentFolder;
          }
          else
          {
            directoryInfo = sourceParentFolder.GetFolder( sourceParentFolderToUse );
          }
        }

        // A missing folder throws and discards everything gathered for earlier entries.
        if( !directoryInfo.Exists )
          throw new ApplicationException( "The source parent folder does not exist: " + sourceParentFolderToUse );

        AbstractFile[] allFiles = null;

        if( notFilter != null )
          allFiles = directoryInfo.GetFiles( recursive, sourceFileMask, notFilter );
        else
          allFiles = directoryInfo.GetFiles( recursive, sourceFileMask );

        // Overlapping entries add the same file more than once; no duplicates are removed.
        listResult.AddRange( allFiles );
      }

      return listResult;
    }

    /// <summary>
    /// Deletes the files that belongs to the specified folder. The files are specified with a full
    /// path that can have wildcards (*, ?).
    /// <para/>
    /// For example, use RemoveFiles( "C:\*.* ) to delete all files from drive C.
    /// </summary>
    /// 
    /// <param name="folder">The folder to look in.</param>
    /// <param name="recursive">Use true if you want to look in subfolders.</param>
    /// <param name="filesToRemove">A full file path (wildcards can also be used).</param>
    public void RemoveFiles( AbstractFolder folder, bool recursive, params string[] filesToRemove )
    {
      try
      {
        // An empty array is refused like null. Only FileSystemException is caught below, so this
        // propagates unchanged.
        if( ( filesToRemove == null ) || ( filesToRemove.Length == 0 ) )
          throw new ArgumentNullException( "filesToRemoveArray" );

        // file path is guaranteed to be at least 1 or greater at this point
        for( int i = 0; i < filesToRemove.Length; i++ )
        {
          string folderToScan = string.Empty;

          try
          {
            // "sub\*.tmp" gives folder "sub" and filter "*.tmp".
            folderToScan = Path.GetDirectoryName( filesToRemove[ i ] );
          }
          catch( PathTooLongException pe )
          {
            throw new FileSystemIOException( "The parent's full name is too long for item : " + filesToRemove[ i ], null, pe );
          }

          string nameFilter = Path.GetFileName( filesToRemove[ i ] );

          //If the folder was null, that means that the file given did not have a directory
          //in the filename, so the target folder is '\'.
          if( string.IsNullOrEmpty( folderToScan ) )
            folderToScan = Path.DirectorySeparatorChar.ToString();

          //Make sure the folder path ends with a directory separator.
          if( ( !folderToScan.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
              && ( !folderToScan.EndsWith( Path.AltDirectorySeparatorChar.ToString() ) ) )
          {
            // "sub" becomes "sub\"; a lone separator still selects folder itself below.
            folderToScan += Path.DirectorySeparatorChar;
          }

          if( string.IsNullOrEmpty( nameFilter ) )
            nameFilter = "*";

          AbstractFolder sourceDirectory = null;

          //Use the given folder itself when no folder is specified.
          if( ( folderToScan == Path.DirectorySeparatorChar.ToString() )
            || ( folderToScan == Path.AltDirectorySeparatorChar.ToString() ) )
          {
            sourceDirectory = folder;
          }
          else
          {
            sourceDirectory = folder.GetFolder( folderToScan );
          }

          // This plain Exception is not caught by the FileSystemException handler and reaches the
          // caller as is.
          if( !sourceDirectory.Exists )
            throw new Exception( "The folder does not exist : " + folderToScan );

          AbstractFile[] files = sourceDirectory.GetFiles( recursive, nameFilter );

          foreach( AbstractFile file in files )
          {
            // An earlier entry in filesToRemove may already have deleted this file.
            if( file.Exists )
              file.Delete();
          }
        }
      }
      catch( FileSystemException e )
      {
        // Only FileSystemException is wrapped; files deleted before the failure stay deleted.
        throw new ApplicationException( "An error occurred while removing files from " + folder.HostedFullName, e );
      }
    }

    /// <summary>
    /// Associates user data to a specific event.
    /// </summary>
    /// 
    /// <param name="eventName">The event name this user data will be associated with.</param>
    /// <param name="userData">The user data to associate.</param>
    public void AddUserData( string eventName, object[] userData )
    {
      // SortedList.Add throws ArgumentException when the event name already has data; call
      // ResetUserData first to replace it.
      m_userDataList.Add( eventName, userData );
    }

    /// <summary>
    /// Returns the user data associated with the specified event.
    /// </summary>
    /// 
    /// <param name="eventName">The event name to retreive the user data from.</param>
    /// 
    /// <returns>The user data</returns>
    public object[] GetUserData( string eventName )
    {
      object[] userData = null;

      // An unknown event name leaves userData null, which is returned.
      m_userDataList.TryGetValue( eventName, out userData );

      return userData;
    }

    /// <summary>
    /// Removes any user data that was associated with event names.
    /// </summary>
    public void ResetUserData()
    {
      m_userDataList.Clear();
    }
  }
}
