namespace NordeTra.FdmHelpers
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Wraps a 16-bit monitor word in native memory. The four monitor flags are single bits at
    /// positions 0–3.
    /// </summary>
    public class vHelper_Bam : IDisposable
    {
        int disposing = 0;

        unsafe BamMonitorUnion* _MonitorByte;

        /// <summary>
        /// Takes a zeroed word, so every flag starts at 0.
        /// </summary>
        public unsafe vHelper_Bam()
        {
            this._MonitorByte = (BamMonitorUnion*)Module1.@new(2);
        }
       
        /// <summary>
        /// The null check plus reset makes every Dispose after the first do nothing.
        /// </summary>
        unsafe void ReleaseMonitorByte()
        {
           if (this._MonitorByte != null)
            {
                Module1.delete((void*)this._MonitorByte);
                this._MonitorByte = null;
            }
        }

        /// <summary>
        /// Reading or writing the whole word replaces all four flags at once.
        /// </summary>
        public unsafe ushort RawData
        {
            get
            {
                ushort result = *(ushort*)this._MonitorByte;

                return result;
            }
            set
            {
                *(ushort*)this._MonitorByte = value;
            }
        }

        /// <summary>
        /// Bit 0. The setter keeps only the low bit of value, so writing 2 stores 0. Other bits are
        /// preserved.
        /// </summary>
        public unsafe ushort Monitor_BamTemperatureMonitorControl
        {
            get
            {
                ushort result = (ushort)(*(ushort*)this._MonitorByte & 1);
                return result;
            }
            set
            {
                *(ushort*)this._MonitorByte = (ushort)(((*(ushort*)this._MonitorByte & ~1)) | (value & 1));
            }
        }

        /// <summary>
        /// Bit 1, mask ~2.
        /// </summary>
        public unsafe ushort Monitor_BamInternalResistanceMonitor
        {
            get
            {

                ushort result = (ushort)((*(ushort*)this._MonitorByte >> 1) & 1);
                return result;
            }
            set
            {
                *(ushort*)this._MonitorByte = (ushort)(((*(ushort*)this._MonitorByte & ~2)) | ((value & 1) << 1));
            }
        }

        /// <summary>
        /// Bit 2, mask ~4.
        /// </summary>
        public unsafe ushort Monitor_BamInterCellResistanceMonitor
        {
            get
            {

                ushort result = (ushort)((*(ushort*)this._MonitorByte >> 2) & 1);
                return result;
            }
            set
            {
                *(ushort*)this._MonitorByte = (ushort)(((*(ushort*)this._MonitorByte & ~4)) | ((value & 1) << 2));
            }
        }
        /// <summary>
        /// Bit 3, mask ~8.
        /// </summary>
        public unsafe ushort Monitor_BamInterTierResistanceMonitor
        {
            get
            {

                ushort result = (ushort)((*(ushort*)this._MonitorByte >> 3) & 1);
                return result;
            }
            set
            {
                *(ushort*)this._MonitorByte = (ushort)(((*(ushort*)this._MonitorByte & ~8)) | ((value & 1) << 3));
            }
        }
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool f)
        {
            if (f)
            {
                this.ReleaseMonitorByte();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
