namespace NordeTra.FdmHelpers
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Wraps one 16-bit event word in native memory at _Event. Every property reads or rewrites
	/// bits of that same word in place, so _Event must point at two or more bytes before any
	/// property is used.
	/// </summary>
	public class vDataEvent16 : IDisposable
	{
		unsafe LinkerEventUnion* _Event;

		/// <summary>
		/// Copies the raw event word into its own native block.
		/// </summary>
		public unsafe vDataEvent16(ushort Event)
		{
			_Event = (LinkerEventUnion*)Module1.@new(2);
			*(ushort*)_Event = Event;
		}

		/// <summary>
		/// Clearing _Event after the delete means a later property access hits a null pointer
		/// rather than released memory.
		/// </summary>
		unsafe void ReleaseEvent()
		{
		  Module1.delete((void*)_Event);
		   _Event = null;
		}

		/// <summary>
		/// Reads or replaces the whole word at once, so setting it overwrites every flag and field
		/// exposed below.
		/// </summary>
		public unsafe ushort RawData
		{
			get
			{
                ushort result = *(ushort*)_Event;
                return result;
			}
			set
			{
                *(ushort*)_Event = value;
			}
		}
		/// <summary>
		/// Bit 0. The setter clears only that bit and ORs in 0 or 1, so all other bits keep their
		/// values. U1 marshals the bool as a single byte.
		/// </summary>
		public unsafe bool IsSet
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{

				bool result = ( (*(ushort*)_Event & 1) != 0 ? true : false );
                return result;
			}
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~1) | (ushort)((value ? 1 : 0) & 1) );
			}
		}
		/// <summary>
		/// Bit 1, cleared with mask ~2 before the new value is ORed in.
		/// </summary>
		public unsafe bool IsActive
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{

				bool result = ( ((*(ushort*)_Event >> 1) & 1) != 0 ? true : false );
                return result;
			}
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~2) | (ushort)(((value ? 1 : 0) & 1) << 1) );
			}
		}
		/// <summary>
		/// Bit 2, cleared with mask ~4.
		/// </summary>
		public unsafe bool IsAcked
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{

				bool result = ( ((*(ushort*)_Event >> 2) & 1) != 0 ? true : false );
                return result;
			}
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~4) | (ushort)(((value ? 1 : 0) & 1) << 2) );
			}
		}
		/// <summary>
		/// 4-bit field at bits 3–6 (mask 120 = 15 &lt;&lt; 3). IsMessage, IsWarning, IsAlarm and
		/// IsFault all read and write this one field, so setting any of them changes what the
		/// others return. Values above 15 lose their upper bits: 17 is stored as 1.
		/// </summary>
		public unsafe EventType IsMessage
		{
			get
			{

                EventType result = (EventType)((*(ushort*)_Event >> 3) & 15);
                return result;
			}
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~120) | (ushort)(((int)value & 15) << 3) );
			}
		}
		public unsafe EventType IsWarning
		{
			get
			{

                EventType result = (EventType)((*(ushort*)_Event >> 3) & 15);
                return result;
			}
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~120) | (ushort)(((int)value & 15) << 3) );
			}
		}
		public unsafe EventType IsAlarm
		{
			get
			{

                EventType result = (EventType)((*(ushort*)_Event >> 3) & 15);
                return result;
			}
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~120) | (ushort)(((int)value & 15) << 3) );
			}
		}
		public unsafe EventType IsFault
		{
			get
			{

                EventType result = (EventType)((*(ushort*)_Event >> 3) & 15);
                return result;
			}
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~120) | (ushort)(((int)value & 15) << 3) );
			}
		}
		/// <summary>
		/// Getter reads four bits starting at bit 7. The four severity properties share this one
		/// field, so writing any of them changes the other three.
		/// </summary>
		public unsafe SeverityType IsSeverity_NA
		{
			get
			{

                SeverityType result = (SeverityType)((*(ushort*)_Event >> 7) & 15);
                return result;
			}
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~1920) | (ushort)(((int)value & 15) << 7) );
			}
		}
		public unsafe SeverityType IsSeverity_Minor
		{
			get
			{

                SeverityType result = (SeverityType)((*(ushort*)_Event >> 7) & 15);
                return result;
			}
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~1920) | (ushort)(((int)value & 15) << 7) );
			}
		}
		public unsafe SeverityType IsSeverity_Major
		{
			get
			{

                SeverityType result = (SeverityType)((*(ushort*)_Event >> 7) & 15);
                return result;
			}
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~1920) | (ushort)(((int)value & 15) << 7) );
			}
		}
		public unsafe SeverityType IsSeverity_Critical
		{
			get
			{

                SeverityType result = (SeverityType)((*(ushort*)_Event >> 7) & 15);
                return result;
			}
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~1920) | (ushort)(((int)value & 15) << 7) );
			}
		}
		/// <summary>
		/// Bit 12, mask 4096.
		/// </summary>
		public unsafe bool IsTest
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{

				bool result = ( ((*(ushort*)_Event >> 12) & 1) != 0 ? true : false );
                return result;
			}
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~4096) | (ushort)(((value ? 1 : 0) & 1) << 12) );
			}
		}
		/// <summary>
		/// Bit 13, mask 8192.
		/// </summary>
		public unsafe bool IsAvailable
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{

				bool result = ( ((*(ushort*)_Event >> 13) & 1) != 0 ? true : false );
                return result;
			}
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~8192) | (ushort)(((value ? 1 : 0) & 1) << 13) );
			}
		}
		/// <summary>
		/// Bit 14. Writing Notification first zeroes the whole word, which clears every other flag.
		/// Any other value keeps the remaining bits.
		/// </summary>
		public unsafe NotificationType IsNotification
		{
			get
			{

                NotificationType result = (NotificationType)((*(ushort*)_Event >> 14) & 1);
                return result;
			}
			set
			{
				if (value == NotificationType.Notification)
				{
                    *(ushort*)_Event = 0;
				}
                *(ushort*)_Event = (ushort)( (*(ushort*)_Event & ~16384) | (ushort)(((int)value & 1) << 14) );
			}
		}
		/// <summary>
		/// True when bit 14 is 0. Setting true clears only bit 14 (-16385 is ~0x4000). Setting
		/// false zeroes the word and sets bit 14, leaving exactly 16384.
		/// </summary>
		public unsafe bool IsEvent
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{

				bool result;
                NotificationType notification = (NotificationType)((*(ushort*)_Event >> 14) & 1);
				if ((int)notification == 0)
				{
					result = true;
				}
				else
				{
					result = false;
				}
                return result;
			}
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
				bool flag = true;
				if (value == flag)
				{
                    *(ushort*)_Event = (ushort)(*(ushort*)_Event & -16385);
				}
				else
				{
                    *(ushort*)_Event = 0;
                    *(ushort*)_Event = (ushort)(*(ushort*)_Event | 16384);
				}
			}
		}
		/// <summary>
		/// Native memory is released only on the explicit Dispose path. When f is false, nothing
		/// happens.
		/// </summary>
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool f)
		{
			if (f)
			{
				this.ReleaseEvent();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// The 4-bit type field of an event word (bits 3 to 6).
	/// </summary>
	public enum EventType
	{
		Message = 0,
		Warning = 1,
		Alarm = 2,
		Fault = 3
	}

	/// <summary>
	/// The 4-bit severity field of an event word (bits 7 to 10).
	/// </summary>
	public enum SeverityType
	{
		NA = 0,
		Minor = 1,
		Major = 2,
		Critical = 3
	}

	/// <summary>
	/// Bit 14 of an event word: 0 for an event, 1 for a notification.
	/// </summary>
	public enum NotificationType
	{
		Event = 0,
		Notification = 1
	}
}
