namespace Xceed.Compression
{
  /// <summary>
  /// Specifies a constant indicating the degree to which a file is
  /// compressed.
  ///</summary>
  public enum
  CompressionLevel
  {
    /// <summary>
    /// No compression.
    /// </summary>
    None = 0,

    /// <summary>
    /// The lowest level of compression.
    /// </summary>
    Lowest = 1,

    /// <summary>
    /// Normal compression.
    /// </summary>
    Normal = 6,

    /// <summary>
    /// The highest level of compression.
    /// </summary>
    Highest = 9,
  }
}
