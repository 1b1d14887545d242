using System;

using Xceed.FileSystem;

namespace Xceed.Zip
{
  /// <summary>
  /// The root folder of a zip file.
  /// </summary>
  public partial class ZipArchive
  {
    public ZipArchive( FileSystemEvents events, object userData, AbstractFile zipFile )
      : base( events, userData, zipFile, FileSystemItem.FolderSeparator )
    {
    }

    internal ZipArchive( ZipHandler handler )
      : base( handler, FileSystemItem.FolderSeparator )
    {
    }
  }
}
