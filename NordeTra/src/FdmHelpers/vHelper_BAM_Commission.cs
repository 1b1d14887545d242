namespace NordeTra.FdmHelpers
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Three 2-bit fields in a native word: bits 0–1, 2–3 and 4–5.
	/// </summary>
	public class vHelper_BAM_Commission : IDisposable
	{
		unsafe BamCommissionStateUnion* _pData;

		public unsafe vHelper_BAM_Commission()
		{
			_pData = (BamCommissionStateUnion*)Module1.@new(2);
		}

		/// <summary>
		/// Null check plus reset makes repeated Dispose calls harmless.
		/// </summary>
		unsafe void ReleaseData()
		{
            if (this._pData != null)
            {
                Module1.delete((void*)this._pData);
                this._pData = null;
            }
		}

        public unsafe ushort RawData
        {
            get
            {
                ushort result = *(ushort*)this._pData;
                return result;
            }
            set
            {
                *(ushort*)this._pData = value;
            }
        }
		
		/// <summary>
		/// Only the low two bits of value are kept: 5 is stored as 1.
		/// </summary>
		public unsafe ushort BamCommission
		{
			get
			{
                ushort result = (ushort)(*(ushort*)_pData & 3);
                return result;
			}
			set
			{
                *(ushort*)this._pData = (ushort)(*(ushort*)this._pData & ~3 | (value & 3));
			}
		}
		/// <summary>
		/// &amp; binds before |, and &lt;&lt; before &amp;, so the old field is cleared before
		/// (value &amp; 3) &lt;&lt; 2 is ORed in.
		/// </summary>
		public unsafe ushort TotalCellCountCommission
		{
			get
			{
                ushort result = (ushort)((*(ushort*)this._pData >> 2) & 3);
                return result;
			}
			set
			{
                *(ushort*)this._pData = (ushort)(*(ushort*)this._pData & ~12 | (value & 3) << 2);
			}
		}
		public unsafe ushort CellsMonitoredCommission
		{
			get
			{
                ushort result = (ushort)((*(ushort*)this._pData >> 4) & 3);
                return result;
			}
			set
			{
                *(ushort*)this._pData = (ushort)(*(ushort*)this._pData & ~48 | (value & 3) << 4);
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
