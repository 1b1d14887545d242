namespace NordeTra.FdmHelpers
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Wraps 8 bytes of native memory. The first four hold the 32-bit seconds value exposed by
	/// RawData.
	/// </summary>
	public class vDataTime32 : IDisposable
	{
		unsafe TIME32UNION* pData;

		string _TimeString;

        DateTime _UnixBaseTime;
		DateTime _LinkerTime;

		// Endian problem, we are using network type of ushort
		// it will come in as ushort littleEndian.
		// If we treat it as any other integral, then we would have to 
		// correct the byte order. This is nicer.
		

		unsafe void ReleaseData()
		{
		  if (this.pData != null)
		  {
		    Module1.delete((void*)this.pData);
		    this.pData = null;
		  }
		}

		/// <summary>
		/// All 8 bytes are written here, but RawData exposes only the first four.
		/// </summary>
		public unsafe vDataTime32(ulong Time64)
		{
            TIME32UNION* buffer = (TIME32UNION*)Module1.@new(8);
            this.pData = buffer;
            *(ulong*)this.pData = Time64;
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            this._UnixBaseTime = dateTime;
		}

		/// <summary>
		/// HighLow fills bytes 0–1 and HighWord fills bytes 2–3. On a little-endian host the first
		/// uint is HighWord * 65536 + HighLow: 0x5000 and 0 give 1342177280.
		/// </summary>
		public unsafe vDataTime32(ushort HighWord, ushort HighLow)
		{
            TIME32UNION* buffer = (TIME32UNION*)Module1.@new(8);
            this.pData = buffer;

            unchecked
            {
                *(ushort *)this.pData = (ushort)HighLow;
                *(ushort*)((byte*)this.pData + 2) = (ushort)HighWord;
            }
            

            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            this._UnixBaseTime = dateTime;
		}

        /// <summary>
        /// DateTime subtraction ignores Kind, so tm is measured as if it were UTC. The cast drops
        /// the fraction: 00:00:01.9 past the epoch stores 1. The upper four bytes are left
        /// unwritten.
        /// </summary>
        public unsafe vDataTime32(DateTime tm)
        {
            TIME32UNION* buffer = (TIME32UNION*)Module1.@new(8);
            this.pData = buffer;

            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            this._UnixBaseTime = dateTime;

            TimeSpan span = tm - this._UnixBaseTime;
            
            *(uint *)this.pData = (uint)span.TotalSeconds;
        }

        /// <summary>
        /// Only the lower four bytes are written.
        /// </summary>
        public unsafe vDataTime32(uint Time32)
        {
            TIME32UNION* buffer = (TIME32UNION*)Module1.@new(8);
            this.pData = buffer;

            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            this._UnixBaseTime = dateTime;

            *(int*)this.pData = (int)Time32;
            
        }

        public unsafe vDataTime32()
        {
            TIME32UNION* buffer = (TIME32UNION*)Module1.@new(8);
            this.pData = buffer;

            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            this._UnixBaseTime = dateTime;
        }
       
        
        /// <summary>
        /// Returns the current local time, not a value derived from the stored seconds. It is also
        /// cached in _LinkerTime.
        /// </summary>
        public unsafe DateTime GetLinkerTime()
        {
            TimeSpan ts = new TimeSpan(*(long *)this.pData);

            DateTime returnDateTime =  DateTime.Now;

            this._LinkerTime = returnDateTime;
            
            var returnResult = this._LinkerTime;
            return returnResult;
        }
        
        /// <summary>
        /// The epoch has Unspecified kind, so ToLocalTime treats it as UTC and shifts it by the
        /// local offset. In UTC+2, a value of 02:00:10 on the epoch day stores 10. The returned
        /// DateTime has ticks equal to the elapsed span, counted from year 1.
        /// </summary>
        public unsafe DateTime SetServerTime(DateTime value)
        {
            DateTime serverTime;
            DateTime time32 = this._UnixBaseTime.ToLocalTime();
            DateTime newTime = value;

            TimeSpan ts = (newTime - time32);
            *(uint *)this.pData = (uint)ts.TotalSeconds;

            serverTime = new DateTime(ts.Ticks);

            var result = serverTime;
            return result;
        }

        
		/// <summary>
		/// Same word layout as vDataIP4.RawData: element 0 is bytes 0–1. The setter needs at least
		/// 2 elements.
		/// </summary>
		public unsafe ushort[] RawData
		{
			get
			{
				ushort[] array = null;
				array = new ushort[2];

                array[0] = *(ushort*)this.pData;

                array[1] = *((ushort*)this.pData + 1);

				ushort[] rawdata = array;
                ushort[] result = rawdata;
                return result;
			}
			set
			{
				ushort[] rawdata = null;
				rawdata = value;

                *(ushort*)this.pData = rawdata[0];

                *((short*)this.pData + 1) = (short)rawdata[1];
			}
		}
		public DateTime UnixBaseTime
		{
			get
			{
                DateTime result = this._UnixBaseTime;
                return result;
			}
		}
		public UInt64 TicksPerDay
		{
			get
			{
                UInt64 result = (UInt64)TimeSpan.TicksPerDay;
                return result;
			}
		}
		/// <summary>
		/// Returns the TimeSpan constant, for example 36,000,000,000 ticks per hour and 10,000,000
		/// per second.
		/// </summary>
		public unsafe ulong TicksPerHour
		{
			get
			{
				ulong result;
                TimeSpan span = new TimeSpan(*(long*)this.pData);
                TimeSpan elapsed = span;

                result = (ulong)TimeSpan.TicksPerHour;
                return result;
			}
		}
		public unsafe ulong TicksPerMillisecond
		{
			get
			{
				ulong result;
                TimeSpan span = new TimeSpan(*(long*)this.pData);
                TimeSpan elapsed = span;
                result = (ulong)TimeSpan.TicksPerMillisecond;
                return result;
			}
		}
		public unsafe ulong TicksPerMinute
		{
			get
			{
				ulong result;
                TimeSpan span = new TimeSpan(*(long*)this.pData);
                TimeSpan elapsed = span;
                result = (ulong)TimeSpan.TicksPerMinute;
                return result;
			}
		}
		public unsafe ulong TicksPerSecond
		{
			get
			{
				ulong result;
                TimeSpan span = new TimeSpan(*(long*)this.pData);
                TimeSpan elapsed = span;
                
                result = (ulong)TimeSpan.TicksPerSecond;
                return result;
			}
		}


		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool f)
		{
			if (f)
			{
				this.ReleaseData();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
