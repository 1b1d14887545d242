/* ---------------------------------------------------------------
 * DiskRequiredEventArgs.cs
 * ------------------------
 *
 * DiskRequiredEventArgs is used for the DiskRequired event. This
 * event is raised when the next part of a split batch is required
 * for processing.
 *
 * --------------------------------------------------------------- */


using System;
using Xceed.FileSystem;
using Xceed.Utils.Exceptions;

namespace Xceed.Zip
{
  /// <summary>
  /// Carries the data for a DiskRequired handler: why a disk is needed, the segment file, the disk
  /// number, a split size and the action to take. ZipEventsSession.OnDiskRequired also stamps
  /// CurrentItem, TargetItem and UserData on it before raising the event.
  /// </summary>
  public class DiskRequiredEventArgs : FileSystemEventArgs
  {
    /// <summary>
    /// Every argument is checked before any field is set, so a bad call leaves no half-filled
    /// object. Disk numbers start at 1, so 0 is refused; a split size of 0 is accepted.
    /// </summary>
    internal DiskRequiredEventArgs( DiskRequiredReason reason,
        AbstractFile zipFile, int diskNumber, long splitSize, DiskRequiredAction defaultAction )
    {
      // Enum.IsDefined rejects integers cast to DiskRequiredReason that match no member, for
      // example (DiskRequiredReason)99.
      if( !Enum.IsDefined( typeof( DiskRequiredReason ), reason ) )
        throw new ArgumentException( "Unknown reason.", "reason" );

      if( zipFile == null )
        throw new ArgumentNullException( "zipFile" );

      if( diskNumber < 1 )
        ThrowException.ThrowArgumentOutOfRangeException( "diskNumber", diskNumber, "The disk number cannot be less than 1." );

      if( splitSize < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "splitSize", splitSize, "The split size cannot be less than zero." );

      if( !Enum.IsDefined( typeof( DiskRequiredAction ), defaultAction ) )
        throw new ArgumentException( "Unknown default action.", "defaultAction" );

      m_reason = reason;
      m_zipFile = zipFile;
      m_number = diskNumber;
      m_splitSize = splitSize;
      m_action = defaultAction;
    }

    public DiskRequiredReason Reason
    {
      get
      {
        return m_reason;
      }
    }

    public Xceed.FileSystem.AbstractFile ZipFile
    {
      get
      {
        return m_zipFile;
      }
      // A handler can hand over a different segment file here; null is refused so the property
      // never holds null.
      set
      {
        if( value == null )
          throw new ArgumentNullException( "value", "The next zip file segment cannot be null." );

        m_zipFile = value;
      }
    }

    public int DiskNumber
    {
      get
      {
        return m_number;
      }
    }

    public long SplitSize
    {
      get
      {
        return m_splitSize;
      }
      // Zero is a valid split size here, as in the constructor; only negative values throw.
      set
      {
        if( value < 0 )
          ThrowException.ThrowArgumentOutOfRangeException( "value", value, "The split size cannot be less than zero." );

        m_splitSize = value;
      }
    }

    public DiskRequiredAction Action
    {
      get
      {
        return m_action;
      }
      // Only defined DiskRequiredAction members are accepted, so the value read back after the
      // handler runs is always a known action.
      set
      {
        if( !Enum.IsDefined( typeof( DiskRequiredAction ), value ) )
          throw new ArgumentException( "Unknown action.", "value" );

        m_action = value;
      }
    }

    #region Private Members

    /// <summary>
    /// Reason and disk number have no setters, so a handler can change only the file, the split
    /// size and the action.
    /// </summary>
    private DiskRequiredReason m_reason;
    private Xceed.FileSystem.AbstractFile m_zipFile;
    private int m_number;
    private long m_splitSize;
    private DiskRequiredAction m_action;

    #endregion
  }
} // namespace Xceed.Zip
