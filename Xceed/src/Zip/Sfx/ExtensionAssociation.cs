/*
 * Holds one file extension, its application and its description, and raises the Changed event of
 * INotifyChanges after any property is set. Each setter stores the new value first and then
 * notifies, so a handler reads the updated value. The constructor raises nothing. The event is
 * implemented explicitly, so subscribers reach it only through an INotifyChanges reference.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class ExtensionAssociation : INotifyChanges
  {
    private ChangedEventHandler ChangedStorage;
    private string m_extension = string.Empty;
    private string m_application = string.Empty;
    private string m_description = string.Empty;

    public ExtensionAssociation( string extension, string application, string description )
    {
      m_extension = extension;
      m_application = application;
      m_description = description;
    }

    public string Extension
    {
      get { return m_extension; }
      set
      {
        m_extension = value;
        OnChanged();
      }
    }

    public string Application
    {
      get { return m_application; }
      set
      {
        m_application = value;
        OnChanged();
      }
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

    event ChangedEventHandler INotifyChanges.Changed
    {
      add { ChangedStorage += value; }
      remove { ChangedStorage -= value; }
    }

    /// <summary>
    /// The null check covers the case with no subscribers; a fresh EventArgs is passed each time
    /// with this object as sender.
    /// </summary>
    private void OnChanged()
    {
      if( ChangedStorage != null )
        ChangedStorage( this, new EventArgs() );
    }
  }
}
