/*
 * Keeps a baud-rate support mask in two bytes of unmanaged memory that the constructor allocates
 * and Dispose frees. RawData reads or overwrites the whole 16-bit mask. Each IsSupported_Baud
 * property tests one bit, from 2400 at bit 0 to 115200 at bit 6. Every mask accessor dereferences
 * the pointer, so none of them may be used after Dispose. IsBDSU_Linker stands apart and looks
 * only at its two arguments.
 */
using NordeTra.FdmHelpers;
using System;
using System.Runtime.InteropServices;
namespace NordeTra.FdmHelpers
{
    public unsafe class vHelper_Protocol : IDisposable
    {
        // ***************************************************
        private Boolean disposing = false;
        /// <summary>
        /// Points at the two-byte mask and is null once the mask has been released.
        /// </summary>
        private ProtocolSupportedBaudRatesType* _BaudRatesSupported;
        public vHelper_Protocol(UInt16 SupportedBaudRates)
        {
            this.disposing = false;
            // ******* dynamically create the Stuff
            this._BaudRatesSupported = (ProtocolSupportedBaudRatesType*)Marshal.AllocHGlobal(2);
            *(UInt16*)this._BaudRatesSupported = (Byte)SupportedBaudRates;
        }
        /// <summary>
        /// Nulls the pointer after freeing it, so a second Dispose finds null and does not free the
        /// block twice.
        /// </summary>
        private void ReleaseBaudRates()
        {
            this.disposing = true;
            // ******* Dispose unmanaged resources
            if (this._BaudRatesSupported != null)
            {
                Marshal.FreeHGlobal((IntPtr)this._BaudRatesSupported);
                this._BaudRatesSupported = null;
            }
        }
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                this.ReleaseBaudRates();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // **************************************************
        public UInt16 RawData { get { UInt16 retVal = *(UInt16*)this._BaudRatesSupported; return retVal; } set { *(UInt16*)this._BaudRatesSupported = value; } }
        /// <summary>
        /// True only for the pair (9, 1); (1, 9) or (9, 2) give false.
        /// </summary>
        public Boolean IsBDSU_Linker(UInt16 OId1, UInt16 OId2)
        {
            Boolean retB;
            if ((OId1 == 9) && (OId2 == 1)) { retB = true; } else { retB = false; }
            Boolean retVal = retB;
            return retVal;
        }
        /// <summary>
        /// Example: a mask of 0x0005 has bits 0 and 2 set, so 2400 and 9600 report true and the
        /// other five report false.
        /// </summary>
        public Boolean IsSupported_Baud_2400 { get { Boolean retVal = (*(UInt16*)this._BaudRatesSupported & 0x0001) != 0; return retVal; } }
        public Boolean IsSupported_Baud_4800 { get { Boolean retVal = (*(UInt16*)this._BaudRatesSupported >> 1 & 0x0001) != 0; return retVal; } }
        public Boolean IsSupported_Baud_9600 { get { Boolean retVal = (*(UInt16*)this._BaudRatesSupported >> 2 & 0x0001) != 0; return retVal; } }
        public Boolean IsSupported_Baud_19200 { get { Boolean retVal = (*(UInt16*)this._BaudRatesSupported >> 3 & 0x0001) != 0; return retVal; } }
        public Boolean IsSupported_Baud_38400 { get { Boolean retVal = (*(UInt16*)this._BaudRatesSupported >> 4 & 0x0001) != 0; return retVal; } }
        public Boolean IsSupported_Baud_57600 { get { Boolean retVal = (*(UInt16*)this._BaudRatesSupported >> 5 & 0x0001) != 0; return retVal; } }
        public Boolean IsSupported_Baud_115200 { get { Boolean retVal = (*(UInt16*)this._BaudRatesSupported >> 6 & 0x0001) != 0; return retVal; } }
    }
}
