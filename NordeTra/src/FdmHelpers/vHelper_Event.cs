/*
 * Wraps one 16-bit event word in a 2-byte native block from Module1 and splits it into fields.
 * Single-bit flags sit at bits 0–2 and 11–15, a 4-bit Type at bits 3–6 and a 4-bit Severity at
 * bits 7–10. Each getter shifts the word and masks the field; each setter clears the field's bits
 * and ORs in the masked value, so the other fields are kept. RawData reads or replaces the whole
 * word at once.
 */
#pragma warning disable
using System;
using System.Runtime.InteropServices;

namespace NordeTra.FdmHelpers
{
    public unsafe class vHelper_Event : IDisposable
    {
        private int disposing = 0;

        /// <summary>
        /// Takes a zeroed word, so every field starts at 0.
        /// </summary>
        public vHelper_Event()
        {
            _event = (EventUnion*)Module1.@new(2);
        }

        private void ReleaseResources()
        {
            // The null check makes a second Dispose a no-op instead of a second delete.
            if (_event != null)
            {
                Module1.delete((void*)_event);
                _event = null;
            }
        }

        private EventUnion* _event;
        public UInt16 RawData
        {
            get { UInt16 returnValue = *(UInt16*)_event; return returnValue; }
            // Writing here sets all ten fields in one step; for example 0x01A8 gives Type 5 and
            // Severity 3 with every flag 0.
            set { UInt16* x = (UInt16*)_event; *x = value; }
        }
        public UInt16 Set
        {
            get { UInt16 returnValue = (UInt16)(*(UInt16*)_event & 0x1); return returnValue; }
            set { *(Int16*)_event = (Int16)((*(UInt16*)_event & ~0x1) | (value & 0x1)); }
        }
        public UInt16 Active
        {
            get { UInt16 returnValue = (UInt16)((*(UInt16*)_event >> 1) & 0x1); return returnValue; }
            set { *(Int16*)_event = (Int16)((*(UInt16*)_event & ~(0x1 << 1)) | ((value & 0x1) << 1)); }
        }
        public UInt16 Acknowledged
        {
            get { UInt16 returnValue = (UInt16)((*(UInt16*)_event >> 2) & 0x1); return returnValue; }
            set { *(Int16*)_event = (Int16)((*(UInt16*)_event & ~(0x1 << 2)) | ((value & 0x1) << 2)); }
        }
        public UInt16 Type
        {
            get { UInt16 returnValue = (UInt16)((*(UInt16*)_event >> 3) & 0xf); return returnValue; }
            // Four bits: a value above 15 keeps only its low four bits, so 0x12 stores 2; from
            // 0x0000, setting 5 gives 5 << 3 = 0x0028.
            set { *(Int16*)_event = (Int16)((*(UInt16*)_event & ~(0xf << 3)) | ((value & 0xf) << 3)); }
        }
        public UInt16 Severity
        {
            get { UInt16 returnValue = (UInt16)((*(UInt16*)_event >> 7) & 0xf); return returnValue; }
            // Bits 7 to 10 span both bytes of the word: Severity 3 from zero gives 3 << 7 =
            // 0x0180.
            set { *(Int16*)_event = (Int16)((*(UInt16*)_event & ~(0xf << 7)) | ((value & 0xf) << 7)); }
        }
        public UInt16 Reserved
        {
            get { UInt16 returnValue = (UInt16)((*(UInt16*)_event >> 11) & 0x1); return returnValue; }
            set { *(Int16*)_event = (Int16)((*(UInt16*)_event & ~(0x1 << 11)) | ((value & 0x1) << 11)); }
        }
        public UInt16 Test
        {
            get { UInt16 returnValue = (UInt16)((*(UInt16*)_event >> 12) & 0x1); return returnValue; }
            set { *(Int16*)_event = (Int16)((*(UInt16*)_event & ~(0x1 << 12)) | ((value & 0x1) << 12)); }
        }
        public UInt16 Unavailable
        {
            get { UInt16 returnValue = (UInt16)((*(UInt16*)_event >> 13) & 0x1); return returnValue; }
            set { *(Int16*)_event = (Int16)((*(UInt16*)_event & ~(0x1 << 13)) | ((value & 0x1) << 13)); }
        }
        public UInt16 Notification
        {
            get { UInt16 returnValue = (UInt16)((*(UInt16*)_event >> 14) & 0x1); return returnValue; }
            set { *(Int16*)_event = (Int16)((*(UInt16*)_event & ~(0x1 << 14)) | ((value & 0x1) << 14)); }
        }
        public UInt16 Zero
        {
            get { UInt16 returnValue = (UInt16)((*(UInt16*)_event >> 15) & 0x1); return returnValue; }
            // Bit 15 is the sign bit of the Int16 the setter writes through; the stored bits are
            // the same, and the getter reads it back as 1.
            set { *(Int16*)_event = (Int16)((*(UInt16*)_event & ~(0x1 << 15)) | ((value & 0x1) << 15)); }
        }


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                ReleaseResources();
        }

        public void Dispose()
        {
            // Dispose(true) to do deterministic cleanup.
            Dispose(true);

            // Stop garbage collector from calling your destructor method.
            System.GC.SuppressFinalize(this);
        }

	};
}
