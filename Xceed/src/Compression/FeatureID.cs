using Xceed.Utils;

namespace Xceed.Compression
{
  /// <summary>
  /// Specifies a constant indicating a number of compression features.
  ///</summary>
	/// <remarks>This enumeration is only for internal use.</remarks>
  internal enum
  FeatureID
  {
    /// <summary>
    /// None specified.
    /// </summary>
    NoFeatureSpecified,

    /// <summary>
    /// Deflate64 compression.
    /// </summary>
    Deflate64,

		/// <summary>
		/// BZip2/BWT compression.
		/// </summary>
		BZip2_BWT,

		/// <summary>
		/// PPMd compression.
		/// </summary>
		PPMd,

		/// <summary>
		/// LZMA compression.
		/// </summary>
		LZMA
  }
}
