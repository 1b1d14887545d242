namespace Xceed.Compression
{
  /// <summary>
  /// Specifies a constant indicating the compression method used to
  /// compress a file.
  ///</summary>
  public enum
  CompressionMethod
  {
    /// <summary>
    /// No compression (stored).
    /// </summary>
    Stored = 0,

    /// <summary>
    /// Compressed using deflate32 method.
    /// </summary>
    Deflated = 8,

    /// <summary>
    /// Compressed using deflate64 method.
    /// </summary>
    Deflated64 = 9,

		/// <summary>
		/// Compressed using BZip2 method.
		/// </summary>
		BZip2 = 12,

		/// <summary>
		/// Compressed using LZMA method.
		/// </summary>
		LZMA = 14,

		/// <summary>
		/// Compressed using BWT method.
		/// </summary>
		BWT = 18,

		/// <summary>
		/// Compressed using PPMd method.
		/// </summary>
		PPMd = 0x62,
  }
}
