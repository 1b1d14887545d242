using System;
using System.Runtime.InteropServices;

namespace NordeTra.FdmHelpers
{
    /// <summary>
    /// The C++ heap and memory calls that the helpers use: new and delete of unmanaged blocks,
    /// memcpy and memset.
    /// </summary>
    internal static class Module1
    {
        /// <summary>
        /// Takes a zeroed block of the given size from the unmanaged heap.
        /// </summary>
        unsafe public static void* @new(int size)
        {
            IntPtr block = Marshal.AllocHGlobal(size);
            memset((void*)block, 0, size);
            return (void*)block;
        }

        unsafe public static void delete(void* block)
        {
            Marshal.FreeHGlobal((IntPtr)block);
        }

        unsafe public static void* memcpy(void* destination, void* source, uint count)
        {
            byte* d = (byte*)destination;
            byte* s = (byte*)source;
            for (uint i = 0; i < count; i++)
                d[i] = s[i];
            return destination;
        }

        unsafe public static void* memset(void* block, int value, int count)
        {
            byte* p = (byte*)block;
            for (int i = 0; i < count; i++)
                p[i] = (byte)value;
            return block;
        }
    }

    // The native unions behind the helpers. The helpers reach their bits through ushort and byte
    // pointers (bit maps in each helper's comments), so a union only gives the block its size.

    /// <summary>Four IPv4 octets, byte 0 first (vDataIP4).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct IP_Union { }

    /// <summary>32-bit Unix seconds, low word first (vDataTime32).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct TIME32UNION { }

    /// <summary>
    /// File-upload request (vDataFileUpload): a 15-byte name field (up to 14 characters and a
    /// zero), the record count, one pad byte that brings the sequence numbers to an even offset,
    /// and the two sequence numbers; 26 bytes in all, the part copied into the packet.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 26)]
    public struct E2_DataFileUpd
    {
        [FieldOffset(0)] public sbyte filename;
        [FieldOffset(15)] public ushort nRecordCount;
        [FieldOffset(17)] public byte PadBytes;
        [FieldOffset(18)] public uint seqNum;
        [FieldOffset(22)] public uint seqRecNum;
    }

    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct LinkerEventUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct EventUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct BamMonitorUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct SamMonitorUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct BamCommissionStateUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct BamCellCommissionStateUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct SamCommissionStateUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct ProtocolSupportedBaudRatesType { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmEnableOnStringUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmEnableOnStringSetBUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmEnableOnCellUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmLatchOnStringUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmLatchOnStringSetBUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmLatchOnCellUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmReportingOnStringUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmReportingOnStringSetBUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmContactOnStringUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmContactOnStringSetBUnion { }
}

namespace NordeTra
{
    using System.Runtime.InteropServices;

    // The 16-bit words of StringConfigurationKeyFile.cs, reached the same way.
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmEnableOnDischargeUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmLatchingOnDischargeUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmReportingOnDischargeUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmContactOnDischargeUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmReportingOnCellUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct AlarmContactOnCellUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct LoggingConfigOfStringUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct StringAlarmIndividualEnableUnion { }
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct StringConfigurationMonitoringUnion { }
}
