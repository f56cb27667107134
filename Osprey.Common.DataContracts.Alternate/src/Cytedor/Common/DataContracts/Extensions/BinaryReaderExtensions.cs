/*
 * Reads and writes fixed-width binary values as arrays through BinaryReader and BinaryWriter,
 * which use little-endian byte order. Each reader consumes exactly count values, or rowCount times
 * colCount, from the current position and advances it. Successive calls must therefore follow the
 * layout of the stream, and a short stream throws EndOfStreamException partway through. Selector
 * variants pass each raw value with its index or indices, so callers can scale or convert by
 * position. The position helpers at the end let parsers skip bytes and test whether any remain.
 */
using System;
using System.IO;

namespace Osprey.Common.DataContracts.Extensions
{
    public static class BinaryReaderExtensions
    {
        /// <summary>
        /// select receives the raw value and its index; a count of zero returns an empty array
        /// without reading.
        /// </summary>
        public static T[] ReadInt16s<T>(this BinaryReader reader, int count, Func<Int16, int, T> select)
            where T : struct
        {
            var result = new T[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = select(reader.ReadInt16(), i);
            }
            return result;
        }
        /// <summary>
        /// Row-major: a whole row of colCount values is read before the next row, and select gets
        /// the row and column of each value.
        /// </summary>
        public static T[][] ReadInt16s<T>(this BinaryReader reader, int rowCount, int colCount, Func<Int16, int, int, T> select)
            where T : struct
        {
            var result = new T[rowCount][];
            for (var i = 0; i < rowCount; i++)
            {
                result[i] = new T[colCount];
                for (var j = 0; j < colCount; j++)
                {
                    result[i][j] = select(reader.ReadInt16(), i, j);
                }
            }
            return result;
        }

        /// <summary>
        /// Column-major in the stream but row-indexed in the result. With rowCount 2 and colCount
        /// 3, values arrive as [0][0], [1][0], [0][1], [1][1], [0][2], [1][2].
        /// </summary>
        public static float[][] ReadInt16Transposed(this BinaryReader reader, int rowCount, int colCount,
            Func<Int16, int, int, float> selector)
        {
            // All rows are allocated first because the read loop touches every row for each
            // column.
            var result = new float[rowCount][];
            for (var i = 0; i < rowCount; i++)
            {
                result[i] = new float[colCount];
            }
            for (var col = 0; col < colCount; col++)
            {
                for (var row = 0; row < rowCount; row++)
                {
                    result[row][col] = selector(reader.ReadInt16(), row, col);
                }
            }
            return result;
        }

        /// <summary>
        /// Same column-major order as ReadInt16Transposed, but with 4-byte integers.
        /// </summary>
        public static float[][] ReadInt32Transposed(this BinaryReader reader, int rowCount, int colCount,
            Func<int, int, int, float> selector)
        {
            var result = new float[rowCount][];
            for (var i = 0; i < rowCount; i++)
            {
                result[i] = new float[colCount];
            }
            for (var col = 0; col < colCount; col++)
            {
                for (var row = 0; row < rowCount; row++)
                {
                    result[row][col] = selector(reader.ReadInt32(), row, col);
                }
            }
            return result;
        }

        /// <summary>
        /// Same column-major order, storing the raw floats with no selector.
        /// </summary>
        public static float[][] ReadSingleTransposed(this BinaryReader reader, int rowCount, int colCount)
        {
            var result = new float[rowCount][];
            for (var i = 0; i < rowCount; i++)
            {
                result[i] = new float[colCount];
            }
            for (var col = 0; col < colCount; col++)
            {
                for (var row = 0; row < rowCount; row++)
                {
                    result[row][col] = reader.ReadSingle();
                }
            }
            return result;
        }

        public static T[] ReadInt32s<T>(this BinaryReader reader, int count, Func<int, int, T> select)
            where T : struct
        {
            var result = new T[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = select(reader.ReadInt32(), i);
            }
            return result;
        }
        
        /// <summary>
        /// Unlike the overload above, select gets only the raw value, not its index.
        /// </summary>
        public static T[] ReadInt32s<T>(this BinaryReader reader, int count, Func<int, T> select)
            where T : struct
        {
            var result = new T[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = select(reader.ReadInt32());
            }
            return result;
        }

        public static float[] ReadSingles(this BinaryReader reader, int count)
        {
            var result = new float[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = reader.ReadSingle();
            }
            return result;
        }

        /// <summary>
        /// Writes each float as 4 bytes with no count prefix, so reading it back with
        /// ReadSingles(count) needs the length from elsewhere.
        /// </summary>
        public static void WriteSingles(this BinaryWriter reader, float[] buffer)
        {
            for (var i = 0; i < buffer.Length; i++)
            {
                reader.Write(buffer[i]);
            }
        }

        /// <summary>
        /// The double is converted through IConvertible.ToType. An integral T rounds to the nearest
        /// value with ties to even (2.5 gives 2) and throws OverflowException when out of range. A
        /// struct that a double cannot convert to throws InvalidCastException.
        /// </summary>
        public static T ReadDouble<T>(this BinaryReader reader)
            where T : struct
        {
            return (T)(((IConvertible)reader.ReadDouble()).ToType(typeof(T), null));
        }
        public static T[] ReadDoubles<T>(this BinaryReader reader, int count, Func<double, int, T> select)
            where T : struct
        {
            var result = new T[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = select(reader.ReadDouble(), i);
            }
            return result;
        }

        /// <summary>
        /// Converts each value the same way as ReadDouble&lt;T&gt;.
        /// </summary>
        public static T[] ReadDoubles<T>(this BinaryReader reader, int count)
            where T : struct
        {
            var result = new T[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = (T)(((IConvertible)reader.ReadDouble()).ToType(typeof(T), null));
            }
            return result;
        }

        public static float[] ReadSingles(this BinaryReader reader, int count, Func<float, int, float> select)
        {
            var result = new float[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = select(reader.ReadSingle(), i);
            }
            return result;
        }

        public static float[] ReadSingles(this BinaryReader reader, int count, Func<float, float> select)
        {
            var result = new float[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = select(reader.ReadSingle());
            }
            return result;
        }

        /// <summary>
        /// Row-major, reading each row through ReadSingles(colCount); ReadSingleTransposed reads
        /// the same shape column by column.
        /// </summary>
        public static float[][] ReadSingles(this BinaryReader reader, int rowCount, int colCount)
        {
            var result = new float[rowCount][];
            for (var i = 0; i < rowCount; i++)
            {
                result[i] = reader.ReadSingles(colCount);
            }
            return result;
        }

        public static ulong[] ReadUInt64Array(this BinaryReader reader, int count)
        {
            var result = new ulong[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = reader.ReadUInt64();
            }
            return result;
        }

        public static Int64[] ReadInt64Array(this BinaryReader reader, int count)
        {
            var result = new Int64[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = reader.ReadInt64();
            }
            return result;
        }

        public static void Skip(this BinaryReader reader, int bytes)
        {
            // Moves relative to the current position, so a negative count moves back; the stream
            // has to support seeking.
            reader.BaseStream.Seek(bytes, SeekOrigin.Current);
        }

        public static long GetPosition(this BinaryReader reader)
        {
            return reader.BaseStream.Position;
        }

        /// <summary>
        /// True while any byte remains, which does not ensure there are enough bytes for a full
        /// value; the stream has to report Length.
        /// </summary>
        public static bool HasMoreData(this BinaryReader reader)
        {
            return reader.BaseStream.Position < reader.BaseStream.Length;
        }
    }
}
