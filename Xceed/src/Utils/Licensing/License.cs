using System;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Licensing
{
  /// <summary>
  /// Products that a zip license key can be issued for.
  /// </summary>
  internal enum ProductType
  {
    XceedZipNET,
    XceedFtpNET,
    XceedWorkflowActivitiesNET,
    XceedZipNETSfx
  }

  /// <summary>
  /// A zip license created from a key. No key is valid in this build: Initialize refuses every
  /// key, so no license is ever registered.
  /// </summary>
  internal abstract class License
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
      public ProductVersion( ProductType product, VersionNumber version, VersionNumber previousVersion )
      {
        Product = product;
        Version = version;
        PreviousVersion = previousVersion;
      }

      public readonly ProductType Product;
      public readonly VersionNumber Version;
      public readonly VersionNumber PreviousVersion;
    }

    public string LicenseKey { get; private set; }

    public ProductType Product { get; private set; }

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
  }
}
