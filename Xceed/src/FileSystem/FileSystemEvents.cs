using System;
using System.Resources;

namespace Xceed.FileSystem
{
  /// <summary>
  /// A delegate that represent the method that will handle a ScanFolderStarted,
	/// ScanFolderCompleted or ScanFolderProgression event. If the file system has
	/// scanned through the folder and is not taking any actions on it, that file
	/// system will raise this event when sending updates about the scanning.
  /// </summary>
  public delegate void ScanningFolderEventHandler( Object sender, ScanningFolderEventArgs e );

  /// <summary>
  /// A delegate that represent the method that will handle a WritingItemProgression 
	/// or ReadingItemProgression event. This event is raised by certain file systems
	/// that support lengthy operations.
  /// </summary>
  public delegate void ByteProgressionEventHandler( Object sender, ByteProgressionEventArgs e );

  /// <summary>
  /// A delegate that represent the method that will handle a ItemException event.
  /// </summary>
  public delegate void ItemExceptionEventHandler( Object sender, ItemExceptionEventArgs e );

  /// <summary>
  /// A delegate that represent the method that will handle an QueryingDiskNumber event.
  /// </summary>
  public delegate void DiskRequiredEventHandler( Object sender, Xceed.Zip.DiskRequiredEventArgs e );

	/// <summary>
	/// A delegate that represent the method that will handle a ScanningProgression, 
	/// ReadingProgression, WritingProgression and a UpdatingProgression event. This event is 
	/// raised by certains file systems that supports lengthy operations.
	/// </summary>
	public delegate void ItemProgressionEventHandler( Object sender, ItemProgressionEventArgs e );
}
