/*
 * Holds packed 16-bit flag words in small unmanaged memory blocks and exposes each flag as a
 * property that reads 0 or 1. Every class follows one pattern: the constructor allocates two bytes
 * with Marshal.AllocHGlobal and zeroes them, RawData reads or replaces the whole word, each named
 * property reads or rewrites one bit of that same word, and Dispose releases the block. The Latch,
 * Reporting and Contact string classes share one thirteen-bit layout (bits 0 to 12), their SetB
 * counterparts share a five-bit layout (bits 0 to 4), and the two cell classes share a seven-bit
 * layout (bits 0 to 6). Properties may be used only between construction and Dispose.
 */
using System;
using System.Runtime.InteropServices;
namespace NordeTra.FdmHelpers;

/// <summary>
/// Bits 0 to 12 each have a named property here, and bits 13 to 15 are reachable only through
/// RawData. The declarations do not follow bit order, so go by each property's shift count and
/// mask, not by its place in the class.
/// </summary>
public class vHelper_AlarmLatchOnString : IDisposable
{
  /// <summary>
  /// Points at the two-byte block this instance owns. The block is read and written only through
  /// ushort and short casts, so the union type serves here only as the pointer's declared type.
  /// FreeUnion sets it to null.
  /// </summary>
  private unsafe AlarmLatchOnStringUnion* pStringLatching;

  public unsafe vHelper_AlarmLatchOnString()
  {
    // AllocHGlobal returns uninitialised memory and throws OutOfMemoryException when it cannot
    // allocate. On success, the zeroing right after this is what makes RawData and every flag
    // start at 0.
    AlarmLatchOnStringUnion* num = (AlarmLatchOnStringUnion*)Marshal.AllocHGlobal(2).ToPointer();
    pStringLatching = num;
    *(ushort*)pStringLatching = 0;
  }

  /// <summary>
  /// Releases the block and nulls the pointer. Marshal.FreeHGlobal does nothing for IntPtr.Zero, so
  /// a second Dispose frees nothing more. Once this has run, no property may be read or set,
  /// because the pointer no longer refers to memory.
  /// </summary>
  private unsafe void FreeUnion()
  {
    Marshal.FreeHGlobal(new IntPtr((void*)pStringLatching));
    pStringLatching = (AlarmLatchOnStringUnion*)null;
  }

  /// <summary>
  /// Reads or replaces all sixteen bits in one step, including bits 13 to 15 that no named property
  /// covers. Assigning it overwrites every flag, so when a whole word and single flags both need
  /// setting, set RawData first and the flags after it.
  /// </summary>
  public unsafe ushort RawData
  {
    get
    {
      ushort rawData = *(ushort*)pStringLatching;
      return rawData;
    }
    set => *(ushort*)pStringLatching = value;
  }

  /// <summary>
  /// Bit 6. The getter shifts right by 6 and masks with 1, so it yields only 0 or 1.
  /// </summary>
  public unsafe ushort LowFloatCurrentLatch
  {
    get
    {
      ushort floatCurrentLatch = (ushort)((uint)*(ushort*)pStringLatching >> 6 & 1U);
      return floatCurrentLatch;
    }
    // Keeps every other bit by ANDing with 65471 (0xFFBF, all ones but bit 6), then ORs in the low
    // bit of value shifted left by 6. Only that low bit counts, so assigning 2 clears the flag and
    // 3 sets it. Example: raw 3, assign 1, gives 3 & 65471 = 3, then 3 | 64 = 67. The short cast
    // keeps the same sixteen bits in an unchecked context.
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 65471 | ((int)value & 1) << 6);
  }

  /// <summary>
  /// Bit 2, cleared by mask 65531 (0xFFFB). Example: raw 0, assign 1, gives RawData 4.
  /// </summary>
  public unsafe ushort HighAmbientTemperatureLatch
  {
    get
    {
      ushort ambientTemperatureLatch = (ushort)((uint)*(ushort*)pStringLatching >> 2 & 1U);
      return ambientTemperatureLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 65531 | ((int)value & 1) << 2);
  }

  /// <summary>
  /// Bit 7, cleared by mask 65407 (0xFF7F). With bit 6 beside it, setting both float-current flags
  /// from 0 gives RawData 192.
  /// </summary>
  public unsafe ushort HighFloatCurrentLatch
  {
    get
    {
      ushort floatCurrentLatch = (ushort)((uint)*(ushort*)pStringLatching >> 7 & 1U);
      return floatCurrentLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 65407 | ((int)value & 1) << 7);
  }

  /// <summary>
  /// Bit 0, so neither the getter nor the setter shifts. Mask 65534 clears only the lowest bit
  /// before value &amp; 1 is ORed in.
  /// </summary>
  public unsafe ushort HighInterTierResistanceLatch
  {
    get
    {
      ushort tierResistanceLatch = (ushort)((uint)*(ushort*)pStringLatching & 1U);
      return tierResistanceLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 65534 | (int)value & 1);
  }

  /// <summary>
  /// Bit 4, cleared by mask 65519 (0xFFEF). Assigning 1 adds 16 to RawData.
  /// </summary>
  public unsafe ushort HighOverallVoltageLatch
  {
    get
    {
      ushort overallVoltageLatch = (ushort)((uint)*(ushort*)pStringLatching >> 4 & 1U);
      return overallVoltageLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 65519 | ((int)value & 1) << 4);
  }

  /// <summary>
  /// Bit 8, the first flag in the upper byte. Mask 65279 (0xFEFF) clears it, and assigning 1 adds
  /// 256.
  /// </summary>
  public unsafe ushort HighRippleCurrentLatch
  {
    get
    {
      ushort rippleCurrentLatch = (ushort)((uint)*(ushort*)pStringLatching >> 8 & 1U);
      return rippleCurrentLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 65279 | ((int)value & 1) << 8);
  }

  /// <summary>
  /// Bit 5, cleared by mask 65503 (0xFFDF). Assigning 1 adds 32.
  /// </summary>
  public unsafe ushort HighStringCurrentLatch
  {
    get
    {
      ushort stringCurrentLatch = (ushort)((uint)*(ushort*)pStringLatching >> 5 & 1U);
      return stringCurrentLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 65503 | ((int)value & 1) << 5);
  }

  /// <summary>
  /// Bit 1, cleared by mask 65533 (0xFFFD). Together with bit 2, both ambient-temperature flags set
  /// from 0 give RawData 6.
  /// </summary>
  public unsafe ushort LowAmbientTemperatureLatch
  {
    get
    {
      ushort ambientTemperatureLatch = (ushort)((uint)*(ushort*)pStringLatching >> 1 & 1U);
      return ambientTemperatureLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 65533 | ((int)value & 1) << 1);
  }

  /// <summary>
  /// Bit 3, cleared by mask 65527 (0xFFF7). Together with bit 4, both overall-voltage flags set
  /// from 0 give RawData 24.
  /// </summary>
  public unsafe ushort LowOverallVoltageLatch
  {
    get
    {
      ushort overallVoltageLatch = (ushort)((uint)*(ushort*)pStringLatching >> 3 & 1U);
      return overallVoltageLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 65527 | ((int)value & 1) << 3);
  }

  /// <summary>
  /// Bit 9, cleared by mask 65023 (0xFDFF). Assigning 1 adds 512.
  /// </summary>
  public unsafe ushort EqualizeAlarmEnableLatch
  {
    get
    {
      ushort alarmEnableLatch = (ushort)((uint)*(ushort*)pStringLatching >> 9 & 1U);
      return alarmEnableLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 65023 | ((int)value & 1) << 9);
  }

  /// <summary>
  /// Bit 10, cleared by mask 64511 (0xFBFF). Assigning 1 adds 1024.
  /// </summary>
  public unsafe ushort OfflineModeAlarmLatch
  {
    get
    {
      ushort offlineModeAlarmLatch = (ushort)((uint)*(ushort*)pStringLatching >> 10 & 1U);
      return offlineModeAlarmLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 64511 | ((int)value & 1) << 10);
  }

  /// <summary>
  /// Bit 11 in this layout, cleared by mask 63487 (0xF7FF). The SetB class uses bit 1 for a
  /// property of the same name, so the two words do not line up bit for bit.
  /// </summary>
  public unsafe ushort CellToCellTemperatureAlarmLatch
  {
    get
    {
      ushort temperatureAlarmLatch = (ushort)((uint)*(ushort*)pStringLatching >> 11 & 1U);
      return temperatureAlarmLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 63487 | ((int)value & 1) << 11);
  }

  /// <summary>
  /// Bit 12, the highest named bit in this word, cleared by mask 61439 (0xEFFF). With all thirteen
  /// flags set and bits 13 to 15 clear, RawData reads 8191.
  /// </summary>
  public unsafe ushort CellToAmbientTemperatureAlarmLatch
  {
    get
    {
      ushort temperatureAlarmLatch = (ushort)((uint)*(ushort*)pStringLatching >> 12 & 1U);
      return temperatureAlarmLatch;
    }
    set => *(short*)pStringLatching = (short)((int)*(ushort*)pStringLatching & 61439 | ((int)value & 1) << 12);
  }

  /// <summary>
  /// Only the disposing=true path frees the block, so a call with false leaves it allocated. An
  /// override that skips this base call also leaves the block allocated.
  /// </summary>
  protected virtual void Dispose  (  [MarshalAs(UnmanagedType.U1)]  bool disposing  )
  {
    if (disposing)
      FreeUnion();
  }

  /// <summary>
  /// Frees the block through Dispose(true), then tells the garbage collector not to run a finalizer
  /// for this object.
  /// </summary>
  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize((object) this);
  }
}

/// <summary>
/// Five flags sit in bits 0 to 4, and bits 5 to 15 are reachable only through RawData. The two
/// cell-temperature properties sit at bits 1 and 2 here, not at 11 and 12 as in
/// vHelper_AlarmLatchOnString, so a RawData value copied between the two classes changes meaning.
/// </summary>
public class vHelper_AlarmLatchOnStringSetB : IDisposable
{
  /// <summary>
  /// The same single-owner, two-byte block as in the other classes, accessed only through ushort
  /// and short casts and set to null by FreeUnion.
  /// </summary>
  private unsafe AlarmLatchOnStringSetBUnion* pData;

  public unsafe vHelper_AlarmLatchOnStringSetB()
  {
    // The zeroing right after this allocation gives a fresh instance RawData 0 and all five flags
    // 0.
    AlarmLatchOnStringSetBUnion* num = (AlarmLatchOnStringSetBUnion*)Marshal.AllocHGlobal(2).ToPointer();
    pData = num;
    *(ushort*)pData = 0;
  }

  private unsafe void FreeUnion()
  {
    Marshal.FreeHGlobal(new IntPtr((void*)pData));
    pData = (AlarmLatchOnStringSetBUnion*)null;
  }

  /// <summary>
  /// Replaces all sixteen bits, including bits 5 to 15 that no named property touches.
  /// </summary>
  public unsafe ushort RawData
  {
    get
    {
      ushort rawData = *(ushort*)pData;
      return rawData;
    }
    set => *(ushort*)pData = value;
  }

  public unsafe ushort ThermalRunawayAlarmLatch
  {
    get
    {
      // Bit 0, read with a plain AND of 1 and no shift.
      ushort alarmLatch = (ushort)((int)*(ushort*)pData & 1);
      return alarmLatch;
    }
    // Example: raw 31 (all five flags set), assign 0, gives 31 & 65534 = 30, so only bit 0
    // changes.
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65534 | (int)value & 1);
  }

  public unsafe ushort CellToCellTemperatureAlarmLatch
  {
    get
    {
      ushort alarmLatch = (ushort)((uint)*(ushort*)pData >> 1 & 1U);
      return alarmLatch;
    }
    // Bit 1, cleared by mask 65533 before the low bit of value is shifted in.
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65533 | ((int)value & 1) << 1);
  }

  public unsafe ushort CellToAmbientTemperatureAlarmLatch
  {
    get
    {
      ushort alarmLatch = (ushort)((uint)*(ushort*)pData >> 2 & 1U);
      return alarmLatch;
    }
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65531 | ((int)value & 1) << 2);
  }

  /// <summary>
  /// Bit 3, cleared by mask 65527 (0xFFF7). Assigning 1 adds 8.
  /// </summary>
  public unsafe ushort ChargerCurrentOneAlarmLatch
  {
    get
    {
      ushort alarmLatch = (ushort)((uint)*(ushort*)pData >> 3 & 1U);
      return alarmLatch;
    }
    // Example: raw 16, assign 1, gives 16 & 65527 = 16, then 16 | 8 = 24.
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65527 | ((int)value & 1) << 3);
  }

  /// <summary>
  /// Bit 4, the highest named bit here, cleared by mask 65519. All five flags set from 0 give
  /// RawData 31.
  /// </summary>
  public unsafe ushort ChargerCurrentTwoAlarmLatch
  {
    get
    {
      ushort alarmLatch = (ushort)((uint)*(ushort*)pData >> 4 & 1U);
      return alarmLatch;
    }
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65519 | ((int)value & 1) << 4);
  }

  /// <summary>
  /// Frees the block only when disposing is true. The block is freed nowhere else.
  /// </summary>
  protected virtual void Dispose  (  [MarshalAs(UnmanagedType.U1)]  bool disposing  )
  {
    if (disposing)
      FreeUnion();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize((object) this);
  }
}

/// <summary>
/// Uses the same thirteen bit positions as vHelper_AlarmLatchOnString, so a RawData value maps flag
/// for flag onto the matching names there. For example, 17 sets HighInterTierResistance (bit 0) and
/// HighOverallVoltage (bit 4) in both classes.
/// </summary>
public class vHelper_AlarmReportingOnString : IDisposable
{
  private unsafe AlarmReportingOnStringUnion* pStringReporting;

  /// <summary>
  /// Zeroes the block after allocating it, so every reporting flag starts at 0.
  /// </summary>
  public unsafe vHelper_AlarmReportingOnString()
  {
    AlarmReportingOnStringUnion* num = (AlarmReportingOnStringUnion*)Marshal.AllocHGlobal(2).ToPointer();
    pStringReporting = num;
    *(ushort*)pStringReporting = 0;
  }

  private unsafe void FreeUnion()
  {
    Marshal.FreeHGlobal(new IntPtr((void*)pStringReporting));
    pStringReporting = (AlarmReportingOnStringUnion*)null;
  }

  /// <summary>
  /// Overwrites all thirteen named flags and the unused bits 13 to 15 in one assignment.
  /// </summary>
  public unsafe ushort RawData
  {
    get
    {
      ushort rawData = *(ushort*)pStringReporting;
      return rawData;
    }
    set => *(ushort*)pStringReporting = value;
  }

  public unsafe ushort HighOverallVoltageAlarmReporting
  {
    get
    {
      // Bit 4: shift right by 4, then mask with 1.
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 4 & 1U);
      return alarmReporting;
    }
    // Example: raw 0, assign 1, gives 0 & 65519 = 0, then 0 | 16 = 16. Assigning 0 afterwards
    // returns RawData to 0.
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 65519 | ((int)value & 1) << 4);
  }

  public unsafe ushort HighAmbientTemperatureAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 2 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 65531 | ((int)value & 1) << 2);
  }

  public unsafe ushort HighFloatCurrentAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 7 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 65407 | ((int)value & 1) << 7);
  }

  /// <summary>
  /// Bit 0, so no shift is applied. Mask 65534 preserves bits 1 to 15.
  /// </summary>
  public unsafe ushort HighInterTierResistanceAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 65534 | (int)value & 1);
  }

  /// <summary>
  /// Bit 8, cleared by mask 65279. Assigning 1 adds 256.
  /// </summary>
  public unsafe ushort HighRippleCurrentAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 8 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 65279 | ((int)value & 1) << 8);
  }

  public unsafe ushort HighStringCurrentAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 5 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 65503 | ((int)value & 1) << 5);
  }

  public unsafe ushort LowAmbientTemperatureAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 1 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 65533 | ((int)value & 1) << 1);
  }

  public unsafe ushort LowFloatCurrentAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 6 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 65471 | ((int)value & 1) << 6);
  }

  public unsafe ushort LowOverallVoltageAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 3 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 65527 | ((int)value & 1) << 3);
  }

  /// <summary>
  /// Bit 9, cleared by mask 65023. From raw 0, assigning 1 gives 512.
  /// </summary>
  public unsafe ushort EqualizeAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 9 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 65023 | ((int)value & 1) << 9);
  }

  /// <summary>
  /// Bit 10, cleared by mask 64511. Assigning 1 adds 1024.
  /// </summary>
  public unsafe ushort OfflineModeAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 10 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 64511 | ((int)value & 1) << 10);
  }

  public unsafe ushort CellToCellTemperatureAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 11 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 63487 | ((int)value & 1) << 11);
  }

  /// <summary>
  /// Bit 12, cleared by mask 61439. From raw 0, assigning 1 gives 4096.
  /// </summary>
  public unsafe ushort CellToAmbientTemperatureAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pStringReporting >> 12 & 1U);
      return alarmReporting;
    }
    set => *(short*)pStringReporting = (short)((int)*(ushort*)pStringReporting & 61439 | ((int)value & 1) << 12);
  }

  /// <summary>
  /// An override that does not call this base method leaves the block allocated.
  /// </summary>
  protected virtual void Dispose  (  [MarshalAs(UnmanagedType.U1)]  bool disposing  )
  {
    if (disposing)
      FreeUnion();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize((object) this);
  }
}

/// <summary>
/// Shares the five-bit SetB layout of vHelper_AlarmLatchOnStringSetB, with bit 0 for thermal
/// runaway and bits 3 and 4 for the two charger-current flags.
/// </summary>
public class vHelper_AlarmReportingOnStringSetB : IDisposable
{
  private unsafe AlarmReportingOnStringSetBUnion* pData;

  public unsafe vHelper_AlarmReportingOnStringSetB()
  {
    // The block is zeroed after allocation, so all five reporting flags start cleared.
    AlarmReportingOnStringSetBUnion* num = (AlarmReportingOnStringSetBUnion*)Marshal.AllocHGlobal(2).ToPointer();
    pData = num;
    *(ushort*)pData = 0;
  }

  private unsafe void FreeUnion()
  {
    Marshal.FreeHGlobal(new IntPtr((void*)pData));
    pData = (AlarmReportingOnStringSetBUnion*)null;
  }

  public unsafe ushort RawData
  {
    get
    {
      ushort rawData = *(ushort*)pData;
      return rawData;
    }
    set => *(ushort*)pData = value;
  }

  public unsafe ushort ThermalRunawayAlarmReporting
  {
    get
    {
      // Bit 0, read by ANDing with 1 and no shift.
      ushort alarmReporting = (ushort)((int)*(ushort*)pData & 1);
      return alarmReporting;
    }
    // Only the low bit of value is kept. Assigning 4 clears bit 0, and assigning 5 sets it.
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65534 | (int)value & 1);
  }

  public unsafe ushort CellToCellTemperatureAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pData >> 1 & 1U);
      return alarmReporting;
    }
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65533 | ((int)value & 1) << 1);
  }

  public unsafe ushort CellToAmbientTemperatureAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pData >> 2 & 1U);
      return alarmReporting;
    }
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65531 | ((int)value & 1) << 2);
  }

  /// <summary>
  /// Bit 3. Example: raw 1, assign 1, gives 1 &amp; 65527 = 1, then 1 | 8 = 9.
  /// </summary>
  public unsafe ushort ChargerCurrentOneAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pData >> 3 & 1U);
      return alarmReporting;
    }
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65527 | ((int)value & 1) << 3);
  }

  /// <summary>
  /// Bit 4, cleared by mask 65519. Setting both charger flags from 0 gives RawData 24.
  /// </summary>
  public unsafe ushort ChargerCurrentTwoAlarmReporting
  {
    get
    {
      ushort alarmReporting = (ushort)((uint)*(ushort*)pData >> 4 & 1U);
      return alarmReporting;
    }
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65519 | ((int)value & 1) << 4);
  }

  /// <summary>
  /// Frees the block only on the disposing=true path.
  /// </summary>
  protected virtual void Dispose  (  [MarshalAs(UnmanagedType.U1)]  bool disposing  )
  {
    if (disposing)
      FreeUnion();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize((object) this);
  }
}

/// <summary>
/// Same thirteen-bit layout as the string Latch and Reporting classes, so the three words can be
/// compared flag by flag through their RawData values.
/// </summary>
public class vHelper_AlarmContactOnString : IDisposable
{
  private unsafe AlarmContactOnStringUnion* pStringContacts;

  /// <summary>
  /// Zeroing after allocation makes every contact flag read 0 until set.
  /// </summary>
  public unsafe vHelper_AlarmContactOnString()
  {
    AlarmContactOnStringUnion* num = (AlarmContactOnStringUnion*)Marshal.AllocHGlobal(2).ToPointer();
    pStringContacts = num;
    *(ushort*)pStringContacts = 0;
  }

  private unsafe void FreeUnion()
  {
    Marshal.FreeHGlobal(new IntPtr((void*)pStringContacts));
    pStringContacts = (AlarmContactOnStringUnion*)null;
  }

  /// <summary>
  /// Writes all sixteen bits at once. This is the only way to reach bits 13 to 15.
  /// </summary>
  public unsafe ushort RawData
  {
    get
    {
      ushort rawData = *(ushort*)pStringContacts;
      return rawData;
    }
    set => *(ushort*)pStringContacts = value;
  }

  /// <summary>
  /// Bit 2, cleared by mask 65531. Assigning 1 adds 4.
  /// </summary>
  public unsafe ushort HighAmbientTemperatureContact
  {
    get
    {
      ushort temperatureContact = (ushort)((uint)*(ushort*)pStringContacts >> 2 & 1U);
      return temperatureContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 65531 | ((int)value & 1) << 2);
  }

  public unsafe ushort HighFloatCurrentContact
  {
    get
    {
      ushort floatCurrentContact = (ushort)((uint)*(ushort*)pStringContacts >> 7 & 1U);
      return floatCurrentContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 65407 | ((int)value & 1) << 7);
  }

  /// <summary>
  /// Bit 0. The getter masks with 1 without shifting, and the setter clears the bit with mask
  /// 65534.
  /// </summary>
  public unsafe ushort HighInterTierResistanceContact
  {
    get
    {
      ushort tierResistanceContact = (ushort)((uint)*(ushort*)pStringContacts & 1U);
      return tierResistanceContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 65534 | (int)value & 1);
  }

  public unsafe ushort HighOverallVoltageContact
  {
    get
    {
      ushort overallVoltageContact = (ushort)((uint)*(ushort*)pStringContacts >> 4 & 1U);
      return overallVoltageContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 65519 | ((int)value & 1) << 4);
  }

  /// <summary>
  /// Bit 8, cleared by mask 65279. Assigning 1 adds 256.
  /// </summary>
  public unsafe ushort HighRippleCurrentContact
  {
    get
    {
      ushort rippleCurrentContact = (ushort)((uint)*(ushort*)pStringContacts >> 8 & 1U);
      return rippleCurrentContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 65279 | ((int)value & 1) << 8);
  }

  public unsafe ushort HighStringCurrentContact
  {
    get
    {
      ushort stringCurrentContact = (ushort)((uint)*(ushort*)pStringContacts >> 5 & 1U);
      return stringCurrentContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 65503 | ((int)value & 1) << 5);
  }

  public unsafe ushort LowAmbientTemperatureContact
  {
    get
    {
      ushort temperatureContact = (ushort)((uint)*(ushort*)pStringContacts >> 1 & 1U);
      return temperatureContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 65533 | ((int)value & 1) << 1);
  }

  public unsafe ushort LowFloatCurrentContact
  {
    get
    {
      ushort floatCurrentContact = (ushort)((uint)*(ushort*)pStringContacts >> 6 & 1U);
      return floatCurrentContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 65471 | ((int)value & 1) << 6);
  }

  public unsafe ushort LowOverallVoltageContact
  {
    get
    {
      ushort overallVoltageContact = (ushort)((uint)*(ushort*)pStringContacts >> 3 & 1U);
      return overallVoltageContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 65527 | ((int)value & 1) << 3);
  }

  /// <summary>
  /// Bit 9, cleared by mask 65023. Example: raw 1, assign 1, gives RawData 513.
  /// </summary>
  public unsafe ushort EqualizeAlarmContact
  {
    get
    {
      ushort alarmContact = (ushort)((uint)*(ushort*)pStringContacts >> 9 & 1U);
      return alarmContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 65023 | ((int)value & 1) << 9);
  }

  public unsafe ushort OfflineModeAlarmContact
  {
    get
    {
      ushort offlineModeAlarmContact = (ushort)((uint)*(ushort*)pStringContacts >> 10 & 1U);
      return offlineModeAlarmContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 64511 | ((int)value & 1) << 10);
  }

  public unsafe ushort CellToCellTemperatureAlarmContact
  {
    get
    {
      ushort temperatureAlarmContact = (ushort)((uint)*(ushort*)pStringContacts >> 11 & 1U);
      return temperatureAlarmContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 63487 | ((int)value & 1) << 11);
  }

  /// <summary>
  /// Bit 12, the top named bit, cleared by mask 61439. Assigning 1 adds 4096.
  /// </summary>
  public unsafe ushort CellToAmbientTemperatureAlarmContact
  {
    get
    {
      ushort temperatureAlarmContact = (ushort)((uint)*(ushort*)pStringContacts >> 12 & 1U);
      return temperatureAlarmContact;
    }
    set => *(short*)pStringContacts = (short)((int)*(ushort*)pStringContacts & 61439 | ((int)value & 1) << 12);
  }

  /// <summary>
  /// Frees the block only when disposing is true. After that, properties must not be used.
  /// </summary>
  protected virtual void Dispose  (  [MarshalAs(UnmanagedType.U1)]  bool disposing  )
  {
    if (disposing)
      FreeUnion();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize((object) this);
  }
}

/// <summary>
/// Five-bit SetB layout, the same positions as the other two SetB classes. Bits 5 to 15 are
/// reachable only through RawData.
/// </summary>
public class vHelper_AlarmContactOnStringSetB : IDisposable
{
  private unsafe AlarmContactOnStringSetBUnion* pData;

  /// <summary>
  /// After allocation the block is zeroed, so all contact flags start at 0.
  /// </summary>
  public unsafe vHelper_AlarmContactOnStringSetB()
  {
    AlarmContactOnStringSetBUnion* num = (AlarmContactOnStringSetBUnion*)Marshal.AllocHGlobal(2).ToPointer();
    pData = num;
    *(ushort*)pData = 0;
  }

  private unsafe void FreeUnion()
  {
    Marshal.FreeHGlobal(new IntPtr((void*)pData));
    pData = (AlarmContactOnStringSetBUnion*)null;
  }

  public unsafe ushort RawData
  {
    get
    {
      ushort rawData = *(ushort*)pData;
      return rawData;
    }
    set => *(ushort*)pData = value;
  }

  public unsafe ushort ThermalRunawayAlarmContact
  {
    get
    {
      // Bit 0, extracted with a plain AND of 1.
      ushort alarmContact = (ushort)((int)*(ushort*)pData & 1);
      return alarmContact;
    }
    // Example: raw 30, assign 1, gives 30 & 65534 = 30, then 30 | 1 = 31.
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65534 | (int)value & 1);
  }

  public unsafe ushort CellToCellTemperatureAlarmContact
  {
    get
    {
      ushort alarmContact = (ushort)((uint)*(ushort*)pData >> 1 & 1U);
      return alarmContact;
    }
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65533 | ((int)value & 1) << 1);
  }

  public unsafe ushort CellToAmbientTemperatureAlarmContact
  {
    get
    {
      ushort alarmContact = (ushort)((uint)*(ushort*)pData >> 2 & 1U);
      return alarmContact;
    }
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65531 | ((int)value & 1) << 2);
  }

  /// <summary>
  /// Bit 3, cleared by mask 65527. Assigning 1 adds 8.
  /// </summary>
  public unsafe ushort ChargerCurrentOneAlarmContact
  {
    get
    {
      ushort alarmContact = (ushort)((uint)*(ushort*)pData >> 3 & 1U);
      return alarmContact;
    }
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65527 | ((int)value & 1) << 3);
  }

  /// <summary>
  /// Bit 4, cleared by mask 65519. Assigning 1 adds 16.
  /// </summary>
  public unsafe ushort ChargerCurrentTwoAlarmContact
  {
    get
    {
      ushort alarmContact = (ushort)((uint)*(ushort*)pData >> 4 & 1U);
      return alarmContact;
    }
    set => *(short*)pData = (short)((int)*(ushort*)pData & 65519 | ((int)value & 1) << 4);
  }

  /// <summary>
  /// Only disposing=true releases the block.
  /// </summary>
  protected virtual void Dispose  (  [MarshalAs(UnmanagedType.U1)]  bool disposing  )
  {
    if (disposing)
      FreeUnion();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize((object) this);
  }
}

/// <summary>
/// Seven flags occupy bits 0 to 6, and bits 7 to 15 are reachable only through RawData. The
/// properties are declared out of bit order, so rely on each shift count. vHelper_AlarmLatchOnCell
/// uses the same positions for the matching names.
/// </summary>
public class vHelper_AlarmEnableOnCell : IDisposable
{
  /// <summary>
  /// Owns the two-byte block. FreeUnion sets this to null, after which no property may be used.
  /// </summary>
  private unsafe AlarmEnableOnCellUnion* pCellEnable;

  public unsafe vHelper_AlarmEnableOnCell()
  {
    // Zeroed right after this allocation, so every enable flag starts at 0.
    AlarmEnableOnCellUnion* num = (AlarmEnableOnCellUnion*)Marshal.AllocHGlobal(2).ToPointer();
    pCellEnable = num;
    *(ushort*)pCellEnable = 0;
  }

  private unsafe void FreeUnion()
  {
    Marshal.FreeHGlobal(new IntPtr((void*)pCellEnable));
    pCellEnable = (AlarmEnableOnCellUnion*)null;
  }

  /// <summary>
  /// Assigning 127 sets all seven named enables at once. Higher bits are stored but have no named
  /// property.
  /// </summary>
  public unsafe ushort RawData
  {
    get
    {
      ushort rawData = *(ushort*)pCellEnable;
      return rawData;
    }
    set => *(ushort*)pCellEnable = value;
  }

  /// <summary>
  /// Bit 4, cleared by mask 65519. Assigning 1 adds 16.
  /// </summary>
  public unsafe ushort HighCellTemperatureEnable
  {
    get
    {
      ushort temperatureEnable = (ushort)((uint)*(ushort*)pCellEnable >> 4 & 1U);
      return temperatureEnable;
    }
    set => *(short*)pCellEnable = (short)((int)*(ushort*)pCellEnable & 65519 | ((int)value & 1) << 4);
  }

  public unsafe ushort HighCellVoltageEnable
  {
    get
    {
      ushort cellVoltageEnable = (ushort)((uint)*(ushort*)pCellEnable >> 2 & 1U);
      return cellVoltageEnable;
    }
    set => *(short*)pCellEnable = (short)((int)*(ushort*)pCellEnable & 65531 | ((int)value & 1) << 2);
  }

  /// <summary>
  /// Bit 0. No shift is needed, and mask 65534 clears only this bit.
  /// </summary>
  public unsafe ushort HighInterCellResistanceEnable
  {
    get
    {
      ushort cellResistanceEnable = (ushort)((uint)*(ushort*)pCellEnable & 1U);
      return cellResistanceEnable;
    }
    set => *(short*)pCellEnable = (short)((int)*(ushort*)pCellEnable & 65534 | (int)value & 1);
  }

  /// <summary>
  /// Bit 5, cleared by mask 65503. Assigning 1 adds 32.
  /// </summary>
  public unsafe ushort LowCellResistanceEnable
  {
    get
    {
      ushort lowCellResistanceEnable = (ushort)((uint)*(ushort*)pCellEnable >> 5 & 1U);
      return lowCellResistanceEnable;
    }
    set => *(short*)pCellEnable = (short)((int)*(ushort*)pCellEnable & 65503 | ((int)value & 1) << 5);
  }

  public unsafe ushort LowCellTemperatureEnable
  {
    get
    {
      ushort temperatureEnable = (ushort)((uint)*(ushort*)pCellEnable >> 3 & 1U);
      return temperatureEnable;
    }
    set => *(short*)pCellEnable = (short)((int)*(ushort*)pCellEnable & 65527 | ((int)value & 1) << 3);
  }

  /// <summary>
  /// Bit 1. Example: raw 4 (high voltage enabled), assign 1, gives 4 &amp; 65533 = 4, then 4 | 2 =
  /// 6.
  /// </summary>
  public unsafe ushort LowCellVoltageEnable
  {
    get
    {
      ushort cellVoltageEnable = (ushort)((uint)*(ushort*)pCellEnable >> 1 & 1U);
      return cellVoltageEnable;
    }
    set => *(short*)pCellEnable = (short)((int)*(ushort*)pCellEnable & 65533 | ((int)value & 1) << 1);
  }

  /// <summary>
  /// Bit 6, the highest named bit here, cleared by mask 65471. Assigning 1 adds 64.
  /// </summary>
  public unsafe ushort HighCellResistanceEnable
  {
    get
    {
      ushort cellResistanceEnable = (ushort)((uint)*(ushort*)pCellEnable >> 6 & 1U);
      return cellResistanceEnable;
    }
    set => *(short*)pCellEnable = (short)((int)*(ushort*)pCellEnable & 65471 | ((int)value & 1) << 6);
  }

  /// <summary>
  /// The block is freed only when disposing is true.
  /// </summary>
  protected virtual void Dispose  (  [MarshalAs(UnmanagedType.U1)]  bool disposing  )
  {
    if (disposing)
      FreeUnion();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize((object) this);
  }
}

/// <summary>
/// Same seven bit positions as vHelper_AlarmEnableOnCell, declared here in bit order from 0 to 6.
/// Bits 7 to 15 are reachable only through RawData.
/// </summary>
public class vHelper_AlarmLatchOnCell : IDisposable
{
  private unsafe AlarmLatchOnCellUnion* pCellLatch;

  public unsafe vHelper_AlarmLatchOnCell()
  {
    // Zeroing after allocation gives a fresh instance RawData 0.
    AlarmLatchOnCellUnion* num = (AlarmLatchOnCellUnion*)Marshal.AllocHGlobal(2).ToPointer();
    pCellLatch = num;
    *(ushort*)pCellLatch = 0;
  }

  private unsafe void FreeUnion()
  {
    Marshal.FreeHGlobal(new IntPtr((void*)pCellLatch));
    pCellLatch = (AlarmLatchOnCellUnion*)null;
  }

  /// <summary>
  /// Replaces all sixteen bits. A RawData value from the cell enable class lands on the latch flags
  /// of the same names.
  /// </summary>
  public unsafe ushort RawData
  {
    get
    {
      ushort rawData = *(ushort*)pCellLatch;
      return rawData;
    }
    set => *(ushort*)pCellLatch = value;
  }

  public unsafe ushort HighInterCellResistanceLatch
  {
    get
    {
      // Bit 0, read with a plain AND of 1 and no shift.
      ushort cellResistanceLatch = (ushort)((int)*(ushort*)pCellLatch & 1);
      return cellResistanceLatch;
    }
    set => *(short*)pCellLatch = (short)((int)*(ushort*)pCellLatch & 65534 | (int)value & 1);
  }

  public unsafe ushort LowCellVoltageLatch
  {
    get
    {
      ushort cellVoltageLatch = (ushort)((uint)*(ushort*)pCellLatch >> 1 & 1U);
      return cellVoltageLatch;
    }
    // Clears bit 1 with mask 65533, then ORs in the low bit of value shifted left by 1. Assigning
    // 2 therefore clears it.
    set => *(short*)pCellLatch = (short)((int)*(ushort*)pCellLatch & 65533 | ((int)value & 1) << 1);
  }

  public unsafe ushort HighCellVoltageLatch
  {
    get
    {
      ushort cellVoltageLatch = (ushort)((uint)*(ushort*)pCellLatch >> 2 & 1U);
      return cellVoltageLatch;
    }
    set => *(short*)pCellLatch = (short)((int)*(ushort*)pCellLatch & 65531 | ((int)value & 1) << 2);
  }

  public unsafe ushort LowCellTemperatureLatch
  {
    get
    {
      ushort temperatureLatch = (ushort)((uint)*(ushort*)pCellLatch >> 3 & 1U);
      return temperatureLatch;
    }
    set => *(short*)pCellLatch = (short)((int)*(ushort*)pCellLatch & 65527 | ((int)value & 1) << 3);
  }

  /// <summary>
  /// Bit 4, cleared by mask 65519. With bit 3, both temperature latches set from 0 give RawData 24.
  /// </summary>
  public unsafe ushort HighCellTemperatureLatch
  {
    get
    {
      ushort temperatureLatch = (ushort)((uint)*(ushort*)pCellLatch >> 4 & 1U);
      return temperatureLatch;
    }
    set => *(short*)pCellLatch = (short)((int)*(ushort*)pCellLatch & 65519 | ((int)value & 1) << 4);
  }

  public unsafe ushort LowCellResistanceLatch
  {
    get
    {
      ushort cellResistanceLatch = (ushort)((uint)*(ushort*)pCellLatch >> 5 & 1U);
      return cellResistanceLatch;
    }
    set => *(short*)pCellLatch = (short)((int)*(ushort*)pCellLatch & 65503 | ((int)value & 1) << 5);
  }

  /// <summary>
  /// Bit 6, cleared by mask 65471. With all seven latches set from 0, RawData reads 127.
  /// </summary>
  public unsafe ushort HighCellResistanceLatch
  {
    get
    {
      ushort cellResistanceLatch = (ushort)((uint)*(ushort*)pCellLatch >> 6 & 1U);
      return cellResistanceLatch;
    }
    set => *(short*)pCellLatch = (short)((int)*(ushort*)pCellLatch & 65471 | ((int)value & 1) << 6);
  }

  /// <summary>
  /// Releases the block only on the disposing=true path. An override that skips this call leaves it
  /// allocated.
  /// </summary>
  protected virtual void Dispose  (  [MarshalAs(UnmanagedType.U1)]  bool disposing  )
  {
    if (disposing)
      FreeUnion();
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize((object) this);
  }
}
