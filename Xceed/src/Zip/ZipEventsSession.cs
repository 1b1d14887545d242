/* ---------------------------------------------------------------
 * ZipEventsSession.cs
 * -------------
 *
 * ZipEventsSession is a class returned by the StartEventsSession
 * function of ZipEvents.
 *
 * --------------------------------------------------------------- */

using System;
using Xceed.FileSystem;

namespace Xceed.Zip
{
  /// <summary>
  /// Adds zip progress reporting on top of FileSystemEventsSession by tracking items processed,
  /// bytes across all files and bytes for the current file.
  /// </summary>
  public class ZipEventsSession : FileSystemEventsSession
  {
    protected internal ZipEventsSession( ZipEvents events, object sender, object userData )
      : base( events, sender, userData )
    {
      m_zipEvents = events;
      // The counters must exist before the argument objects below, because those constructors
      // receive them. Both item-argument objects get m_zipAllItems, and the three byte-argument
      // objects get the same current-file and all-files pair.
      m_zipCurrentFileBytes = new ProgressionInfo();
      m_zipAllFilesBytes = new ProgressionInfo();
      m_zipAllItems = new ProgressionInfo();

      // The argument objects are built once and reused for every raise; each On* method overwrites
      // CurrentItem and UserData before raising.
      m_readingZipItemProgressionArgs = new ItemProgressionEventArgs( m_zipAllItems );
      m_buildingZipByteProgressionArgs = new ByteProgressionEventArgs( m_zipCurrentFileBytes, m_zipAllFilesBytes );
      m_buildingZipItemProgressionArgs = new ItemProgressionEventArgs( m_zipAllItems );
      m_copyingZipByteProgressionArgs = new ByteProgressionEventArgs( m_zipCurrentFileBytes, m_zipAllFilesBytes );
      m_gatheringZipContentByteProgressionArgs = new ByteProgressionEventArgs( m_zipCurrentFileBytes, m_zipAllFilesBytes );
    }

    public ZipEvents Events
    {
      get
      {
        return m_zipEvents;
      }
    }

    public ProgressionInfo ZipAllItems
    {
      get
      {
        return m_zipAllItems;
      }
    }

    public ProgressionInfo ZipAllFileBytes
    {
      get
      {
        return m_zipAllFilesBytes;
      }
    }

    public ProgressionInfo ZipCurrentFileBytes
    {
      get
      {
        return m_zipCurrentFileBytes;
      }
    }

    /// <summary>
    /// The Initialize methods reset Processed to 0 and set Total. Reset the current-file counter
    /// before each file so the 64 KiB step test and the completion top-up start from zero.
    /// </summary>
    public void InitializeTotalItems( long totalItems )
    {
      m_zipAllItems.Processed = 0;
      m_zipAllItems.Total = totalItems;
    }

    public void InitializeTotalBytes( long totalBytes )
    {
      m_zipAllFilesBytes.Processed = 0;
      m_zipAllFilesBytes.Total = totalBytes;
    }

    public void InitializeCurrentTotalBytes( long totalBytes )
    {
      m_zipCurrentFileBytes.Processed = 0;
      m_zipCurrentFileBytes.Total = totalBytes;
    }

    /// <summary>
    /// The event is raised before the counter is bumped, so the handler for the first item sees
    /// Processed 0 and the next one sees 1. With no subscriber, the counter does not advance at
    /// all.
    /// </summary>
    public void OnReadingZipItemProgression( FileSystemItem currentItem )
    {
      if( m_zipEvents.WantsReadingZipItemProgression )
      {
        m_readingZipItemProgressionArgs.CurrentItem = currentItem;
        m_readingZipItemProgressionArgs.UserData = m_userData;

        try
        {
          m_zipEvents.OnReadingZipItemProgression( m_sender, m_readingZipItemProgressionArgs );
        }
        catch( Exception e )
        {
          // Handler exceptions are wrapped so the caller can tell them apart from errors raised by
          // the zip code itself.
          throw new System.Reflection.TargetInvocationException( e );
        }

        // Copying UserData back lets a handler's value carry over to the next event of any kind in
        // this session.
        m_userData = m_readingZipItemProgressionArgs.UserData;

        m_zipAllItems.Processed++;
      }
    }

    public void OnBuildingZipItemProgression( FileSystemItem currentItem )
    {
      if( m_zipEvents.WantsBuildingZipItemProgression )
      {
        m_buildingZipItemProgressionArgs.CurrentItem = currentItem;
        m_buildingZipItemProgressionArgs.UserData = m_userData;

        try
        {
          m_zipEvents.OnBuildingZipItemProgression( m_sender, m_buildingZipItemProgressionArgs );
        }
        catch( Exception e )
        {
          throw new System.Reflection.TargetInvocationException( e );
        }

        m_userData = m_buildingZipItemProgressionArgs.UserData;

        m_zipAllItems.Processed++;
      }
    }

    /// <summary>
    /// Raises a start event when called with increment 0 before any bytes are counted. After that
    /// it raises only when Processed crosses a 65536-byte boundary or Percent reaches 100.
    /// </summary>
    public void OnBuildingZipByteProgression( long increment )
    {
      if( m_zipEvents.WantsBuildingZipByteProgression )
      {
        m_buildingZipByteProgressionArgs.UserData = m_userData;

        if( ( increment == 0 ) && ( m_zipCurrentFileBytes.Processed == 0 ) )
        {
          try
          {
            m_zipEvents.OnBuildingZipByteProgression( m_sender, m_buildingZipByteProgressionArgs );
          }
          catch( Exception e )
          {
            throw new System.Reflection.TargetInvocationException( e );
          }
        }

        int previousPercentageSteps = (int)( m_zipCurrentFileBytes.Processed / 65536 );

        m_zipCurrentFileBytes.Processed += increment;
        m_zipAllFilesBytes.Processed += increment;

        // Example: going from Processed 60000 to 70000 raises, because 60000/65536 is 0 and
        // 70000/65536 is 1. Going from 10000 to 11000 stays at step 0 and raises nothing unless
        // Percent is 100.
        if( ( ( m_zipCurrentFileBytes.Processed / 65536 ) > previousPercentageSteps ) ||
            ( m_zipCurrentFileBytes.Percent == 100 ) )
        {
          try
          {
            m_zipEvents.OnBuildingZipByteProgression( m_sender, m_buildingZipByteProgressionArgs );
          }
          catch( Exception e )
          {
            throw new System.Reflection.TargetInvocationException( e );
          }
        }

        m_userData = m_buildingZipByteProgressionArgs.UserData;
      }
    }

    /// <summary>
    /// Follows the same step scheme as the building progression, but handler exceptions propagate
    /// unwrapped and UserData is set only after the counters move.
    /// </summary>
    [Obsolete( "This should no longer be called as the zip file is now created directly in its final destination. You can override OnGatheringZipContentByteProgression to retrieve progress information during the step preceding the creation of the zip file." )]
    [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
    public void OnCopyingZipByteProgression( long increment )
    {
      if( m_zipEvents.WantsCopyingZipByteProgression )
      {
        if( ( increment == 0 ) && ( m_zipCurrentFileBytes.Processed == 0 ) )
          m_zipEvents.OnCopyingZipByteProgression( m_sender, m_copyingZipByteProgressionArgs );

        int previousPercentageSteps = (int)( m_zipCurrentFileBytes.Processed / 65536 );

        m_zipCurrentFileBytes.Processed += increment;
        m_zipAllFilesBytes.Processed += increment;

        m_copyingZipByteProgressionArgs.UserData = m_userData;

        if( ( ( m_zipCurrentFileBytes.Processed / 65536 ) > previousPercentageSteps ) ||
            ( m_zipCurrentFileBytes.Percent == 100 ) )
          m_zipEvents.OnCopyingZipByteProgression( m_sender, m_copyingZipByteProgressionArgs );

        m_userData = m_copyingZipByteProgressionArgs.UserData;
      }
    }

    /// <summary>
    /// Uses the same start-event and 65536-byte step rules as OnBuildingZipByteProgression, applied
    /// to the gathering argument object.
    /// </summary>
    public void OnGatheringZipContentByteProgression( long increment )
    {
      if( m_zipEvents.WantsGatheringZipContentByteProgression )
      {
        m_gatheringZipContentByteProgressionArgs.UserData = m_userData;

        if( ( increment == 0 ) && ( m_zipCurrentFileBytes.Processed == 0 ) )
        {
          try
          {
            m_zipEvents.OnGatheringZipContentByteProgression( m_sender, m_gatheringZipContentByteProgressionArgs );
          }
          catch( Exception e )
          {
            throw new System.Reflection.TargetInvocationException( e );
          }
        }

        int previousPercentageSteps = (int)( m_zipCurrentFileBytes.Processed / 65536 );

        m_zipCurrentFileBytes.Processed += increment;
        m_zipAllFilesBytes.Processed += increment;

        if( ( ( m_zipCurrentFileBytes.Processed / 65536 ) > previousPercentageSteps ) ||
            ( m_zipCurrentFileBytes.Percent == 100 ) )
        {
          try
          {
            m_zipEvents.OnGatheringZipContentByteProgression( m_sender, m_gatheringZipContentByteProgressionArgs );
          }
          catch( Exception e )
          {
            throw new System.Reflection.TargetInvocationException( e );
          }
        }

        m_userData = m_gatheringZipContentByteProgressionArgs.UserData;
      }
    }

    /// <summary>
    /// Sends a final item event only if at least one item was counted, without incrementing
    /// Processed. It then clears CurrentItem and TargetItem so a later raise does not carry the
    /// last item.
    /// </summary>
    public void OnBuildingZipItemCompletion()
    {
      if( m_zipEvents.WantsBuildingZipItemProgression && ( m_buildingZipItemProgressionArgs.AllItems.Processed > 0 ) )
      {
        m_buildingZipItemProgressionArgs.UserData = m_userData;

        try
        {
          m_zipEvents.OnBuildingZipItemProgression( m_sender, m_buildingZipItemProgressionArgs );
        }
        catch( Exception e )
        {
          throw new System.Reflection.TargetInvocationException( e );
        }

        m_buildingZipItemProgressionArgs.CurrentItem = null;
        m_buildingZipItemProgressionArgs.TargetItem = null;
        m_userData = m_buildingZipItemProgressionArgs.UserData;
      }
    }

    /// <summary>
    /// Mirrors OnBuildingZipItemCompletion for the reading events.
    /// </summary>
    public void OnReadingZipItemCompletion()
    {
      if( m_zipEvents.WantsReadingZipItemProgression && ( m_readingZipItemProgressionArgs.AllItems.Processed > 0 ) )
      {
        m_readingZipItemProgressionArgs.UserData = m_userData;

        try
        {
          m_zipEvents.OnReadingZipItemProgression( m_sender, m_readingZipItemProgressionArgs );
        }
        catch( Exception e )
        {
          throw new System.Reflection.TargetInvocationException( e );
        }

        m_readingZipItemProgressionArgs.CurrentItem = null;
        m_readingZipItemProgressionArgs.TargetItem = null;
        m_userData = m_readingZipItemProgressionArgs.UserData;
      }
    }

    /// <summary>
    /// Always throws; nothing in this class reaches the copying completion any other way.
    /// </summary>
    public void OnCopyingZipByteCompletion()
    {
      throw new FileSystemInternalException( "The CopyingZipByteCompletion event is now obsolete and should not be raised." );
    }

    /// <summary>
    /// Reports whatever is left of the current file as one increment so Percent reaches 100 and a
    /// final event fires. Example: Total 100000 and Processed 70000 gives an increment of 30000; if
    /// Processed is at or above Total, nothing is raised.
    /// </summary>
    public void OnGatheringZipContentByteCompletion()
    {
      if( ( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed ) > 0 )
        this.OnGatheringZipContentByteProgression( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed );
    }

    /// <summary>
    /// Same top-up as OnGatheringZipContentByteCompletion, routed through the building progression.
    /// </summary>
    public void OnBuildingZipByteCompletion()
    {
      if( ( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed ) > 0 )
        this.OnBuildingZipByteProgression( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed );
    }

    /// <summary>
    /// Stamps the session's current item, target item and UserData onto e before raising. Any file,
    /// split size or action the handler sets stays on e for whoever passed it in.
    /// </summary>
    public void OnDiskRequired( DiskRequiredEventArgs e )
    {
      if( m_zipEvents.WantsDiskRequired )
      {
        e.CurrentItem = m_currentItem;
        e.TargetItem = m_targetItem;
        e.UserData = m_userData;

        try
        {
          m_zipEvents.OnDiskRequired( m_sender, e );
        }
        catch( Exception ex )
        {
          throw new System.Reflection.TargetInvocationException( ex );
        }

        m_userData = e.UserData;
      }
    }

    // FileSystem progress data
    protected ItemProgressionEventArgs m_readingZipItemProgressionArgs;
    protected ByteProgressionEventArgs m_buildingZipByteProgressionArgs;
    protected ItemProgressionEventArgs m_buildingZipItemProgressionArgs;
    protected ByteProgressionEventArgs m_copyingZipByteProgressionArgs;
    protected ByteProgressionEventArgs m_gatheringZipContentByteProgressionArgs;

    /// <summary>
    /// Its Wants* flags are read on every call, so events are skipped and counters left unchanged
    /// whenever no handler is attached.
    /// </summary>
    protected ZipEvents m_zipEvents;

    // Zip progress data
    protected ProgressionInfo m_zipCurrentFileBytes;
    /// <summary>
    /// These counters are reset only by the Initialize methods; the progression methods only add to
    /// them.
    /// </summary>
    protected ProgressionInfo m_zipAllFilesBytes;
    protected ProgressionInfo m_zipAllItems;
  }
} // namespace Xceed.Zip
