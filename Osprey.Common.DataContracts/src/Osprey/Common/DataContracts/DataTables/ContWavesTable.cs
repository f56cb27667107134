/*
 * Holds a column-oriented table of wave rows, where index r across all the parallel arrays
 * describes one row, and most per-row data lives in zlib-compressed byte blobs. The constructor
 * calls Init, which takes every column from ObjectPool and keeps each returned handle so that
 * Dispose can dispose them together. The decoding helpers read a row's period list and then
 * rebuild each channel's waveform for each period. A negative period means a stored run of int16
 * samples is used. Otherwise real and imaginary component values are passed through the caller's
 * RealTr and Sing delegates. The results are written as CSV rows or GraphPoint lists whose
 * timestamps are laid back from the row's end time, or the row blobs are split and recompressed
 * into one blob per channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts.DataTables
{
	[Serializable]
    public class ContWavesTable: IDisposable
    {
        /// <summary>
        /// Every per-row array is sized together by Init and cut together by Trim, so all columns
        /// keep the same length and the same row order.
        /// </summary>
        public int[] ContWaveID;
        public int[] MeterPointID;
        public int[] SegmentID;
        public byte[] MeterIndex;
        public DateTime[] Timestamp;
        public int[] NumPackets;
        public int[] NumComponentsV;
        public int[] NumComponentsI;
        public int[] NumChannels;
        public int[] NumCycles;
        /// <summary>
        /// Holds one compressed blob per row: Periods decodes to int32 values, and the other blob
        /// columns here decode to int16 values that the readers below index with
        /// BitConverter.ToInt16.
        /// </summary>
        public byte[][] Periods;
        public byte[][] VRe;
        public byte[][] VIm;
        public byte[][] IRe;
        public byte[][] IIm;
        /// <summary>
        /// Stores sampled waves only for periods whose value is negative, laid out period by period
        /// and channel by channel within each period.
        /// </summary>
        public byte[][] VWaves;
        public byte[][] IWaves;
        /// <summary>
        /// Holds per-cycle values stored channel-major, with numCycles int16 values for each
        /// packet; GetEncodedChannelCycles and GetChannelCyclePoints read this layout.
        /// </summary>
        public byte[][] VCycles;
        public byte[][] ICycles;
        /// <summary>
        /// Holds the row count set by Init and Trim; Trim can make it smaller than the length the
        /// pool handed out.
        /// </summary>
        public int MaxRow;

        /// <summary>
        /// The JSON and XML serializers ignore this list, and so does the binary formatter. A
        /// formatter that builds the object without running constructors leaves it null, which is
        /// why Dispose checks it.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        [XmlIgnore]
        private List<IDisposable> _disposableItems = new List<IDisposable>();

        /// <summary>
        /// For use only in serialization.
        /// </summary>
        [Obsolete("Do not use - public only for serialization")]
        public ContWavesTable() {}

        /// <summary>
        /// Provides one shared zero-row instance; since it is static, disposing or re-initialising
        /// it affects every user of it.
        /// </summary>
        public static readonly ContWavesTable EmptyTable = new ContWavesTable(0);

        public void Trim(int numRows)
        {
            // MaxRow is updated even when no resize happens, so it always reflects numRows.
            MaxRow = numRows;
            if (numRows == ContWaveID.Length)
                return;

            // Array.Resize allocates a new array and copies over the first numRows entries, or
            // fewer if the old array is shorter; every column is cut so the lengths stay equal.
            Array.Resize(ref ContWaveID, numRows);
            Array.Resize(ref MeterPointID, numRows);
            Array.Resize(ref SegmentID, numRows);
            Array.Resize(ref MeterIndex, numRows);
            Array.Resize(ref Timestamp, numRows);
            Array.Resize(ref NumPackets, numRows);
            Array.Resize(ref NumComponentsV, numRows);
            Array.Resize(ref NumComponentsI, numRows);
            Array.Resize(ref NumChannels, numRows);
            Array.Resize(ref NumCycles, numRows);
            Array.Resize(ref Periods, numRows);
            Array.Resize(ref VRe, numRows);
            Array.Resize(ref VIm, numRows);
            Array.Resize(ref IRe, numRows);
            Array.Resize(ref IIm, numRows);
            Array.Resize(ref VWaves, numRows);
            Array.Resize(ref IWaves, numRows);
            Array.Resize(ref VCycles, numRows);
            Array.Resize(ref ICycles, numRows);
        }

        public ContWavesTable(int numRows)
        {
            Init(numRows);
        }

        public void Init(int numRows)
        {
            // The list is cleared before the new pool handles are added, so after a re-Init,
            // Dispose only disposes the handles from this call.
            _disposableItems.Clear();
			
            // Each GetPoolItem call writes the column array through its out argument and returns
            // an IDisposable that is kept for Dispose; all nineteen columns are requested with the
            // same numRows.
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out ContWaveID, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out MeterPointID, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out SegmentID, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte>(numRows), ObjectPool.ArrayDestrutor<byte>(), out MeterIndex, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<DateTime>(numRows), ObjectPool.ArrayDestrutor<DateTime>(), out Timestamp, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out NumPackets, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out NumComponentsV, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out NumComponentsI, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out NumChannels, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out NumCycles, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out Periods, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out VRe, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out VIm, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out IRe, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out IIm, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out VWaves, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out IWaves, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out VCycles, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out ICycles, numRows));

            MaxRow = numRows;
        }

        /// <summary>
        /// Lets callers attach extra resources so they are disposed together with the pooled
        /// columns.
        /// </summary>
        public void AddDisposableItem(IDisposable item)
        {
            _disposableItems.Add(item);
        }


		public void Dispose()
		{
            if (_disposableItems != null)
            {
                // Every tracked item is disposed in the order it was added, and the list is then
                // emptied, so a second Dispose call disposes nothing again.
                foreach (var item in _disposableItems)
                {
                    item.Dispose();
                }

                _disposableItems.Clear();
            }
		}


	    /// <summary>
	    /// Callers supply both transforms. The wave builders below call realtr and then sing on the
	    /// same pair of arrays, passing the imaginary-side array first. They then read the results
	    /// back from those arrays in place, which are sized one element longer than the component
	    /// count.
	    /// </summary>
	    public delegate void RealTr(float[] im, float[] re, long half_length, int isn);
        public delegate void Sing(float[] im, float[] re, long ntot, long n, long nspan, int isn);

        /// <summary>
        /// Retrieves a list of periods from the blob.
        /// </summary>
        /// <param name="periodsBytes"></param>
        /// <returns></returns>
        public static List<int> GetPeriods(byte[] periodsBytes)
        {
            // Decompresses the blob and reads little-endian int32 values until the stream ends;
            // for example, 12 decompressed bytes give three periods. A length that is not a
            // multiple of 4 makes the final ReadInt32 throw.
            var result = new List<int>();
            using (var reader = new BinaryReader(new MemoryStream(ZlibStream.UncompressBuffer(periodsBytes))))
            {
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    result.Add(reader.ReadInt32());
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the header to the csv containing the reconstructed waves.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="separator"></param>
        public static void WriteCsvWaveHeader(StreamWriter writer, string separator)
        {
            // Always writes four voltage and four current columns; WriteCsvWaveRows pads rows with
            // empty fields to match this header.
            writer.WriteLine("Timestamp{0}V1{0}V2{0}V3{0}V4{0}I1{0}I2{0}I3{0}I4", separator);
        }

        /// <summary>
        /// Writes the rows to the csv containing the reconstructed waves.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="rowIndex"></param>
        /// <param name="realtr"></param>
        /// <param name="sing"></param>
        /// <param name="sf"></param>
        /// <param name="separator"></param>
        public void WriteCsvWaveRows(StreamWriter writer, int rowIndex, RealTr realtr, Sing sing, ScaleFactors sf, string separator)
        {
            // Each period produces synthesisWaveLen CSV lines, and every line holds one timestamp
            // plus four voltage and four current fields.
            int numCh = NumChannels[rowIndex];
            int vFullLen = NumComponentsV[rowIndex];
            int iFullLen = NumComponentsI[rowIndex];
            int synthesisWaveLen = Math.Max(vFullLen * 2, iFullLen * 2);
            var periods = GetPeriods(Periods[rowIndex]);

            // Periods are scaled by 10 to get ticks, so the first period starts at the row
            // Timestamp minus the summed absolute periods; the row Timestamp marks the end of the
            // last period.
            long currentTimestamp = Timestamp[rowIndex].Ticks - 10 * periods.Sum(x => Math.Abs(x));

            // Gives the byte size of one channel's block in the component blobs: periods ×
            // components × 2 bytes. For example, 3 periods and 4 components give 24 bytes per
            // channel.
            int vOffsetMultiplier = periods.Count * vFullLen * 2;
            int iOffsetMultiplier = periods.Count * iFullLen * 2;

            // Current output is produced when both current component blobs exist; otherwise the
            // four current columns are written empty.
            bool useIData = IRe[rowIndex] != null && IIm[rowIndex] != null;

            // The voltage component blobs are decompressed without a null check, so a row needs
            // both VRe and VIm.
            var vRe = ZlibStream.UncompressBuffer(VRe[rowIndex]);
            var vIm = ZlibStream.UncompressBuffer(VIm[rowIndex]);

            var iRe = useIData ? ZlibStream.UncompressBuffer(IRe[rowIndex]) : null;
            var iIm = useIData ? ZlibStream.UncompressBuffer(IIm[rowIndex]) : null;

            // The work arrays have one extra element and are reused for every channel and period,
            // because each pass overwrites the first vFullLen or iFullLen entries.
            var x1 = new float[vFullLen+1];
            var x2 = new float[vFullLen+1];
            var i1 = new float[iFullLen+1];
            var i2 = new float[iFullLen+1];

            byte[] vWaves = VWaves[rowIndex] == null ? new byte[0] : ZlibStream.UncompressBuffer(VWaves[rowIndex]);
            byte[] iWaves = IWaves[rowIndex] == null ? new byte[0] : ZlibStream.UncompressBuffer(IWaves[rowIndex]);

            // Gives the number of int16 samples per channel in one sampled period: 1280 when the
            // packet has 20 cycles, and 1536 otherwise.
            short swAvailWaves = NumCycles[rowIndex] == 20 ? (short)1280 : (short)1536;
            int periodsCountMultiplier = periods.Count;
            // This single read position is shared by the voltage and current sample blobs, so both
            // are expected to have the same layout.
            int sWaveOffset = 0;

            // Synthesized components are scaled by the factor divided by √2, while the
            // sampled-wave branch below multiplies by the raw factor.
            float[] voltageScaleFactors = new float[numCh];
            float[] currentScaleFactors = new float[numCh];
            for (int ch = 0; ch < numCh; ch++)
            {
                voltageScaleFactors[ch] = (float)(sf.VoltageScaleFactors[ch] / Math.Sqrt(2));
                currentScaleFactors[ch] = (float)(sf.CurrentScaleFactors[ch] / Math.Sqrt(2));
            }

            for (int periodIdx = 0; periodIdx < periods.Count; periodIdx++)
            {
                float[][] scaledVoltage = new float[numCh][];
                float[][] scaledCurrent = useIData ? new float[numCh][] : null;

                // A negative period marks a stored sampled wave for this period, and its absolute
                // value still sets the duration.
                if (periods[periodIdx] < 0)
                {
                    for (int channel = 0; channel < numCh; channel++)
                    {
                        scaledVoltage[channel] = new float[swAvailWaves];
                        for (int i = 0; i < swAvailWaves; i++)
                        {
                            // Reads the next 1280 or 1536 samples for this channel; each channel
                            // takes 2560 or 3072 bytes, in channel order within the period.
                            scaledVoltage[channel][i] = sf.VoltageScaleFactors[channel] * BitConverter.ToInt16(vWaves, sWaveOffset);
                            sWaveOffset += 2;
                        }

                        if (useIData)
                        {
                            // The position is rewound so the current samples come from the same
                            // offsets in iWaves as the voltage samples just read from vWaves.
                            sWaveOffset -= swAvailWaves * 2;
                            scaledCurrent[channel] = new float[swAvailWaves];
                            for (int i = 0; i < swAvailWaves; i++)
                            {
                                scaledCurrent[channel][i] = sf.CurrentScaleFactors[channel] * BitConverter.ToInt16(iWaves, sWaveOffset);
                                sWaveOffset += 2;
                            }
                        }
                    }
                }
                else
                {
                    //Synthesize waveform
                    for (int channel = 0; channel < numCh; channel++)
                    {
                        // The component value for channel c, component i and period p is at
                        // c×(P×N×2) + i×P×2 + p×2. For example, with P=3, N=4, c=1, i=2 and p=1,
                        // that is 24 + 12 + 2 = 38.
                        int ch = channel * vOffsetMultiplier;
                        int i = 0;
                        while (i < vFullLen)
                        {
                            x1[i] = BitConverter.ToInt16(vRe, ch + i * periodsCountMultiplier * 2 + periodIdx * 2) * voltageScaleFactors[channel];
                            x2[i] = BitConverter.ToInt16(vIm, ch + i * periodsCountMultiplier * 2 + periodIdx * 2) * voltageScaleFactors[channel];
                            i++;
                        }
                        // After both transforms, x2 and x1 are interleaved as x2[0], x1[0], x2[1],
                        // and so on, giving 2×vFullLen samples per channel.
                        realtr(x2, x1, vFullLen, 1);
                        sing(x2, x1, vFullLen, vFullLen, vFullLen, 1);
                        scaledVoltage[channel] = new float[vFullLen * 2];
                        int k = 0;
                        for (int y = 0; y < vFullLen; y++)
                        {
                            scaledVoltage[channel][k++] = x2[y];
                            scaledVoltage[channel][k++] = x1[y];
                        }

                        if (useIData)
                        {
                            ch = channel * iOffsetMultiplier;
                            i = 0;
                            while (i < iFullLen)
                            {
                                i1[i] = BitConverter.ToInt16(iRe, ch + i * periodsCountMultiplier * 2 + periodIdx * 2) * currentScaleFactors[channel];
                                i2[i] = BitConverter.ToInt16(iIm, ch + i * periodsCountMultiplier * 2 + periodIdx * 2) * currentScaleFactors[channel];
                                i++;
                            }
                            realtr(i2, i1, iFullLen, 1);
                            sing(i2, i1, iFullLen, iFullLen, iFullLen, 1);
                            scaledCurrent[channel] = new float[iFullLen * 2];
                            k = 0;
                            for (int y = 0; y < iFullLen; y++)
                            {
                                scaledCurrent[channel][k++] = i2[y];
                                scaledCurrent[channel][k++] = i1[y];
                            }
                        }
                    }
                }

                // Since i2[] and x2[] are of different length, we need
                // to interpolate the higher sample rate waves to match 
                // the low sample rate
                double interval = 10.0 * Math.Abs(periods[periodIdx]) / synthesisWaveLen;
                // rateAdj is the number of source samples per output line. For example, 1280
                // stored samples over 128 lines give 10, while a synthesized wave as long as
                // synthesisWaveLen gives 1.
                double rateAdj = (double)scaledVoltage[0].Length / synthesisWaveLen;
                double iRateAdj = scaledCurrent != null ? (double)scaledCurrent[0].Length / synthesisWaveLen : 0;

                for (int i = 0; i < synthesisWaveLen; i++)
                {
                    // Each line's offset is computed from the period start rather than added up,
                    // so rounding does not drift across lines; for example, a period of 2000 over
                    // 128 lines gives 156.25 ticks per line.
                    DateTime dt = new DateTime(currentTimestamp + (long)Math.Round(i * interval), DateTimeKind.Utc);

                    //Add timestamp
                    writer.Write(dt.ToString("yyyy-MM-dd HH:mm:ss.ffffff"));

                    // When idx has a fraction, the value is interpolated linearly between
                    // neighbouring samples, for example 127.5 lies halfway between 127 and 128.
                    double idx = i * rateAdj;
                    int idxlow = (int)idx;
                    int idxhigh = idxlow + 1;
                    int idxInterp = idxlow;
                    double remainder = idx - idxlow;

                    // Past the last sample, the code extrapolates from the final two samples. For
                    // example, with a length of 128 and idx of 127.5, the value is s[127] plus
                    // (s[127] − s[126]) × 0.5.
                    if (idxhigh >= scaledVoltage[0].Length)
                    {
                        idxlow = scaledVoltage[0].Length - 2;
                        idxhigh = scaledVoltage[0].Length - 1;
                        idxInterp = idxhigh;
                    }

                    //Add voltage
                    for (int j = 0; j < numCh; j++)
                    {
                        var val = scaledVoltage[j][idxInterp] + (scaledVoltage[j][idxhigh] - scaledVoltage[j][idxlow]) * remainder;
                        writer.Write(separator);
                        writer.Write(val);
                    }

                    //add missing channels
                    for (int j = numCh; j < 4; j++)
                    {
                        writer.Write(separator);
                    }

                    if (useIData)
                    {
                        // The current side is resampled separately because its length can differ
                        // from the voltage length, which happens when iFullLen differs from
                        // vFullLen.
                        idx = i * iRateAdj;
                        idxlow = (int)idx;
                        idxhigh = idxlow + 1;
                        idxInterp = idxlow;
                        remainder = idx - idxlow;

                        if (idxhigh >= scaledCurrent[0].Length)
                        {
                            idxlow = scaledCurrent[0].Length - 2;
                            idxhigh = scaledCurrent[0].Length - 1;
                            idxInterp = idxhigh;
                        }

                        //Add current
                        for (int j = 0; j < numCh; j++)
                        {
                            var val = scaledCurrent[j][idxInterp] + (scaledCurrent[j][idxhigh] - scaledCurrent[j][idxlow]) * remainder;
                            writer.Write(separator);
                            writer.Write(val);
                        }

                        //add missing channels
                        for (int j = numCh; j < 4; j++)
                        {
                            writer.Write(separator);
                        }
                    }
                    else
                    {
                        //add missing channels
                        writer.Write(separator);
                        writer.Write(separator);
                        writer.Write(separator);
                        writer.Write(separator);
                    }

                    writer.WriteLine();
                }

                // The next period starts exactly where this one ended, at |period|×10 ticks later.
                currentTimestamp += Math.Abs(periods[periodIdx]) * 10;
            }

        }

        /// <summary>
        /// Appends one channel's points to data for every period and returns periods.Count × 2 ×
        /// numComponents, which is the count before decimation by step. Negative entries in the
        /// caller's periods list can be flipped to positive here.
        /// </summary>
        public static int GetChannelWave(List<GraphPoint> data,
                                         float scaleFactor,
                                         List<int> periods,
                                         RealTr realtr,
                                         Sing sing,
                                         byte[] channelCompBytes,
                                         byte[] sampledWaveBytes,
                                         int numComponents,
                                         int numCyclesPerPacket,
                                         DateTime endTimestamp,
                                         int step = 1)
        {
            // A null component blob adds nothing and returns 0.
            if (channelCompBytes == null) return 0;
            channelCompBytes = ZlibStream.UncompressBuffer(channelCompBytes);
            var waveBytes = sampledWaveBytes == null ? new byte[0] : ZlibStream.UncompressBuffer(sampledWaveBytes);

            // Gives the int16 samples per stored period at the full rate: 1280 for 20-cycle
            // packets, and 1536 otherwise.
            var fullWaveSampleCount = numCyclesPerPacket == 20 ? 1280 : 1536;

            // Check if the wave data is compressed
	        if (waveBytes.Length > 8 && (float)waveBytes.Length / fullWaveSampleCount != waveBytes.Length / fullWaveSampleCount && waveBytes[waveBytes.Length - 1] == 1)
	        {
        		// In the shorter form, a period holds numComponents×10/5 samples, or ×12/5 for
        		// other cycle counts; for example, 64 components with 20 cycles give 128 samples.
        		fullWaveSampleCount = numComponents * (numCyclesPerPacket == 20 ? 10 : 12) / 5;
        		if ((float)(waveBytes.Length - 1) / fullWaveSampleCount != (waveBytes.Length - 1) / fullWaveSampleCount)
		        {
			        // If the data minus the marker byte does not divide evenly, the sample data is
			        // discarded, and negative periods fall back to synthesis below.
			        waveBytes = new byte[0];
		        }
	        }
            var numPeriods = periods.Count;

            // The blob must hold a real block and then an imaginary block of numComponents ×
            // numPeriods int16 values each, which is the per-channel layout GetChannelComponents
            // produces.
            if (channelCompBytes.Length != numComponents * numPeriods * 4)
            {
                Console.WriteLine("Bug: channelCompBytes.Length = {0}", numComponents);

                return 0;
            }

            // This value is used as the number of output positions per period, two for each
            // component, rather than as a byte count.
            int bytesPerValue = numComponents * 2;
            int waveBytesPtr = 0;
            int channelCompBytesIOffset = numPeriods * numComponents * 2;

            // Gives the start of the first period: endTimestamp minus the summed absolute periods,
            // each scaled by 10 to ticks.
            long graphPointTimestamp = endTimestamp.Ticks - 10 * periods.Sum(x => Math.Abs(x));

            // Synthesized values are scaled by the factor over √2, while sampled waves below are
            // multiplied by scaleFactor alone.
            double scale = scaleFactor / Math.Sqrt(2);

            for (int j = 0; j < periods.Count; j++)
            {
                var sampleInterval = 10.0 * Math.Abs(periods[j]) / bytesPerValue;
                var timeOffset = 0.0;

                if (periods[j] < 0 && waveBytes.Length == 0)
                {
                    // Pretend positive period since we don't have actual wave data so we'll just decimate
                    periods[j] *= -1;
                }

                if (periods[j] < 0)
                {
                    // Full wave

                    // Collect voltage or current waveform
                    var wave = new float[fullWaveSampleCount];
                    // Samples are read in sequence through waveBytesPtr, so each negative period
                    // consumes the next block of the blob.
                    for (int i = 0; i < fullWaveSampleCount; i++)
                    {
                        wave[i] = scaleFactor * BitConverter.ToInt16(waveBytes, waveBytesPtr);
                        waveBytesPtr += 2;
                    }

                    //we have the wave for this selection scaled to the original wave sample rate
                    //now we need to determine the index offset (based on the current sample interval) for the selected wave
                    var rateAdjust = (double)fullWaveSampleCount / bytesPerValue;
                    var waveSampleIndex = 0.0;
                    var decimationCountdown = 0;

                    for (int i = 0; i < bytesPerValue; i++)
                    {
                        // With step s, a point is added at positions 0, s, 2s and so on, because
                        // the countdown is reset to s after each point and decremented every
                        // position; a step of 1 keeps every position.
                        if (decimationCountdown == 0)
                        {
                            var idx = (int)waveSampleIndex;
                            var graphPointTimestampWithOffset = graphPointTimestamp + (long)timeOffset;

                            // A fraction below 1e-7 counts as landing exactly on a sample, which
                            // avoids reading past the end when idx is the last sample.
                            if (waveSampleIndex - idx < 0.0000001)
                            {
                                data.Add(new GraphPoint(graphPointTimestampWithOffset, wave[idx]));
                            }
                            else if (idx + 1 == fullWaveSampleCount)
                            {
                                // On the last sample there is no next sample, so the value is
                                // extrapolated from the slope to the previous sample.
                                data.Add(new GraphPoint(graphPointTimestampWithOffset, wave[idx] + (float)(waveSampleIndex - idx) * (wave[idx] - wave[idx - 1])));
                            }
                            else
                            {
                                data.Add(new GraphPoint(graphPointTimestampWithOffset, wave[idx] + (float)(waveSampleIndex - idx) * (wave[idx + 1] - wave[idx])));
                            }
                            decimationCountdown = step;
                        }

                        timeOffset += sampleInterval;
                        waveSampleIndex += rateAdjust;
                        decimationCountdown--;
                    }
                }

                else
                {
                    // Synthesize waveform

                    var v1 = new float[numComponents + 1];
                    var v2 = new float[numComponents + 1];
                    for (int i = 0; i < numComponents; i++)
                    {
                        // The real value for component i of period j is at i×numPeriods×2 + j×2,
                        // and the imaginary value is at the same offset after the real block.
                        v1[i] = BitConverter.ToInt16(channelCompBytes, i * numPeriods * 2 + j * 2);
                        v2[i] = BitConverter.ToInt16(channelCompBytes, i * numPeriods * 2 + j * 2 + channelCompBytesIOffset);
                    }
                    realtr(v2, v1, numComponents, 1);
                    sing(v2, v1, numComponents, numComponents, numComponents, 1);

                    int decimationCountdown = 0;

                    // Points alternate v2[i] then v1[i], and one countdown spans both, so with
                    // step 2 only the v2 values are emitted.
                    for (int i = 0; i < numComponents; i++)
                    {
                        if (decimationCountdown == 0)
                        {
                            data.Add(new GraphPoint(graphPointTimestamp + (long)timeOffset, v2[i] * scale));
                            decimationCountdown = step;
                        }
                        --decimationCountdown;
                        timeOffset += sampleInterval;
                        if (decimationCountdown == 0)
                        {
                            data.Add(new GraphPoint(graphPointTimestamp + (long)timeOffset, v1[i] * scale));
                            decimationCountdown = step;
                        }
                        --decimationCountdown;
                        timeOffset += sampleInterval;
                    }
                }

                // Moves the base time to the end of this period, so each period's offsets restart
                // at zero.
                graphPointTimestamp += Math.Abs(periods[j]) * 10;
            }

            return periods.Count * bytesPerValue;
        }

        /// <summary>
        /// Retrieves a list of periods from the blob.
        /// </summary>
        /// <param name="rowNum"></param>
        /// <returns></returns>
        public List<int> GetPeriods(int rowNum)
        {
            // Same decoding as the static overload, applied to this row's Periods blob.
            var result = new List<int>();
            using (var reader = new BinaryReader(new MemoryStream(ZlibStream.UncompressBuffer(Periods[rowNum]))))
            {
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    result.Add(reader.ReadInt32());
                }
            }
            return result;
        }


        private byte[][] GetChannelComponents(int rowNum, byte[] reBytes, byte[] imBytes, int numComponents, bool compressResult = true)
        {
            // A null real blob yields null, while a non-null real blob requires an imaginary blob
            // of at least the same length.
            if (reBytes == null) return null;

            reBytes = ZlibStream.UncompressBuffer(reBytes);
            imBytes = ZlibStream.UncompressBuffer(imBytes);

            var numChannels = NumChannels[rowNum];
            var numPackets = NumPackets[rowNum];
            // Each channel occupies periodLongLen bytes in each blob: packets × components × 2.
            // For example, 3 packets with 4 components give 24 bytes, so 2 channels need 48.
            int periodLongLen = numPackets * numComponents * 2;
            if (reBytes.Length != periodLongLen * numChannels)
            {
                var msg = "Bug in GetEncodedWaves(): numPackets={0}, numComponents={1}, numChannels = {2} -> sum*2 = {3} != reBytes.Length ({4})";
                Console.WriteLine(msg, numPackets, numComponents, numChannels, numPackets * numComponents * numComponents * 2, reBytes.Length);

                return null;
            }
            var result = new byte[numChannels][];
            for (var ch = 0; ch < numChannels; ch++)
            {
                // The output for each channel is its real block followed by its imaginary block;
                // for channel 1 in that example, that is re[24..48) plus im[24..48), 48 bytes in
                // total.
                var data = new byte[periodLongLen * 2];
                Array.Copy(reBytes, periodLongLen * ch, data, 0, periodLongLen);
                Array.Copy(imBytes, periodLongLen * ch, data, periodLongLen, periodLongLen);
                if (compressResult)
                    result[ch] = ZlibStream.CompressBuffer(data, CompressionLevel.Optimal);
                else
                    result[ch] = data;
            }

            return result;
        }

        public byte[][] GetVChannelComponents(int rowNum, bool compressResult = true)
        {
            return GetChannelComponents(rowNum, VRe[rowNum], VIm[rowNum], NumComponentsV[rowNum], compressResult);
        }

        public byte[][] GetIChannelComponents(int rowNum, bool compressResult = true)
        {
            return GetChannelComponents(rowNum, IRe[rowNum], IIm[rowNum], NumComponentsI[rowNum], compressResult);
        }

        public byte[][] GetVEncodedSampledWaves(int rowNum, List<int> periods, int numComponents)
        {
            return GetEncodedSampledWaves(rowNum, periods, VWaves[rowNum], numComponents);
        }

        public byte[][] GetIEncodedSampledWaves(int rowNum, List<int> periods, int numComponents)
        {
            return GetEncodedSampledWaves(rowNum, periods, IWaves[rowNum], numComponents);
        }

        private byte[][] GetEncodedSampledWaves(int rowNum, List<int> periods, byte[] fullWave, int numComponents)
        {
            if (fullWave == null)
                return null;

            // NumPackets serves as the period count, so the row must have exactly one decoded
            // period per packet.
            var numPeriods = NumPackets[rowNum];

            if (numPeriods != periods.Count)
            {
                Console.WriteLine("Bug in GetEncodedFullWaves(): numPackets = {0}, periods.Count={1}", numPeriods, periods.Count);
                return null;
            }

	        var waveBytes = fullWave == null ? new byte[0] : ZlibStream.UncompressBuffer(fullWave);

			// These are per-period raw sizes in bytes (2 per sample): 2560 when a packet has 20
			// cycles and 3072 otherwise.
			var fullWaveSampleCount = NumCycles[rowNum] == 20 ? 1280 * 2 : 1536 * 2;
            var numChannels = NumChannels[rowNum];
            var numFullWaves = periods.Count(x => x < 0);

            if (waveBytes.Length != numFullWaves * fullWaveSampleCount * numChannels)
			{
	            // Check if the wave data is compressed
	            if (waveBytes.Last() == 1)
	            {
		            //It's compressed
		            fullWaveSampleCount = NumCycles[rowNum] == 24 ? 12 * 2 : 10 * 2;
		            fullWaveSampleCount = fullWaveSampleCount * numComponents / 5;
		            if (waveBytes.Length != (fullWaveSampleCount * numFullWaves * numChannels + 1))
		            {
			            Console.WriteLine("Bug in GetEncodedFullWaves(): waveBytes = {0} but numFullWaves = {1}, numFullWaves * fullWaveSampleCount * numChannels = {2}", waveBytes.Length, numFullWaves, numFullWaves * fullWaveSampleCount * numChannels);
			            return null;
		            }
	            }
	            else
	            {
		            Console.WriteLine("Bug in GetEncodedFullWaves(): waveBytes = {0} but numFullWaves = {1}, numFullWaves * fullWaveSampleCount * numChannels = {2}", waveBytes.Length, numFullWaves, numFullWaves * fullWaveSampleCount * numChannels);
		            return null;
	            }
            }

            var result = new byte[numChannels][];
            for (var ch = 0; ch < numChannels; ch++)
            {
                // Each channel's output holds its sampled periods back to back, plus one final
                // byte.
                result[ch] = new byte[numFullWaves * fullWaveSampleCount + 1];

                //Defaults to "use compression" since we can't know if waveBytes is compressed or not
                result[ch][result[ch].Length - 1] = 1;
            }

            int i = 0;
            int srcPos = 0;
            int dstPos = 0;
            for (; i < periods.Count; i++)
            {
                // Only negative periods hold sample data; other periods are skipped without moving
                // either position.
                if (periods[i] < 0)
                {
                    // We have a full wave sample
                    for (var ch = 0; ch < numChannels; ch++)
                    {
                        // The source is period-major with channels inside. For example, with 2
                        // channels and full waves at periods 0 and 2, the source [p0c0, p0c1,
                        // p2c0, p2c1] becomes [p0c0, p2c0, marker] for channel 0.
                        Array.Copy(waveBytes, srcPos, result[ch], dstPos, fullWaveSampleCount);
                        srcPos += fullWaveSampleCount;
                    }
                    dstPos += fullWaveSampleCount;
                }
            }

            for (var ch = 0; ch < numChannels; ch++)
            {
                // Each channel's blob, including its marker byte, is recompressed separately.
                result[ch] = ZlibStream.CompressBuffer(result[ch], CompressionLevel.Optimal);
            }


            return result;
        }

        public static void WriteHeaderArray(TextWriter writer, string title, int number, string separator)
        {
            // Writes title_1 through title_number, each followed by the separator, so the last
            // name also ends with a separator.
            for (var i = 1; i <= number; i++)
            {
                writer.Write($"{title}_{i}{separator}");
            }
        }

        public static void WriteCycleCsvHeader(TextWriter writer, string separator, bool exportLocalTime)
        {
            writer.Write("TIMESTAMP_UTC");
            writer.Write(separator);
            writer.Write("MEASUREMENT_DATE_UTC");
            writer.Write(separator);
            if (exportLocalTime)
            {
                // The column name carries the local time zone's standard name and uses
                // TextWriter's format overload.
                writer.Write("MEASUREMENT_DATE_({0})", TimeZoneInfo.Local.StandardName);
                writer.Write(separator);
            }
            writer.Write("METER_POINT_ID");
            writer.Write(separator);
            writer.Write("SEG_ID");
            writer.Write(separator);

            // The header line ends with the separator written after IRMS_4.
            WriteHeaderArray(writer, "VRMS", 4, separator);
            WriteHeaderArray(writer, "IRMS", 4, separator);

            writer.WriteLine();
        }

        public byte[][] GetVEncodedChannelCycles(int rowNum)
        {
            return GetEncodedChannelCycles(rowNum, VCycles[rowNum]);
        }

        public byte[][] GetIEncodedChannelCycles(int rowNum)
        {
            return GetEncodedChannelCycles(rowNum, ICycles[rowNum]);
        }

        private byte[][] GetEncodedChannelCycles(int index, byte[] cycleArray)
        {
            if (cycleArray == null)
                return null;

            var numChannels = NumChannels[index];
            var numCycles = NumCycles[index];
            var numPackets = NumPackets[index];

            // The decompressed data is channel-major, with each channel taking 2 × numPackets ×
            // numCycles bytes.
            var result = ZlibStream.UncompressBuffer(cycleArray);


            var cycles = new byte[numChannels][];

            for (var ch = 0; ch < numChannels; ch++)
            {
                cycles[ch] = new byte[numPackets * numCycles * 2];

                // For example, with 3 packets and 20 cycles, channel 1 starts at byte 120 and its
                // packets are copied to bytes 0–119 of its own array.
                var chOffset = 2 * ch * numPackets * numCycles;

                for (var i = 0; i < numPackets; i++)
                {
                    var srcOffset = chOffset + 2 * (i * numCycles);
                    var dstOffset = 2 * numCycles * i;
                    Array.Copy(result, srcOffset, cycles[ch], dstOffset, numCycles * 2);
                }

                // Each channel's cycle data is recompressed on its own and replaces the
                // uncompressed copy.
                cycles[ch] = ZlibStream.CompressBuffer(cycles[ch], CompressionLevel.Optimal);
            }
            return cycles;
        }

        public static int GetChannelCyclePoints(List<GraphPoint> data, byte[] cycleArray, float scaleFactor, int numPackets, int cyclesPerPacket, List<int> periods, DateTime endTimestamp)
        {
            if (cycleArray == null) return 0;
            var cycleBytes = ZlibStream.UncompressBuffer(cycleArray);

            // The start time is taken from the sum of all periods, while only the first numPackets
            // periods are walked, so the periods list needs at least numPackets entries.
            long graphPointTimestamp = endTimestamp.Ticks - (periods.Sum(x => Math.Abs(x)) * 10);

            var cycleBytesPtr = 0;

            for (int j = 0; j < numPackets; j++)
            {
                // Each packet lasts |period|×10 ticks, and its points fall at the end of each
                // equal cycle slice. For example, 20000 ticks over 10 cycles puts points at 2000,
                // 4000, and so on up to 20000 after the packet start.
                int length = Math.Abs(periods[j]) * 10;
                var interval = (double)length / cyclesPerPacket;

                var timeOffset = 1.0;
                for (int i = 0; i < cyclesPerPacket; i++)
                {
                    var graphPointTimestampWithOffset = graphPointTimestamp + (long)(timeOffset * interval);
                    // Values are read in sequence as int16 through every packet, so the blob holds
                    // numPackets × cyclesPerPacket values for this channel.
                    data.Add(new GraphPoint(graphPointTimestampWithOffset, scaleFactor * BitConverter.ToInt16(cycleBytes, cycleBytesPtr)));
                    timeOffset++;
                    cycleBytesPtr += 2;
                }

                graphPointTimestamp += length;
            }

            return numPackets * cyclesPerPacket;
        }
    }
}
