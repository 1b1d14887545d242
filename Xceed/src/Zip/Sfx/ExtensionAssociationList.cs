/*
 * Typed wrapper over NotifyListBase for ExtensionAssociation items that can grow and be written.
 * Every public member forwards to the matching List* helper of the base. OnValidate runs the base
 * check and then rejects anything that is not an ExtensionAssociation. Items can be added whole or
 * built from their three strings.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class ExtensionAssociationList : NotifyListBase
  {
    internal ExtensionAssociationList()
    {
    }

    internal ExtensionAssociationList( ExtensionAssociationList template )
      : base( template )
    {
    }

    public bool Contains( ExtensionAssociation value )
    {
      return ListContains( value );
    }

    public int IndexOf( ExtensionAssociation value )
    {
      return ListIndexOf( value );
    }

    /// <summary>
    /// No setter is offered, so an entry is replaced only through RemoveAt and Insert, or edited
    /// through its own properties.
    /// </summary>
    public ExtensionAssociation this[ int index ]
    {
      get { return ( ExtensionAssociation )ListGetItem( index ); }
    }

    public void RemoveAt( int index )
    {
      ListRemoveAt( index );
    }

    public void Insert( int index, ExtensionAssociation value )
    {
      ListInsert( index, value );
    }

    public void Remove( ExtensionAssociation value )
    {
      ListRemove( value );
    }

    public void Clear()
    {
      ListClear();
    }

    public int Add( ExtensionAssociation value )
    {
      return ListAdd( value );
    }

    public int Add( string extension, string application, string description )
    {
      // Builds the association from the three strings, adds it, and returns the index that ListAdd
      // returns.
      return ListAdd( new ExtensionAssociation( extension, application, description ) );
    }

    public void AddRange( ExtensionAssociation[] values )
    {
      // Adds one element at a time, so if an Add throws, the elements before it stay in the list.
      // A null array throws NullReferenceException from the foreach.
      foreach( ExtensionAssociation value in values )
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

      if( !( value is ExtensionAssociation ) )
        throw new ArgumentException( "Only ExtensionAssociation types can be added to a ExtensionAssociationList.", "value" );
    }
  }
}
