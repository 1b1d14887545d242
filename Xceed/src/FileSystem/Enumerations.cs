using System.Resources;

namespace Xceed.FileSystem
{
  /// <summary>
  /// Specifies a constant indicating a number of zip file system features.
  /// </summary>
  internal enum
  FeatureID
  {
    /// <summary>
    /// None specified.
    /// </summary>
    NoFeatureSpecified,

    /// <summary>
    /// New self-extracting archives.
    /// </summary>
    NewSfx
  }
}
