/*
 * Typed list of ProgramGroupItem entries over NotifyListBase that can grow. Public members forward
 * to the base List* helpers. OnValidate adds a type check after the base one, so only
 * ProgramGroupItem objects get in. A ProgramGroup owns one of these and subscribes to its Changed
 * event.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class ProgramGroupItemList : NotifyListBase
  {
    internal ProgramGroupItemList()
    {
    }

    internal ProgramGroupItemList( ProgramGroupItemList template )
      : base( template )
    {
    }

    public bool Contains( ProgramGroupItem value )
    {
      return ListContains( value );
    }

    public int IndexOf( ProgramGroupItem value )
    {
      return ListIndexOf( value );
    }

    public ProgramGroupItem this[ int index ]
    {
      // Read-only indexer: replacing an entry takes RemoveAt followed by Insert.
      get { return ( ProgramGroupItem )ListGetItem( index ); }
    }

    public void RemoveAt( int index )
    {
      ListRemoveAt( index );
    }

    public void Insert( int index, ProgramGroupItem value )
    {
      ListInsert( index, value );
    }

    public void Remove( ProgramGroupItem value )
    {
      ListRemove( value );
    }

    public void Clear()
    {
      ListClear();
    }

    public int Add( ProgramGroupItem value )
    {
      return ListAdd( value );
    }

    public int Add( string description, string fileToOpen )
    {
      // Creates the item from the description and file name, adds it, and returns its index.
      return ListAdd( new ProgramGroupItem( description, fileToOpen ) );
    }

    public void AddRange( ProgramGroupItem[] values )
    {
      // One Add per element, in order; if a later element throws, the earlier ones stay in the
      // list.
      foreach( ProgramGroupItem value in values )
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

      if( !( value is ProgramGroupItem ) )
        throw new ArgumentException( "Only ProgramGroupItem types can be added to a ProgramGroupItemList.", "value" );
    }
  }
}
