using System.Resources;

namespace Xceed.FileSystem
{
  /// <summary>
  /// Specifies the action to take on an item that causes an exception.
  /// </summary>
  public enum
  ItemExceptionAction
  {
    /// <summary>
    /// Exits the decompress with an exception.
    /// </summary>
    Abort = 0,
    
    /// <summary>
    /// When an exception occurs, Retry the current file (ExtractPath).
    /// </summary>
    Retry = 1,

    /// <summary>
    /// When an exception occurs, continue to the next file (ExtractPath).
    /// </summary>
    Ignore = 2,
  }
}
