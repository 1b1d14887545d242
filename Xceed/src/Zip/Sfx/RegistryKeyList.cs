/*
 * Typed list of RegistryKey entries over NotifyListBase that can grow. Every public member
 * forwards to a base List* helper. OnValidate runs the base check and then rejects objects that
 * are not RegistryKey with ArgumentException.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class RegistryKeyList : NotifyListBase
  {
    internal RegistryKeyList()
    {
    }

    internal RegistryKeyList( RegistryKeyList template )
      : base( template )
    {
    }

    public bool Contains( RegistryKey value )
    {
      return ListContains( value );
    }

    public int IndexOf( RegistryKey value )
    {
      return ListIndexOf( value );
    }

    public RegistryKey this[ int index ]
    {
      // Getter only; entries are replaced through RemoveAt and Insert.
      get { return ( RegistryKey )ListGetItem( index ); }
    }

    public void RemoveAt( int index )
    {
      ListRemoveAt( index );
    }

    public void Insert( int index, RegistryKey value )
    {
      ListInsert( index, value );
    }

    public void Remove( RegistryKey value )
    {
      ListRemove( value );
    }

    public void Clear()
    {
      ListClear();
    }

    public int Add( RegistryKey value )
    {
      return ListAdd( value );
    }

    public int Add( string keyName, string valueName, object value )
    {
      // The RegistryKey constructor runs its checks first, so an empty key name or a null value
      // throws before anything is added.
      return ListAdd( new RegistryKey( keyName, valueName, value ) );
    }

    public void AddRange( RegistryKey[] values )
    {
      // Adds in array order; an exception part way leaves the earlier keys in the list.
      foreach( RegistryKey value in values )
        Add( value );
    }

    public override bool IsFixedSize
    {
      get { return false; }
    }

    public override bool IsReadOnly
    {
      get { return false; }
    }

    protected override void OnValidate( object value )
    {
      base.OnValidate( value );

      if( !( value is RegistryKey ) )
        throw new ArgumentException( "Only RegistryKey types can be added to a RegistryKeyList.", "value" );
    }
  }
}
