using System;
using System.IO;
using Osprey.Common.DataContracts.Extensions;
using LZ4Sharp;

#pragma warning disable 1591

namespace Osprey.Common.DataContracts.DataTables
{
    public static class WaveParser
    {
        /// <summary>
        /// Parses binary wave data into a waveform
        /// </summary>
        /// <param name="waveHeader"></param>
        /// <param name="waveData"></param>
        /// <param name="scaleFactors"></param>
        public static Waveform Parse(byte[] waveHeader, byte[] waveData, ScaleFactors scaleFactors)
        {
            var header = WaveHeader.FromBinary(waveHeader);
            // The header's compressed flag decides whether waveData is LZ4-decompressed first.
            // Either way the reader sees plain samples.
            using (var binaryData = new BinaryReader(new MemoryStream(header.IsWaveformCompressed ? LZ4DecompressorFactory.CreateNew().Decompress(waveData) : waveData)))
            {
                var waveform = new Waveform { StartTime = header.Timestamp };
                waveform.SubSampleIncr = header.SubSampleRate;

                waveform.VSamples = binaryData.ReadInt16Transposed(4, header.SamplesPerChannel,
                    (val, row, col) => scaleFactors.DigitalToVoltage(val, row));

                // Current samples are read only when bytes remain after the voltage block and the
                // scale factors have current. Otherwise ISamples stays unset.
                if (binaryData.BaseStream.Position < binaryData.BaseStream.Length && scaleFactors.HasCurrent)
                {
                    waveform.ISamples = binaryData.ReadInt16Transposed(4, header.SamplesPerChannel,
                        (val, row, col) => scaleFactors.DigitalToCurrent(val, row));                    
                }

                return waveform;
            }
        }

        /// <summary>
        /// Binary layout, little-endian: 8-byte timestamp in microseconds, SamplesPerChannel (2
        /// bytes), SubSampleRate (2 bytes), then the flag (1 byte), 13 bytes in all.
        /// </summary>
        public class WaveHeader
        {
            public DateTime Timestamp { get; set; }
            public ushort SamplesPerChannel { get; set; }
            public ushort SubSampleRate { get; set; }

            public bool IsWaveformCompressed { get; set; }

            public void ToBinary(Stream stream)
            {
                // The writer is not disposed, so the stream stays open and remains the caller's.
                var binaryWriter = new BinaryWriter(stream);

                binaryWriter.Write(DuoData.ConvertTimestamp(Timestamp));
                binaryWriter.Write(SamplesPerChannel);
                binaryWriter.Write(SubSampleRate);
                binaryWriter.Write(IsWaveformCompressed ? (byte)1 : (byte)0);
            }

            /// <summary>
            /// Parses waveheader from binary
            /// </summary>
            /// <param name="data"></param>
            /// <returns></returns>
            public static WaveHeader FromBinary(byte[] data)
            {
                using (var binaryReader = new BinaryReader(new MemoryStream(data)))
                {
                    // Read() returns -1 at the end of data, so a header without the flag byte
                    // parses as uncompressed, as does any flag other than 1. Data shorter than 12
                    // bytes throws EndOfStreamException.
                    return new WaveHeader
                    {
                        Timestamp = DuoData.ConvertTimestamp(binaryReader.ReadInt64()),
                        SamplesPerChannel = binaryReader.ReadUInt16(),
                        SubSampleRate = binaryReader.ReadUInt16(),
                        IsWaveformCompressed = binaryReader.Read() == 1
                    };
                }
            }
        }



        /// <summary>
        /// Writes a wave, optionally with current samples, to a stream
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="vSamples"></param>
        /// <param name="iSamples"></param>
        /// <param name="scaleFactors"></param>
        public static void WriteWave(Stream stream, double[][] vSamples, double[][] iSamples, ScaleFactors scaleFactors)
        {            
            // Disposing the writer also closes the stream passed in.
            using (var binaryWriter = new BinaryWriter(stream))
            {
                WriteSamples(binaryWriter, vSamples, (val, row) => scaleFactors.VoltageToDigital(val, row));
                // A null iSamples writes voltage only. Parse then finds no bytes left and skips
                // current.
                if (iSamples != null)
                {
                    WriteSamples(binaryWriter, iSamples, (val, row) => scaleFactors.CurrentToDigital(val, row));
                }
            }
        }

        /// <summary>
        /// writes a matrix of samples. transposes when writing to the stream
        /// </summary>
        /// <param name="binaryWriter"></param>
        /// <param name="data"></param>
        /// <param name="converter"></param>
        private static void WriteSamples(BinaryWriter binaryWriter, double[][] data, Func<double, int,float> converter)
        {
            // An empty outer array throws here. Every row must match the first row's length.
            var length = data[0].Length;

            var rows = data.Length;
            for (var index = 0; index < rows; index++)
            {
                if (data[index].Length != length)
                {
                    throw new Exception(String.Format("Data length was {0}, but expected {1}", data[index].Length, length));
                }
            }

            // Written column by column: rows a and b of length 2 come out as a[0], b[0], a[1],
            // b[1]. Each converted value is cast to Int16.
            for (var col = 0; col < length; col++)
            {
                for (var row = 0; row < rows; row++)
                {
                    binaryWriter.Write((Int16)converter(data[row][col], row));
                }                
            }
        }
    }
}

#pragma warning restore 1591
