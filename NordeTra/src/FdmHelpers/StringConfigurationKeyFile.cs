/*
 * Wraps 16-bit flag words in unmanaged memory, with one class per kind of word, so callers can
 * read and write individual bits by name. Each class allocates two bytes with Marshal.AllocHGlobal
 * in its constructor, zeroes them, and keeps the only pointer in a private field. Every property
 * then reads or rewrites that word in place. RawData exposes the whole word, while each flag
 * property reads one bit as 0 or 1 and writes that bit without touching the others. Dispose frees
 * the memory and nulls the pointer, so no property may be used after Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace NordeTra.FdmHelpers
{
    /// <summary>
    /// Cell alarm reporting word with seven flags in bits 0 to 6, in declaration order from
    /// HighInterCellResistanceAlarmReporting at bit 0 to HighCellTemperatureAlarmReporting at bit
    /// 6.
    /// </summary>
    public class vHelper_AlarmReportingOnCell : IDisposable
    {
        /// <summary>
        /// Points at the two bytes this instance allocated and owns. The code only ever reads and
        /// writes them as one UInt16 through casts, and the pointer is null after Dispose.
        /// </summary>
        unsafe private NordeTra.AlarmReportingOnCellUnion* pCellReporting;

        /// <summary>
        /// Marshal.AllocHGlobal throws OutOfMemoryException when it cannot allocate, so a
        /// constructed instance always holds a word. The allocated memory is not cleared, which is
        /// why the word is explicitly set to zero so that every flag starts at 0.
        /// </summary>
        unsafe public vHelper_AlarmReportingOnCell()
        {
            NordeTra.AlarmReportingOnCellUnion* tmp = (NordeTra.AlarmReportingOnCellUnion*)Marshal.AllocHGlobal(2).ToPointer();
            pCellReporting = tmp;
            *(UInt16*)pCellReporting = 0;
        }

        /// <summary>
        /// Frees the word and clears the pointer. It is reached only through Dispose(true), and any
        /// property used after it dereferences a null pointer.
        /// </summary>
        unsafe void Dispose_Unsafe()
        {
            Marshal.FreeHGlobal(new IntPtr(pCellReporting));
            pCellReporting = null;
        }


        /// <summary>
        /// Reads or replaces all 16 bits at once, including bits that no flag property covers. For
        /// example, assigning 0x0041 sets HighInterCellResistanceAlarmReporting (bit 0) and
        /// HighCellTemperatureAlarmReporting (bit 6) and clears the rest.
        /// </summary>
        unsafe public UInt16 RawData
        {
            get { return *(UInt16*)pCellReporting; }
            set { *(UInt16*)pCellReporting = value; }
        }

        /// <summary>
        /// Bit 0. The getter masks the word, giving 0 or 1. The setter is a read-modify-write: it
        /// clears bit 0 in the current word, ORs in only the lowest bit of value, and stores the
        /// 16-bit result through an Int16 pointer. In the default unchecked context that cast keeps
        /// the same bit pattern, so every other bit survives.
        /// </summary>
        unsafe public UInt16 HighInterCellResistanceAlarmReporting
        {
            get { return (UInt16)((*(UInt16*)pCellReporting & 0x0001)); }
            set { *(Int16*)pCellReporting = (Int16)((*(UInt16*)pCellReporting & (~0x0001)) | (value & 0x0001)); }
        }

        /// <summary>
        /// Bit 1, read as (word &amp; 0x0002) &gt;&gt; 1. Example: with the word at 0x0005, setting
        /// 1 gives (0x0005 &amp; ~0x0002) | (1 &lt;&lt; 1) = 0x0007. Setting 2 instead leaves
        /// 0x0005 with bit 1 clear, because 2 &amp; 1 is 0, so only the lowest bit of any value
        /// counts.
        /// </summary>
        unsafe public UInt16 LowCellVoltageAlarmReporting
        {
            get { return (UInt16)((*(UInt16*)pCellReporting & 0x0002) >> 1); }
            set { *(Int16*)pCellReporting = (Int16)((*(UInt16*)pCellReporting & (~0x0002)) | ((value & 0x0001) << 1)); }
        }

        unsafe public UInt16 HighCellVoltageAlarmReporting
        {
            // Bit 2: a word of 0x0006 reads as (0x0006 & 0x0004) >> 2 = 1.
            get { return (UInt16)((*(UInt16*)pCellReporting & 0x0004) >> 2); }
            set { *(Int16*)pCellReporting = (Int16)((*(UInt16*)pCellReporting & (~0x0004)) | ((value & 0x0001) << 2)); }
        }

        unsafe public UInt16 LowCellResistanceAlarmReporting
        {
            get { return (UInt16)((*(UInt16*)pCellReporting & 0x0008) >> 3); }
            set { *(Int16*)pCellReporting = (Int16)((*(UInt16*)pCellReporting & (~0x0008)) | ((value & 0x0001) << 3)); }
        }

        unsafe public UInt16 HighCellResistanceAlarmReporting
        {
            get { return (UInt16)((*(UInt16*)pCellReporting & 0x0010) >> 4); }
            set { *(Int16*)pCellReporting = (Int16)((*(UInt16*)pCellReporting & (~0x0010)) | ((value & 0x0001) << 4)); }
        }

        unsafe public UInt16 LowCellTemperatureAlarmReporting
        {
            get { return (UInt16)((*(UInt16*)pCellReporting & 0x0020) >> 5); }
            set { *(Int16*)pCellReporting = (Int16)((*(UInt16*)pCellReporting & (~0x0020)) | ((value & 0x0001) << 5)); }
        }

        /// <summary>
        /// Bit 6 is the highest flag here. Bits 7 to 15 have no property and are reachable only
        /// through RawData, but every flag setter leaves them as they are.
        /// </summary>
        unsafe public UInt16 HighCellTemperatureAlarmReporting
        {
            get { return (UInt16)((*(UInt16*)pCellReporting & 0x0040) >> 6); }
            set { *(Int16*)pCellReporting = (Int16)((*(UInt16*)pCellReporting & (~0x0040)) | ((value & 0x0001) << 6)); }
        }

        #region IDisposable Members

        /// <summary>
        /// Frees the word only when disposing is true, which is the path Dispose() takes; a call
        /// with false does nothing. Because it is protected virtual, a derived class can override
        /// it.
        /// </summary>
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Unsafe();
            }
        }

        /// <summary>
        /// Releases the word through Dispose(true), then GC.SuppressFinalize tells the runtime not
        /// to run a finalizer for this object.
        /// </summary>
        unsafe public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }


    /// <summary>
    /// Same seven-bit layout as vHelper_AlarmReportingOnCell, with bits 0 to 6 in the same order,
    /// so a RawData value copied from one to the other keeps each flag at the same position.
    /// </summary>
    public class vHelper_AlarmContactOnCell : IDisposable
    {
        unsafe private NordeTra.AlarmContactOnCellUnion* pCellcontact;

        unsafe public vHelper_AlarmContactOnCell()
        {
            NordeTra.AlarmContactOnCellUnion* tmp = (NordeTra.AlarmContactOnCellUnion*)Marshal.AllocHGlobal(2).ToPointer();
            pCellcontact= tmp;
            *(UInt16*)pCellcontact = 0;
        }

        unsafe void Dispose_Unsafe()
        {
            Marshal.FreeHGlobal(new IntPtr(pCellcontact));
            pCellcontact = null;
        }

        /// <summary>
        /// Whole word. For example, 0x0006 sets LowCellVoltageContact (bit 1) and
        /// HighCellVoltageContact (bit 2).
        /// </summary>
        unsafe public UInt16 RawData
        {
            get { return *(UInt16*)pCellcontact; }
            set { *(UInt16*)pCellcontact = value; }
        }

        /// <summary>
        /// Bit 0. The setter keeps bits 1 to 15 and stores only value &amp; 1, so setting 0xFFFF
        /// has the same effect as setting 1.
        /// </summary>
        unsafe public UInt16 HighInterCellResistanceContact
        {
            get { return (UInt16)((*(UInt16*)pCellcontact & 0x0001)); }
            set { *(Int16*)pCellcontact = (Int16)((*(UInt16*)pCellcontact & (~0x0001)) | (value & 0x0001)); }
        }

        unsafe public UInt16 LowCellVoltageContact
        {
            get { return (UInt16)((*(UInt16*)pCellcontact & 0x0002) >> 1); }
            set { *(Int16*)pCellcontact = (Int16)((*(UInt16*)pCellcontact & (~0x0002)) | ((value & 0x0001) << 1)); }
        }

        unsafe public UInt16 HighCellVoltageContact
        {
            get { return (UInt16)((*(UInt16*)pCellcontact & 0x0004) >> 2); }
            set { *(Int16*)pCellcontact = (Int16)((*(UInt16*)pCellcontact & (~0x0004)) | ((value & 0x0001) << 2)); }
        }

        unsafe public UInt16 LowCellResistanceContact
        {
            get { return (UInt16)((*(UInt16*)pCellcontact & 0x0008) >> 3); }
            set { *(Int16*)pCellcontact = (Int16)((*(UInt16*)pCellcontact & (~0x0008)) | ((value & 0x0001) << 3)); }
        }

        unsafe public UInt16 HighCellResistanceContact
        {
            get { return (UInt16)((*(UInt16*)pCellcontact & 0x0010) >> 4); }
            set { *(Int16*)pCellcontact = (Int16)((*(UInt16*)pCellcontact & (~0x0010)) | ((value & 0x0001) << 4)); }
        }

        unsafe public UInt16 LowCellTemperatureContact
        {
            get { return (UInt16)((*(UInt16*)pCellcontact & 0x0020) >> 5); }
            set { *(Int16*)pCellcontact = (Int16)((*(UInt16*)pCellcontact & (~0x0020)) | ((value & 0x0001) << 5)); }
        }

        /// <summary>
        /// Bit 6. Setting all seven contact flags to 1 leaves RawData at 0x007F.
        /// </summary>
        unsafe public UInt16 HighCellTemperatureContact
        {
            get { return (UInt16)((*(UInt16*)pCellcontact & 0x0040) >> 6); }
            set { *(Int16*)pCellcontact = (Int16)((*(UInt16*)pCellcontact & (~0x0040)) | ((value & 0x0001) << 6)); }
        }

        #region IDisposable Members

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Unsafe();
            }
        }

        unsafe public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }


    /// <summary>
    /// Logging configuration word with four flags in bits 0 to 3: the two select controls come
    /// first, then the two enables.
    /// </summary>
    public class vHelper_StringConfigLogging : IDisposable
    {
        unsafe private NordeTra.LoggingConfigOfStringUnion* pCfg;

        unsafe public vHelper_StringConfigLogging()
        {
            NordeTra.LoggingConfigOfStringUnion* tmp = (NordeTra.LoggingConfigOfStringUnion*)Marshal.AllocHGlobal(2).ToPointer();
            pCfg = tmp;
            *(UInt16*)pCfg = 0;
        }

        unsafe void Dispose_Unsafe()
        {
            Marshal.FreeHGlobal(new IntPtr(pCfg));
            pCfg = null;
        }

        /// <summary>
        /// Setting 0x000C here turns on HistoricalLogEnable (bit 2) and ResistanceEnable (bit 3)
        /// and clears both select controls.
        /// </summary>
        unsafe public UInt16 RawData
        {
            get { return *(UInt16*)pCfg; }
            set { *(UInt16*)pCfg = value; }
        }

        /// <summary>
        /// Bit 0, which is set and read independently of HistoricalLogEnable at bit 2; nothing here
        /// ties a select bit to its enable bit.
        /// </summary>
        unsafe public UInt16 HistoricalLogSelectControl
        {
            get { return (UInt16)((*(UInt16*)pCfg & 0x0001)); }
            set { *(Int16*)pCfg = (Int16)((*(UInt16*)pCfg & (~0x0001)) | (value & 0x0001)); }
        }

        unsafe public UInt16 ResistanceLogSelectControl
        {
            get { return (UInt16)((*(UInt16*)pCfg & 0x0002) >> 1); }
            set { *(Int16*)pCfg = (Int16)((*(UInt16*)pCfg & (~0x0002)) | ((value & 0x0001) << 1)); }
        }

        unsafe public UInt16 HistoricalLogEnable
        {
            get { return (UInt16)((*(UInt16*)pCfg & 0x0004) >> 2); }
            set { *(Int16*)pCfg = (Int16)((*(UInt16*)pCfg & (~0x0004)) | ((value & 0x0001) << 2)); }
        }

        /// <summary>
        /// Bit 3, the last flag. Bits 4 to 15 change only through RawData.
        /// </summary>
        unsafe public UInt16 ResistanceEnable
        {
            get { return (UInt16)((*(UInt16*)pCfg & 0x0008) >> 3); }
            set { *(Int16*)pCfg = (Int16)((*(UInt16*)pCfg & (~0x0008)) | ((value & 0x0001) << 3)); }
        }

        #region IDisposable Members

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Unsafe();
            }
        }

        unsafe public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }


    /// <summary>
    /// Ten flags in bits 0 to 9, but not in declaration order. HighIntercellResistanceIndividual
    /// sits at bit 8, between LowAmbientTemperatureIndividual (bit 7) and
    /// HighAmbientTemperatureIndividual (bit 9), while the others run upward from bit 0. Check each
    /// mask before relying on RawData positions.
    /// </summary>
    public class vHelper_StringAlarmIndividualEnable : IDisposable
    {
        /// <summary>
        /// The unmanaged word, taken zeroed in the constructor.
        /// </summary>
        unsafe private NordeTra.StringAlarmIndividualEnableUnion* pData;

        unsafe public vHelper_StringAlarmIndividualEnable()
        {
            pData = (NordeTra.StringAlarmIndividualEnableUnion*)Marshal.AllocHGlobal(2).ToPointer();
            *(UInt16*)pData = 0;
        }

        unsafe void Dispose_Unsafe()
        {
            Marshal.FreeHGlobal(new IntPtr(pData));
            pData = null;
        }

        /// <summary>
        /// Whole word. For example, 0x0301 means bits 0, 8 and 9 are set: LowCellVoltageIndividual,
        /// HighIntercellResistanceIndividual and HighAmbientTemperatureIndividual.
        /// </summary>
        unsafe public UInt16 RawData
        {
            get { return *(UInt16*)pData; }
            set { *(UInt16*)pData = value; }
        }

        /// <summary>
        /// Bit 8. The getter shifts right by 8, so 0x0100 reads as 1. Setting 1 on a zero word
        /// gives (1 &amp; 1) &lt;&lt; 8 = 0x0100, or 256.
        /// </summary>
        unsafe public UInt16 HighIntercellResistanceIndividual
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0100) >> 8); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0100)) | ((value & 0x0001) << 8)); }
        }

        /// <summary>
        /// Bit 0, the lowest, even though it is declared after the bit 8 flag.
        /// </summary>
        unsafe public UInt16 LowCellVoltageIndividual
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0001)); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0001)) | (value & 0x0001)); }
        }

        unsafe public UInt16 HighCellVoltageIndividual
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0002) >> 1); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0002)) | ((value & 0x0001) << 1)); }
        }

        unsafe public UInt16 LowCellTemperatureIndividual
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0004) >> 2); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0004)) | ((value & 0x0001) << 2)); }
        }

        unsafe public UInt16 HighCellTemperatureIndividual
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0008) >> 3); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0008)) | ((value & 0x0001) << 3)); }
        }

        unsafe public UInt16 LowCellResistanceIndividual
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0010) >> 4); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0010)) | ((value & 0x0001) << 4)); }
        }

        unsafe public UInt16 HighCellResistanceIndividual
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0020) >> 5); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0020)) | ((value & 0x0001) << 5)); }
        }

        unsafe public UInt16 HighIntertierResistanceIndividual
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0040) >> 6); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0040)) | ((value & 0x0001) << 6)); }
        }

        /// <summary>
        /// Bit 7. The next bit up is HighIntercellResistanceIndividual at bit 8, not
        /// HighAmbientTemperatureIndividual.
        /// </summary>
        unsafe public UInt16 LowAmbientTemperatureIndividual
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0080) >> 7); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0080)) | ((value & 0x0001) << 7)); }
        }

        /// <summary>
        /// Bit 9, the highest flag. A word of 0x0200 reads 1 here and 0 from every other flag, and
        /// setting all ten flags gives 0x03FF. Bits 10 to 15 are left to RawData.
        /// </summary>
        unsafe public UInt16 HighAmbientTemperatureIndividual
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0200) >> 9); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0200)) | ((value & 0x0001) << 9)); }
        }

        #region IDisposable Members

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Unsafe();
            }
        }

        unsafe public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }


    /// <summary>
    /// String monitoring switches in bits 0 to 5 of one word.
    /// </summary>
    public class vHelper_StringConfigurationMonitoring : IDisposable
    {
        /// <summary>
        /// Owned pointer to the two-byte word; Dispose frees it and sets it to null.
        /// </summary>
        unsafe private NordeTra.StringConfigurationMonitoringUnion* pData;

        /// <summary>
        /// Takes 2 bytes and zeroes them, because AllocHGlobal does not clear memory.
        /// </summary>
        unsafe public vHelper_StringConfigurationMonitoring()
        {
            pData = (NordeTra.StringConfigurationMonitoringUnion*)Marshal.AllocHGlobal(2).ToPointer();
            *(UInt16*)pData = 0;
        }

        unsafe void Dispose_Unsafe()
        {
            Marshal.FreeHGlobal(new IntPtr(pData));
            pData = null;
        }

        /// <summary>
        /// Setting 0x0003 turns on StringCurrentMonitoring and FloatCurrentMonitoring only. A value
        /// such as 0x0040 sets a bit that no property here reads.
        /// </summary>
        unsafe public UInt16 RawData
        {
            get { return *(UInt16*)pData; }
            set { *(UInt16*)pData = value; }
        }

        unsafe public UInt16 StringCurrentMonitoring
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0001)); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0001)) | (value & 0x0001)); }
        }

        unsafe public UInt16 FloatCurrentMonitoring
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0002) >> 1); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0002)) | ((value & 0x0001) << 1)); }
        }

        unsafe public UInt16 RippleCurrentMonitoring
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0004) >> 2); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0004)) | ((value & 0x0001) << 2)); }
        }

        unsafe public UInt16 AmbientTemperatureMonitoring
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0008) >> 3); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0008)) | ((value & 0x0001) << 3)); }
        }

        unsafe public UInt16 IndividualCellTemperatureMonitoring
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0010) >> 4); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0010)) | ((value & 0x0001) << 4)); }
        }

        /// <summary>
        /// Bit 5, the last flag. Setting all six flags to 1 gives RawData 0x003F.
        /// </summary>
        unsafe public UInt16 IntercellResistanceMonitoring
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0020) >> 5); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0020)) | ((value & 0x0001) << 5)); }
        }

        #region IDisposable Members

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Unsafe();
            }
        }

        unsafe public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }


    /// <summary>
    /// Five discharge flags in bits 0 to 4. The three classes below use exactly the same masks and
    /// property names, so a RawData value maps to the same bit positions in all four classes.
    /// </summary>
    public class vHelper_AlarmEnableOnDischarge : IDisposable
    {
        unsafe private NordeTra.AlarmEnableOnDischargeUnion* pData;

        unsafe public vHelper_AlarmEnableOnDischarge()
        {
            NordeTra.AlarmEnableOnDischargeUnion* tmp = (NordeTra.AlarmEnableOnDischargeUnion*)Marshal.AllocHGlobal(2).ToPointer();
            pData = tmp;
            *(UInt16*)pData = 0;
        }

        unsafe void Dispose_Unsafe()
        {
            Marshal.FreeHGlobal(new IntPtr(pData));
            pData = null;
        }

        /// <summary>
        /// For example, 0x0011 sets DischargeDetected (bit 0) and HighStringCurrentDuringDischarge
        /// (bit 4).
        /// </summary>
        unsafe public UInt16 RawData
        {
            get { return *(UInt16*)pData; }
            set { *(UInt16*)pData = value; }
        }

        unsafe public UInt16 DischargeDetected
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0001)); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0001)) | (value & 0x0001)); }
        }

        /// <summary>
        /// Bit 1: reading 0x0003 gives (0x0003 &amp; 0x0002) &gt;&gt; 1 = 1.
        /// </summary>
        unsafe public UInt16 DischargeMaxTimeExceeded
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0002) >> 1); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0002)) | ((value & 0x0001) << 1)); }
        }

        unsafe public UInt16 LowOverallVoltage
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0004) >> 2); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0004)) | ((value & 0x0001) << 2)); }
        }

        unsafe public UInt16 LowCellVoltageDuringDischarge
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0008) >> 3); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0008)) | ((value & 0x0001) << 3)); }
        }

        /// <summary>
        /// Bit 4, the highest. Setting all five flags gives 0x001F, and every setter keeps bits 5
        /// to 15.
        /// </summary>
        unsafe public UInt16 HighStringCurrentDuringDischarge
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0010) >> 4); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0010)) | ((value & 0x0001) << 4)); }
        }

        #region IDisposable Members

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Unsafe();
            }
        }

        unsafe public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Same five-bit layout as vHelper_AlarmEnableOnDischarge; the class name and the pointer's
    /// union type are the only differences.
    /// </summary>
    public class vHelper_AlarmLatchingOnDischarge : IDisposable
    {
        unsafe private NordeTra.AlarmLatchingOnDischargeUnion* pData;

        unsafe public vHelper_AlarmLatchingOnDischarge()
        {
            NordeTra.AlarmLatchingOnDischargeUnion* tmp = (NordeTra.AlarmLatchingOnDischargeUnion*)Marshal.AllocHGlobal(2).ToPointer();
            pData = tmp;
            *(UInt16*)pData = 0;
        }

        unsafe void Dispose_Unsafe()
        {
            Marshal.FreeHGlobal(new IntPtr(pData));
            pData = null;
        }

        unsafe public UInt16 RawData
        {
            get { return *(UInt16*)pData; }
            set { *(UInt16*)pData = value; }
        }

        /// <summary>
        /// Bit 0. Setting 3 stores 1, because only value &amp; 1 is used.
        /// </summary>
        unsafe public UInt16 DischargeDetected
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0001)); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0001)) | (value & 0x0001)); }
        }

        unsafe public UInt16 DischargeMaxTimeExceeded
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0002) >> 1); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0002)) | ((value & 0x0001) << 1)); }
        }

        unsafe public UInt16 LowOverallVoltage
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0004) >> 2); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0004)) | ((value & 0x0001) << 2)); }
        }

        unsafe public UInt16 LowCellVoltageDuringDischarge
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0008) >> 3); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0008)) | ((value & 0x0001) << 3)); }
        }

        unsafe public UInt16 HighStringCurrentDuringDischarge
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0010) >> 4); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0010)) | ((value & 0x0001) << 4)); }
        }

        #region IDisposable Members

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Unsafe();
            }
        }

        unsafe public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Again the bits 0 to 4 discharge layout, so RawData can be moved between this class and the
    /// enable, latching and contact classes with each flag staying at its position.
    /// </summary>
    public class vHelper_AlarmReportingOnDischarge : IDisposable
    {
        unsafe private NordeTra.AlarmReportingOnDischargeUnion* pData;

        unsafe public vHelper_AlarmReportingOnDischarge()
        {
            NordeTra.AlarmReportingOnDischargeUnion* tmp = (NordeTra.AlarmReportingOnDischargeUnion*)Marshal.AllocHGlobal(2).ToPointer();
            pData = tmp;
            *(UInt16*)pData = 0;
        }

        unsafe void Dispose_Unsafe()
        {
            Marshal.FreeHGlobal(new IntPtr(pData));
            pData = null;
        }

        unsafe public UInt16 RawData
        {
            get { return *(UInt16*)pData; }
            set { *(UInt16*)pData = value; }
        }

        unsafe public UInt16 DischargeDetected
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0001)); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0001)) | (value & 0x0001)); }
        }

        unsafe public UInt16 DischargeMaxTimeExceeded
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0002) >> 1); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0002)) | ((value & 0x0001) << 1)); }
        }

        unsafe public UInt16 LowOverallVoltage
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0004) >> 2); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0004)) | ((value & 0x0001) << 2)); }
        }

        unsafe public UInt16 LowCellVoltageDuringDischarge
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0008) >> 3); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0008)) | ((value & 0x0001) << 3)); }
        }

        unsafe public UInt16 HighStringCurrentDuringDischarge
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0010) >> 4); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0010)) | ((value & 0x0001) << 4)); }
        }

        #region IDisposable Members

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Unsafe();
            }
        }

        unsafe public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }


    /// <summary>
    /// Fourth class with the discharge layout, using bits 0 to 4 as in
    /// vHelper_AlarmEnableOnDischarge.
    /// </summary>
    public class vHelper_AlarmContactOnDischarge : IDisposable
    {
        unsafe private NordeTra.AlarmContactOnDischargeUnion* pData;

        unsafe public vHelper_AlarmContactOnDischarge()
        {
            NordeTra.AlarmContactOnDischargeUnion* tmp = (NordeTra.AlarmContactOnDischargeUnion*)Marshal.AllocHGlobal(2).ToPointer();
            pData = tmp;
            *(UInt16*)pData = 0;
        }

        unsafe void Dispose_Unsafe()
        {
            Marshal.FreeHGlobal(new IntPtr(pData));
            pData = null;
        }

        unsafe public UInt16 RawData
        {
            get { return *(UInt16*)pData; }
            set { *(UInt16*)pData = value; }
        }

        unsafe public UInt16 DischargeDetected
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0001)); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0001)) | (value & 0x0001)); }
        }

        unsafe public UInt16 DischargeMaxTimeExceeded
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0002) >> 1); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0002)) | ((value & 0x0001) << 1)); }
        }

        unsafe public UInt16 LowOverallVoltage
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0004) >> 2); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0004)) | ((value & 0x0001) << 2)); }
        }

        unsafe public UInt16 LowCellVoltageDuringDischarge
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0008) >> 3); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0008)) | ((value & 0x0001) << 3)); }
        }

        /// <summary>
        /// Bit 4. For example, a word of 0x0010 reads 1 here and 0 from the other four flags.
        /// </summary>
        unsafe public UInt16 HighStringCurrentDuringDischarge
        {
            get { return (UInt16)((*(UInt16*)pData & 0x0010) >> 4); }
            set { *(Int16*)pData = (Int16)((*(UInt16*)pData & (~0x0010)) | ((value & 0x0001) << 4)); }
        }

        #region IDisposable Members

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose_Unsafe();
            }
        }

        /// <summary>
        /// Frees the word through Dispose(true); after this returns, the instance must not be used.
        /// </summary>
        unsafe public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
