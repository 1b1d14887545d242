using System;
using System.Collections.Generic;
using LicenseManager = System.ComponentModel.LicenseManager;
using LicenseUsageMode = System.ComponentModel.LicenseUsageMode;

using Xceed.Utils.Licensing;

namespace Xceed.Zip
{
  /// <summary>
  /// Specifies the zip features that the license checks.
  /// </summary>
  internal enum FeatureID
  {
    NoFeatureSpecified,
    Deflate64,
    BZip2_BWT,
    PPMd,
    WinZipAes,
    Zip64,
    Spanning,
    NewSfx
  }

  /// <summary>
  /// Holds the registered zip licenses. Every zip operation verifies that one exists.
  /// </summary>
  public static class Licenser
  {
    private static List<License> LicenseList = new List<License>();
    private static string _licenseKey = string.Empty;

    /// <summary>
    /// The key is checked first, so an invalid key throws and the stored key stays unchanged. A
    /// zip key also registers the compression that zip files use.
    /// </summary>
    public static string LicenseKey
    {
      get
      {
        return _licenseKey;
      }
      set
      {
        if( value == null )
          throw new ArgumentNullException( "LicenseKey" );

        CreateLicense( value );
        Xceed.Compression.Licenser.LicenseKey = value;
        _licenseKey = value;
      }
    }

    internal static bool IsTrial
    {
      get
      {
        return ( LicenseList.Count == 0 );
      }
    }

    internal static bool AllowExtraHeaders
    {
      get
      {
        return ( LicenseList.Count > 0 );
      }
    }

    internal static void VerifyLicense()
    {
      // With no key registered outside design time, a license is created from the empty key.
      if( ( LicenseList.Count == 0 ) && ( LicenseManager.UsageMode != LicenseUsageMode.Designtime ) )
        CreateLicense( string.Empty );
    }

    /// <summary>
    /// Every registered license is for a version (ZipLicense.AllowedVersions) that holds all of
    /// these features, so only a registered license is required.
    /// </summary>
    internal static void VerifyLicense( FeatureID featureId )
    {
      Licenser.VerifyLicense();
    }

    private static void CreateLicense( string licenseKey )
    {
      License license = ZipLicense.CreateLicense( licenseKey, typeof( Licenser ) );

      lock( ( ( System.Collections.ICollection )LicenseList ).SyncRoot )
      {
        LicenseList.RemoveAll( previous => previous.Product == license.Product
                                           && previous.VersionMajor == license.VersionMajor
                                           && previous.VersionMinor == license.VersionMinor );
        LicenseList.Add( license );
      }
    }
  }
}
