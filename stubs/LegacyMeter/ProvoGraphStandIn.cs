// Stand-in for a legacy ProVo (ProvoGraph) meter: answers the ProvoGraph messages from the state it keeps.
using System;
using System.IO;
using System.Linq;
using ElreLin.Util;

namespace LegacyMeter
{
    public class ProvoGraphStandIn : StandInMeter
    {
        public const byte InstrumentType = 104;
        private const int MaxSectionLocations = 120;

        private DateTime _trendNext;
        private DateTime _timedRecordingStart;

        public ProvoGraphStandIn(ushort instrumentNumber) : base(instrumentNumber, 32768)
        {
            ScratchArea = Bytes(240, w =>
            {
                w.WriteDaysSince1900Utc(ConfigurationDate);
                for (int i = 0; i < 3; i++) w.WriteInt16((short)Adc(i, 230.0));
                for (int i = 0; i < 3; i++) w.WriteSingle(230.0f);
                foreach (var s in new[] { "Stand-in ProVo", "standin.cfg", "Feeder 1", "Operator", "Client" })
                    w.WriteByteLengthPrefixedPackedString(s, 21);
                w.WriteByteLengthPrefixedPackedString("Loopback stand-in meter", 108);
            });
            SystemConfiguration = Bytes(28, w =>
            {
                w.WriteByte(17);    // firmware 1.7
                w.WriteByte(50);    // Hz
                w.WriteBoolean(true);   // cyclic buffer
                w.WriteBoolean(true);   // trend enabled
                for (int i = 0; i < 3; i++) w.WriteInt16((short)Adc(i, 253.0));   // surge threshold
                for (int i = 0; i < 3; i++) w.WriteInt16((short)Adc(i, 207.0));   // sag threshold
                w.WriteInt16(600);      // trend period (s)
                w.WriteInt32(0);
                w.WriteBoolean(false);  // star three-wire
                w.WriteBoolean(true);   // dip/surge enabled
                w.WriteBoolean(false);  // neutral (single phase)
                w.WriteUInt16(270);     // analog full scale
                w.WriteBoolean(false);  // time from frequency
            });
        }

        /// <summary>The 240-byte scratch area (configuration date, declared voltages, names).</summary>
        public byte[] ScratchArea { get; private set; }

        /// <summary>The 28-byte system configuration.</summary>
        public byte[] SystemConfiguration { get; private set; }

        public bool TimedRecording { get; private set; }

        public override TimeSpan TrendPeriod => TimeSpan.FromSeconds(BitConverter.ToInt16(SystemConfiguration, 16));

        /// <summary>
        /// Trend recorder (3): a record starts with its date; each trend period adds the three voltages and, on firmware
        /// 1.7 and later in star, the unbalance. A new configuration or trend period starts a new record.
        /// </summary>
        protected override void RecordTrend(DateTime at)
        {
            if (SystemConfiguration[3] == 0) return;
            var values = VoltsRms.Select((v, i) => Adc(i, v)).ToList();
            if (SystemConfiguration[0] >= 17 && SystemConfiguration[22] == 0 && SystemConfiguration[24] == 0)
                values.Add(Unbalance());
            AppendMemory((at == _trendNext ? new ushort[0] : Date(3, at)).Concat(values.Select(v => Word(3, v))).ToArray());
            _trendNext = at + TrendPeriod;
        }

        /// <summary>Dip/surge recorder of channel 1 (0): start date, pre, min and max RMS, duration in half cycles, end date.</summary>
        protected override void RecordDip(DateTime at)
        {
            if (SystemConfiguration[23] == 0) return;
            var values = new[] { Adc(0, VoltsRms[0]), Adc(0, VoltsRms[0] * DipDepth), Adc(0, VoltsRms[0]), DipHalfCycles };
            AppendMemory(Date(0, at).Concat(values.Select(v => Word(0, v)))
                .Concat(Date(0, at.AddTicks(TimeSpan.TicksPerSecond * DipHalfCycles / (2 * SystemConfiguration[1])), false)).ToArray());
        }

        /// <summary>Detail trend recorder (4): a timed recording's start date, then the three voltages of each half cycle it lasted.</summary>
        private void RecordTimed(DateTime end)
        {
            var halfCycles = (int)((end - _timedRecordingStart).Ticks * 2 * SystemConfiguration[1] / TimeSpan.TicksPerSecond);
            AppendMemory(Date(4, _timedRecordingStart).Concat(Enumerable.Range(0, 3 * halfCycles).Select(k => Word(4, Adc(k % 3, VoltsRms[k % 3])))).ToArray());
        }

        /// <summary>Three date words: seconds since the configuration date in 12 + 12 + 4 bits (bits 8-11 of the third), half cycles in bits 0-7.</summary>
        private ushort[] Date(int recorder, DateTime at, bool recordStart = true)
        {
            Since(at, SystemConfiguration[1], out var s, out var halfCycles);
            return new[] { Word(recorder, (int)s, recordStart), Word(recorder, (int)(s >> 12)), Word(recorder, (int)(s >> 16 & 0xF00) | halfCycles) };
        }

        public override byte[] Answer(byte msgTypeId, BinaryReader request)
        {
            switch (msgTypeId)
            {
                case 0x46: return new[] { SecurityLevel(request) };
                case 0x47: return new[] { (byte)(SetPassword(request) ? 1 : 0) };
                case 0x00: return new byte[] { 3, 12, 1, 0, 0 };   // hardware, U1 code, Xilinx OK, Xilinx status, U2 reset
                case 0x3F:
                    return Bytes(102, w =>
                    {
                        foreach (sbyte offset in new sbyte[] { 1, -2, 0 }) w.Write(offset);
                        w.WriteBoolean(true);
                        for (int i = 0; i < 3; i++) w.Write(AdcGain);
                        w.WriteBytes(new byte[24]);
                        w.WriteByteLengthPrefixedPackedString("Calibrator", 21);
                        w.WriteByteLengthPrefixedPackedString("Lab", 21);
                        w.WriteDaysSince1900Utc(new DateTime(2010, 5, 4, 12, 0, 0, DateTimeKind.Utc));
                    });
                case 0x41: return ScratchArea;
                case 0x42:
                    ScratchArea = Bytes(240, w => w.WriteBytes(request.ReadBytes(240)));
                    ConfigurationDate = new BinaryReader(new MemoryStream(ScratchArea)).ReadDaysSince1900Utc();
                    _trendNext = default(DateTime);   // the next trend starts a record
                    return new byte[] { 1 };
                case 0x3E: return SystemConfiguration;
                case 0x3D:
                    SystemConfiguration = Bytes(28, w => w.WriteBytes(request.ReadBytes(28)));
                    return new byte[] { 1 };
                case 0x3C:
                    return Bytes(34, w =>
                    {
                        for (int i = 0; i < 3; i++) w.WriteInt16((short)Adc(i, VoltsRms[i]));
                        w.WriteUInt16((ushort)Memory.Length);
                        w.WriteUInt16((ushort)MemoryNextWriteIndex);
                        w.WriteUInt16((ushort)MemoryWrapCount);
                        w.WriteBoolean(MemoryWrapCount > 0);
                        w.WriteInt32(SecondsSinceConfiguration());
                        w.WriteBoolean(TimedRecording);
                        w.WriteUInt16(0);
                        w.WriteUInt16(0);
                        w.WriteUInt16(10000);   // last half cycle (µs)
                        w.WriteInt32(0);
                        w.WriteUInt16(20000);   // cycle period (µs)
                        w.WriteInt16((short)Adc(0, VoltsRms[0] * Math.Sqrt(2)));
                        w.WriteInt16((short)Adc(1, VoltsRms[1] * Math.Sqrt(2)));
                    });
                case 0x43:
                    {
                        int index = request.ReadInt16();
                        int n = Math.Max(0, Math.Min(MaxSectionLocations, Memory.Length - index));
                        return Bytes(0, w =>
                        {
                            w.WriteInt16((short)index);
                            w.WriteInt16((short)(index + n - 1));
                            w.WriteInt16((short)MemoryNextWriteIndex);
                            w.WriteInt16((short)MemoryWrapCount);
                            for (int i = 0; i < n; i++) w.WriteUInt16(Memory[index + i]);
                        });
                    }
                case 0x44:
                    {
                        var start = request.ReadBoolean();
                        if (start && !TimedRecording) _timedRecordingStart = Now;
                        if (!start && TimedRecording) RecordTimed(Now);
                        TimedRecording = start;
                        return new byte[] { 1 };
                    }
                case 0x45:
                    ClockOffset += TimeSpan.FromSeconds(request.ReadInt32());
                    return new byte[] { 1 };
                default:
                    return null;
            }
        }
    }
}
