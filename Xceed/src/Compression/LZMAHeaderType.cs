namespace Xceed.Compression
{
  /// <summary>
  /// Specifies the kind of header written with LZMA compressed data.
  ///</summary>
  public enum
  LZMAHeaderType
  {
    /// <summary>
    /// No header.
    /// </summary>
    None = 0,

    /// <summary>
    /// The coder properties header.
    /// </summary>
    Properties = 1,

    /// <summary>
    /// The header used inside zip files.
    /// </summary>
    Zip = 3,
  }
}
