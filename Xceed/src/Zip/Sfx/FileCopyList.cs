/*
 * Typed list of FileCopy items built on NotifyListBase that can grow and be written. Each public
 * member forwards to a base List* helper. OnValidate runs the base check first and then throws
 * ArgumentException for anything that is not a FileCopy.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class FileCopyList : NotifyListBase
  {
    internal FileCopyList()
    {
    }

    internal FileCopyList( FileCopyList template )
      : base( template )
    {
    }

    public bool Contains( FileCopy value )
    {
      return ListContains( value );
    }

    public int IndexOf( FileCopy value )
    {
      return ListIndexOf( value );
    }

    public FileCopy this[ int index ]
    {
      // Getter only, so an entry is swapped through RemoveAt and Insert or edited through its own
      // properties.
      get { return ( FileCopy )ListGetItem( index ); }
    }

    public void RemoveAt( int index )
    {
      ListRemoveAt( index );
    }

    public void Insert( int index, FileCopy value )
    {
      ListInsert( index, value );
    }

    public void Remove( FileCopy value )
    {
      ListRemove( value );
    }

    public void Clear()
    {
      ListClear();
    }

    public int Add( FileCopy value )
    {
      return ListAdd( value );
    }

    public int Add( string sourceFileName, string destinationFileName )
    {
      // Wraps the two names in a new FileCopy before adding it, and returns the index that ListAdd
      // gives back.
      return ListAdd( new FileCopy( sourceFileName, destinationFileName ) );
    }

    public void AddRange( FileCopy[] values )
    {
      // Items are added in array order one by one; if one throws part way, the earlier items stay
      // added.
      foreach( FileCopy value in values )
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

      if( !( value is FileCopy ) )
        throw new ArgumentException( "Only FileCopy types can be added to a FileCopyList.", "value" );
    }
  }
}
