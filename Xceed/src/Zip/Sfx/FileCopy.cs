/*
 * Pairs a source file name with a destination file name and raises the INotifyChanges Changed
 * event whenever either is set, after the new value is stored. The constructor stores both names
 * without notifying. Subscribers reach the event only through the interface.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class FileCopy : INotifyChanges
  {
    private ChangedEventHandler ChangedStorage;
    private string m_sourceFileName = string.Empty;
    private string m_destFileName = string.Empty;

    public FileCopy( string sourceFileName, string destinationFileName )
    {
      m_sourceFileName = sourceFileName;
      m_destFileName = destinationFileName;
    }

    public string SourceFileName
    {
      get { return m_sourceFileName; }
      set
      {
        m_sourceFileName = value;
        OnChanged();
      }
    }

    public string DestinationFileName
    {
      get { return m_destFileName; }
      set
      {
        m_destFileName = value;
        OnChanged();
      }
    }

    event ChangedEventHandler INotifyChanges.Changed
    {
      add { ChangedStorage += value; }
      remove { ChangedStorage -= value; }
    }

    private void OnChanged()
    {
      // Skips the call when nobody has subscribed; otherwise this item is passed as sender.
      if( ChangedStorage != null )
        ChangedStorage( this, new EventArgs() );
    }
  }
}
