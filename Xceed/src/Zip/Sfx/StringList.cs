/*
 * List of single-line strings over NotifyListBase. Add splits its input on line breaks and stores
 * one entry per line. Contains, IndexOf, the indexer setter, Insert and Remove reject any value
 * that holds '\r' or '\n', so entries added through these members never contain line breaks. The
 * constructors that take initial contents add them first and only then mark the list fixed size.
 * Once fixed size, Clear blanks entries instead of removing them.
 */
namespace Xceed.Zip.Sfx
{
  using System;
  using System.IO;

  public class StringList : NotifyListBase
  {
    private bool m_fixedSize;

    internal StringList()
    {
    }

    internal StringList( string value )
    {
      // Add runs before m_fixedSize is set; setting the flag first would make IsFixedSize report
      // true during the fill.
      Add( value );
      m_fixedSize = true;
    }

    internal StringList( string[] fixedContents )
    {
      AddRange( fixedContents );
      m_fixedSize = true;
    }

    internal StringList( StringList template )
      : base( template )
    {
    }

    public bool Contains( string value )
    {
      // A value containing a line break is rejected outright rather than searched for.
      if( value != null && value.IndexOfAny( new char[] { '\r', '\n' } ) != -1 )
        throw new ArgumentException( "The value cannot contain a line feed or carriage return." );

      return ListContains( value );
    }

    public int IndexOf( string value )
    {
      if( value != null && value.IndexOfAny( new char[] { '\r', '\n' } ) != -1 )
        throw new ArgumentException( "The value cannot contain a line feed or carriage return." );

      return ListIndexOf( value );
    }

    public string this[ int index ]
    {
      get { return ( string )ListGetItem( index ); }
      set
      {
        if( value != null && value.IndexOfAny( new char[] { '\r', '\n' } ) != -1 )
          throw new ArgumentException( "The value cannot contain a line feed or carriage return." );

        ListSetItem( index, value );
      }
    }

    public void RemoveAt( int index )
    {
      ListRemoveAt( index );
    }

    public void Insert( int index, string value )
    {
      if( value != null && value.IndexOfAny( new char[] { '\r', '\n' } ) != -1 )
        throw new ArgumentException( "The value cannot contain a line feed or carriage return." );

      ListInsert( index, value );
    }

    public void Remove( string value )
    {
      if( value != null && value.IndexOfAny( new char[] { '\r', '\n' } ) != -1 )
        throw new ArgumentException( "The value cannot contain a line feed or carriage return." );

      ListRemove( value );
    }

    public void Clear()
    {
      // A fixed-size list keeps its length: each entry becomes string.Empty instead of being
      // removed.
      if( IsFixedSize )
      {
        for( int i = 0; i < Count; i = checked( i + 1 ) )
          this[ i ] = string.Empty;

        return;
      }

      ListClear();
    }

    public int Add( string value )
    {
      // Stays -1 if the input yields no lines, which is the case for an empty string.
      int firstIndex = -1;

      // ReadLine splits on "\r\n", "\r" or "\n" and drops the break; for example, "a\r\nb" adds
      // "a" then "b" and returns the index of "a". A null value throws ArgumentNullException from
      // the StringReader constructor.
      using( StringReader reader = new StringReader( value ) )
      {
        string line = null;

        while( ( line = reader.ReadLine() ) != null )
        {
          int index = ListAdd( line );

          if( firstIndex == -1 )
            firstIndex = index;
        }
      }

      return firstIndex;
    }

    public void AddRange( string[] values )
    {
      // Each element may add several entries, one per line it contains.
      foreach( string value in values )
        Add( value );
    }

    public override bool IsFixedSize
    {
      get { return m_fixedSize; }
    }

    public override bool IsReadOnly
    {
      get { return false; }
    }

    protected override void OnValidate( object value )
    {
      base.OnValidate( value );

      if( !( value is string ) )
        throw new ArgumentException( "Only string types can be added to a StringList.", "value" );
    }
  }
}
