/*
 * Works the same way as the dialog message list, but for the three shorter captions. It is a
 * fixed-size list seeded from a default table and indexed by DialogStrings values cast to
 * positions. Clear blanks entries rather than removing them, and OnValidate allows only strings.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class DialogStringList : NotifyListBase
  {
    /// <summary>
    /// Table order decides which DialogStrings value reads which default caption.
    /// </summary>
    internal DialogStringList()
    {
      foreach( string text in DefaultDialogStrings )
        InternalAdd( text );
    }

    internal DialogStringList( DialogStringList template )
      : base( template )
    {
    }

    public bool Contains( string value )
    {
      return ListContains( value );
    }

    public DialogStrings IndexOf( string value )
    {
      return ( DialogStrings )ListIndexOf( value );
    }

    public string this[ DialogStrings index ]
    {
      get { return ( string )ListGetItem( ( int )index ); }
      set { ListSetItem( ( int )index, value ); }
    }

    public void Clear()
    {
      // Blanking instead of removing keeps the slot count unchanged, so every DialogStrings index
      // stays valid.
      for( int i = 0; i < Count; i = checked( i + 1 ) )
        this[ ( DialogStrings )i ] = string.Empty;
    }

    public override bool IsFixedSize
    {
      get { return true; }
    }

    public override bool IsReadOnly
    {
      get { return false; }
    }

    protected override void OnValidate( object value )
    {
      base.OnValidate( value );

      if( !( value is string ) )
        throw new ArgumentException( "Only string types can be added to a DialogStringList.", "value" );
    }

    private static readonly string[] DefaultDialogStrings = new string[]
    {
      "Overall progress:",
      "The Xceed Zip Self-Extractor",
      "Current destination folder:"
    };
  }
}
