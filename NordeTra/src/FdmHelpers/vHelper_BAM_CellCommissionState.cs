namespace NordeTra.FdmHelpers
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Four 2-bit fields: voltage at bits 0–1, temperature at 2–3, inter-tier at 4–5, inter-cell at
	/// 6–7. The field setters never touch bits 8–15.
	/// </summary>
	public class vHelper_BAM_CellCommissionState : IDisposable
	{
		unsafe BamCellCommissionStateUnion* _pData;

		public unsafe vHelper_BAM_CellCommissionState()
		{
			_pData = (BamCellCommissionStateUnion*)Module1.@new(2);
		}

		unsafe void ReleaseData()
		{
            if (this._pData != null)
            {
                Module1.delete((void*)this._pData);
                this._pData = null;
            }
		}

        /// <summary>
        /// Writing the raw word replaces all four fields together.
        /// </summary>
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
		/// Only the low two bits of value are stored: 6 becomes 2.
		/// </summary>
		public unsafe ushort VoltageCommission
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

        public unsafe ushort TemperatureCommission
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

        public unsafe ushort InterTierCommission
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

        /// <summary>
        /// Mask 192 is 3 &lt;&lt; 6.
        /// </summary>
        public unsafe ushort InterCellCommission
		{
			get
			{
                ushort result = (ushort)((*(ushort*)this._pData >> 6) & 3);
                return result;
			}
			set
			{
                *(ushort*)this._pData = (ushort)(*(ushort*)this._pData & ~192 | (value & 3) << 6);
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
