/*
 * Wraps a UInt32 array with little-endian access below 32 bits: byte index i lives in element i >>
 * 2 at bit offset 8 × (i % 4), and 16-bit index i lives in element i >> 1, in the low half when i
 * is even. generateMTFValues reads block bytes through it and packs two symbols into each element
 * of mtfv.
 */
using System;

namespace Xceed.Compression.CompressionEngine.Managed
{
	internal class DataStreamUInt32 : DataStream
	{
		public DataStreamUInt32(ref UInt32[] array)
		{
			m_streamData = array;
		}

		public override byte ReadByte(int iIndex)
		{
			switch (iIndex % 4)
			{
				case 0:
					return (byte)(m_streamData[iIndex >> 2] & 0xff);
				case 1:
					return (byte)((m_streamData[iIndex >> 2] >> 8) & 0xff);
				case 2:
					return (byte)((m_streamData[iIndex >> 2] >> 16) & 0xff);
				default:
				case 3:
					return (byte)((m_streamData[iIndex >> 2] >> 24) & 0xff);
			}
		}

		public override ushort ReadUInt16(int iIndex)
		{
			int i = iIndex % 2;

			if (i == 0)
				return (ushort)(m_streamData[iIndex >> 1] & 0xffff);
			else
				return (ushort)((m_streamData[iIndex >> 1] >> 16) & 0xffff);
		}

		public override uint ReadUInt32(int iIndex)
		{
			return m_streamData[iIndex];
		}

		/// <summary>
		/// Clears only the target byte before ORing in the new value, so neighbouring bytes in the
		/// same element survive. Writing at index 6 touches only bits 16..23 of element 1.
		/// </summary>
		public override void WriteByte(int iIndex, byte valueByte)
		{
			switch (iIndex % 4)
			{
				case 0:
					m_streamData[iIndex >> 2] &= 0xffffff00;
					m_streamData[iIndex >> 2] |= (uint)valueByte;
					break;
				case 1:
					m_streamData[iIndex >> 2] &= 0xffff00ff;
					m_streamData[iIndex >> 2] |= ((uint)valueByte) << 8;
					break;
				case 2:
					m_streamData[iIndex >> 2] &= 0xff00ffff;
					m_streamData[iIndex >> 2] |= ((uint)valueByte) << 16;
					break;
				default:
				case 3:
					m_streamData[iIndex >> 2] &= 0x00ffffff;
					m_streamData[iIndex >> 2] |= ((uint)valueByte) << 24;
					break;
			}
		}

		/// <summary>
		/// The same masking keeps the other half of the element: index 3 replaces only the high 16
		/// bits of element 1.
		/// </summary>
		public override void WriteUInt16(int iIndex, ushort valueUInt16)
		{
			int i = iIndex % 2;

			if (i == 0)
			{
				m_streamData[iIndex >> 1] &= 0xffff0000;
				m_streamData[iIndex >> 1] |= (uint)valueUInt16;
			}
			else
			{
				m_streamData[iIndex >> 1] &= 0x0000ffff;
				m_streamData[iIndex >> 1] |= (((uint)valueUInt16) << 16);
			}
		}

		public override void WriteUInt32(int iIndex, uint valueUInt32)
		{
			m_streamData[iIndex] = valueUInt32;
		}

		private UInt32[] m_streamData;
	}
}
