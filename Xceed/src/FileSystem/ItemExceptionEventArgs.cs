/*
 * Event data for an error on an item, carrying the exception and the action chosen in response.
 */
using System;

namespace Xceed.FileSystem
{
	public class ItemExceptionEventArgs : FileSystemEventArgs
	{
		protected Exception m_exception = null;
		protected ItemExceptionAction m_action;

		public Exception Exception
		{
			get	{ return m_exception; }
			// Null is rejected here, but the field starts null, so the getter returns null until
			// this is set.
			set
			{ 
				if(value == null)
					throw new ArgumentNullException();

				m_exception = value; 
			}
		}

		public ItemExceptionAction Action
		{
			get { return m_action; }
			set
			{
				// Only values defined in ItemExceptionAction are accepted, so a cast integer is
				// rejected.
				if (!Enum.IsDefined(typeof(ItemExceptionAction), value))
					throw new ArgumentException("Unknown ItemExceptionAction value provided.", "Action");

				m_action = value;
			}
		}
	}
}
