using System;

namespace ElreLin.Util
{
	/// <summary>
	/// Reads and writes values at an offset in a byte array, little-endian like BinaryReader/BinaryWriter.
	/// </summary>
	public static class ByteArrayExtensions
	{
		public static ushort ReadUInt16(this byte[] bytes, int offset)
		{
			// Bytes are read low byte first: 0x34 followed by 0x12 reads as 0x1234.
			return (ushort)(bytes[offset] | (bytes[offset + 1] << 8));
		}

		public static void WriteUInt16(this byte[] bytes, int offset, ushort value)
		{
			bytes[offset] = (byte)value;
			bytes[offset + 1] = (byte)(value >> 8);
		}

		public static bool ReadBoolean(this byte[] bytes, int offset)
		{
			return bytes[offset] != 0;
		}

		public static void WriteByte(this byte[] bytes, int offset, byte value)
		{
			bytes[offset] = value;
		}

		public static void WriteInt32(this byte[] bytes, int offset, int value)
		{
			// Bytes are written low byte first, and the shift keeps the sign bits, so -2 is
			// written as FE FF FF FF.
			for (int i = 0; i < 4; i++)
				bytes[offset + i] = (byte)(value >> (8 * i));
		}

		public static void WriteBytes(this byte[] bytes, int offset, byte[] value)
		{
			Array.Copy(value, 0, bytes, offset, value.Length);
		}

		/// <summary>
		/// Array.Copy throws when offset plus length runs past the end of the source.
		/// </summary>
		public static byte[] SubArray(this byte[] bytes, int offset, int length)
		{
			var result = new byte[length];
			Array.Copy(bytes, offset, result, 0, length);
			return result;
		}
	}
}
