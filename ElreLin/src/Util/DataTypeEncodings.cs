using System;
using System.IO;
using System.Text;

namespace ElreLin.Util
{
	/// <summary>
	/// The VECTO/PROVO payload encodings shared by every codec: numbers little-endian (as BinaryReader/BinaryWriter),
	/// strings UTF-8, dates as a double count of days since an epoch or as Int32 Unix seconds, all UTC.
	/// </summary>
	public static class DataTypeEncodings
	{
		private static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		private static readonly DateTime Epoch0001 = new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		private static readonly DateTime EpochUnix = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		private const byte PackedStringPadding = 0xFF;

		/// <summary>
		/// Keeps only letters, digits, underscore and dot.
		/// </summary>
		public static string Sanitize(this string s)
		{
			if (s == null)
				return null;
			var sb = new StringBuilder(s.Length);
			foreach (var c in s)
			{
				if (char.IsLetterOrDigit(c) || c == '_' || c == '.')
					sb.Append(c);
			}
			return sb.ToString();
		}

		public static void WriteBoolean(this BinaryWriter writer, bool value) { writer.Write(value); }
		public static void WriteByte(this BinaryWriter writer, byte value) { writer.Write(value); }
		public static void WriteInt16(this BinaryWriter writer, short value) { writer.Write(value); }
		public static void WriteUInt16(this BinaryWriter writer, ushort value) { writer.Write(value); }
		public static void WriteInt32(this BinaryWriter writer, int value) { writer.Write(value); }
		public static void WriteSingle(this BinaryWriter writer, float value) { writer.Write(value); }
		public static void WriteBytes(this BinaryWriter writer, byte[] value) { writer.Write(value); }

		/// <summary>
		/// A fixed field of <paramref name="length"/> bytes: the string, then NULs up to the field's end.
		/// A longer string is cut to the field.
		/// </summary>
		public static void WriteNullTerminatedString(this BinaryWriter writer, string s, int length)
		{
			var field = new byte[length];
			var bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
			Array.Copy(bytes, field, Math.Min(bytes.Length, length));
			writer.Write(field);
		}

		public static string ReadNullTerminatedString(this BinaryReader reader, int length)
		{
			var field = ReadExactly(reader, length);
			var end = Array.IndexOf(field, (byte)0);
			return Encoding.UTF8.GetString(field, 0, end < 0 ? length : end);
		}

		/// <summary>
		/// A length byte, then that many bytes of string.
		/// </summary>
		public static void WriteByteLengthPrefixedString(this BinaryWriter writer, string s)
		{
			var bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
			if (bytes.Length > byte.MaxValue)
				throw new ArgumentOutOfRangeException("s", bytes.Length, "String is longer than 255 bytes.");
			writer.Write((byte)bytes.Length);
			writer.Write(bytes);
		}

		public static string ReadByteLengthPrefixedString(this BinaryReader reader)
		{
			int length = reader.ReadByte();
			return Encoding.UTF8.GetString(ReadExactly(reader, length));
		}

		/// <summary>
		/// A fixed field of <paramref name="length"/> bytes: a length byte, the string (at most length - 1 bytes),
		/// then 0xFF padding up to the field's end.
		/// </summary>
		public static void WriteByteLengthPrefixedPackedString(this BinaryWriter writer, string s, int length)
		{
			var field = new byte[length];
			for (int i = 0; i < length; i++)
				field[i] = PackedStringPadding;
			var bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
			var n = Math.Min(bytes.Length, length - 1);
			field[0] = (byte)n;
			Array.Copy(bytes, 0, field, 1, n);
			writer.Write(field);
		}

		public static string ReadByteLengthPrefixedPackedString(this BinaryReader reader, int length)
		{
			var field = ReadExactly(reader, length);
			// An unwritten (erased, 0xFF) field gives a length past the field; it is cut to the field.
			var n = Math.Min((int)field[0], length - 1);
			return Encoding.UTF8.GetString(field, 1, n);
		}

		public static DateTime ReadDaysSince1900Utc(this BinaryReader reader)
		{
			return Epoch1900.AddDays(reader.ReadDouble());
		}

		public static void WriteDaysSince1900Utc(this BinaryWriter writer, DateTime value)
		{
			writer.Write((ToUtc(value) - Epoch1900).TotalDays);
		}

		public static DateTime ReadDaysSince0001Utc(this BinaryReader reader)
		{
			return Epoch0001.AddDays(reader.ReadDouble());
		}

		public static DateTime ReadUnixDateTimeUtc(this BinaryReader reader)
		{
			return EpochUnix.AddSeconds(reader.ReadInt32());
		}

		public static void WriteUnixDateTimeUtc(this BinaryWriter writer, DateTime value)
		{
			writer.Write((int)(ToUtc(value) - EpochUnix).TotalSeconds);
		}

		private static DateTime ToUtc(DateTime value)
		{
			return value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : value;
		}

		private static byte[] ReadExactly(BinaryReader reader, int length)
		{
			var bytes = reader.ReadBytes(length);
			if (bytes.Length != length)
				throw new EndOfStreamException();
			return bytes;
		}
	}
}
