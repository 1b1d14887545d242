namespace Xceed.FileSystem
{
  /// <summary>
  /// The file system is licensed with the zip library: an item needs a registered zip license.
  /// </summary>
  internal static class Licenser
  {
    internal static void VerifyLicense()
    {
      Xceed.Zip.Licenser.VerifyLicense();
    }

    internal static void VerifyLicense( FeatureID featureId )
    {
      VerifyLicense();
    }
  }
}
