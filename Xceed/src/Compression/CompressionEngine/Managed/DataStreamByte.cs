/*
 * Wraps a byte array and stores wider values big-endian. WriteUInt16(3, 0x1234) puts 0x12 at byte
 * 6 and 0x34 at byte 7, and ReadUInt16(3) reassembles them the same way.
 */
using System;

namespace Xceed.Compression.CompressionEngine.Managed
{
	internal class DataStreamByte : DataStream
	{
		/// <summary>
		/// Keeps the caller's array itself, so writes through this object show up in it and the
		/// other way round.
		/// </summary>
		public DataStreamByte(ref byte[] array)
		{
			m_streamData = array;
		}

		public override byte ReadByte(int iIndex)
		{
			return m_streamData[iIndex];
		}

		public override ushort ReadUInt16(int iIndex)
		{
			iIndex *= 2;

			return (UInt16)(m_streamData[iIndex + 1] | (m_streamData[iIndex] << 0x08));
		}

		public override uint ReadUInt32(int iIndex)
		{
			iIndex *= 4;

			return (UInt32)(m_streamData[iIndex + 3]
												| m_streamData[iIndex + 2] << 0x08
					| m_streamData[iIndex + 1] << 0x10
					| m_streamData[iIndex] << 0x18);
		}

		public override void WriteByte(int iIndex, byte valueByte)
		{
			m_streamData[iIndex] = valueByte;
		}

		public override void WriteUInt16(int iIndex, ushort valueUInt16)
		{
			iIndex *= 2;

			m_streamData[iIndex + 1] = (byte)((valueUInt16) & (0x00ff));
			m_streamData[iIndex] = (byte)((valueUInt16 >> 8) & (0x00ff));
		}

		/// <summary>
		/// The index is scaled by 4, so index 2 covers bytes 8..11, most significant first.
		/// </summary>
		public override void WriteUInt32(int iIndex, uint valueUInt32)
		{
			iIndex *= 4;

			m_streamData[iIndex + 3] = (byte)((valueUInt32) & (0x000000ff));
			m_streamData[iIndex + 2] = (byte)((valueUInt32 >> 8) & (0x000000ff));
			m_streamData[iIndex + 1] = (byte)((valueUInt32 >> 16) & (0x000000ff));
			m_streamData[iIndex] = (byte)((valueUInt32 >> 24) & (0x000000ff));
		}

		private byte[] m_streamData;
	}
}
