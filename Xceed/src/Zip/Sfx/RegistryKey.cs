/*
 * Describes one registry value to write: a key name, a value name, and a value whose runtime type
 * decides the value's kind. The constructor and the setters enforce the same rules. The key name
 * must be non-null and non-empty, and the value must be non-null. Any value that is not a string,
 * int or byte[] is stored as its ToString() text. Setters raise the INotifyChanges Changed event
 * after storing; the constructor does not.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class RegistryKey : INotifyChanges
  {
    private ChangedEventHandler ChangedStorage;
    private object m_value;
    private string m_keyName = string.Empty;
    private string m_valueName = string.Empty;

    public RegistryKey( string keyName, string valueName, object value )
    {
      if( keyName == null )
        throw new ArgumentNullException( "keyName", "You must provide the name of the registry key to create." );

      if( keyName.Length == 0 )
        throw new ArgumentException( "You must provide the name of the registry key to create.", "keyName" );

      if( value == null )
        throw new ArgumentNullException( "value", "You must provide a non-null value, as its type dictates the key type." );

      m_keyName = keyName;

      // A null value name leaves the field at its initial empty string.
      if( valueName != null )
        m_valueName = valueName;

      // Only these three types are kept as they are; for example, 5L is stored as "5" and true as
      // "True".
      if( value is string || value is int || value is byte[] )
      {
        m_value = value;
        return;
      }

      m_value = value.ToString();
    }

    public string KeyName
    {
      get { return m_keyName; }
      set
      {
        if( value == null )
          throw new ArgumentNullException( "KeyName", "You must provide the name of the registry key to create." );

        if( value.Length == 0 )
          throw new ArgumentException( "You must provide the name of the registry key to create.", "KeyName" );

        m_keyName = value;
        OnChanged();
      }
    }

    public string ValueName
    {
      get { return m_valueName; }
      set
      {
        m_valueName = value;
        OnChanged();
      }
    }

    public object Value
    {
      get { return m_value; }
      set
      {
        if( value == null )
          throw new ArgumentNullException( "Value", "You must provide a non-null value, as its type dictates the key type." );

        // Same normalising as the constructor, so once set, Value is always a string, int or
        // byte[].
        if( value is string || value is int || value is byte[] )
          m_value = value;
        else
          m_value = value.ToString();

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
      if( ChangedStorage != null )
        ChangedStorage( this, new EventArgs() );
    }
  }
}
