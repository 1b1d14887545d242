using System;

using Xceed.FileSystem;
using Xceed.FileSystem.Quick;

namespace Xceed.Zip
{
  /// <summary>
  /// The quick action that QuickZip runs on zip files: its items are QuickZipItems.
  /// </summary>
  internal class QuickZipCompression : AbstractQuickAction
  {
    protected override AbstractQuickActionItem OnGetFolderContentItemFound( FileSystemItem fileSystemItem )
    {
      return new QuickZipItem( ( ZippedFile )fileSystemItem );
    }

    /// <summary>
    /// Keeps a user callback and its parameters for an event: GetUserData returns them as
    /// [callback, userParams].
    /// </summary>
    public void AddUserData( string eventName, object callback, object userParams )
    {
      this.AddUserData( eventName, new object[] { callback, userParams } );
    }
  }
}
