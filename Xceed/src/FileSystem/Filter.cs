using System;
using System.Text.RegularExpressions;

namespace Xceed.FileSystem
{
  /// <summary>
  /// Decides whether an item takes part in an operation. ApplyTo tells which items the filter
  /// judges; the others are not applicable and pass.
  /// </summary>
  public abstract class Filter
  {
    protected Filter( FilterScope applyTo )
    {
      m_applyTo = applyTo;
    }

    public FilterScope ApplyTo
    {
      get { return m_applyTo; }
    }

    public abstract FilterResult IsItemMatching( FileSystemItem item );

    /// <summary>
    /// Turns the filters given to an operation into Filter objects: a string is a name mask
    /// (* and ?), an item matches that item, a Filter stays as it is.
    /// </summary>
    internal static Filter[] GetFiltersFromParams( object[] filters )
    {
      if( filters == null )
        return new Filter[ 0 ];

      Filter[] result = new Filter[ filters.Length ];

      for( int i = 0; i < filters.Length; i++ )
      {
        object filter = filters[ i ];

        if( filter is Filter )
          result[ i ] = ( Filter )filter;
        else if( filter is string )
          result[ i ] = new NameFilter( ( string )filter );
        else if( filter is FileSystemItem )
          result[ i ] = new FullNameFilter( ( ( FileSystemItem )filter ).FullName );
        else
          throw new ArgumentException( "A filter must be a string, a file system item or a Filter.", "filters" );
      }

      return result;
    }

    internal static bool IsItemMatchingAll( FileSystemItem item, Filter[] filters )
    {
      return IsItemMatchingAll( item, ( item is AbstractFolder ) ? FilterScope.Folder : FilterScope.File, filters );
    }

    internal static bool IsItemMatchingAll( FileSystemItem item, FilterScope scope, Filter[] filters )
    {
      foreach( Filter filter in filters )
      {
        if( ( filter.ApplyTo & scope ) == 0 )
          continue;

        if( filter.IsItemMatching( item ) == FilterResult.Reject )
          return false;
      }

      return true;
    }

    private FilterScope m_applyTo;
  }

  /// <summary>
  /// Matches file names against a mask where * stands for any text and ? for one character.
  /// </summary>
  public class NameFilter : Filter
  {
    public NameFilter( string mask )
      : base( FilterScope.File )
    {
      if( mask == null )
        throw new ArgumentNullException( "mask" );

      m_regex = new Regex( "^" + Regex.Escape( mask ).Replace( @"\*", ".*" ).Replace( @"\?", "." ) + "$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline );
    }

    public override FilterResult IsItemMatching( FileSystemItem item )
    {
      return m_regex.IsMatch( item.Name ) ? FilterResult.Accept : FilterResult.Reject;
    }

    private Regex m_regex;
  }

  /// <summary>
  /// Matches the item with the given full name.
  /// </summary>
  public class FullNameFilter : Filter
  {
    public FullNameFilter( string fullName )
      : base( FilterScope.All )
    {
      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      m_fullName = fullName;
    }

    public override FilterResult IsItemMatching( FileSystemItem item )
    {
      return string.Equals( item.FullName, m_fullName, StringComparison.OrdinalIgnoreCase ) ? FilterResult.Accept : FilterResult.Reject;
    }

    private string m_fullName;
  }

  /// <summary>
  /// Matches the items that its filter rejects.
  /// </summary>
  public class NotFilter : Filter
  {
    public NotFilter( Filter filter )
      : base( filter.ApplyTo )
    {
      m_filter = filter;
    }

    public override FilterResult IsItemMatching( FileSystemItem item )
    {
      switch( m_filter.IsItemMatching( item ) )
      {
        case FilterResult.Accept:
          return FilterResult.Reject;
        case FilterResult.Reject:
          return FilterResult.Accept;
        default:
          return FilterResult.NotApplicable;
      }
    }

    private Filter m_filter;
  }

  /// <summary>
  /// Matches the items that any of its filters matches.
  /// </summary>
  public class OrFilter : Filter
  {
    public OrFilter( params Filter[] filters )
      : base( FilterScope.File )
    {
      m_filters = filters;
    }

    public OrFilter( params string[] masks )
      : this( GetFiltersFromParams( masks ) )
    {
    }

    public override FilterResult IsItemMatching( FileSystemItem item )
    {
      FilterScope scope = ( item is AbstractFolder ) ? FilterScope.Folder : FilterScope.File;
      FilterResult result = FilterResult.NotApplicable;

      foreach( Filter filter in m_filters )
      {
        if( ( filter.ApplyTo & scope ) == 0 )
          continue;

        if( filter.IsItemMatching( item ) == FilterResult.Accept )
          return FilterResult.Accept;

        result = FilterResult.Reject;
      }

      return result;
    }

    private Filter[] m_filters;
  }
}
