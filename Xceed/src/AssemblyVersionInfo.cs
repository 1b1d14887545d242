/*
 * Holds the assembly's base and full version strings as compile-time constants; the class keeps no
 * state.
 */
using System;

internal class AssemblyVersionInfo
{
     #region CONSTANTS

     public const string BaseVersion = "4.2";
     public const string Version = "4.2.10226.10060";

     #endregion
     // end CONSTANTS

     #region CONSTRUCTORS

     public AssemblyVersionInfo()
     {
     }

     #endregion
     // end CONSTRUCTORS
}
