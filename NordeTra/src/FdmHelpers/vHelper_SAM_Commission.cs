/*
 * Wraps a 16-bit word of commissioning states in a 2-byte native block from Module1, freed by
 * Dispose. Six properties each map a 2-bit field, so each holds 0 to 3: SamCommission at bits 0–1,
 * then one field every two bits up to bits 10–11. A setter keeps only the low two bits of the
 * value and leaves the other fields intact. RawData reads or replaces the whole word.
 */
#pragma warning disable
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using NordeTra.FdmHelpers;

namespace NordeTra.FdmHelpers
{
    public unsafe class vHelper_SAM_Commission: IDisposable
    {
        private void ReleaseResources()
        {
            // Skips the delete when already released, so a second Dispose does nothing.
            if (_pData != null)
            {
                Module1.delete((void*)_pData);
                _pData = null;
            }
        }
		private SamCommissionStateUnion* _pData;

		/// <summary>
		/// Takes a zeroed word, so every state starts at 0.
		/// </summary>
		public vHelper_SAM_Commission()
		{
			_pData = (SamCommissionStateUnion*)Module1.@new(2);
		}
		public UInt16 RawData
		{
			get { UInt16 returnValue = *(UInt16*)_pData; return returnValue; }
            set { UInt16* x = (UInt16*)_pData; *x = value; }
		}

		public UInt16 SamCommission
		{
			get {UInt16 returnValue = (UInt16)(*(UInt16*)_pData & 0x03); return returnValue; }
			// Value 5 keeps only its low bits 0b01 and stores 1; the upper bits of value never
			// reach other fields.
			set { *(Int16*)_pData = (Int16)((*(UInt16*)_pData & ~(0x3)) | ( value & 0x03)); }

		}
		public UInt16 StringCurrentCommission
		{
			get {UInt16 returnValue = (UInt16)((*(UInt16*)_pData >> 2) & 0x03); return returnValue;} 
			// From 0x0000, setting 2 gives (2 & 3) << 2 = 0x0008.
			set { *(Int16*)_pData = (Int16)((*(UInt16*)_pData & ~(0x3 << 2)) | ((value & 0x3) << 2)); }
		}
		public UInt16 RippleCurrentCommission
		{
			get {UInt16 returnValue = (UInt16)((*(UInt16*)_pData >> 4) & 0x03); return returnValue;}
			set { *(Int16*)_pData = (Int16)((*(UInt16*)_pData & ~(0x3 << 4)) | ((value & 0x3) << 4)); }
		}
		public UInt16 FloatCurrentCommission
		{
			get {UInt16 returnValue = (UInt16)((*(UInt16*)_pData >> 6) & 0x03); return returnValue;}
			set { *(Int16*)_pData = (Int16)((*(UInt16*)_pData & ~(0x3 << 6)) | ((value & 0x3) << 6)); }
		}
		public UInt16 AmbientTemperature1Commission
		{
			get {UInt16 returnValue = (UInt16)((*(UInt16*)_pData >> 8) & 0x03); return returnValue;} 
			set { *(Int16*)_pData = (Int16)((*(UInt16*)_pData & ~(0x3 << 8)) | ((value & 0x3) << 8)); }
		}
		public UInt16 AmbientTemperature2Commission
		{
			get {UInt16 returnValue = (UInt16)((*(UInt16*)_pData >> 10) & 0x03); return returnValue;}
			// Highest field; bits 12 to 15 are reached only through RawData. With every field at
			// 3, the word is 0x0FFF.
			set { *(Int16*)_pData = (Int16)((*(UInt16*)_pData & ~(0x3 << 10)) | ((value & 0x3) << 10)); }
		}

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			if (disposing)
				ReleaseResources();
        }

        public void Dispose()
        {
            // Dispose( true ) to do deterministic cleanup.
            Dispose(true);

            // Stop garbage collector from calling your destructor method.
            System.GC.SuppressFinalize(this);
        }

	};
}
