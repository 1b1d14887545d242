using System;
using System.Runtime.InteropServices;

namespace PelnoRen
{
    /// <summary>
    /// The C++ heap calls that the client types use: new and delete of unmanaged blocks.
    /// </summary>
    internal static class Module1
    {
        /// <summary>
        /// Takes a zeroed block of the given size from the unmanaged heap.
        /// </summary>
        unsafe public static void* @new(int size)
        {
            IntPtr block = Marshal.AllocHGlobal(size);
            byte* p = (byte*)block;
            for (int i = 0; i < size; i++)
                p[i] = 0;
            return (void*)block;
        }

        unsafe public static void delete(void* block)
        {
            Marshal.FreeHGlobal((IntPtr)block);
        }
    }

    /// <summary>
    /// The four octets of an IP address over one 32-bit word: L1 and L2 are the first two
    /// dotted octets, H1 and H2 the last two.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct IP_Union
    {
        [FieldOffset(0)] public int Int_IP;
        [FieldOffset(0)] public byte L1;
        [FieldOffset(1)] public byte L2;
        [FieldOffset(2)] public byte H1;
        [FieldOffset(3)] public byte H2;
    }
}
