/*
 * One entry of a program group, made of a description and the file to open. Changed is raised
 * through INotifyChanges after either property is stored. The constructor sets both values without
 * notifying.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class ProgramGroupItem : INotifyChanges
  {
    private ChangedEventHandler ChangedStorage;
    private string m_description = string.Empty;
    private string m_fileName = string.Empty;

    public ProgramGroupItem( string description, string fileToOpen )
    {
      m_description = description;
      m_fileName = fileToOpen;
    }

    public string Description
    {
      get { return m_description; }
      set
      {
        m_description = value;
        OnChanged();
      }
    }

    public string FileToOpen
    {
      get { return m_fileName; }
      set
      {
        m_fileName = value;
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
      // Nothing is raised when no handler is attached.
      if( ChangedStorage != null )
        ChangedStorage( this, new EventArgs() );
    }
  }
}
