/*
 * Implements the public name, path, attributes and timestamp accessors of a file system item,
 * along with applying properties, cloning and moving. Each public member wraps a protected virtual
 * Do member that storage-specific subclasses override. Each accessor builds an events session,
 * checks security unless checks are suspended, and records the pending action on the session. It
 * then calls its Do member under a lock on the item, and loops again when a FileSystemException is
 * judged retryable and PauseBeforeRetry returns a nonzero count. The base Do getters throw
 * NotSupportedException and the base Do setters do nothing. ApplyPropertiesTo funnels into
 * DoApplyPropertiesTo, which copies values through the target's public setters, while CloneTo and
 * MoveTo share DoCloneTo, MoveTo then deleting the source.
 */
using System;
using System.IO;
using System.ComponentModel;

using Xceed.Utils;
using Xceed.Utils.Data;
using Xceed.Utils.Math;
using Xceed.Utils.Security.Licensing;
using Xceed.FileSystem.Internal;
using Xceed.FileSystem.Resources;

namespace Xceed.FileSystem
{
  public abstract partial class FileSystemItem : ICloneable, System.ComponentModel.INotifyPropertyChanged
  {
    #region Public Properties

    /// <summary>
    /// Reading goes straight to DoName with no session, security check or retry loop; only writing,
    /// which renames the item, uses the retry machinery and needs Administer rights rather than
    /// Write.
    /// </summary>
    public string Name
    {
      get
      {
        return this.DoName;
      }
      set
      {
        // The session is built with empty events and no user data; here it carries only the
        // security and retry context for this rename.
        FileSystemEventsSession session = SetupSessionInformation( FileSystemEvents.Empty, null );

        // Starts at zero; after each failed attempt it holds the count returned by
        // PauseBeforeRetry, which is written to the session on the next pass.
        int retryCount = 0;

        while( true )
        {
          // Runs on every pass of the loop, not once before it, and is skipped entirely while
          // security checks are suspended.
          if( AreSecurityChecksSuspended == false )
            VerifySecurity( session, FileSystemSecurity.Administer );

          // These fields describe the pending operation (item, action, attempt number, new value
          // and a method name) to DoShouldRetry and any handler that inspects the session.
          session.CurrentItem = this;
          session.RetryAction = FileSystemAction.RenameItem;
          session.RetryCount = retryCount;
          session.RetryParameter = value;
          session.RetryMethod = ReflectionUtilities.GetMethodFullName( this.GetType().Name, "Name" );

          // When DoShouldRetry declines, the setter returns without renaming and without raising
          // an error.
          if( DoShouldRetry( session ) == false )
            return;

          try
          {
            // Locking on the item serializes this call with the other accessors in this file that
            // lock the same instance.
            lock( this )
            {
              this.DoName = value;
              return;
            }
          }
          catch( FileSystemException ex )
          {
            // A retry is considered only when the storage path is retryable and the parent folder
            // still exists; otherwise the original exception propagates unchanged.
            if( DoIsRetryablePath == false || this.ParentFolder.Exists == false )
              throw;

            // A zero return from PauseBeforeRetry ends the loop by rethrowing; any other value
            // becomes the attempt number for the next pass.
            retryCount = FileSystemItem.PauseBeforeRetry( session );
            if( retryCount == 0 )
              throw;
          }
        }
      }
    }

    /// <summary>
    /// Needs Read rights; if DoShouldRetry declines, the getter returns null rather than a path, so
    /// null here means declined, not pathless.
    /// </summary>
    public string FullName
    {
      get
      {
        FileSystemEventsSession session = SetupSessionInformation( FileSystemEvents.Empty, null );

        int retryCount = 0;

        while( true )
        {
          if( AreSecurityChecksSuspended == false )
            VerifySecurity( session, FileSystemSecurity.Read );

          session.CurrentItem = this;
          session.RetryAction = FileSystemAction.GetFullName;
          session.RetryCount = retryCount;
          session.RetryMethod = ReflectionUtilities.GetMethodFullName( this.GetType().Name, "FullName" );

          if( DoShouldRetry( session ) == false )
            return null;

          try
          {
            lock( this )
            {
              return this.DoFullName;
            }
          }
          catch( FileSystemException ex )
          {
            // Unlike the other accessors, this catch does not consult DoIsRetryablePath or the
            // parent folder: every FileSystemException is offered to PauseBeforeRetry.
            retryCount = FileSystemItem.PauseBeforeRetry( session );
            if( retryCount == 0 )
              throw;
          }
        }
      }
    }

    /// <summary>
    /// Reading needs Read rights and writing needs Write rights; both follow the same session, lock
    /// and retry flow as the Name setter.
    /// </summary>
    public FileAttributes Attributes
    {
      get
      {
        FileSystemEventsSession session = SetupSessionInformation( FileSystemEvents.Empty, null );

        int retryCount = 0;

        while( true )
        {
          if( AreSecurityChecksSuspended == false )
            VerifySecurity( session, FileSystemSecurity.Read );

          session.CurrentItem = this;
          session.RetryAction = FileSystemAction.GetAttribute;
          session.RetryCount = retryCount;
          session.RetryMethod = ReflectionUtilities.GetMethodFullName( this.GetType().Name, "Attributes" );

          // A declined read yields FileAttributes.Normal, which callers cannot tell apart from an
          // item whose attributes really are Normal.
          if( DoShouldRetry( session ) == false )
            return FileAttributes.Normal;

          try
          {
            lock( this )
            {
              return this.DoAttributes;
            }
          }
          catch( FileSystemException ex )
          {
            if( DoIsRetryablePath == false || this.ParentFolder.Exists == false )
              throw;

            retryCount = FileSystemItem.PauseBeforeRetry( session );
            if( retryCount == 0 )
              throw;
          }
        }
      }

      set
      {
        FileSystemEventsSession session = SetupSessionInformation( FileSystemEvents.Empty, null );

        int retryCount = 0;

        while( true )
        {
          if( AreSecurityChecksSuspended == false )
            VerifySecurity( session, FileSystemSecurity.Write );

          session.CurrentItem = this;
          session.RetryAction = FileSystemAction.SetAttribute;
          session.RetryCount = retryCount;
          // The value being written is stored as the retry parameter so retry handling can see
          // what the setter is trying to apply.
          session.RetryParameter = value;
          session.RetryMethod = ReflectionUtilities.GetMethodFullName( this.GetType().Name, "Attributes" );

          if( DoShouldRetry( session ) == false )
            return;

          try
          {
            lock( this )
            {
              this.DoAttributes = value;
              return;
            }
          }
          catch( FileSystemException ex )
          {
            if( DoIsRetryablePath == false || this.ParentFolder.Exists == false )
              throw;

            retryCount = FileSystemItem.PauseBeforeRetry( session );
            if( retryCount == 0 )
              throw;
          }
        }
      }
    }

    #region CreationDateTime Property

    /// <summary>
    /// The base DoCreationDateTime getter throws NotSupportedException, which is not a
    /// FileSystemException, so it escapes the retry loop on the first pass instead of being
    /// retried.
    /// </summary>
    public DateTime CreationDateTime
    {
      get
      {
        FileSystemEventsSession session = SetupSessionInformation( FileSystemEvents.Empty, null );

        int retryCount = 0;

        while( true )
        {
          if( AreSecurityChecksSuspended == false )
            VerifySecurity( session, FileSystemSecurity.Read );

          session.CurrentItem = this;
          session.RetryAction = FileSystemAction.GetDateTimeCreated;
          session.RetryCount = retryCount;
          session.RetryMethod = ReflectionUtilities.GetMethodFullName(
            this.GetType().Name, "CreationDateTime" );

          // A declined read yields DateTime.MinValue rather than a real timestamp.
          if( DoShouldRetry( session ) == false )
            return DateTime.MinValue;

          try
          {
            lock( this )
            {
              return this.DoCreationDateTime;
            }
          }
          catch( FileSystemException ex )
          {
            if( DoIsRetryablePath == false || this.ParentFolder.Exists == false )
              throw;

            retryCount = FileSystemItem.PauseBeforeRetry( session );
            if( retryCount == 0 )
              throw;
          }
        }
      }

      set
      {
        // Validation runs before the session, security check and retry loop, so an out-of-range
        // date throws at once and is never retried.
        EnsureDateIsValid( value );

        FileSystemEventsSession session = SetupSessionInformation( FileSystemEvents.Empty, null );

        int retryCount = 0;

        while( true )
        {
          if( AreSecurityChecksSuspended == false )
            VerifySecurity( session, FileSystemSecurity.Write );

          session.CurrentItem = this;
          session.RetryAction = FileSystemAction.SetDateTimeCreated;
          session.RetryCount = retryCount;
          session.RetryParameter = value;
          session.RetryMethod = ReflectionUtilities.GetMethodFullName(
            this.GetType().Name, "CreationDateTime" );

          if( DoShouldRetry( session ) == false )
            return;

          try
          {
            lock( this )
            {
              this.DoCreationDateTime = value;
              return;
            }
          }
          catch( FileSystemException ex )
          {
            if( DoIsRetryablePath == false || this.ParentFolder.Exists == false )
              throw;

            retryCount = FileSystemItem.PauseBeforeRetry( session );
            if( retryCount == 0 )
              throw;
          }
        }
      }
    }

    /// <summary>
    /// Returning false makes DoApplyPropertiesTo skip copying the creation time when this item is
    /// the target.
    /// </summary>
    protected virtual bool DoHasCreationDateTime
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Base behaviour: reading is unsupported and writing is silently ignored, so a subclass that
    /// overrides only the getter accepts sets that change nothing.
    /// </summary>
    protected virtual DateTime DoCreationDateTime
    {
      get
      {
        throw new NotSupportedException();
      }

      set
      {
        // Default do nothing for storages that do not support this capability.
      }
    }
    #endregion

    #region  LastAccessDateTime Property

    /// <summary>
    /// Same session, security, validation and retry flow as CreationDateTime, over
    /// DoLastAccessDateTime and the GetDateTimeLastAccess and SetDateTimeLastAccess actions.
    /// </summary>
    public DateTime LastAccessDateTime
    {
      get
      {
        FileSystemEventsSession session = SetupSessionInformation( FileSystemEvents.Empty, null );

        int retryCount = 0;

        while( true )
        {
          if( AreSecurityChecksSuspended == false )
            VerifySecurity( session, FileSystemSecurity.Read );

          session.CurrentItem = this;
          session.RetryAction = FileSystemAction.GetDateTimeLastAccess;
          session.RetryCount = retryCount;
          session.RetryMethod = ReflectionUtilities.GetMethodFullName(
            this.GetType().Name, "LastAccessDateTime" );

          // A declined read yields DateTime.MinValue.
          if( DoShouldRetry( session ) == false )
            return DateTime.MinValue;

          try
          {
            lock( this )
            {
              return this.DoLastAccessDateTime;
            }
          }
          catch( FileSystemException ex )
          {
            if( DoIsRetryablePath == false || this.ParentFolder.Exists == false )
              throw;

            retryCount = FileSystemItem.PauseBeforeRetry( session );
            if( retryCount == 0 )
              throw;
          }
        }
      }

      set
      {
        EnsureDateIsValid( value );

        FileSystemEventsSession session = SetupSessionInformation( FileSystemEvents.Empty, null );

        int retryCount = 0;

        while( true )
        {
          if( AreSecurityChecksSuspended == false )
            VerifySecurity( session, FileSystemSecurity.Write );

          session.CurrentItem = this;
          session.RetryAction = FileSystemAction.SetDateTimeLastAccess;
          session.RetryCount = retryCount;
          session.RetryParameter = value;
          session.RetryMethod = ReflectionUtilities.GetMethodFullName(
            this.GetType().Name, "LastAccessDateTime" );

          if( DoShouldRetry( session ) == false )
            return;

          try
          {
            lock( this )
            {
              this.DoLastAccessDateTime = value;
              return;
            }
          }
          catch( FileSystemException ex )
          {
            if( DoIsRetryablePath == false || this.ParentFolder.Exists == false )
              throw;

            retryCount = FileSystemItem.PauseBeforeRetry( session );
            if( retryCount == 0 )
              throw;
          }
        }
      }
    }

    /// <summary>
    /// Returning false makes DoApplyPropertiesTo skip copying the last access time when this item
    /// is the target.
    /// </summary>
    protected virtual bool DoHasLastAccessDateTime
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Same default as DoCreationDateTime: the getter throws and the setter ignores the value.
    /// </summary>
    protected virtual DateTime DoLastAccessDateTime
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        // Default do nothing for storages that do not support this capability.
      }
    }
    #endregion

    #region LastWriteDateTime Property

    /// <summary>
    /// Same flow over DoLastWriteDateTime; this is the only timestamp DoApplyPropertiesTo copies
    /// without consulting a DoHas flag on the target.
    /// </summary>
    public DateTime LastWriteDateTime
    {
      get
      {
        FileSystemEventsSession session = SetupSessionInformation( FileSystemEvents.Empty, null );

        int retryCount = 0;

        while( true )
        {
          if( AreSecurityChecksSuspended == false )
            VerifySecurity( session, FileSystemSecurity.Read );

          session.CurrentItem = this;
          session.RetryAction = FileSystemAction.GetDateTimeLastWrite;
          session.RetryCount = retryCount;
          session.RetryMethod = ReflectionUtilities.GetMethodFullName(
            this.GetType().Name, "LastWriteDateTime" );

          // A declined read yields DateTime.MinValue.
          if( DoShouldRetry( session ) == false )
            return DateTime.MinValue;

          try
          {
            lock( this )
            {
              return this.DoLastWriteDateTime;
            }
          }
          catch( FileSystemException ex )
          {
            if( DoIsRetryablePath == false || this.ParentFolder.Exists == false )
              throw;

            retryCount = FileSystemItem.PauseBeforeRetry( session );
            if( retryCount == 0 )
              throw;
          }
        }
      }

      set
      {
        EnsureDateIsValid( value );

        FileSystemEventsSession session = SetupSessionInformation( FileSystemEvents.Empty, null );

        int retryCount = 0;

        while( true )
        {
          if( AreSecurityChecksSuspended == false )
            VerifySecurity( session, FileSystemSecurity.Write );

          session.CurrentItem = this;
          session.RetryAction = FileSystemAction.SetDateTimeLastWrite;
          session.RetryCount = retryCount;
          session.RetryParameter = value;
          session.RetryMethod = ReflectionUtilities.GetMethodFullName(
            this.GetType().Name, "LastWriteDateTime" );

          if( DoShouldRetry( session ) == false )
            return;

          try
          {
            lock( this )
            {
              this.DoLastWriteDateTime = value;
              return;
            }
          }
          catch( FileSystemException ex )
          {
            if( DoIsRetryablePath == false || this.ParentFolder.Exists == false )
              throw;

            retryCount = FileSystemItem.PauseBeforeRetry( session );
            if( retryCount == 0 )
              throw;
          }
        }
      }
    }

    protected virtual bool DoHasLastWriteDateTime
    {
      get
      {
        return true;
      }

    }

    /// <summary>
    /// Same default as the other timestamps: the getter throws and the setter ignores the value.
    /// </summary>
    protected virtual DateTime DoLastWriteDateTime
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        // Default do nothing for storages that do not support this capability.
      }
    }
    #endregion

    
    /// <summary>
    /// The default name is derived from DoFullName through PathOperations.GetDirectoryEntryName and
    /// PathUtilities.EliminatePrecedingWildcards, so a subclass overriding only DoFullName gets a
    /// working Name getter, while renames are ignored.
    /// </summary>
    protected virtual string DoName
    {
      get
      {
        return PathUtilities.EliminatePrecedingWildcards( PathOperations.GetDirectoryEntryName( this.DoFullName ) );
      }
      set
      {
        // Default do nothing for storages that do not support this capability.
      }
    }

    /// <summary>
    /// Throws by default, which also makes the default DoName and the FullName property fail for a
    /// storage that does not override it.
    /// </summary>
    protected virtual string DoFullName
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// The getter throws and the setter ignores the value, so copying attributes fails on the
    /// source side and is a no-op on the target side unless overridden.
    /// </summary>
    protected virtual FileAttributes DoAttributes
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        // Default do nothing for storages that do not support this capability.
      }
    }

    /// <summary>
    /// Defaults to reporting no children, while DoChildItemsCount throws, so a subclass that
    /// returns true here needs its own DoChildItemsCount to report a count.
    /// </summary>
    protected virtual bool DoHasChildItems
    {
      get
      {
        // Do nothing for storages that do not support this capability.
        return false;
      }
    }

    protected virtual Int32 DoChildItemsCount
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Applies the Default set (attributes, then times, then the name) with empty events and no
    /// user data.
    /// </summary>
    public void ApplyPropertiesTo( FileSystemItem targetItem )
    {
      ApplyPropertiesTo( FileSystemEvents.Empty, null, targetItem, FileSystemApplyProperties.Default );
    }

    public void ApplyPropertiesTo( FileSystemItem targetItem, FileSystemApplyProperties propertiesToApply )
    {
      ApplyPropertiesTo( FileSystemEvents.Empty, null, targetItem, propertiesToApply );
    }

    public void ApplyPropertiesTo( FileSystemEvents events, object userData, FileSystemItem targetItem )
    {
      ApplyPropertiesTo( events, userData, targetItem, FileSystemApplyProperties.Default );
    }

    /// <summary>
    /// Validates the arguments, checks Read rights on this item, lets filtering short-circuit the
    /// operation, then runs DoApplyPropertiesTo inside the same retry loop used by the property
    /// accessors.
    /// </summary>
    public void ApplyPropertiesTo( FileSystemEvents events, object userData, FileSystemItem targetItem,
      FileSystemApplyProperties propertiesToApply )
    {
      if( targetItem == null )
        throw new ArgumentNullException( "targetItem", ExceptionMessages.NullTargetFileSystemItem );

      // The range test relies on the enum's numeric order; a value inside the range that
      // DoApplyPropertiesTo does not handle is rejected later by its default case.
      if( propertiesToApply < FileSystemApplyProperties.None || propertiesToApply > FileSystemApplyProperties.AllArchive )
        throw new ArgumentException( ExceptionMessages.InvalidPropertiesToApply, "propertiesToApply" );

      // Events and user data come from the caller here, unlike the property accessors, which use
      // empty events.
      FileSystemEventsSession session = FileSystemEventsSession.CreateSession( events, this, userData );
      session.CurrentItem = this;

      // EXCEPTION INTENTIONALLY THROWN, User clearly asked for security check
      if( session != null )
        VerifySecurity( session, FileSystemSecurity.Read );

      int retryCount = 0;

      while( true )
      {
        session.CurrentItem = this;
        // OtherItem records the target so the session describes both ends of the operation.
        session.OtherItem = targetItem;
        session.RetryAction = FileSystemAction.ApplyProperties;
        session.RetryCount = retryCount;
        session.RetryParameter = propertiesToApply;
        session.RetryMethod = ReflectionUtilities.GetMethodFullName( this.GetType().Name, "ApplyPropertiesTo", 
          "targetItem" );

        if( this.DoShouldRetry( session ) == false )
          return;

        // When TryFilteringApplyPropertiesTo returns a session, that session is finalized and the
        // method returns without applying any property.
        FileSystemEventsSession filteringSession = this.TryFilteringApplyPropertiesTo( session, targetItem,
          propertiesToApply );

        if( filteringSession != null )
        {
          FileSystemEventsSession.FinalizeSession( filteringSession );
          return;
        }

        try
        {
          // Only the source item is locked here; the target's setters called by
          // DoApplyPropertiesTo take their own locks on the target.
          lock( this )
          {
            DoApplyPropertiesTo( session, targetItem, propertiesToApply );
            // Called a second time after the properties are applied; its return value is not used
            // on this pass.
            this.TryFilteringApplyPropertiesTo( session, targetItem, propertiesToApply );
          }

          return;
        }
        catch( FileSystemException ex )
        {
          // Same retry rule as the accessors: a non-retryable path or a missing parent folder
          // rethrows immediately.
          if( DoIsRetryablePath == false || ParentFolder.Exists == false )
            throw;

          retryCount = FileSystemItem.PauseBeforeRetry( session );
          if( retryCount == 0 )
            throw;
        }
        finally
        {
          // Runs on each exit from the try block: after success, on a rethrow, and before the loop
          // starts another attempt.
          FileSystemEventsSession.FinalizeSession( session );
        }
      }
    }

    /// <summary>
    /// Synchronously copies the current <see cref="FileSystemItem"/>
    /// object to <i>targetItem</i>, overwriting any existing file or folder at that location.
    /// </summary>
    /// 
    /// <param name="targetItem">
    /// The destination <see cref="FileSystemItem"/>.
    /// </param>
    /// 
    /// <remarks>
    ///  When the current file or folder is a Storage.ZipFolder, the password used to encrypt the data
    ///  is the one of the individual item. If it is empty or the wrong password, CloneTo will throw
    ///  DecryptionFailedException.
    /// </remarks>
    /// 
    /// <exception cref="DecryptionFailedException">
    /// The password of the item is either empty or wrong.
    /// </exception>
    public void CloneTo( FileSystemItem targetItem )
    {
      // The short overloads use empty events, no user data and Default properties, and always
      // replace existing items at the target.
      CloneTo( FileSystemEvents.Empty, null, targetItem, FileSystemApplyProperties.Default, true );
    }

    public void CloneTo( FileSystemItem targetItem, FileSystemApplyProperties propertiesToApply )
    {
      CloneTo( FileSystemEvents.Empty, null, targetItem, propertiesToApply, true );
    }

    public void CloneTo( FileSystemEvents events, object userData, FileSystemItem targetItem )
    {
      CloneTo( events, userData, targetItem, FileSystemApplyProperties.Default, true );
    }

    public void CloneTo( FileSystemEvents events, object userData, FileSystemItem targetItem,
      FileSystemApplyProperties propertiesToApply )
    {
      CloneTo( events, userData, targetItem, propertiesToApply, true );
    }

    /// <summary>
    /// Validates the arguments, checks Read rights on this item, lets filtering short-circuit, then
    /// copies through DoCloneTo inside the shared retry loop, finalizing the session on each exit
    /// from the try block.
    /// </summary>
    public void CloneTo(
      FileSystemEvents events,
      object userData,
      FileSystemItem targetItem,
      FileSystemApplyProperties propertiesToApply,
      bool replaceExistingItems )
    {
      // Null events are rejected; the shorter overloads pass FileSystemEvents.Empty instead.
      if( events == null )
        throw new ArgumentNullException( "events", ExceptionMessages.NullEvents );

      // A folder may only be cloned onto a folder; a file source passes this check whatever the
      // target is.
      if( this.IsFolder == true && targetItem.IsFolder == false )
        throw new ArgumentException( "ExceptionMessages.BothFileOrBothFolder" );

      FileSystemEventsSession session = FileSystemEventsSession.CreateSession( events, this, userData );
      session.CurrentItem = this;

      // exception intentionally thrown, user clearly asked for security check
      if( session != null )
        VerifySecurity( session, FileSystemSecurity.Read );

      int retryCount = 0;

      while( true )
      {
        session.CurrentItem = this;
        session.OtherItem = targetItem;
        session.RetryAction = FileSystemAction.Clone;
        session.RetryCount = retryCount;
        // The replace flag, not the properties to apply, is stored as the retry parameter.
        session.RetryParameter = replaceExistingItems;
        session.RetryMethod = ReflectionUtilities.GetMethodFullName( this.GetType().Name, "CloneTo",
          "targetItem", "replaceExistingItems" );

        if( this.DoShouldRetry( session ) == false )
          return;

        FileSystemEventsSession filteringSession = this.TryFilteringCloneTo( session, targetItem,
          propertiesToApply, replaceExistingItems );

        if( filteringSession != null )
        {
          FileSystemEventsSession.FinalizeSession( filteringSession );
          return;
        }

        try
        {
          // ListTotalItemsSize is zeroed before copying and set to this item's Size afterwards,
          // just before the second filtering call sees the session.
          session.ListTotalItemsSize = 0;

          // DoCloneTo runs without a lock on the item, unlike the property accessors and
          // ApplyPropertiesTo.
          DoCloneTo( session, targetItem, propertiesToApply, replaceExistingItems );

          // Refresh runs only when the target is a folder, and it gets the caller's events and
          // user data rather than the session.
          if( targetItem.IsFolder )
            Refresh( events, userData );

          session.ListTotalItemsSize = this.Size;
          this.TryFilteringCloneTo( session, targetItem, propertiesToApply, replaceExistingItems );

          return;
        }
        catch( FileSystemException ex )
        {
          if( DoIsRetryablePath == false || ParentFolder.Exists == false )
            throw;

          retryCount = FileSystemItem.PauseBeforeRetry( session );
          if( retryCount == 0 )
            throw;
        }
        finally
        {
          FileSystemEventsSession.FinalizeSession( session );
        }
      }
    }

    /// <summary>
    /// Synchronously moves the current <see cref="FileSystemItem"/>
    /// object to <i>targetItem</i>, overwriting any existing file or folder at that location.
    /// </summary>
    /// 
    /// <param name="targetItem">
    /// The destination <see cref="FileSystemItem"/>.
    /// </param>
    /// 
    /// <remarks>
    ///  When the current file or folder is a Storage.ZipFolder, the password used to decrypt the data
    ///  is the one of the individual item. If it is empty or the wrong password, MoveTo will throw
    ///  DecryptionFailedException.
    /// </remarks>
    /// 
    /// <exception cref="DecryptionFailedException">
    /// The password of the item is either empty or wrong.
    /// </exception>

    public void MoveTo( FileSystemItem targetItem )
    {
      // The short overloads use empty events, no user data and Default properties, and always
      // replace existing items at the target.
      MoveTo( FileSystemEvents.Empty, null, targetItem, FileSystemApplyProperties.Default, true );
    }

    public void MoveTo( FileSystemItem targetItem, FileSystemApplyProperties propertiesToApply )
    {
      MoveTo( FileSystemEvents.Empty, null, targetItem, propertiesToApply, true );
    }

    public void MoveTo( FileSystemEvents events, object userData, FileSystemItem targetItem )
    {
      MoveTo( events, userData, targetItem, FileSystemApplyProperties.Default, true );
    }

    public void MoveTo( FileSystemEvents events, object userData, FileSystemItem targetItem,
      FileSystemApplyProperties propertiesToApply )
    {
      MoveTo( events, userData, targetItem, propertiesToApply, true );
    }

    /// <summary>
    /// Moves by copying through DoCloneTo and then deleting this item with the same session, under
    /// the same validation, filtering and retry flow as CloneTo.
    /// </summary>
    public void MoveTo(
      FileSystemEvents events,
      object userData,
      FileSystemItem targetItem,
      FileSystemApplyProperties propertiesToApply,
      bool replaceExistingItems )
    {
      if( events == null )
        throw new ArgumentNullException( "events", ExceptionMessages.NullEvents );
      
      if( this.IsFolder == true && targetItem.IsFolder == false )
        throw new ArgumentException( "ExceptionMessages.BothFileOrBothFolder" );

      FileSystemEventsSession session = FileSystemEventsSession.CreateSession( events, this, userData );
      session.CurrentItem = this;

      // exception intentionally thrown, user clearly asked for security check
      if( session != null )
        VerifySecurity( session, FileSystemSecurity.Read );

      int retryCount = 0;

      while( true )
      {
        session.CurrentItem = this;
        session.OtherItem = targetItem;
        session.RetryAction = FileSystemAction.Move;
        session.RetryCount = retryCount;
        session.RetryParameter = replaceExistingItems;
        session.RetryMethod = ReflectionUtilities.GetMethodFullName(
          this.GetType().Name, "MoveTo", "targetItem", "replaceExistingItems" );

        if( this.DoShouldRetry( session ) == false )
          return;

        FileSystemEventsSession filteringSession = this.TryFilteringMoveTo( session, targetItem,
          propertiesToApply, replaceExistingItems );

        if( filteringSession != null )
        {
          FileSystemEventsSession.FinalizeSession( filteringSession );
          return;
        }

        try
        {
          session.ListTotalItemsSize = 0;

          DoCloneTo( session, targetItem, propertiesToApply, replaceExistingItems );
          // Deletion follows the copy, so a failure in DoCloneTo leaves the source intact, while a
          // retryable failure in Delete after a successful copy sends the loop back to repeat the
          // copy.
          this.Delete( session );

          if( targetItem.IsFolder )
            Refresh( events, userData );

          session.ListTotalItemsSize = this.Size;
          this.TryFilteringMoveTo( session, targetItem, propertiesToApply, replaceExistingItems );

          return;
        }
        catch( FileSystemException ex )
        {
          if( DoIsRetryablePath == false || ParentFolder.Exists == false )
            throw;

          retryCount = FileSystemItem.PauseBeforeRetry( session );
          if( retryCount == 0 )
            throw;
        }
        finally
        {
          FileSystemEventsSession.FinalizeSession( session );
        }
      }
    }

    /// <summary>
    /// Each case reads this item's public properties and assigns the target's public properties, so
    /// every copied value passes through its own security check, date validation and retry loop on
    /// both items.
    /// </summary>
    protected virtual void DoApplyPropertiesTo(
      FileSystemEventsSession session,
      FileSystemItem targetItem,
      FileSystemApplyProperties propertiesToApply )
    {
      switch( propertiesToApply )
      {
        case FileSystemApplyProperties.None:
          break;
        
        // When GetSize reports -1 for the target, its size entry is cleared and this case runs
        // again; any other value copies the times, so a sequence of -1 then 0 clears once and
        // copies on the second call.
        case FileSystemApplyProperties.FileTimesOnly:
          
          // returns length if file, zero if folder
          switch( FileSystemItemSize.GetSize( session, targetItem ) )
          {
            case -1:
              FileSystemItemSize.Clear( session, targetItem );
              DoApplyPropertiesTo( session, targetItem, FileSystemApplyProperties.FileTimesOnly );
              break;

            default :
              // The last write time is always copied; the creation and last access times only when
              // the target's DoHas flags allow them.
              targetItem.LastWriteDateTime = this.LastWriteDateTime;
              
              if( targetItem.DoHasCreationDateTime )
                targetItem.CreationDateTime = this.CreationDateTime;

              if( targetItem.DoHasLastAccessDateTime )
                targetItem.LastAccessDateTime = this.LastAccessDateTime;

              break;
          }
          break;

        case FileSystemApplyProperties.FileAttributesOnly:
          // Goes through the target's Attributes setter, which needs Write rights on the target.
          targetItem.Attributes = this.Attributes;
          break;

        case FileSystemApplyProperties.NameOnly:
          // Renames the target through its Name setter, which needs Administer rights on the
          // target.
          targetItem.Name = this.Name;
          break;

        // Attributes are applied before times.
        case FileSystemApplyProperties.FileTimesAndFileAttributes:
          
          DoApplyPropertiesTo( session, targetItem, FileSystemApplyProperties.FileAttributesOnly );
          DoApplyPropertiesTo( session, targetItem, FileSystemApplyProperties.FileTimesOnly );
          break;

        // Attributes first, then times, then the name last.
        case FileSystemApplyProperties.Default:
          DoApplyPropertiesTo( session, targetItem, FileSystemApplyProperties.FileAttributesOnly );
          DoApplyPropertiesTo( session, targetItem, FileSystemApplyProperties.FileTimesOnly );

          DoApplyPropertiesTo( session, targetItem, FileSystemApplyProperties.NameOnly );
          break;

        // Copies the name and then the attributes, with no timestamps; a -1 size is cleared as in
        // FileTimesOnly, but nothing is rerun afterwards.
        case FileSystemApplyProperties.AllArchive:
          
          targetItem.Name = this.Name;

          // returns length if file, zero if folder
          if( FileSystemItemSize.GetSize( session, targetItem ) == -1 )
            FileSystemItemSize.Clear( session, targetItem );

          targetItem.Attributes = this.Attributes;
          break;

        default:
          // Thrown as a FileSystemException, so inside ApplyPropertiesTo it goes through the same
          // retry handling as a storage failure.
          throw new FileSystemException( ExceptionMessages.InvalidPropertiesToApply );
      }
    }
    #endregion

    #region Protected Methods

    /// <summary>
    /// Turns the local value into an approximate UTC instant by subtracting an offset, then rejects
    /// instants outside the two fixed bounds below by throwing FileSystemArgumentException.
    /// </summary>
    protected virtual void EnsureDateIsValid( DateTime value )
    {
      TimeSpan offset;
      // A local time skipped by a daylight saving jump has no UTC offset of its own, so the
      // daylight delta of the zone's last adjustment rule is used instead.
      if( TimeZoneInfo.Local.IsInvalidTime( value ) == true )
      {
        TimeZoneInfo.AdjustmentRule rule = TimeZoneInfo.Local.GetAdjustmentRules()[TimeZoneInfo.Local.GetAdjustmentRules().Length - 1];
        offset = rule.DaylightDelta;
      }
      else
      {
        offset = TimeZoneInfo.Local.GetUtcOffset( value );
      }

      // With a +2 hour offset, a value two hours after the lower bound lands exactly on it and
      // passes, while a value one hour after it lands an hour before the bound and throws.
      if( ( value - offset ) < new DateTime( 1980, 1, 1 ) )
        throw new FileSystemArgumentException( "value", ExceptionMessages.MTimeBeforeJanuary1st1980 );

      // The upper bound includes 990 milliseconds, so any instant later in that final second is
      // rejected.
      if( ( value - offset ) > new DateTime( 2107, 12, 31, 23, 59, 59, 990 ) )
        throw new FileSystemArgumentException( "value", ExceptionMessages.MTimeAfterDecember31st2107 );
    }

    #endregion

    #region ICloneable members
    /// <summary>
    /// Creates a Shallow copy of this <see cref="FileSystemItem"/> object.
    /// </summary>
    /// <returns>
    /// A new <see cref="FileSystemItem"/> object that is a Shallow copy of this instance.
    /// </returns>
    /// <remarks>
    /// Also, the value of the <see cref="IFilterable.Filters"/> 
    /// property in the copied <see cref="FileSystemItem"/> are copied by reference,
    /// so any changes in the collection will affect the other copy of FileSystemItem.
    /// </remarks>

    public object Clone()
    {
      // MemberwiseClone also copies the PropertyChanged delegate field, so the copy starts with
      // the same subscribers, while later subscriptions on either object do not reach the other.
      return this.MemberwiseClone();
    }
    #endregion

    #region INotifyPropertyChanged members
    /// <summary>
    /// Raised through RaisePropertyChanged.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Does nothing when there are no subscribers; handlers receive this item as sender along with
    /// the given property name.
    /// </summary>
    protected void RaisePropertyChanged( string propertyName )
    {
      if( PropertyChanged != null )
        PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
    }
  }
  #endregion
}
