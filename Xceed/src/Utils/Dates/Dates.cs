using System;

namespace Xceed.Utils.Dates
{
  /// <summary>
  /// Converts dates to and from the MS-DOS and Unix forms that zip headers use.
  /// </summary>
  internal static class Dates
  {
    private static readonly DateTime UnixEpoch = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );

    /// <summary>
    /// DOS date: bits 15-9 year since 1980, 8-5 month, 4-0 day. DOS time: bits 15-11 hours,
    /// 10-5 minutes, 4-0 seconds divided by two.
    /// </summary>
    public static void ToDosDateTime( DateTime dateTime, out ushort dosDate, out ushort dosTime )
    {
      if( dateTime.Year < 1980 )
        dateTime = new DateTime( 1980, 1, 1 );

      dosDate = ( ushort )( ( ( dateTime.Year - 1980 ) << 9 ) | ( dateTime.Month << 5 ) | dateTime.Day );
      dosTime = ( ushort )( ( dateTime.Hour << 11 ) | ( dateTime.Minute << 5 ) | ( dateTime.Second / 2 ) );
    }

    public static DateTime FromDosDateTime( ushort dosDate, ushort dosTime )
    {
      return new DateTime(
        ( dosDate >> 9 ) + 1980,
        ( dosDate >> 5 ) & 0x0F,
        dosDate & 0x1F,
        dosTime >> 11,
        ( dosTime >> 5 ) & 0x3F,
        ( dosTime & 0x1F ) * 2 );
    }

    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static uint ToUnixDateTime( DateTime dateTime )
    {
      return ( uint )( dateTime.ToUniversalTime() - UnixEpoch ).TotalSeconds;
    }

    public static DateTime FromUnixDateTime( uint unixDateTime )
    {
      return UnixEpoch.AddSeconds( unixDateTime ).ToLocalTime();
    }
  }
}
