namespace Xceed.FileSystem
{
  /// <summary>
  /// Specifies the result of applying a filter to an item.
  /// </summary>
  public enum
  FilterResult
  {
    /// <summary>
    /// The item is rejected by the filter.
    /// </summary>
    Reject = 0,

    /// <summary>
    /// The item is accepted by the filter.
    /// </summary>
    Accept = 1,

    /// <summary>
    /// The filter does not apply to the item.
    /// </summary>
    NotApplicable = 2,
  }
}
