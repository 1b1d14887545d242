/*
 * Implements the folder side of the file system model: it resolves files and subfolders from
 * relative paths, creates them, lists contents with filters, copies or moves files into another
 * folder and makes temporary files. Each short public overload passes FileSystemEvents.Empty and
 * null user data to a fuller overload. That overload checks its arguments, opens a session with
 * events.CreateSession and hands the work to Do* members, some of them abstract and supplied by
 * concrete folder types. Copy and move run in two phases: BuildList records source and destination
 * pairs in the session, then ListCopyTo or ListMoveTo processes them inside AutoBatchUpdate
 * blocks. Failures inside the guarded sections pass through PrepareException before they leave the
 * public members.
 */
using System;
using System.IO;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Strings;
using System.Collections.Generic;

namespace Xceed.FileSystem
{
    public abstract partial class AbstractFolder : FileSystemItem
    {
        /// <summary>
        /// DoIsRoot may be overridden, so even this read is guarded, and whatever it throws leaves
        /// through PrepareException.
        /// </summary>
        public bool IsRoot
        {
            get
            {
                try
                {
                    return DoIsRoot;
                }
                catch( Exception ex )
                {
                    throw PrepareException( ex );
                }
            }
        }

        /// <summary>
        /// Returns whatever the full overload returns, including its null result when a failed
        /// delete is not retried.
        /// </summary>
        public AbstractFile CreateFile( string relativeName, bool replaceIfExists )
        {
            return (AbstractFile)this.CreateFile( FileSystemEvents.Empty, null, relativeName, replaceIfExists );
        }

        /// <summary>
        /// Returns the file object for relativeName after creating it. An existing file raises
        /// ItemAlreadyExistsException unless replaceIfExists is true, in which case it is deleted
        /// first. If that delete fails and the session declines a retry, the method returns null
        /// and creates nothing.
        /// </summary>
        public AbstractFile CreateFile( FileSystemEvents events, object userData, string relativeName, bool replaceIfExists )
        {
            if( events == null )
                throw new ArgumentNullException( "events" );

            // GetFile runs before the try block, so its argument exceptions reach the caller
            // without another pass through PrepareException.
            AbstractFile file = this.GetFile( relativeName );

            try
            {
                FileSystemEventsSession session = events.CreateSession( this, userData );
                session.CurrentItem = this;

                // BeginUpdate runs on this folder's BatchUpdateable when it supports batch
                // updates. The matching EndUpdate runs on every exit from the block, including the
                // null return and exceptions.
                using( new AutoBatchUpdate( this.BatchUpdateable, events, userData ) )
                {
                    if( file.Exists )
                    {
                        if( !replaceIfExists )
                            throw new ItemAlreadyExistsException( file );

                        // Each failed delete goes to session.OnException; true repeats the delete,
                        // and false abandons the whole call with a null result.
                        bool retry = false;
                        do
                        {
                            retry = false;

                            try
                            {
                                file.DoDelete( session );
                            }
                            catch( Exception delException )
                            {
                                retry = session.OnException( delException );
                                if( !retry )
                                    return null;
                            }
                        }
                        while( retry );
                    }

                    // Creation uses the session's Events and UserData, the values CreateSession
                    // derived from the caller's arguments, rather than the raw arguments.
                    file.Create( session.Events, session.UserData );
                    return file;
                }
            }
            catch( Exception ex )
            {
                throw PrepareException( ex );
            }
        }

        public AbstractFolder CreateFolder( string relativeName )
        {
            return this.CreateFolder( FileSystemEvents.Empty, null, relativeName );
        }

        /// <summary>
        /// Unlike CreateFile, an existing folder is not an error: it is returned unchanged, and
        /// nothing is deleted or replaced.
        /// </summary>
        public AbstractFolder CreateFolder( FileSystemEvents events, object userData, string relativeName )
        {
            if( events == null )
                throw new ArgumentNullException( "events" );

            AbstractFolder folder = this.GetFolder( relativeName );

            try
            {
                FileSystemEventsSession session = events.CreateSession( this, userData );
                session.CurrentItem = this;

                using( new AutoBatchUpdate( this.BatchUpdateable, events, userData ) )
                {
                    if( folder.Exists )
                        return folder;

                    folder.Create( session.Events, session.UserData );
                    return folder;
                }
            }
            catch( Exception ex )
            {
                throw PrepareException( ex );
            }
        }

        public AbstractFile GetFile( string relativeName )
        {
            return this.GetFile( FileSystemEvents.Empty, null, relativeName );
        }

        /// <summary>
        /// The checks run in this order: null, empty after trimming, invalid characters, a trailing
        /// separator, then a rooted path. Only trailing whitespace is trimmed, so "  x.txt" keeps
        /// its leading spaces while "x.txt  " becomes "x.txt".
        /// </summary>
        public AbstractFile GetFile( FileSystemEvents events, object userData, string relativeName )
        {
            if( events == null )
                throw new ArgumentNullException( "events" );

            if( relativeName == null )
                throw new ArgumentNullException( "relativeName" );

            relativeName = relativeName.TrimEnd();
            if( relativeName.Length == 0 )
                throw new ArgumentException( "The relative name is empty or contains only whitespace.", "relativeName" );

            if( relativeName.IndexOfAny( this.InvalidChars ) != -1 )
                throw new ArgumentException( "The relative name contains invalid characters.",
                    "relativeName" );

            // A name such as "sub\" names a folder, not a file, and is rejected here; GetFolder
            // accepts the same name.
            if( relativeName.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
                throw new ArgumentException( "The relative name specifies a folder without a file name.",
                    "relativeName" );

            if( this.IsPathRooted( relativeName ) )
                throw new ArgumentException( "The relative name cannot be an absolute path.", "relativeName" );

            try
            {
                // Create the session object
                FileSystemEventsSession session = events.CreateSession( this, userData );
                session.CurrentItem = this;
                // The walk through the path, one segment at a time, happens in
                // GetFileFromRelativeName, and the session is carried through every folder it
                // visits.
                return this.GetFileFromRelativeName( session, relativeName );
            }
            catch( Exception ex )
            {
                throw PrepareException( ex );
            }
        }

        public AbstractFolder GetFolder( string relativeName )
        {
            return this.GetFolder( FileSystemEvents.Empty, null, relativeName );
        }

        /// <summary>
        /// Applies the same checks as GetFile except the trailing-separator test, since "a\b\" is a
        /// valid way to name a folder.
        /// </summary>
        public AbstractFolder GetFolder( FileSystemEvents events, object userData, string relativeName )
        {
            if( events == null )
                throw new ArgumentNullException( "events" );

            if( relativeName == null )
                throw new ArgumentNullException( "relativeName" );

            relativeName = relativeName.TrimEnd();
            if( relativeName.Length == 0 )
                throw new ArgumentException( "The relative name is empty or contains only whitespace.", "relativeName" );

            if( relativeName.IndexOfAny( this.InvalidChars ) != -1 )
                throw new ArgumentException( "The relative name contains invalid characters.",
                    "relativeName" );

            if( this.IsPathRooted( relativeName ) )
                throw new ArgumentException( "The relative name cannot be an absolute path.", "relativeName" );

            try
            {
                FileSystemEventsSession session = events.CreateSession( this, userData );
                session.CurrentItem = this;
                return this.GetFolderFromRelativeName( session, relativeName );
            }
            catch( Exception ex )
            {
                throw PrepareException( ex );
            }
        }

        public AbstractFile[] GetFiles( bool recursive, params object[] filters )
        {
            return this.GetFiles( FileSystemEvents.Empty, null, recursive, filters );
        }

        /// <summary>
        /// Lists the matching files of this folder and, with recursive true, of the subfolders the
        /// filters allow descending into. The folder must already exist. Filter conversion happens
        /// before the try block, so anything it throws escapes without PrepareException.
        /// </summary>
        public AbstractFile[] GetFiles( FileSystemEvents events, object userData,
            bool recursive, params object[] filters )
        {
            if( events == null )
                throw new ArgumentNullException( "events" );

            if( !this.Exists )
                throw new ItemDoesNotExistException( this );

            Filter[] filtersArray = Filter.GetFiltersFromParams( filters );

            try
            {
                FileSystemEventsSession session = events.CreateSession( this, userData );
                return this.DoGetFiles( session, recursive, filtersArray );
            }
            catch( Exception ex )
            {
                throw PrepareException( ex );
            }
        }

        public AbstractFolder[] GetFolders( bool recursive, params object[] filters )
        {
            return this.GetFolders( FileSystemEvents.Empty, null, recursive, filters );
        }

        /// <summary>
        /// Same structure as GetFiles; DoGetFolders decides separately whether a folder is returned
        /// and whether it is searched.
        /// </summary>
        public AbstractFolder[] GetFolders( FileSystemEvents events, object userData,
            bool recursive, params object[] filters )
        {
            if( events == null )
                throw new ArgumentNullException( "events" );

            if( !this.Exists )
                throw new ItemDoesNotExistException( this );

            Filter[] filtersArray = Filter.GetFiltersFromParams( filters );

            try
            {
                FileSystemEventsSession session = events.CreateSession( this, userData );
                return this.DoGetFolders( session, recursive, filtersArray );
            }
            catch( Exception ex )
            {
                throw PrepareException( ex );
            }
        }

        public FileSystemItem[] GetItems( bool recursive )
        {
            return this.GetItems( FileSystemEvents.Empty, null, recursive );
        }

        /// <summary>
        /// Wraps DoGetItems in a retry loop driven by session.OnException. No existence check is
        /// done here; DoGetItems throws ItemDoesNotExistException itself, and that exception goes
        /// through the same retry decision.
        /// </summary>
        public FileSystemItem[] GetItems( FileSystemEvents events, object userData, bool recursive )
        {
            if( events == null )
                throw new ArgumentNullException( "events" );

            try
            {
                // Initialize a new session, extracting 'events' and 'userData'.
                FileSystemEventsSession session = events.CreateSession( this, userData );

                bool retry = false;
                do
                {
                    retry = false;

                    try
                    {
                        return this.DoGetItems( session, recursive );
                    }
                    catch( Exception ex )
                    {
                        retry = session.OnException( ex );
                    }
                }
                while( retry );

                // Reached only after OnException declined a retry: the failure is swallowed, and
                // the caller gets an empty array instead of an exception.
                return (new FileSystemItem[ 0 ]);
            }
            catch( Exception ex )
            {
                throw PrepareException( ex );
            }
        }

        /// <summary>
        /// Copies all files in the current folder and store them under another folder.
        /// </summary>
        /// <remarks>
        /// Any file attributes of the current file will be copied to destinationFolder.
        /// For example if the current file is compressed, the copy would also be compressed.
        /// </remarks>
        public void CopyFilesTo( AbstractFolder destinationFolder, bool recursive,
            bool replaceExistingFiles, params object[] filters )
        {
            this.CopyFilesTo( FileSystemEvents.Empty, null, destinationFolder, recursive, replaceExistingFiles, filters );
        }

        /// <summary>
        /// Copies all files in the current folder and store them under another folder.
        /// </summary>
        public void CopyFilesTo( FileSystemEvents events, object userData,
            AbstractFolder destinationFolder, bool recursive, bool replaceExistingFiles,
            params object[] filters )
        {
            // The destination is checked before events, so a call with both null reports
            // destinationFolder.
            if( destinationFolder == null )
                throw new ArgumentNullException( "destinationFolder" );

            if( events == null )
                throw new ArgumentNullException( "events" );

            Filter[] filtersArray = Filter.GetFiltersFromParams( filters );

            try
            {
                // BuildList runs with forward true and includeFolders false. Each file here is
                // paired with the same-named file in destinationFolder, and with recursive each
                // subfolder allowed by a Recurse-scope filter is mapped to the same-named
                // destination subfolder. The list is built before any batch update begins.
                FileSystemEventsSession session = events.CreateSession( this, userData );

                // Make the list of files to copy
                this.BuildList( session, destinationFolder, true, recursive, false, filtersArray );

                // Only the destination is batch-updated for a copy. The emptiness check sits
                // inside the block, so BeginUpdate and EndUpdate still run when no file matched.
                using( new AutoBatchUpdate( destinationFolder.BatchUpdateable, events, userData ) )
                {
                    // No file to process
                    if( session.IsEmpty )
                        return;

                    // Copy files
                    this.ListCopyTo( session, replaceExistingFiles );
                }
            }
            catch( Exception ex )
            {
                throw PrepareException( ex );
            }
        }

        /// <summary>
        /// Moves all files from the current folder and store them under another folder.
        /// </summary>
        public void MoveFilesTo( AbstractFolder destinationFolder, bool recursive,
            bool replaceExistingFiles, params object[] filters )
        {
            this.MoveFilesTo( FileSystemEvents.Empty, null, destinationFolder, recursive, replaceExistingFiles, filters );
        }

        /// <summary>
        /// Moves all files from the current folder and store them under another folder.
        /// </summary>
        public void MoveFilesTo( FileSystemEvents events, object userData,
            AbstractFolder destinationFolder, bool recursive, bool replaceExistingFiles,
            params object[] filters )
        {
            if( destinationFolder == null )
                throw new ArgumentNullException( "destinationFolder" );

            if( events == null )
                throw new ArgumentNullException( "events" );

            Filter[] filtersArray = Filter.GetFiltersFromParams( filters );

            try
            {
                // BuildList runs with forward false, which visits subfolders before files. Because
                // includeFolders is false, folders themselves are not queued, only the files
                // inside them.
                FileSystemEventsSession session = events.CreateSession( this, userData );

                // Make the list of files to move
                this.BuildList( session, destinationFolder, false, recursive, false, filtersArray );

                // A move batch-updates both folders. The source's update begins first and, because
                // nested using blocks unwind from the inside out, ends last, after the
                // destination's.
                using( new AutoBatchUpdate( this.BatchUpdateable, events, userData ) )
                using( new AutoBatchUpdate( destinationFolder.BatchUpdateable, events, userData ) )
                {
                    // No file to process
                    if( session.IsEmpty )
                        return;

                    // Move files
                    this.ListMoveTo( session, replaceExistingFiles );
                }
            }
            catch( Exception ex )
            {
                throw PrepareException( ex );
            }
        }

        /// <summary>
        /// Creates a new unique temporary file
        /// </summary>
        public AbstractFile CreateTempFile()
        {
            // Each name is a new GUID plus ".tmp", and a new one is drawn while the name exists.
            // Any exception from Create is wrapped in FileSystemInternalException with the
            // not-unique message, the file and the original as inner exception.
            Guid guid = Guid.NewGuid();
            AbstractFile file = this.GetFile( guid.ToString() + ".tmp" );

            while( file.Exists )
                file = this.GetFile( Guid.NewGuid().ToString() + ".tmp" );

            try
            {
                file.Create();
                return file;
            }
            catch( Exception ex )
            {
                throw new FileSystemInternalException( "Generated temporary filename was not unique.",
                    file, ex );
            }
        }

        /// <summary>
        /// Copying a folder only makes sure the destination exists. An existing destination is left
        /// as it is, properties included; a missing one is created and then given this folder's
        /// properties. Each step is bracketed by BeginSubOperation and EndSubOperation, with the
        /// end in a finally so the pair stays balanced when a step throws.
        /// </summary>
        protected override void DoCopyTo( FileSystemEventsSession session, FileSystemItem destination,
            bool replaceExistingFiles )
        {
            if( !this.Exists )
                throw new ItemDoesNotExistException( this );

            // Folders doesn't have content to copy
            // Destination may already exist and have properties. For instance, it may be encrypted.
            if( !destination.Exists )
            {
                FileSystemEvents events = session.Events;

                events.BeginSubOperation();
                try
                {
                    destination.Create( events, session.UserData );
                }
                finally
                {
                    events.EndSubOperation();
                }

                // Apply properties
                events.BeginSubOperation();
                try
                {
                    this.ApplyPropertiesTo( session.Events, session.UserData, destination );
                }
                finally
                {
                    events.EndSubOperation();
                }
            }
        }

        /// <summary>
        /// Resolves a validated relative file name one segment at a time. Alternate separators are
        /// normalized, a leading separator restarts at RootFolder, ".\" is dropped and "..\" moves
        /// to ParentFolder. For example, on Windows "a/b/c.txt" becomes "a\b\c.txt". Its directory
        /// part "a\b" gives subFolder "a" and remainder "b\c.txt", so the folder from
        /// DoGetFolder("a") resolves "b\c.txt". That level yields "b" and "c.txt", and the last
        /// level, which has no directory part, calls DoGetFile("c.txt").
        /// </summary>
        private AbstractFile GetFileFromRelativeName( FileSystemEventsSession session, string relativeName )
        {
            // Replace all directory characters with the right ones
            relativeName = relativeName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

            // If starts with '\', call GetFile with the RootFolder
            if( relativeName.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
                return this.RootFolder.GetFileFromRelativeName( session, relativeName.Remove( 0, Path.DirectorySeparatorChar.ToString().Length ) );

            // If starts with .\ ...
            if( relativeName.StartsWith( "." + Path.DirectorySeparatorChar ) )
                return this.GetFileFromRelativeName( session, relativeName.Remove( 0, ".".Length + Path.DirectorySeparatorChar.ToString().Length ) );

            // If it starts with ..\ , call GetFile with parentFolder ..
            if( relativeName.StartsWith( ".." + Path.DirectorySeparatorChar ) )
            {
                // A "..\" prefix on a folder whose ParentFolder is null has nowhere to go, so it
                // throws instead of resolving.
                if( this.ParentFolder == null )
                    throw new FileSystemException( "GetFile was called with a relative name refering to the folder's parent (\"..\") on a folder that has no parent.",
                         this );

                // Removes the two dots and the separator, then continues the walk from the parent
                // folder with what is left.
                return this.ParentFolder.GetFileFromRelativeName( session, relativeName.Remove( 0, ".".Length + ".".Length + Path.DirectorySeparatorChar.ToString().Length ) );
            }

            string directoryName = string.Empty;
            try
            {
                // Path.GetDirectoryName can return null or throw PathTooLongException. The result
                // passes through StringCheck.ReplaceNull before its Length is read below, and the
                // long-path case is rethrown as FileSystemIOException with no item set.
                directoryName = StringCheck.ReplaceNull( Path.GetDirectoryName( relativeName ) );
            }
            catch( PathTooLongException ex )
            {
                throw new FileSystemIOException( "The folder's full name is too long for relative name : " + relativeName, null, ex );
            }

            // Appending a trailing separator guarantees that IndexOf finds one, so Substring
            // yields just the first segment: "a\b" becomes "a\b\" and the first segment is "a".
            if( directoryName.Length != 0 )
            {
                // Add a '\' at the end, because some filenames contains only the directory part (e.g. \foo\)
                directoryName = directoryName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ? directoryName : directoryName + Path.DirectorySeparatorChar; ;

                // First folder of the relative name
                string subFolder = directoryName.Substring( 0, directoryName.IndexOf( Path.DirectorySeparatorChar ) );

                // Other part
                string file = relativeName.Remove( 0, relativeName.IndexOf( Path.DirectorySeparatorChar ) + 1 );

                // No scan for ".." and "." nor on absolute path
                if( !file.StartsWith( ".." + Path.DirectorySeparatorChar ) && !file.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
                    session.OnScanningFolder( this );

                // Only the first segment is resolved here; the subfolder resolves the remainder
                // itself, so each level announces and looks up within its own contents.
                AbstractFolder subFolderItem = this.DoGetFolder( session, subFolder );
                return subFolderItem.GetFileFromRelativeName( session, file );
            }

            // Scan this folder (non-recursively)
            session.OnScanningFolder( this );

            // Should be a file in this folder
            return this.DoGetFile( session, relativeName );
        }

        /// <summary>
        /// Folder counterpart of GetFileFromRelativeName, with the same handling of separators,
        /// ".\" and "..\". A trailing separator is appended so the first segment can always be cut
        /// off. For example, "a\b" becomes "a\b\", and the remainder "b\" is not empty, so
        /// DoGetFolder("a") resolves "b\". There the remainder is empty, the trailing separator is
        /// trimmed and DoGetFolder("b") is returned.
        /// </summary>
        private AbstractFolder GetFolderFromRelativeName( FileSystemEventsSession session, string relativeName )
        {
            // Replace all directory characters with the right ones
            relativeName = relativeName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

            // If starts with '\', call GetFolder with the RootFolder
            if( relativeName.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
                return this.RootFolder.GetFolderFromRelativeName( session, relativeName.Remove( 0, Path.DirectorySeparatorChar.ToString().Length ) );

            // If starts with .\ ...
            if( relativeName.StartsWith( "." + Path.DirectorySeparatorChar ) )
                return this.GetFolderFromRelativeName( session, relativeName.Remove( 0, ".".Length + Path.DirectorySeparatorChar.ToString().Length ) );

            // If it starts with ..\ , call GetFolder with parentFolder ..
            if( relativeName.StartsWith( ".." + Path.DirectorySeparatorChar ) )
            {
                if( this.ParentFolder == null )
                    throw new FileSystemException( "GetFolder was called with a relative name refering to the folder's parent (\"..\") on a folder that has no parent.",
                        this );

                return this.ParentFolder.GetFolderFromRelativeName( session, relativeName.Remove( 0, ".".Length + ".".Length + Path.DirectorySeparatorChar.ToString().Length ) );
            }

            // Add a '\' at the end, because some filenames contains only the directory part (e.g. \foo\)
            relativeName = relativeName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ? relativeName : relativeName + Path.DirectorySeparatorChar;

            // The second part of the relative folderName
            string relativeOtherPart = relativeName.Remove( 0, relativeName.IndexOf( Path.DirectorySeparatorChar ) + 1 );

            // An empty remainder means relativeName held a single segment, which names a folder
            // directly inside this one.
            if( relativeOtherPart.Length != 0 )
            {
                // First folder of the relative folderName
                string subFolder = relativeName.Substring( 0, relativeName.IndexOf( Path.DirectorySeparatorChar ) );

                // No scan for ".." and "." nor on absolute path
                if( !relativeOtherPart.StartsWith( ".." + Path.DirectorySeparatorChar ) && !relativeOtherPart.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
                    session.OnScanningFolder( this );

                AbstractFolder subFolderItem = this.DoGetFolder( session, subFolder );
                return subFolderItem.GetFolderFromRelativeName( session, relativeOtherPart );
            }

            // This is the subFolder to create.
            relativeName = relativeName.TrimEnd( Path.DirectorySeparatorChar );
            session.OnScanningFolder( this );

            // The separator appended earlier has been trimmed, so DoGetFolder receives the bare
            // name, for example "b" for "b\".
            return this.DoGetFolder( session, relativeName );
        }

        /// <summary>
        /// Abstract hooks that each folder type supplies: the immediate children of this folder,
        /// and the file or folder object for a name within it.
        /// </summary>
        protected abstract FileSystemItem[] DoGetChildItems( FileSystemEventsSession session );
        protected abstract AbstractFile DoGetFile( FileSystemEventsSession session, string fileName );
        protected abstract AbstractFolder DoGetFolder( FileSystemEventsSession session, string folderName );

        /// <summary>
        /// Root status comes from m_isRoot unless a subclass overrides this property.
        /// </summary>
        protected virtual bool DoIsRoot
        {
            get
            {
                return m_isRoot;
            }
        }

        /// <summary>
        /// Starts false and is never set in this class; being protected, it can be changed only
        /// here or in a subclass.
        /// </summary>
        protected bool m_isRoot = false;

        /// <summary>
        /// Lists the immediate children through the public GetItems, so each folder level gets its
        /// own session and retry handling, and an empty list when a retry is declined. Files must
        /// match every filter. Subfolders are searched only when they match the filters under
        /// FilterScope.Recurse, and that recursion calls DoGetFiles directly with the same session.
        /// </summary>
        protected virtual AbstractFile[] DoGetFiles( FileSystemEventsSession session,
            bool recursive, Filter[] filters )
        {
            // Get child files and folders
            FileSystemItem[] itemsArray = this.GetItems( session.Events, session.UserData, false );

            List<AbstractFile> resultFiles = new List<AbstractFile>();

            foreach( FileSystemItem item in itemsArray )
            {
                AbstractFile file = item as AbstractFile;

                // This is a file
                if( file != null )
                {
                    if( Filter.IsItemMatchingAll( item, filters ) )
                        resultFiles.Add( file );
                }
                else if( recursive )
                {
                    // Recurse if this is a folder and if the filters instructed us to do so
                    AbstractFolder folder = item as AbstractFolder;

                    if( Filter.IsItemMatchingAll( folder, FilterScope.Recurse, filters ) )
                        resultFiles.AddRange( folder.DoGetFiles( session, true, filters ) );
                }
            }

            return resultFiles.ToArray();
        }

        /// <summary>
        /// Inclusion and descent are decided separately: a folder that fails the plain filter match
        /// is left out of the result but is still searched when it matches under
        /// FilterScope.Recurse, and the reverse also holds. Results are in visit order, each folder
        /// followed by its matching descendants.
        /// </summary>
        protected virtual AbstractFolder[] DoGetFolders( FileSystemEventsSession session,
             bool recursive, Filter[] filters )
        {
            // Get child files and folders
            FileSystemItem[] itemsArray = this.GetItems( session.Events, session.UserData, false );

            List<AbstractFolder> resultFolders = new List<AbstractFolder>();

            foreach( FileSystemItem item in itemsArray )
            {
                AbstractFolder folder = item as AbstractFolder;

                // This is a folder
                if( folder != null )
                {
                    // Add it if it matches all the filters
                    if( Filter.IsItemMatchingAll( folder, filters ) )
                        resultFolders.Add( folder );

                    // Recurse if the filters instructed us to do so
                    if( recursive && Filter.IsItemMatchingAll( folder, FilterScope.Recurse, filters ) )
                        resultFolders.AddRange( folder.DoGetFolders( session, true, filters ) );
                }
            }

            return resultFolders.ToArray();
        }

        /// <summary>
        /// Throws ItemDoesNotExistException for a missing folder, announces the scan, then returns
        /// the children from DoGetChildItems. With recursive true, all children of this level come
        /// first, then each child folder's full subtree in child order. For example, children [A,
        /// f] where A holds [g] give [A, f, g]. No filters apply here.
        /// </summary>
        protected virtual FileSystemItem[] DoGetItems( FileSystemEventsSession session, bool recursive )
        {
            if( !this.Exists )
                throw new ItemDoesNotExistException( this );

            // Notify listener that we are scanning this folder.
            session.OnScanningFolder( this );

            // Get child files and folders
            FileSystemItem[] childItems = this.DoGetChildItems( session );

            // If we do not need to parse recursively, break early
            if( recursive )
            {
                List<FileSystemItem> itemsAboutToBeReturned = new List<FileSystemItem>();
                itemsAboutToBeReturned.AddRange( childItems );

                foreach( FileSystemItem child in childItems )
                {
                    if( child is AbstractFolder )
                        itemsAboutToBeReturned.AddRange( ((AbstractFolder)child).DoGetItems( session, true ) );
                }

                return itemsAboutToBeReturned.ToArray();
            }

            return childItems;
        }

        /// <summary>
        /// Builds a list of items to process from this item.
        /// </summary>
        protected internal override void BuildList( FileSystemEventsSession session,
            FileSystemItem destination, bool forward, bool recursive, bool includeFolders, Filter[] filters )
        {
            // Queues source and destination pairs in the session through OnNewItemToProcess,
            // either directly or through each child's own BuildList. Forward order puts this
            // folder before its files and subfolders, and backward order puts subfolders, then
            // files, then this folder. Destination children always share the source child's name.
            // Because of the cast below, destination must be null or an AbstractFolder.
            FileSystemEvents events = session.Events;
            object userData = session.UserData;

            // GetItems is called non-recursively, so depth comes only from the child BuildList
            // calls and follows the flags and filters below.
            FileSystemItem[] items = this.GetItems( events, userData, false );
            AbstractFolder destinationFolder = (AbstractFolder)destination;

            if( forward )
            {
                // Add myself if IncludeFolders is true, before my content
                if( includeFolders && Filter.IsItemMatchingAll( this, filters ) )
                    session.OnNewItemToProcess( this, destination );

                // Files first
                foreach( FileSystemItem item in items )
                {
                    // In forward order, files always receive forward, recursive and includeFolders
                    // as false; whether a file queues itself is up to the file's BuildList.
                    if( item is AbstractFile )
                        if( destination != null )
                        {
                            // Take the same filename as the source
                            string fileName = item.Name;

                            // Relative name
                            AbstractFile destFile = destinationFolder.GetFile( fileName );

                            // Build the list for its child
                            item.BuildList( session, destFile, false, false, false, filters );
                        }
                        else
                            item.BuildList( session, null, false, false, false, filters );
                } // foreach

                // Folders next
                foreach( FileSystemItem item in items )
                {
                    // Recursion requires a match under FilterScope.Recurse, and the recursed
                    // subfolder queues itself first if includeFolders and the plain filters allow.
                    // Without recursion, a matching subfolder is queued on its own and its
                    // contents are not visited.
                    if( item is AbstractFolder )
                        if( recursive )
                        {
                            // Do we include the folder?
                            if( Filter.IsItemMatchingAll( item, FilterScope.Recurse, filters ) )
                            {
                                if( destination != null )
                                {
                                    // Take the same foldername as the source
                                    string folderName = item.Name;

                                    // Relative name
                                    AbstractFolder destFolder = destinationFolder.GetFolder( folderName );

                                    // This will add me
                                    item.BuildList( session, destFolder, forward, true, includeFolders, filters );
                                }
                                else
                                    item.BuildList( session, null, forward, true, includeFolders, filters );
                            } // if
                        }
                        else if( includeFolders && Filter.IsItemMatchingAll( item, filters ) ) // Don't want to recurse, but add the folder anyway if the filters match
                            if( destination != null )
                            {
                                // Take the same foldername as the source
                                string folderName = item.Name;

                                // Relative name
                                AbstractFolder destFolder = destinationFolder.GetFolder( folderName );

                                // This will add me, but won't recurse
                                session.OnNewItemToProcess( item, destFolder );
                            }
                            else
                                session.OnNewItemToProcess( item, null );
                } // foreach
            }
            else
            {
                // Backward processing (for merging)
                // Folders first
                foreach( FileSystemItem item in items )
                {
                    // In backward order every subfolder is descended into when recursive is true,
                    // without a FilterScope.Recurse check, and it queues itself only after its
                    // contents.
                    if( item is AbstractFolder )
                    {
                        if( recursive )
                        {
                            if( destination != null )
                            {
                                // Take the same foldername as the source
                                string folderName = item.Name;

                                // Relative name
                                AbstractFolder destFolder = destinationFolder.GetFolder( folderName );

                                // This will not add myself, but will recurse
                                item.BuildList( session, destFolder, forward, true, includeFolders, filters );
                            }
                            else
                                item.BuildList( session, null, forward, true, includeFolders, filters );
                        }
                        else if( includeFolders && Filter.IsItemMatchingAll( item, filters ) )
                        {
                            if( destination != null )
                            {
                                // Take the same foldername as the source
                                string folderName = item.Name;

                                // Relative name
                                AbstractFolder destFolder = destinationFolder.GetFolder( folderName );

                                // This will add me, but won't recurse
                                session.OnNewItemToProcess( item, destFolder );
                            }
                            else
                                session.OnNewItemToProcess( item, null );
                        }
                    }
                } // foreach

                // Files
                foreach( FileSystemItem item in items )
                {
                    // Files here receive the forward flag unchanged, which is false in this
                    // branch, matching the value the forward branch passes explicitly.
                    if( item is AbstractFile )
                        if( destination != null )
                        {
                            // Take the same filename as the source
                            string fileName = item.Name;

                            // Relative name
                            AbstractFile destFile = destinationFolder.GetFile( fileName );

                            // Build the list for its child
                            item.BuildList( session, destFile, forward, false, false, filters );
                        }
                        else
                            item.BuildList( session, null, forward, false, false, filters );
                } // foreach

                // Add myself if IncludeFolders is true, after my content
                if( includeFolders && Filter.IsItemMatchingAll( this, filters ) )
                    session.OnNewItemToProcess( this, destination );
            }
        }

        /// <summary>
        /// Converts an outgoing exception for callers to throw. A FileSystemException is returned
        /// as is, with this folder filled in when it names no item. Exceptions that
        /// ExceptionFilter.IsPublicException accepts pass unchanged, and anything else is wrapped
        /// in FileSystemInternalException for this folder.
        /// </summary>
        private Exception PrepareException( Exception except )
        {
            FileSystemException fsException = except as FileSystemException;

            if( fsException != null )
            {
                if( fsException.Item == null )
                    fsException.Item = this;
                return fsException;
            }

            if( ExceptionFilter.IsPublicException( except ) )
                return except;

            return new FileSystemInternalException( this, except );
        }
    } // AbstractFolder
}
