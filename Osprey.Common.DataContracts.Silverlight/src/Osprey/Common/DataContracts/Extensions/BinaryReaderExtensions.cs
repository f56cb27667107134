using System;
using System.IO;

namespace Osprey.Common.DataContracts.Extensions
{
    public static class BinaryReaderExtensions
    {
        /// <summary>
        /// Reads count Int16 values in stream order; select receives each raw value together with
        /// its index.
        /// </summary>
        public static T[] ReadInt16s<T>(this BinaryReader reader, int count, Func<Int16, Int32, T> select) where T : struct
        {
            var output = new T[count];
            for (int i = 0; i < count; i++)
            {
                Int16 val = reader.ReadInt16();
                output[i] = select(val, i);
            }

            return output;
        }
        /// <summary>
        /// Row-major read: all colCount values of row 0 come first, then row 1, and so on.
        /// </summary>
        public static T[][] ReadInt16s<T>(this BinaryReader reader, int rowCount, int colCount, Func<Int16, Int32, Int32, T> select) where T : struct
        {
            var output = new T[rowCount][];
            for (int i = 0; i < rowCount; i++)
            {
                output[i] = new T[colCount];
                for (int j = 0; j < colCount; j++)
                {
                    Int16 val = reader.ReadInt16();
                    output[i][j] = select(val, i, j);
                }
            }

            return output;
        }

        /// <summary>
        /// Reads the Int16 values from a BinaryReader in a transposed format.
        /// </summary>
        /// <param name="reader">The BinaryReader source of the data.</param>
        /// <param name="rowCount">The number of rows in the output array.</param>
        /// <param name="colCount">The number of columns in the output array.</param>
        /// <param name="selector">A function to convert each read Int16 value into a float.</param>
        /// <returns>The float array read from the BinaryReader.</returns>
        public static float[][] ReadInt16Transposed(this BinaryReader reader, int rowCount, int colCount, Func<Int16, Int32, Int32, float> selector)
        {
            var output = new float[rowCount][];
            for (int i = 0; i < rowCount; i++)
            {
                output[i] = new float[colCount];
            }

            // The outer loop runs over columns, so the stream holds one value from every row
            // before moving on to the next column. With 4 rows and 3 columns the read order is
            // [0][0],[1][0],[2][0],[3][0],[0][1] and so on.
            for (int j = 0; j < colCount; j++)
            {
                for (int i = 0; i < rowCount; i++)
                {
                    Int16 val = reader.ReadInt16();
                    output[i][j] = selector(val, i, j);
                }
            }

            return output;
        }

        /// <summary>
        /// Reads the Int32 values from a BinaryReader in a transposed format.
        /// </summary>
        /// <param name="reader">The BinaryReader source of the data.</param>
        /// <param name="rowCount">The number of rows in the output array.</param>
        /// <param name="colCount">The number of columns in the output array.</param>
        /// <param name="selector">A function to convert each read Int32 value into a float.</param>
        /// <returns>The float array read from the BinaryReader.</returns>
        public static float[][] ReadInt32Transposed(this BinaryReader reader, int rowCount, int colCount, Func<Int32, Int32, Int32, float> selector)
        {
            var output = new float[rowCount][];
            for (int i = 0; i < rowCount; i++)
            {
                output[i] = new float[colCount];
            }

            // Same column-by-column read order as ReadInt16Transposed, but each value takes four
            // bytes.
            for (int j = 0; j < colCount; j++)
            {
                for (int i = 0; i < rowCount; i++)
                {
                    Int32 val = reader.ReadInt32();
                    output[i][j] = selector(val, i, j);
                }
            }

            return output;
        }

        /// <summary>
        /// Reads the Single values from a BinaryReader in a transposed format.
        /// </summary>
        /// <param name="reader">The BinaryReader source of the data.</param>
        /// <param name="rowCount">The number of rows in the output array.</param>
        /// <param name="colCount">The number of columns in the output array.</param>
        /// <returns>The float array read from the BinaryReader.</returns>
        public static float[][] ReadSingleTransposed(this BinaryReader reader, int rowCount, int colCount)
        {
            var output = new float[rowCount][];
            for (int i = 0; i < rowCount; i++)
            {
                output[i] = new float[colCount];
            }

            // Same column-by-column read order, with raw Single values and no selector.
            for (int j = 0; j < colCount; j++)
            {
                for (int i = 0; i < rowCount; i++)
                {
                    output[i][j] = reader.ReadSingle();
                }
            }

            return output;
        }

        public static T[] ReadInt32s<T>(this BinaryReader reader, int count, Func<Int32, Int32, T> select) where T : struct
        {
            var output = new T[count];
            for (int i = 0; i < count; i++)
            {
                Int32 val = reader.ReadInt32();
                output[i] = select(val, i);
            }

            return output;
        }

        public static T[] ReadInt32s<T>(this BinaryReader reader, int count, Func<Int32, T> select) where T : struct
        {
            var output = new T[count];
            for (int i = 0; i < count; i++)
            {
                Int32 val = reader.ReadInt32();
                output[i] = select(val);
            }

            return output;
        }

        public static float[] ReadSingles(this BinaryReader reader, int count)
        {
            var output = new float[count];
            for (int i = 0; i < count; i++)
            {
                output[i] = reader.ReadSingle();
            }

            return output;
        }

        /// <summary>
        /// Writes each Single in array order, the inverse of ReadSingles(count).
        /// </summary>
        public static void WriteSingles(this BinaryWriter reader, Single[] buffer)
        {
            for (int i = 0; i < buffer.Length; i++)
            {
                reader.Write(buffer[i]);
            }
        }

        public static T ReadDouble<T>(this BinaryReader reader) where T: struct
        {
            // Convert.ChangeType throws if the double cannot be converted to T.
            return (T)Convert.ChangeType(reader.ReadDouble(), typeof(T));
        }

        public static T[] ReadDoubles<T>(this BinaryReader reader, int count, Func<double, Int32, T> select) where T : struct
        {
            var output = new T[count];
            for (int i = 0; i < count; i++)
            {
                output[i] = select(reader.ReadDouble(), i);
            }
            return output;
        }

        public static T[] ReadDoubles<T>(this BinaryReader reader, int count) where T : struct
        {
            var output = new T[count];
            for (int i = 0; i < count; i++)
            {
                output[i] = (T)Convert.ChangeType(reader.ReadDouble(), typeof(T));
            }

            return output;
        }

        public static float[] ReadSingles(this BinaryReader reader, int count, Func<float, Int32, float> select)
        {
            var output = new float[count];
            for (int i = 0; i < count; i++)
            {
                var val = reader.ReadSingle();
                output[i] = select(val, i);
            }

            return output;
        }

        public static float[] ReadSingles(this BinaryReader reader, int count, Func<float, float> select)
        {
            var output = new float[count];
            for (int i = 0; i < count; i++)
            {
                output[i] = select(reader.ReadSingle());
            }

            return output;
        }

        public static float[][] ReadSingles(this BinaryReader reader, int rowCount, int colCount)
        {
            var output = new float[rowCount][];
            for (int i = 0; i < rowCount; i++)
            {
                output[i] = reader.ReadSingles(colCount);
            }

            return output;
        }

        public static UInt64[] ReadUInt64Array(this BinaryReader reader, int count)
        {
            var output = new UInt64[count];
            for (int i = 0; i < count; i++)
            {
                output[i] = reader.ReadUInt64();
            }

            return output;
        }

        public static Int64[] ReadInt64Array(this BinaryReader reader, int count)
        {
            var output = new Int64[count];
            for (int i = 0; i < count; i++)
            {
                output[i] = reader.ReadInt64();
            }

            return output;
        }

        /// <summary>
        /// Moves relative to the current position, so the base stream must support seeking.
        /// </summary>
        public static void Skip(this BinaryReader reader, int bytes)
        {
            reader.BaseStream.Seek(bytes, SeekOrigin.Current);
        }

        public static long GetPosition(this BinaryReader reader)
        {
            return reader.BaseStream.Position;
        }

        public static bool HasMoreData(this BinaryReader reader)
        {
            // Requires a stream that reports its Length; non-seekable streams throw here.
            return reader.BaseStream.Position < reader.BaseStream.Length;
        }
    }
}
