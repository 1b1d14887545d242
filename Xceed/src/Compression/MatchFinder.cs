namespace Xceed.Compression
{
  /// <summary>
  /// Specifies the match finder used by the LZMA compression.
  ///</summary>
  public enum
  MatchFinder
  {
    /// <summary>
    /// Binary tree with 2-byte hashing.
    /// </summary>
    bt2 = 0,

    /// <summary>
    /// Binary tree with 4-byte hashing.
    /// </summary>
    bt4 = 1,
  }
}
