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
        /// Channels interleaved in the hyper-wave layers.
        /// </summary>
        public const int HyperWaveChannels = 4;

        /// <summary>
        /// Undoes the byte transposition of 16-bit samples: the stored form holds all low bytes, then all
        /// high bytes (which compresses better); the result holds the little-endian samples in order.
        /// </summary>
        public static byte[] InverseTransposeShort(byte[] transposed)
        {
            if (transposed.Length % 2 != 0)
            {
                throw new Exception(String.Format("Transposed sample data length {0} is not a multiple of 2", transposed.Length));
            }

            var count = transposed.Length / 2;
            var result = new byte[transposed.Length];
            for (var i = 0; i < count; i++)
            {
                result[2 * i] = transposed[i];
                result[2 * i + 1] = transposed[count + i];
            }

            return result;
        }

        /// <summary>
        /// Rebuilds a layer at ten times the rate of baseLayer. baseLayer holds interleaved 16-bit
        /// samples of HyperWaveChannels channels (little-endian); deltaLayer holds, byte-transposed,
        /// ten 16-bit deltas per base sample and channel, in the same interleaving: sample 10k+j of
        /// channel c is base sample k of c plus delta (10k+j)*channels+c. Returns the rebuilt layer
        /// as interleaved bytes (the base of the next layer) and as one sample array per channel.
        /// </summary>
        public static (byte[], short[][]) Decompress10XWaveShort(byte[] baseLayer, byte[] deltaLayer)
        {
            var baseSamples = baseLayer.Length / 2 / HyperWaveChannels;
            var deltas = InverseTransposeShort(deltaLayer);
            if (deltas.Length != baseLayer.Length * 10)
            {
                throw new Exception(String.Format("10x layer holds {0} bytes, expected {1}", deltas.Length, baseLayer.Length * 10));
            }

            var bytes = new byte[deltas.Length];
            var channels = new short[HyperWaveChannels][];
            for (var channel = 0; channel < HyperWaveChannels; channel++)
            {
                channels[channel] = new short[baseSamples * 10];
            }

            for (var k = 0; k < baseSamples; k++)
            {
                for (var channel = 0; channel < HyperWaveChannels; channel++)
                {
                    var baseValue = BitConverter.ToInt16(baseLayer, 2 * (k * HyperWaveChannels + channel));
                    for (var j = 0; j < 10; j++)
                    {
                        var index = (10 * k + j) * HyperWaveChannels + channel;
                        var value = (short)(baseValue + BitConverter.ToInt16(deltas, 2 * index));
                        channels[channel][10 * k + j] = value;
                        bytes[2 * index] = (byte)value;
                        bytes[2 * index + 1] = (byte)(value >> 8);
                    }
                }
            }

            return (bytes, channels);
        }

        public static byte[] Decompress10XWaveShortByteArray(byte[] baseLayer, byte[] deltaLayer)
        {
            return Decompress10XWaveShort(baseLayer, deltaLayer).Item1;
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
