/*
 * Event data that reports progress over all items.
 */
using System;

namespace Xceed.FileSystem
{
	public class ItemProgressionEventArgs : FileSystemEventArgs
	{
		protected ProgressionInfo m_allItems = null;

		public ProgressionInfo AllItems
		{
			get	{ return m_allItems; }
		}

		/// <summary>
		/// allItems must not be null, so AllItems always returns an object.
		/// </summary>
		public ItemProgressionEventArgs(ProgressionInfo allItems)
		{
			if (allItems == null)
				throw new ArgumentNullException("allItems");

			m_allItems  = allItems; 
		}
	}
}
