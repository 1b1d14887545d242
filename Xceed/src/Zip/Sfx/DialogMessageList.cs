/*
 * Holds the fixed set of dialog message texts, one per DialogMessages value, seeded from a default
 * table in enum order. Entries are read and replaced through the enum-typed indexer, which casts
 * the enum to the integer position the base list uses, so the table order must line up with the
 * enum. The list cannot grow or shrink: Clear blanks every entry instead, and OnValidate lets only
 * strings in. Several defaults carry tokens such as <ErrorNumber> that match the public constants
 * in Variables.
 */
namespace Xceed.Zip.Sfx
{
  using System;

  public class DialogMessageList : NotifyListBase
  {
    /// <summary>
    /// Adds each default in table order, so entry i holds the text for DialogMessages value i.
    /// </summary>
    internal DialogMessageList()
    {
      foreach( string message in DefaultDialogMessages )
        InternalAdd( message );
    }

    internal DialogMessageList( DialogMessageList template )
      : base( template )
    {
    }

    public bool Contains( string value )
    {
      return ListContains( value );
    }

    public DialogMessages IndexOf( string value )
    {
      // Whatever integer ListIndexOf yields is cast unchanged into the enum type.
      return ( DialogMessages )ListIndexOf( value );
    }

    public string this[ DialogMessages index ]
    {
      get { return ( string )ListGetItem( ( int )index ); }
      set { ListSetItem( ( int )index, value ); }
    }

    public void Clear()
    {
      // Writes string.Empty into each slot rather than removing entries, so Count and the
      // enum-to-position mapping stay intact.
      for( int i = 0; i < Count; i = checked( i + 1 ) )
        this[ ( DialogMessages )i ] = string.Empty;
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
        throw new ArgumentException( "Only string types can be added to a DialogMessageList.", "value" );
    }

    private static readonly string[] DefaultDialogMessages = new string[]
    {
      "All files were successfully unzipped.",
      "An error occured while unzipping. One or more files were not succesfully unzipped. The error code is <ErrorNumber>.",
      "Unable to create folder '<DestinationFolder>'.",
      "Welcome to the Xceed Zip Self-Extractor. This program will unzip some files onto your system.",
      "",
      "Select the folder where you want to unzip the files to.",
      "A password is required for file:",
      "This self-extracting zip file is part of a multidisk zip file. Please insert the last disk of the set.",
      "Please insert disk #<DiskNumber>.",
      "Are you sure you want to abort the unzipping process?",
      "Folder '<DestinationFolder>' does not exist. Do you want to create it?",
      "The file '<DestinationFile>' already exists. Do you want to overwrite it?",
      "Unzipping file:"
    };
  }
}
