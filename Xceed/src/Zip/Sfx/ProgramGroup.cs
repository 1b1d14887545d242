/*
 * Holds a titled group of program items and raises its own Changed event when the title is set or
 * when its item list reports a change. The constructor subscribes ListChanged to the list's
 * Changed event through an INotifyChanges reference. Because Items has no setter, that single
 * subscription covers the group's whole life.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class ProgramGroup : INotifyChanges
  {
    private ChangedEventHandler ChangedStorage;
    private string m_title = string.Empty;
    private ProgramGroupItemList m_itemList = new ProgramGroupItemList();

    public ProgramGroup( string title )
    {
      m_title = title;

      INotifyChanges notifier = m_itemList;
      notifier.Changed += new ChangedEventHandler( ListChanged );
    }

    public string Title
    {
      get { return m_title; }
      set
      {
        m_title = value;
        OnChanged();
      }
    }

    public ProgramGroupItemList Items
    {
      get { return m_itemList; }
    }

    /// <summary>
    /// Forwards a change in the list as a change of the group, with the group as sender.
    /// </summary>
    private void ListChanged( object sender, EventArgs e )
    {
      OnChanged();
    }

    event ChangedEventHandler INotifyChanges.Changed
    {
      add { ChangedStorage += value; }
      remove { ChangedStorage -= value; }
    }

    private void OnChanged()
    {
      if( ChangedStorage != null )
        ChangedStorage( this, new EventArgs() );
    }
  }
}
