/*
 * Turns a null string into the empty string and returns any other value unchanged.
 */
namespace Xceed.Utils.Strings
{
  internal class StringCheck
  {
    public static string ReplaceNull( string value )
    {
      if( value == null )
        return string.Empty;

      return ( string )value;
    }
  }
}
