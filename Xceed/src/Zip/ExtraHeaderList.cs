/*
 * Holds the extra header blocks of an item, and Find returns the first block with the given
 * signature in list order, or null when none matches.
 */
using System.Collections.Generic;


namespace Xceed.Zip
{
  internal class ExtraHeaderList: List<ExtraHeader>
  {
    internal ExtraHeaderList()
    {
    }

    internal ExtraHeaderList( ExtraHeaderList template )
      : base( template )
    {
    }

    public ExtraHeader Find( short signature )
    {
      foreach( ExtraHeader extraHeader in this )
      {
        if( extraHeader.Signature == signature )
          return extraHeader;
      }

      return null;
    }
  }
}
