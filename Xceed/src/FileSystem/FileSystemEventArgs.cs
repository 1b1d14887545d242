/*
 * Base event data shared by the file-system events: user data and a current and target item, all
 * settable and null by default.
 */
using System;

namespace Xceed.FileSystem
{
	public class FileSystemEventArgs : EventArgs
	{
		protected object m_userData  = null;
		protected FileSystemItem m_currentItem = null;
		protected FileSystemItem m_targetItem  = null;

		public object UserData
		{
			get	{ return m_userData; }
			set	{ m_userData = value; }
		}

		public FileSystemItem CurrentItem
		{
			get	{ return m_currentItem; }
			set	{ m_currentItem = value; }
		}

		public FileSystemItem TargetItem
		{
			get	{ return m_targetItem; }
			set	{ m_targetItem = value; }
		}
	}
}
