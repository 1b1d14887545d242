/*
 * Contract for a writable stream wrapper that takes a flush mode on Write, reports the engine's
 * return code and keeps a settable 64-bit output total.
 */
using Xceed.Utils;
using System.IO;

namespace Xceed.Compression.CompressionEngine.Managed
{
  internal interface IStreamEx
  {
    Stream BaseStream
    {
      get;
      set;
    }

    bool IsClosed
    {
      get;
    }

    int Write( byte[] buffer, int offset, int count, bool writeLength, FlushValue flush, out ReturnCode zlibResult );
    long TotalOut64Bit
    {
      get;
      set;
    }
  }
}
