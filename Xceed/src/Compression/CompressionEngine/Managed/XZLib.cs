/*
 * Computes a running Adler-32 checksum over part of a byte array.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
	internal partial class XZLib
	{
		/// <summary>
		/// Pass the previous result as adler to continue a checksum across buffers, and 1 to start
		/// one; a null buf returns 1. Example: Adler32(1, {97}, 0, 1) gives s1 = 98 and s2 = 98, so
		/// the result is 0x00620062.
		/// </summary>
		internal static uint Adler32(uint adler, byte[] buf, uint startindex, uint len)
		{
			uint s1 = (uint)(adler & 0xffff);
			uint s2 = (uint)((adler >> 16) & 0xffff);
			int k;

			if (buf == null)
				return (uint)1L;

			while (len > 0)
			{
				// 5552 bytes is the most that can be summed before s2 could overflow 32 bits, so
				// the reduction runs once per chunk and not once per byte.
				k = len < 5552 ? (int)len : 5552;
				len -= (uint) k;
				while (k >= 16)
				{
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					s1 += buf[startindex++];
					s2 += s1;
					k -= 16;
				}
				if (k != 0)
				{
					do
					{
						s1 += buf[startindex++];
						s2 += s1;
					}
					while (--k != 0);
				}
				// 65521 is the Adler-32 modulus, the largest prime below 65536.
				s1 %= 65521;
				s2 %= 65521;
			}

			return (uint)((s2 << 16) | s1);
		}

	}
}
