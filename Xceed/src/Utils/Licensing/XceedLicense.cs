using System;
using System.Diagnostics;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Licensing
{
  /// <summary>
  /// Products that a compression license key can be issued for.
  /// </summary>
  internal enum LicenseProduct
  {
    XceedZipNET,
    XceedZipNETCF,
    XceedFtpNET,
    XceedFtpNETCF,
    XceedCompressNET,
    XceedZipNETSfx,
    XceedRealTimeZipNET,
    XceedRealTimeZipNETCF,
    XceedRealTimeZipSilverlight,
    XceedWorkflowActivitiesNET
  }

  /// <summary>
  /// A license created from a key. No key is valid in this build: Initialize refuses every key,
  /// so no license is ever registered and every licensed operation ends in a LicenseException.
  /// </summary>
  internal abstract class XceedLicense
  {
    internal struct VersionNumber
    {
      public VersionNumber( int major, int minor )
      {
        Major = major;
        Minor = minor;
      }

      public readonly int Major;
      public readonly int Minor;
    }

    internal struct ProductVersion
    {
      public ProductVersion( LicenseProduct product, VersionNumber version, VersionNumber previousVersion )
      {
        Product = product;
        Version = version;
        PreviousVersion = previousVersion;
      }

      public readonly LicenseProduct Product;
      public readonly VersionNumber Version;
      public readonly VersionNumber PreviousVersion;
    }

    public string LicenseKey { get; private set; }

    public LicenseProduct Product { get; private set; }

    public int VersionMajor { get; private set; }

    public int VersionMinor { get; private set; }

    protected abstract ProductVersion[] AllowedVersions { get; }

    protected abstract Type LicenseeType { get; }

    /// <summary>
    /// Refuses the key: no valid key exists for this build, and none is made.
    /// </summary>
    public void Initialize( string licenseKey, Type licenserType )
    {
      ThrowException.ThrowLicenseException( licenserType, null, "The license key is not valid." );
    }

    /// <summary>
    /// Tells that a registered license is too old for the requested feature.
    /// </summary>
    public void DisplayFeatureRequireUpgrade( int versionMajor, int versionMinor, LicenseProduct product, string message )
    {
      Trace.WriteLine( product + " v" + versionMajor + "." + versionMinor + ": " + message );
    }
  }
}
