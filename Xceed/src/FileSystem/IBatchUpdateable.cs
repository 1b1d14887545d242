namespace Xceed.FileSystem
{
  /// <summary>
  /// Provides methods to group several modifications into a single update.
  /// </summary>
  public interface IBatchUpdateable
  {
    /// <summary>
    /// Starts a batch update.
    /// </summary>
    void BeginUpdate();

    /// <summary>
    /// Starts a batch update using the specified events and user data.
    /// </summary>
    void BeginUpdate( FileSystemEvents events, object userData );

    /// <summary>
    /// Ends a batch update.
    /// </summary>
    void EndUpdate();

    /// <summary>
    /// Ends a batch update using the specified events and user data.
    /// </summary>
    void EndUpdate( FileSystemEvents events, object userData );
  }
}
