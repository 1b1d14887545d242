/*
 * Wraps a 16-bit monitor control word in a 2-byte native block from Module1, freed by Dispose.
 * Three properties map bits 0, 1 and 2 to 0 or 1. Each setter clears its bit and ORs in the low
 * bit of the value, so the other bits stay as they were. RawData reads or replaces the whole word,
 * including bits 3 to 15, which have no property.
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
    public unsafe class vHelper_SAM_MonitorControl: IDisposable
    {
        private void ReleaseResources()
        {
            // The null check turns a second Dispose into a no-op.
            if (_MonitorByte != null)
            {
                Module1.delete((void*)_MonitorByte);
                _MonitorByte = null;
            }
        }
		private SamMonitorUnion* _MonitorByte;
		public vHelper_SAM_MonitorControl()
		{
			_MonitorByte = (SamMonitorUnion*)Module1.@new(2);
		}
		public UInt16 RawData
		{
			get { UInt16 returnValue = *(UInt16*)_MonitorByte; return returnValue; }
            set { UInt16* x = (UInt16*)_MonitorByte; *x = value; }
        }

		public UInt16 Monitor_StringCurrentMonitorControl
		{
			get { UInt16 returnValue = (UInt16)(*(UInt16*)_MonitorByte & 0x01); return returnValue; }
			set { *(Int16*)_MonitorByte = (Int16)((*(UInt16*)_MonitorByte & ~0x1) | (value & 0x1)); }
		}


		public UInt16 Monitor_RippleCurrentMonitor
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)_MonitorByte >> 1) & 0x1); return returnValue; }
			set { *(Int16*)_MonitorByte = (Int16)((*(UInt16*)_MonitorByte & ~(0x1 << 1)) | ((value & 0x1) << 1)); }
		}

		public UInt16 Monitor_FloatCurrentMonitor
		{
			get { UInt16 returnValue = (UInt16)((*(UInt16*)_MonitorByte >> 2) & 0x1); return returnValue; }
			// With all three monitors set and nothing else, RawData reads 0x0007; setting 2 here
			// clears bit 2.
			set { *(Int16*)_MonitorByte = (Int16)((*(UInt16*)_MonitorByte & ~(0x1 << 2)) | ((value & 0x1) << 2)); }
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
