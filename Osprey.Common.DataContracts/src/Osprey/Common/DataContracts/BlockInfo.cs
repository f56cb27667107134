/*
 * Decodes a compact block blob into a BlockInfo snapshot holding an RMS row, harmonics, optional
 * phase angles and digital I/O, the waveform and some meter context. BlockInfoBlob holds the raw
 * Data and Wave bytes. ToBlockInfo reads Data in one pass: the RMS row first, then harmonics, then
 * any trailing sections. Each decoder must therefore consume exactly its own bytes, or the later
 * sections will not line up. The RMS row's Timestamp cell is passed to the harmonics decoder and
 * is used to place the waveform in time. The DecoderSet overload only picks the BlockRms and
 * HarmRms decoders and delegates.
 */
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class BlockInfo
    {
        [DataMember]
        public bool IsCurrentMeter { get; set; }

        [DataMember]
        public TableData Rms { get; set; }

        [DataMember]
        public HarmonicsDataTransfer Harmonics { get; set; }

        [DataMember]
        public Waveform Wave { get; set; }

        [DataMember]
        public float DeclaredVoltage { get; set; }

        [DataMember]
        public MeterPointTopologyEnum Topology { get; set; }

        [DataMember]
        public TriggeredMonitor[] EventsInProgress { get; set; }

        /// <summary>
        /// Frequency supply in Hertz
        /// </summary>
        [DataMember]
        public double Frequency { get; set; }

        [DataMember]
        public HarmonicsAngles Angles { get; set; }

        /// <summary>
        /// Stays 0 when the blob has no trailing byte for it.
        /// </summary>
        [DataMember]
        public byte DigitalIO { get; set; }
    }

    [Serializable]
    [DataContract]
    public class BlockInfoBlob
    { 
        [DataMember]
        public string DecoderSetKey { get; set; }

        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public byte[] Wave { get; set; }

        [DataMember]
        public int WaveformFormat { get; set; }

        [DataMember]
        public TriggeredMonitor[] EventsInProgress { get; set; }

        public BlockInfo ToBlockInfo(MeterConfig meterconfig, DecoderSet decoderSet)
        {
            return ToBlockInfo(meterconfig, decoderSet[BlobDecoderTypes.BlockRms], decoderSet[BlobDecoderTypes.HarmRms]);
        }

        public BlockInfo ToBlockInfo(MeterConfig meterconfig, BlobDecoder rmsBlobDecoder, BlobDecoder harmonicsBlobDecoder)
        {
            // Built once from the meter config and shared by the RMS, harmonics, waveform and
            // declared-voltage conversions below.
            var scaleFactors = meterconfig.CreateScaleFactors();

            var retVal = new BlockInfo();
            using (var reader = new BinaryReader(new MemoryStream(Data)))
            {
                // A one-row table; the RMS decoder fills row 0 from the start of Data.
                retVal.Rms = TableDataHandler.Create(1, rmsBlobDecoder);
                rmsBlobDecoder.Decode(reader, retVal.Rms, 0, scaleFactors, meterconfig.IsCurrentMeter);
                // The decoded RMS timestamp is converted once here and then drives both the
                // harmonics timestamp and the waveform start time.
                var timeStamp = DuoData.ConvertTimestamp(retVal.Rms.GetCellValue<long>("Timestamp", 0));
                retVal.Harmonics = harmonicsBlobDecoder.DecodeHarmonics(reader, null, scaleFactors, meterconfig.IsCurrentMeter, false, timeStamp, meterconfig.MeterPointID);
                retVal.Harmonics.CreateColumnFieldLookup(harmonicsBlobDecoder);
                // Angles and the digital I/O byte are optional trailing sections. Each is read
                // only if bytes remain, and any exception while reading them is swallowed, so the
                // rest of the block is still returned with the unread fields at their defaults.
                try
                {
                    if (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        retVal.Angles = HarmonicsAngles.CreateFromBinary(reader, null, meterconfig.IsCurrentMeter);
                    }
                    if (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        retVal.DigitalIO = reader.ReadByte();
                    }
                }
                catch { }
                retVal.IsCurrentMeter = meterconfig.IsCurrentMeter;
                retVal.Wave = Waveform.FromBinary(Wave, meterconfig.IsCurrentMeter, scaleFactors, WaveformFormat);
                // The block timestamp is treated as the end of the waveform, so the start time
                // steps back SampleCount sample intervals. For example, 1000 samples at 2000 ticks
                // each puts the start 2,000,000 ticks (0.2 s) before the timestamp.
                retVal.Wave.StartTime = timeStamp.AddTicks((long)(-retVal.Wave.DuoInterSampleTicks * retVal.Wave.SampleCount));
                // Uses the first declared voltage float when present; otherwise it converts the
                // first raw declared value through the scale factors.
                retVal.DeclaredVoltage = meterconfig.DeclaredVoltageFloats == null ?
                    scaleFactors.DigitalToVoltage(meterconfig.DeclaredVoltage[0], 0) : meterconfig.DeclaredVoltageFloats[0];
                retVal.Frequency = meterconfig.SupplyFrequencyDouble;
                retVal.Topology = meterconfig.Topology;
                retVal.EventsInProgress = EventsInProgress;
                return retVal;
            }
        }

        /// <summary>
        /// Takes the meter values directly instead of a MeterConfig. Unlike that overload, it reads
        /// no angles or digital I/O and does not set Wave.StartTime. It also always converts
        /// declaredVoltage through the scale factors, so the value passed in is treated as a raw
        /// digital value.
        /// </summary>
        public BlockInfo ToBlockInfo(int meterpointId, ScaleFactors scaleFactors, bool isCurrentMeter, float declaredVoltage, MeterPointTopologyEnum topology, double supplyFrequency, BlobDecoder rmsBlobDecoder, BlobDecoder harmonicsBlobDecoder)
        {
            using (var reader = new BinaryReader(new MemoryStream(Data)))
            {
                var retVal = new BlockInfo();
                retVal.Rms = TableDataHandler.Create(1, rmsBlobDecoder);
                rmsBlobDecoder.Decode(reader, retVal.Rms, 0, scaleFactors, isCurrentMeter);
                var timeStamp = DuoData.ConvertTimestamp(retVal.Rms.GetCellValue<long>("Timestamp", 0));
                retVal.Harmonics = harmonicsBlobDecoder.DecodeHarmonics(reader, null, scaleFactors, isCurrentMeter, false, timeStamp, meterpointId);
                retVal.Harmonics.CreateColumnFieldLookup(harmonicsBlobDecoder);
                retVal.IsCurrentMeter = isCurrentMeter;
                retVal.Wave = Waveform.FromBinary(Wave, isCurrentMeter, scaleFactors, WaveformFormat);
                retVal.DeclaredVoltage = scaleFactors.DigitalToVoltage(declaredVoltage, 0);
                retVal.Frequency = supplyFrequency;
                retVal.Topology = topology;
                retVal.EventsInProgress = EventsInProgress;
                return retVal;
            }
        }
    }
}
