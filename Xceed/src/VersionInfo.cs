/*
 * Sets the assembly's identity attributes and exposes build identifiers as compile-time constants.
 * The day, build-of-day, build and public-key values are defined once in the common class at the
 * bottom, and the two other classes forward to it, so one edit there changes both. Because these
 * are const strings, their values are copied into any assembly that reads them when that assembly
 * is compiled, so such callers see a change only after they are rebuilt.
 */
using System.Resources;
using System.Reflection;

[assembly: AssemblyVersion( "1.0.0.0" )]
[assembly: AssemblyTitle( "Xceed Zip Library for .NET" )]
[assembly: AssemblyDescription( "Xceed Zip Library for .NET" )]
[assembly: AssemblyConfiguration( "Retail" )]
[assembly: AssemblyCompany( "Xceed Software, Inc." )]
[assembly: AssemblyCopyright( "Copyright 2002-2010 Xceed Software, Inc." )]
[assembly: AssemblyCulture( "" )]
[assembly: NeutralResourcesLanguageAttribute( "en-US" )]

internal static class AssemblyVersionInfo
{
  public const string BaseVersion = "4.2";
  public const string Version = "4.2.10226.10060";
  public const string Day = _XceedVersionInfoCommon.Day;
  public const string BuildOfDay = _XceedVersionInfoCommon.BuildOfDay;
  public const string Build = _XceedVersionInfoCommon.Build;
  public const string PublicKey = _XceedVersionInfoCommon.PublicKey;
}

internal static class LibraryVersionInfo
{
  public const string Day = _XceedVersionInfoCommon.Day;
  public const string BuildOfDay = _XceedVersionInfoCommon.BuildOfDay;
  public const string Build = _XceedVersionInfoCommon.Build;
  public const string PublicKey = _XceedVersionInfoCommon.PublicKey;
}

internal static class _XceedVersionInfoCommon
{
  public const string Day = "10226";
  public const string BuildOfDay = "1006";
  public const string Build = ".10226.10060";
  public const string PublicKey = "002400000480000094000000060200000024000052534131000400000100010071E9D3E8FB4B521B04EA8F76D94C5FE657793FF51E88DD9DD1AD6D056525454770A74B63478A1B63ED2AD979E65BEE25DE44BA686242CE430F0C7DF1475C18BEB5467555F740961A969E5E411CA4567C73B471F32815041356C9A106309D46EF9F232CB4BB0B0746475B5DB8CE1D4FCF17D99A80A0F7205DFD03D43B109583C2";
}
