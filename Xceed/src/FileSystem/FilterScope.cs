using System;
using System.Resources;

namespace Xceed.FileSystem
{
  /// <summary>
  /// Specifies a constant indicating the action to take on the items
  /// that match the criteria of the filter. This field is used with
  /// the FlatteningFilter and with the ScanningFilter.
  /// </summary>
	// Specifies a constant indicating the action to take on the items that
	// match the criteria of the filter. This field is used with the
	// FlatteningFilter class.
  [ Flags ]
  public enum
  FilterScope
  {
    /// <summary>
    /// All the files that match the criteria of the filter.
    /// </summary>
    File    = 0x1,

    /// <summary>
    /// All the folders that match the criteria of the filter.
    /// </summary>
    Folder  = 0x2,

    /// <summary>
    /// All the files and folders that match the criteria of the filter.
    /// </summary>
    All     = File + Folder,

    /// <summary>
    /// The files or folders in the subfolder that match the criteria of the filter.
    /// </summary>
    Recurse = 0x4
  }
}
