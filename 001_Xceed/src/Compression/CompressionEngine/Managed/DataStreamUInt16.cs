using System;

namespace Xceed.Compression.CompressionEngine.Managed
{
	/// <summary>
	/// 16-bit array view; 32-bit values span two elements.
	/// </summary>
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
			iIndex /= 2;

			// Any integer mod 1 is 0, so this branch always runs and reads the low byte of element
			// iIndex / 2.
			if (iIndex%1 == 0)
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

			// Reads the low half from the first element, but WriteUInt32 stores the high half
			// there.
			return (UInt32)(m_streamData[iIndex] 
				| m_streamData[iIndex+1] << 0x10);
		}

		public void Write(int iIndex, ushort valueUInt16)
		{
			m_streamData[iIndex] = valueUInt16;
		}

		public override void WriteByte(int iIndex, byte valueByte)
		{
			iIndex /= 2;

			if(iIndex%1 == 0)
				m_streamData[iIndex] = (byte)(valueByte);
			else
				m_streamData[iIndex] = (ushort)(valueByte << 8);
		}

		public override void WriteUInt16(int iIndex, ushort valueUInt16)
		{
			m_streamData[iIndex] = valueUInt16;
		}

		public override void WriteUInt32(int iIndex, uint valueUInt32)
		{
			iIndex *= 2;
			m_streamData[iIndex] = (ushort)((valueUInt32 >> 16) & 0xffff);
			m_streamData[iIndex + 1] = (ushort)((valueUInt32));
		}

		private ushort[] m_streamData;
	}
}
