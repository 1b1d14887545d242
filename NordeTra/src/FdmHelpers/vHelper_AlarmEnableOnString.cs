/*
 * Wraps a 16-bit word of string alarm enables kept in a 2-byte native block, which the constructor
 * allocates through Module1 and clears and Dispose frees. Thirteen properties each map one bit, 0
 * to 12, to 0 or 1. A getter shifts the word right and masks one bit; a setter clears that bit and
 * ORs in the low bit of the value, so the other bits stay as they were. RawData exposes the whole
 * word, so it can be loaded from or sent as one value.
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
    public unsafe class vHelper_AlarmEnableOnString: IDisposable
    {
		/// <summary>
		/// Owned by this object from the constructor until ReleaseResources; every property
		/// dereferences it, so none may be used after Dispose.
		/// </summary>
		private AlarmEnableOnStringUnion* pStringEnables ;

		public vHelper_AlarmEnableOnString()
		{
			 pStringEnables = (AlarmEnableOnStringUnion*)NordeTra.FdmHelpers.Module1.@new(2);
			 // Clears exactly the two bytes allocated, so every enable reads 0 until set.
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
            // Replaces all named bits at once, and also bits 13 to 15, which no property covers.
            set { UInt16* x = (UInt16*)pStringEnables;  *x = value; }
		}
		public UInt16 HighInterTierResistanceEnable
		{
			get { UInt16 returnValue = (UInt16)(*(UInt16*)pStringEnables & 0x01); return returnValue; }
			// Only bit 0 of value counts: 2 clears the bit, 3 sets it.
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~0x1) | (value & 0x1)); }
		}
		public UInt16 LowAmbientTemperatureEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 1) & 0x1); return returnValue; }
			// Pattern of every setter below, shown for bit 1: from 0x0000, setting 1 gives (0x0000
			// & ~0x0002) | (1 << 1) = 0x0002.
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 1)) | ((value & 0x1) << 1)); }
		}
		public UInt16 HighAmbientTemperatureEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 2) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 2)) | ((value & 0x1) << 2)); }
		}
		public UInt16 LowOverallVoltageEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 3) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 3)) | ((value & 0x1) << 3)); }
		}
		public UInt16 HighOverallVoltageEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 4) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 4)) | ((value & 0x1) << 4)); }
		}
		public UInt16 HighStringCurrentEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 5) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 5)) | ((value & 0x1) << 5)); }
		}
		public UInt16 LowFloatCurrentEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 6) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 6)) | ((value & 0x1) << 6)); }
		}
		public UInt16 HighFloatCurrentEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 7) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 7)) | ((value & 0x1) << 7)); }
		}

		public UInt16 HighRippleCurrentEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 8) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 8)) | ((value & 0x1) << 8)); }
		}

		public UInt16 EqualizeAlarmEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 9) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 9)) | ((value & 0x1) << 9)); }
		}
		public UInt16 OfflineModeAlarmEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 10) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 10)) | ((value & 0x1) << 10)); }
		}
		/// <summary>
		/// The same names in vHelper_AlarmEnableOnStringSetB sit at bits 1 and 2 of a separate
		/// word.
		/// </summary>
		public UInt16 CellToCellTemperatureAlarmEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 11) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 11)) | ((value & 0x1) << 11)); }
		}
		/// <summary>
		/// Highest named bit; with all thirteen enables set and nothing else, RawData reads 0x1FFF.
		/// </summary>
		public UInt16 CellToAmbientTemperatureAlarmEnable
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)pStringEnables >> 12) & 0x1); return returnValue; }
			set { *(Int16*)pStringEnables = (Int16)((*(UInt16*)pStringEnables & ~(0x1 << 12)) | ((value & 0x1) << 12)); }
		}



        /// <summary>
        /// The class has no finalizer, so the block is freed only when Dispose() passes true.
        /// </summary>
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
