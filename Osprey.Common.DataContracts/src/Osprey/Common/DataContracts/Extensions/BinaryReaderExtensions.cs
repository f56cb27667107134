using System;
using System.IO;

namespace Osprey.Common.DataContracts.Extensions
{
    public static class BinaryReaderExtensions
    {
        public static T[] ReadInt16s<T>(this BinaryReader reader, int count, Func<Int16, int, T> select) where T: struct  //Read array of Int16s and apply transformation, all in one go
        {
            T[] vals = new T[count];
            for (int i = 0; i < count; i++)
                vals[i] = select(reader.ReadInt16(), i);

            return vals;
        }

        public static T[][] ReadInt16s<T>(this BinaryReader reader, int rowCount, int colCount, Func<Int16, int, int, T> select) where T : struct
        {
            T[][] vals = new T[rowCount][];
            for (int i = 0; i < rowCount; i++)
            {
                vals[i] = new T[colCount];
                for (int j = 0; j < colCount; j++)
                    vals[i][j] = select(reader.ReadInt16(), i, j);
            }

            return vals;
        }

        /// <summary>
        /// A failed read, such as the stream ending early, is thrown to the caller, as in the other
        /// readers here, rather than leaving the unread cells at default values.
        /// </summary>
        public static T[][] ReadSingles<T>(this BinaryReader reader, int rowCount, int colCount, Func<float, int, int, T> select) where T : struct  //Read array of Singles (FLOAT4's) and apply transformation, all in one go
        {
            T[][] vals = new T[rowCount][];
            for (int i = 0; i < rowCount; i++)
            {
                vals[i] = new T[colCount];
                for (int j = 0; j < colCount; j++)
                    vals[i][j] = select(reader.ReadSingle(), i, j);
            }

            return vals;
        }

        /// <summary>
        /// The stream is column-major: all rows of column 0 come first, then column 1, and so on.
        /// For 2 rows and 3 columns the reads fill [0][0],[1][0],[0][1],[1][1],[0][2],[1][2].
        /// </summary>
        public static float[][] ReadInt16Transposed(this BinaryReader reader, int rowCount, int colCount, Func<Int16, int, int, float> selector)
        {
            float[][] vals = new float[rowCount][];
            for (int i = 0; i < rowCount; i++)
                vals[i] = new float[colCount];
            for (Int32 col = 0; col < colCount; col++)
            {
                for (Int32 row = 0; row < rowCount; row++)
                {
                    vals[row][col] = selector(reader.ReadInt16(), row, col);
                }
            }
            return vals;
        }

        public static float[][] ReadSingleTransposed(this BinaryReader reader, int rowCount, int colCount, Func<float, int, int, float> selector)
        {
            float[][] vals = new float[rowCount][];
            for (int i = 0; i < rowCount; i++)
                vals[i] = new float[colCount];
            for (Int32 col = 0; col < colCount; col++)
            {
                for (Int32 row = 0; row < rowCount; row++)
                {
                    vals[row][col] = selector(reader.ReadSingle(), row, col);
                }
            }
            return vals;
        }

        public static float[][] ReadInt32Transposed(this BinaryReader reader, int rowCount, int colCount, Func<Int32, int, int, float> selector)
        {
            float[][] vals = new float[rowCount][];
            for (int i = 0; i < rowCount; i++)
                vals[i] = new float[colCount];
            for (Int32 col = 0; col < colCount; col++)
            {
                for (Int32 row = 0; row < rowCount; row++)
                {
                    vals[row][col] = selector(reader.ReadInt32(), row, col);
                }
            }
            return vals;
        }

        public static float[][] ReadSingleTransposed(this BinaryReader reader, int rowCount, int colCount)
        {
            float[][] vals = new float[rowCount][];
            for (int i = 0; i < rowCount; i++)
                vals[i] = new float[colCount];
            for (Int32 col = 0; col < colCount; col++)
            {
                for (Int32 row = 0; row < rowCount; row++)
                {
                    vals[row][col] = reader.ReadSingle();
                }
            }
            return vals;
        }

        public static T[] ReadInt32s<T>(this BinaryReader reader, int count, Func<Int32, int, T> select) where T : struct  //Read array of Int32s and apply transformation, all in one go
        {
            T[] vals = new T[count];
            for (int i = 0; i < count; i++)
                vals[i] = select(reader.ReadInt32(), i);

            return vals;
        }
        public static T[] ReadInt32s<T>(this BinaryReader reader, int count, Func<Int32, T> select) where T : struct  //Read array of Int32s and apply transformation, all in one go
        {
            T[] vals = new T[count];
            for (int i = 0; i < count; i++)
                vals[i] = select(reader.ReadInt32());

            return vals;
        }

        public static float[] ReadSingles(this BinaryReader reader, int count) //Read array of singles without any transformation
        {
            float[] vals = new float[count];
            for (int i = 0; i < count; i++)
                vals[i] = reader.ReadSingle();

            return vals;
        }
        public static void WriteSingles(this BinaryWriter reader, float[] buffer) //Write array of singles without any transformation
        {
            for (int i = 0; i < buffer.Length; i++)
                reader.Write(buffer[i]);
        }

        /// <summary>
        /// Convert.ChangeType throws if T is not IConvertible-compatible, for example a
        /// non-primitive struct.
        /// </summary>
        public static T ReadDouble<T>(this BinaryReader reader) where T : struct
        {
            return (T)Convert.ChangeType(reader.ReadDouble(), typeof(T));
        }

        public static T[] ReadDoubles<T>(this BinaryReader reader, int count, Func<double, int, T> select) where T : struct  //Read array of Doubles and apply transformation, all in one go
        {
            T[] vals = new T[count];
            for (int i = 0; i < count; i++)
                vals[i] = select(reader.ReadDouble(), i);

            return vals;
        }

        public static T[] ReadDoubles<T>(this BinaryReader reader, int count) where T : struct  //Read array of Doubles and convert them, all in one go
        {
            T[] vals = new T[count];
            for (int i = 0; i < count; i++)
                vals[i] = (T)Convert.ChangeType(reader.ReadDouble(), typeof(T));

            return vals;
        }

        public static float[] ReadSingles(this BinaryReader reader, int count, Func<float, int, float> select) //Read array of Singles (FLOAT4's) and apply transformation, all in one go
        {
            float[] vals = new float[count];
            for (int i = 0; i < count; i++)
                vals[i] = select(reader.ReadSingle(), i);

            return vals;
        }

        public static float[] ReadSingles(this BinaryReader reader, int count, Func<float, float> select) //Read array of Singles (FLOAT4's) and apply transformation, all in one go
        {
            float[] vals = new float[count];
            for (int i = 0; i < count; i++)
                vals[i] = select(reader.ReadSingle());

            return vals;
        }

        public static float[][] ReadSingles(this BinaryReader reader, int rowCount, int colCount) //Read two dimensional array of Singles (FLOAT4's), all in one go
        {
            float[][] vals = new float[rowCount][];
            for (int i = 0; i < rowCount; i++)
                vals[i] = ReadSingles(reader, colCount);
            return vals;
        }

        public static UInt64[] ReadUInt64Array(this BinaryReader reader, int count)
        {
            UInt64[] vals = new UInt64[count];
            for (int i = 0; i < count; i++)
                vals[i] = reader.ReadUInt64();
            return vals;
        }

        public static Int64[] ReadInt64Array(this BinaryReader reader, int count)
        {
            Int64[] vals = new Int64[count];
            for (int i = 0; i < count; i++)
                vals[i] = reader.ReadInt64();
            return vals;
        }

        /// <summary>
        /// Needs a seekable base stream; a negative count moves backwards.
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
            // Needs a stream that supports Length.
            return reader.BaseStream.Position < reader.BaseStream.Length;
        }
    }
}
