/*
 * Turns a waveform header and a sample block into scaled voltage and current arrays, and writes
 * scaled arrays back as Int16 samples. Parse decodes the header first, because the header gives
 * the compression flag and the samples per channel. The sample block is then LZ4-decompressed when
 * flagged and read sample by sample. WriteSamples uses the same interleaved order, and WaveHeader
 * converts the header to and from bytes.
 */
using System;
using System.IO;
using LZ4Sharp;
using Osprey.Common.DataContracts.Extensions;

namespace Osprey.Common.DataContracts.DataTables
{
    public static class WaveParser
    {
        /// <summary>
        /// Samples are stored by time step, one Int16 for each of the 4 channels, and
        /// ReadInt16Transposed spreads them into [channel][sample]. With 256 samples per channel
        /// the voltage block takes 4 × 256 × 2 = 2048 bytes. Current is read only when bytes remain
        /// and the scale factors report current; otherwise ISamples stays unset.
        /// </summary>
        public static Waveform Parse(byte[] waveHeader, byte[] waveData, ScaleFactors scaleFactors)
        {
            WaveHeader waveInfo = WaveHeader.FromBinary(waveHeader);

            //Decompress if the data is compresseed before reading waveform samples
            using(var waveStream = new BinaryReader(new MemoryStream(waveInfo.IsWaveformCompressed ? new LZ4Sharp.LZ4Decompressor32().Decompress(waveData) : waveData)))
            {
                Waveform output = new Waveform { StartTime = waveInfo.Timestamp };
                output.SubSampleIncr = waveInfo.SubSampleRate;
                // The row argument is the channel index that the scale factor conversion receives.
                output.VSamples = waveStream.ReadInt16Transposed(4, waveInfo.SamplesPerChannel, (val, row, col) => scaleFactors.DigitalToVoltage(val, row));
                if ((waveStream.BaseStream.Position < waveStream.BaseStream.Length) && scaleFactors.HasCurrent)
                {
                    output.ISamples = waveStream.ReadInt16Transposed(4, waveInfo.SamplesPerChannel, (val, row, col) => scaleFactors.DigitalToCurrent(val, row));
                }

                return output;
            }

        }

        /// <summary>
        /// All rows must match the length of row 0. Values are written one column at a time across
        /// the rows, which is the order ReadInt16Transposed reads back.
        /// </summary>
        private static void WriteSamples(BinaryWriter binaryWriter, double[][] data, Func<double, int, float> converter)
        {
            int expectedLength = data[0].Length;
            int numRows = data.Length;
            for (int i = 0; i < numRows; i++)
            {
                if (data[i].Length != expectedLength)
                {
                    throw new Exception($"Data length was {data[i].Length}, but expected {expectedLength}");
                }
            }

            for (int colIndex = 0; colIndex < expectedLength; colIndex++)
            {
                for (int rowIndex = 0; rowIndex < numRows; rowIndex++)
                {
                    binaryWriter.Write((Int16)converter(data[rowIndex][colIndex], rowIndex));
                }
            }
        }

        /// <summary>
        /// Voltage is written before the optional current block, and the data is never compressed.
        /// Disposing the BinaryWriter also closes the given stream.
        /// </summary>
        public static void WriteWave(Stream stream, double[][] vSamples, double[][] iSamples, ScaleFactors scaleFactors)
        {
            using (var binaryWriter = new BinaryWriter(stream))
            {
                WriteSamples(binaryWriter, vSamples, (val, row) => scaleFactors.VoltageToDigital(val, row));
                if (iSamples != null)
                {
                    WriteSamples(binaryWriter, iSamples, (val, row) => scaleFactors.CurrentToDigital(val, row));
                }
            }
        }

        public class WaveHeader
        {
            /// <summary>
            /// Writes fields in the order FromBinary reads them: timestamp, sample count,
            /// sub-sample rate, then one flag byte. The writer is not disposed, so the stream stays
            /// open.
            /// </summary>
            public void ToBinary(Stream stream)
            {
                var binaryWriter = new BinaryWriter(stream);
                binaryWriter.Write(DuoData.ConvertTimestamp(Timestamp));
                binaryWriter.Write(SamplesPerChannel);
                binaryWriter.Write(SubSampleRate);

                binaryWriter.Write((byte)(IsWaveformCompressed ? 1 : 0));
            }

            /// <summary>
            /// reader.Read returns -1 at end of data, so a header without the flag byte reads as
            /// uncompressed.
            /// </summary>
            public static WaveHeader FromBinary(byte[] data)
            {
                using (var reader = new BinaryReader(new MemoryStream(data)))
                {
                    return new WaveHeader()
                    {
                        Timestamp = DuoData.ConvertTimestamp(reader.ReadInt64()),
                        SamplesPerChannel = reader.ReadUInt16(),
                        SubSampleRate = reader.ReadUInt16(),
                        IsWaveformCompressed = (reader.Read() == 1)
                    };
                }
            }
        
            public DateTime Timestamp { get; set; }
            public ushort SamplesPerChannel { get; set; }
            public ushort SubSampleRate { get; set; }
            public bool IsWaveformCompressed { get; set; }
        }
    }
}
