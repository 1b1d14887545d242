/*
 * Abstract view of an array as bytes, 16-bit or 32-bit units. Indices count units of the width
 * being accessed, not bytes.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
	internal abstract class DataStream
	{
		public abstract byte ReadByte(int iIndex);
		public abstract ushort ReadUInt16(int iIndex);
		public abstract uint ReadUInt32(int iIndex);
		public abstract void WriteByte(int iIndex, byte valueByte);
		public abstract void WriteUInt16(int iIndex, ushort valueUInt16);
		public abstract void WriteUInt32(int iIndex, uint valueUInt32);
	}
}
