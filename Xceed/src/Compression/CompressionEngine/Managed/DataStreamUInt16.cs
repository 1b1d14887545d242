/*
 * Wraps a ushort array with little-endian access below and above 16 bits. Byte index 5 is the high
 * byte of element 2, and WriteUInt32(1, v) puts the low half of v in element 2 and the high half
 * in element 3. Read and Write act exactly like ReadUInt16 and WriteUInt16.
 */
using System;

namespace Xceed.Compression.CompressionEngine.Managed
{
	internal class DataStreamUInt16 : DataStream
	{
		public DataStreamUInt16(ref ushort[] array)
		{
			m_streamData = array;
		}

		public ushort Read(int iIndex)
		{
			return m_streamData[iIndex];
		}

		public override byte ReadByte(int iIndex)
		{
			int iOdd = iIndex%2;
			iIndex /= 2;

			// Even byte indices read the low byte of element iIndex / 2; odd ones read the
			// high byte.
			if (iOdd == 0)
				return (byte)(m_streamData[iIndex] & 0x00ff);
			else
				return (byte) ((m_streamData[iIndex] >> 8) & 0x00ff);
		}

		public override ushort ReadUInt16(int iIndex)
		{
			return m_streamData[iIndex];
		}

		public override uint ReadUInt32(int iIndex)
		{
			iIndex *= 2;

			// Reads the low half from the first element, where WriteUInt32 stores it.
			return (UInt32)(m_streamData[iIndex] 
				| m_streamData[iIndex+1] << 0x10);
		}

		public void Write(int iIndex, ushort valueUInt16)
		{
			m_streamData[iIndex] = valueUInt16;
		}

		/// <summary>
		/// Replaces only the addressed byte and keeps the other byte of the element: writing 0xAB
		/// at index 3 changes the high byte of element 1.
		/// </summary>
		public override void WriteByte(int iIndex, byte valueByte)
		{
			int iOdd = iIndex%2;
			iIndex /= 2;

			if(iOdd == 0)
				m_streamData[iIndex] = (ushort)((m_streamData[iIndex] & 0xff00) | valueByte);
			else
				m_streamData[iIndex] = (ushort)((m_streamData[iIndex] & 0x00ff) | (valueByte << 8));
		}

		public override void WriteUInt16(int iIndex, ushort valueUInt16)
		{
			m_streamData[iIndex] = valueUInt16;
		}

		public override void WriteUInt32(int iIndex, uint valueUInt32)
		{
			iIndex *= 2;
			m_streamData[iIndex] = (ushort)((valueUInt32) & 0xffff);
			m_streamData[iIndex + 1] = (ushort)((valueUInt32 >> 16) & 0xffff);
		}

		private ushort[] m_streamData;
	}
}
