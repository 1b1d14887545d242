/*
 * Event data for folder scanning, adding nothing to the base fields.
 */
namespace Xceed.FileSystem
{
	public class ScanningFolderEventArgs : FileSystemEventArgs
	{
	}
}
