using System;
using System.Collections.Generic;
using System.IO;

namespace Xceed.FileSystem
{
  /// <summary>
  /// A read-only folder that represents a folder containing a list a one or more 
  /// ones belonging to the same drive or root claster.
  /// It is an intermediate class, used when there are multiple file,
  /// with different names, to process and contained in the same folder.
  /// </summary>
  public sealed class MultipleItemListFolder : AbstractFolder
  {
    /// <summary>
    /// Kept by reference. Items the caller adds or removes afterwards show up in later listing and
    /// BuildList.
    /// </summary>
    private List<FileSystemItem> m_fileSystemItemList = null;
    /// <summary>
    /// When true, BuildList recreates each item's folder path, minus its root, under the
    /// destination. Otherwise every item goes straight into the destination.
    /// </summary>
    private bool m_preservePaths = false;
    /// <summary>
    /// Checked before each pair in the List* loops. The loop that sees it clears it, so one request
    /// stops one operation.
    /// </summary>
    private bool m_abortCurrentOperation = false;

    public MultipleItemListFolder( List<FileSystemItem> fileList, bool preservePaths )
    {
      m_fileSystemItemList = fileList;
      m_preservePaths = preservePaths;
    }

    /// <summary>
    /// Returns true if the folder need to be aborted during a copy.
    /// </summary>
    public bool AbortCurrentOperation
    {
      get
      {
        return m_abortCurrentOperation;
      }
      set
      {
        m_abortCurrentOperation = value;
      }
    }

    /// <summary>
    /// Return empty since this is not a real folder.
    /// </summary>
    protected override string DoName
    {
      get
      {
        //Always empty because this is not a real folder.
        return string.Empty;
      }
      set
      {
      }
    }

    /// <summary>
    /// Return empty since this is not a real folder.
    /// </summary>
    protected override string DoFullName
    {
      get
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Return false since this is not a real folder.
    /// </summary>
    protected override bool DoHasAttributes
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Throws an exception since this is not a real folder.
    /// </summary>
    protected override FileAttributes DoAttributes
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Return false since this is not a real folder.
    /// </summary>
    protected override bool DoHasCreationDateTime
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Throws an exception since this is not a real folder.
    /// </summary>
    protected override System.DateTime DoCreationDateTime
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Return false since this is not a real folder.
    /// </summary>
    protected override bool DoHasLastWriteDateTime
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Throws an exception since this is not a real folder.
    /// </summary>
    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Return false since this is not a real folder.
    /// </summary>
    protected override bool DoHasLastAccessDateTime
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Throws an exception since this is not a real folder.
    /// </summary>
    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Return null since this is not a real folder.
    /// </summary>
    protected override AbstractFolder DoParentFolder
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Return null since this is not a real folder.
    /// </summary>
    protected override AbstractFolder DoRootFolder
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Return true since this is not a real folder.
    /// </summary>
    protected override bool DoIsRoot
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Return false since you cannot call Exists on this type of folder.
    /// </summary>
    protected override bool DoExists
    {
      get
      {
        return false;
      }
    }

    protected override FileSystemItem[] DoGetChildItems( FileSystemEventsSession session )
    {
      // ToArray returns a snapshot; later list changes do not affect it.
      return m_fileSystemItemList.ToArray();
    }

    //return null since this folder receives all items specified in its constructor
    protected override AbstractFile DoGetFile( FileSystemEventsSession session, string fileName )
    {
      return null;
    }

    //return null since this folder receives all items specified in its constructor
    protected override AbstractFolder DoGetFolder( FileSystemEventsSession session, string folderName )
    {
      return null;
    }

    /// <summary>
    /// Throw an NotSupportedException since calling Refresh on this type of folder is not allowed.
    /// </summary>
    protected override void DoRefresh( FileSystemEventsSession session )
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Throw an NotSupportedException since calling this method is not allowed.
    /// </summary>
    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Throw an NotSupportedException since calling this method is not allowed.
    /// </summary>
    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      throw new NotSupportedException();
    }

    public override bool IsSameAs( FileSystemItem target )
    {
      throw new NotSupportedException();
    }

    protected override bool IsPathRooted( string path )
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Queues one source/target pair per item on the session; the List* methods below then consume
    /// those pairs.
    /// </summary>
    protected internal override void BuildList( FileSystemEventsSession session, FileSystemItem destination, bool forward, 
      bool recursive, bool includeFolders, Filter[] filters )
    {
      //recursive, include folders and filters are not relevant here.

      foreach( FileSystemItem item in m_fileSystemItemList )
      {
        //This retrieves all the impacted filenames by removing
        //the root path (C:\) to the full name of the child
        //Would give use the exact same folder structre as the FileSystemItem.
        string itemParentFolderFullName = string.Empty;

        try
        {
          itemParentFolderFullName = Path.GetDirectoryName( item.FullName );
        }
        catch( PathTooLongException pe )
        {
          throw new FileSystemIOException( "The parent folder full name is too long for item : " + item.FullName, null, pe );
        }
        bool isFolderNameEmptyOrBackslash = false;
        //This is for the case like backup \ so if no backslash then put 
        //isFolderNameEmptyOrBackslash = true;
        if( string.IsNullOrEmpty( itemParentFolderFullName ) )
        {
          isFolderNameEmptyOrBackslash = true;
          itemParentFolderFullName = ".";
        }
        
        if( m_preservePaths )
        {
          AbstractFolder itemTargetFolder = null;
          // With preservePaths set, destination must be a folder or this cast throws
          // InvalidCastException.
          AbstractFolder destinationFolder = (AbstractFolder)destination;
          string itemParentFolderRoot = string.Empty;

          try
          {
            itemParentFolderRoot = Path.GetPathRoot( item.FullName );
          }
          catch( PathTooLongException pe )
          {
            throw new FileSystemIOException( "The parent's full name is too long for item : " + item.FullName, null, pe );
          }

          // Items with no folder part, no root, or sitting directly in their root go straight into
          // the destination folder.
          if( isFolderNameEmptyOrBackslash || String.IsNullOrEmpty( itemParentFolderRoot ) || ( itemParentFolderFullName == itemParentFolderRoot ) )
          {
            //In case of using destination (accountname\backup\  ) + item (backup\) only the destination folder will
            //be used instead of decendants what will be removed with the above code, so we need to use the
            //decendants starting from destination folder (accountname\backup\  ), only if the item is for example: C:\\ or C:
            //will not be empty in the above case. (isFolderNameEmptyOrBackslash)
            itemTargetFolder = destinationFolder;
          }
          else
          {
            // "C:\a\b\f.txt" has parent "C:\a\b" and root "C:\". That leaves "a\b", so the target
            // is destination\a\b\f.txt.
            string fileTargetFolder = itemParentFolderFullName.Substring( itemParentFolderRoot.Length );
            itemTargetFolder = destinationFolder.GetFolder( fileTargetFolder );
          }

          session.OnNewItemToProcess( item, itemTargetFolder.GetFile( item.Name ) );
        }
        else
        {
          AbstractFolder itemTargetFolder = null;

          // A folder destination keeps the item's name inside it; any other destination is itself
          // the target.
          if( destination is AbstractFolder )
          {
            itemTargetFolder = (AbstractFolder)destination;
            session.OnNewItemToProcess( item, itemTargetFolder.GetFile( item.Name ) );
          }
          else
          {
            session.OnNewItemToProcess( item, destination );
          }
        }
      }
    }

    protected override FileSystemItem ListCopyTo( FileSystemEventsSession session, bool replaceExistingFiles )
    {
      // The returned target is that of this first pair, not the last one processed.
      ItemPair lastItemPair = session.GetNextItemPair( true );
      ItemPair itemPair = lastItemPair;

      do
      {
        // Pairs already processed stay done when aborting, and the flag is cleared for the next
        // operation.
        if( m_abortCurrentOperation )
        {
          m_abortCurrentOperation = false;
          break;
        }

        if( itemPair != null )
        {
          ListCopyToCore( session, itemPair, replaceExistingFiles );
          itemPair = session.GetNextItemPair( true );
        }
      }
      while( itemPair != null );

      return lastItemPair.target;
    }

    protected override void ListCreate( FileSystemEventsSession session )
    {
      ItemPair itemPair;

      do
      {
        if( m_abortCurrentOperation )
        {
          m_abortCurrentOperation = false;
          return;
        }

        itemPair = session.GetNextItemPair( false );

        if( itemPair != null )
          ListCreateCore( session, itemPair );
      }
      while( itemPair != null );
    }

    protected override void ListDelete( FileSystemEventsSession session )
    {
      ItemPair itemPair;

      do
      {
        if( m_abortCurrentOperation )
        {
          m_abortCurrentOperation = false;
          return;
        }

        itemPair = session.GetNextItemPair( false );

        if( itemPair != null )
          ListDeleteCore( session, itemPair );
      }
      while( itemPair != null );
    }

    /// <summary>
    /// Moves this list folder's content to the specified destination. The behavior of this method is
    /// specific to each implementation of underlying <see cref="AbstractFolder"/>.
    /// </summary>
    /// 
    /// <param name="session">A <see cref="FileSystemEventsSession"/> instance</param>
    /// <param name="replaceExistingFiles">An opaque parameter that is destination dependant.</param>
    protected override FileSystemItem ListMoveTo( FileSystemEventsSession session, bool replaceExistingFiles )
    {
      // Unlike ListCopyTo, this returns the target of the last pair moved.
      ItemPair lastItemPair = null;
      ItemPair itemPair;

      do
      {
        if( m_abortCurrentOperation )
        {
          m_abortCurrentOperation = false;
          break;
        }

        itemPair = session.GetNextItemPair( true );

        if( itemPair != null )
        {
          lastItemPair = itemPair;

          ListMoveToCore( session, itemPair, replaceExistingFiles );
        }
      }
      while( itemPair != null );

      if( lastItemPair != null )
      {
        return lastItemPair.target;
      }

      // Reached when no pair was moved: the session had none, or abort was set before the first
      // one.
      throw new FileSystemInternalException( "The lastItemPair is null in ListMoveTo" );
    }
  }
}
