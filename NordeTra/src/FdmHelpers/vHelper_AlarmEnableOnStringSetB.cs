/*
 * Wraps a second 16-bit word of string alarm enables with five named bits, 0 to 4, kept in a
 * 2-byte native block that the constructor allocates and clears and Dispose frees. Getters shift
 * and mask one bit. Setters clear that bit and OR in only the low bit of the value, leaving the
 * rest of the word as it was. RawData reads or replaces the whole word.
 */
#pragma warning disable
using System;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;
using NordeTra.FdmHelpers;

namespace NordeTra.FdmHelpers
{
       public unsafe class vHelper_AlarmEnableOnStringSetB: IDisposable
    {
		/// <summary>
		/// Dereferenced by every property, so the object must not be used once ReleaseResources has
		/// set it to null.
		/// </summary>
		private AlarmEnableOnStringSetBUnion* pStringEnables ;
		public vHelper_AlarmEnableOnStringSetB()
		{
			pStringEnables = (AlarmEnableOnStringSetBUnion*) Module1.@new(2);
			Module1.memset((void*) pStringEnables,0,2);
		}

        private void ReleaseResources()
        {
            Module1.delete((void*)pStringEnables);
            pStringEnables = null; 
        }
		public UInt16 RawData
		{
			get { UInt16 returnValue = *(UInt16*)pStringEnables; return returnValue; }
			// Bits 5 to 15 have no named property and are kept as written; with all five enables
			// set and nothing else, the word reads 0x001F.
			set { UInt16* x = (UInt16*)pStringEnables; *x = value; }
		}

		public UInt16 ThermalRunawayAlarmEnable
		{
			get { UInt16 returnValue = (UInt16)(*(UInt16*)pStringEnables & 0x01); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~0x1) | (value & 0x1)); }
		}
		public UInt16 CellToCellTemperatureAlarmEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 1) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 1)) | ((value & 0x1) << 1)); }
		}
		public UInt16 CellToAmbientTemperatureAlarmEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 2) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 2)) | ((value & 0x1) << 2)); }
		}
		public UInt16 ChargerCurrentOneAlarmEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 3) & 0x1); return returnValue; }
			// Setting 1 on a cleared word gives 0x0008; setting 2 leaves bit 3 at 0.
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 3)) | ((value & 0x1) << 3)); }
		}
		public UInt16 ChargerCurrentTwoAlarmEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 4) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 4)) | ((value & 0x1) << 4)); }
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
