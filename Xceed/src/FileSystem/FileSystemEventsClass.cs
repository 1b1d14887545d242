using System;

namespace Xceed.FileSystem
{
  /// <summary>
  /// Defines the events that file system operations raise. An operation opens a session through
  /// CreateSession, and the session raises the events through the On* methods.
  /// </summary>
  public class FileSystemEvents
  {
    /// <summary>
    /// An instance with no handlers, for operations that report nothing.
    /// </summary>
    public static readonly FileSystemEvents Empty = new FileSystemEvents();

    private int m_subOperationLevel;

    public event ScanningFolderEventHandler ScanningFolder;

    public event ByteProgressionEventHandler ByteProgression;

    public event ItemProgressionEventHandler ItemProgression;

    public event ItemExceptionEventHandler ItemException;

    public virtual FileSystemEventsSession CreateSession( object sender, object userData )
    {
      return new FileSystemEventsSession( this, sender, userData );
    }

    /// <summary>
    /// Between BeginSubOperation and EndSubOperation, the steps of an operation raise no events
    /// of their own: the operation reports for them.
    /// </summary>
    protected internal void BeginSubOperation()
    {
      m_subOperationLevel++;
    }

    protected internal void EndSubOperation()
    {
      if( m_subOperationLevel > 0 )
        m_subOperationLevel--;
    }

    protected internal virtual bool WantsScanningFolder
    {
      get { return ( m_subOperationLevel == 0 ) && ( ScanningFolder != null ); }
    }

    protected internal virtual bool WantsByteProgression
    {
      get { return ( m_subOperationLevel == 0 ) && ( ByteProgression != null ); }
    }

    protected internal virtual bool WantsItemProgression
    {
      get { return ( m_subOperationLevel == 0 ) && ( ItemProgression != null ); }
    }

    protected internal virtual bool WantsItemException
    {
      get { return ( m_subOperationLevel == 0 ) && ( ItemException != null ); }
    }

    protected internal virtual void OnScanningFolder( object sender, ScanningFolderEventArgs e )
    {
      ValidateParams( sender, e );

      if( ScanningFolder != null )
        ScanningFolder( sender, e );
    }

    protected internal virtual void OnByteProgression( object sender, ByteProgressionEventArgs e )
    {
      ValidateParams( sender, e );

      if( ByteProgression != null )
        ByteProgression( sender, e );
    }

    protected internal virtual void OnItemProgression( object sender, ItemProgressionEventArgs e )
    {
      ValidateParams( sender, e );

      if( ItemProgression != null )
        ItemProgression( sender, e );
    }

    protected internal virtual void OnItemException( object sender, ItemExceptionEventArgs e )
    {
      ValidateParams( sender, e );

      if( ItemException != null )
        ItemException( sender, e );
    }

    protected void ValidateParams( object sender, EventArgs e )
    {
      if( sender == null )
        throw new ArgumentNullException( "sender" );

      if( e == null )
        throw new ArgumentNullException( "e" );
    }
  }

  /// <summary>
  /// Counts the processed part of a total (items or bytes).
  /// </summary>
  public class ProgressionInfo
  {
    public long Total
    {
      get { return m_total; }
      set { m_total = value; }
    }

    public long Processed
    {
      get { return m_processed; }
      set { m_processed = value; }
    }

    /// <summary>
    /// From 0 to 100; an empty total is complete.
    /// </summary>
    public byte Percent
    {
      get
      {
        if( m_total <= 0 )
          return 100;

        return ( byte )Math.Min( 100, Math.Max( 0, m_processed * 100 / m_total ) );
      }
    }

    private long m_total;
    private long m_processed;
  }

  /// <summary>
  /// An item to process and the item it goes to.
  /// </summary>
  public class ItemPair
  {
    public ItemPair( FileSystemItem current, FileSystemItem target )
    {
      this.current = current;
      this.target = target;
    }

    public FileSystemItem current;
    public FileSystemItem target;
  }
}
