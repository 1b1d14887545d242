/*
 * Event data that reports byte progress for the current file and for all files, on top of the
 * shared item fields.
 */
using System;

namespace Xceed.FileSystem
{
	public class ByteProgressionEventArgs : FileSystemEventArgs
{
	protected ProgressionInfo m_currentFileBytes = null;
	protected ProgressionInfo m_allFilesBytes = null;

	public ProgressionInfo CurrentFileBytes
	{
		get	{ return m_currentFileBytes; }
	}

	public ProgressionInfo AllFilesBytes
	{
		get	{ return m_allFilesBytes; }
	}

    /// <summary>
    /// Both progress objects are required, so the getters never return null.
    /// </summary>
    public ByteProgressionEventArgs(ProgressionInfo currentFileBytes, ProgressionInfo allFilesBytes)
	{
		if (currentFileBytes == null)
			throw new ArgumentNullException("currentFileBytes");
		if (allFilesBytes == null)
			throw new ArgumentNullException("allFilesBytes");

		m_currentFileBytes = currentFileBytes; 
		m_allFilesBytes = allFilesBytes;
	}
}
}
