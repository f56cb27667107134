// Stand-in for a legacy VECTO (VectoGraph) meter: answers the VectoGraph messages from the state it keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElreLin.Util;

namespace LegacyMeter
{
    public class VectoGraphStandIn : StandInMeter
    {
        public const byte InstrumentType = 102;
        private const int MaxSectionLocations = 116;
        private const double ImpulseGain = 0.5;
        private static readonly double Sqrt2 = Math.Sqrt(2);

        /// <summary>Setup payloads per virtual recorder id (2 System .. 7 Relay), kept as written.</summary>
        private readonly Dictionary<byte, byte[]> _setups = new Dictionary<byte, byte[]>();
        private short[][] _latchedWaveforms;

        public VectoGraphStandIn(ushort instrumentNumber) : base(instrumentNumber, 2048)
        {
            Slots = new byte[] { 8, 2, 3, 4, 5, 6, 7, 0, 0 };
            _setups[2] = Bytes(89, w =>
            {
                w.WriteByte(2);
                w.WriteBoolean(true);   // single phase
                w.WriteBoolean(true);   // cyclic buffer
                w.WriteBoolean(false);
                for (int i = 0; i < 3; i++) w.WriteBoolean(true);   // channels on
                w.WriteInt32(50);       // Hz
                w.WriteInt32(600);      // trend period (s)
                for (int i = 0; i < 3; i++) w.WriteInt32(Adc(i, 253.0));
                for (int i = 0; i < 3; i++) w.WriteInt32(Adc(i, 207.0));
                w.WriteInt32(60);       // trend discard duration (s)
                for (int h = 2; h < 26; h++) w.WriteBoolean(true);
                w.WriteBoolean(false);
                w.WriteBoolean(false);  // time from frequency
                w.WriteSingle(1.0f);    // VT ratio
                w.WriteUnixDateTimeUtc(ConfigurationDate);
                for (int i = 0; i < 3; i++) w.WriteInt32(Adc(i, 230.0));
            });
            _setups[3] = Bytes(59, w =>
            {
                w.WriteByte(3);
                w.WriteBoolean(false);
                w.WriteBoolean(true);
                w.WriteInt32(100);      // profile duration (half cycles)
                w.WriteInt32(Adc(0, 1.0));
                foreach (var volts in new[] { 253.0, 207.0, 241.5, 218.5 })
                    for (int i = 0; i < 3; i++) w.WriteInt32(Adc(i, volts));
            });
            _setups[4] = Bytes(50, w =>
            {
                w.WriteByte(4);
                w.WriteBoolean(true);
                w.WriteInt32(100);
                w.WriteInt32(1);
                w.WriteInt32(1);
                foreach (var volts in new[] { 253.0, 207.0 })
                    for (int i = 0; i < 3; i++) w.WriteInt32(Adc(i, volts));
                for (int i = 0; i < 3; i++) w.WriteInt32(50);   // 5.0 degrees
            });
            _setups[5] = Bytes(13, w =>
            {
                w.WriteByte(5);
                for (int i = 0; i < 3; i++) w.WriteInt32((int)Math.Round(2 * 230.0 * Sqrt2 / ImpulseGain));
            });
            _setups[6] = new byte[] { 6, 1, 1, 1, 1, 1 };
            _setups[7] = Bytes(27, w =>
            {
                w.WriteByte(7);
                for (int r = 0; r < 2; r++)
                {
                    w.WriteBoolean(true); w.WriteBoolean(false); w.WriteBoolean(false); w.WriteBoolean(false);
                    w.WriteUInt16(80);  // THD 8.0 %
                    w.WriteUInt16(20);  // unbalance 2.0 %
                    w.WriteBoolean(false);
                    w.WriteUInt16((ushort)Adc(0, 207.0));
                    w.WriteUInt16((ushort)Adc(0, 253.0));
                }
            });
            ScratchArea = new byte[600];
            var sw = new BinaryWriter(new MemoryStream(ScratchArea));
            sw.BaseStream.Position = 20;
            sw.WriteUInt16(0xFFFF);     // format 2
            sw.WriteInt32(400);         // voltage level
            sw.BaseStream.Position = 50;
            sw.WriteByteLengthPrefixedString("Stand-in VECTO");
            sw.WriteByteLengthPrefixedString("Loopback stand-in meter");
            sw.WriteByte(1);
            sw.WriteByteLengthPrefixedString("Substation");
            sw.WriteByteLengthPrefixedString("Local");
        }

        /// <summary>VR slot table: count, then the recorder id in each of the 8 slots (0 = empty).</summary>
        public byte[] Slots { get; private set; }

        public byte[] ScratchArea { get; }

        public bool Halted { get; private set; }

        public override TimeSpan TrendPeriod => TimeSpan.FromSeconds(BitConverter.ToInt32(_setups[2], 11));

        /// <summary>
        /// Trend recorder (6), one record per trend period: its date, then what the trend setup enables: RMS, THD, unbalance,
        /// fundamentals and each enabled harmonic on three channels (the meter measures sine waves: no THD, no harmonics).
        /// </summary>
        protected override void RecordTrend(DateTime at)
        {
            var rms = VoltsRms.Select((v, i) => Adc(i, v)).ToArray();
            var trend = _setups[6];
            var values = (trend[1] != 0 ? rms : new int[0]).Concat(new int[trend[4] != 0 ? 3 : 0]).Concat(trend[5] != 0 ? new[] { Unbalance() } : new int[0])
                .Concat(trend[2] != 0 ? rms : new int[0]).Concat(new int[trend[3] != 0 ? 3 * _setups[2].Skip(43).Take(24).Count(on => on != 0) : 0]);
            Append(6, at, values.ToArray());
        }

        /// <summary>
        /// Dip/surge recorder (3): start date, the half-cycle voltage profiles (one before the dip, one per half cycle of
        /// it), the complete flag, minimum and maximum RMS per channel, duration in half cycles, end date.
        /// </summary>
        protected override void RecordDip(DateTime at)
        {
            var pre = VoltsRms.Select((v, i) => Adc(i, v)).ToArray();
            var dip = VoltsRms.Select((v, i) => Adc(i, v * DipDepth)).ToArray();
            var end = at.AddTicks(TimeSpan.TicksPerSecond * DipHalfCycles / (2 * Hz));
            Append(3, at, pre.Concat(Enumerable.Repeat(dip, DipHalfCycles).SelectMany(d => d)).Concat(new[] { 0xFFE }).Concat(dip).Concat(pre).Concat(new[] { DipHalfCycles }).Concat(Date(end)).ToArray());
        }

        private int Hz => BitConverter.ToInt32(_setups[2], 7);

        /// <summary>Appends a record of a recorder in its VR slot (none when it has no slot or the meter is halted).</summary>
        private void Append(byte recorder, DateTime at, int[] values)
        {
            var slot = Array.IndexOf(Slots, recorder, 1) - 1;
            if (slot >= 0 && !Halted)
                AppendMemory(Date(at).Concat(values).Select((v, k) => Word(slot, v, k == 0)).ToArray());
        }

        /// <summary>Three date values: half cycles past the second in bits 0-7 and seconds since the configuration date in bits 8-11, then 12 + 12 bits.</summary>
        private int[] Date(DateTime at)
        {
            Since(at, Hz, out var s, out var halfCycles);
            return new[] { (int)(s & 0xF) << 8 | halfCycles, (int)(s >> 4), (int)(s >> 16) };
        }

        public override byte[] Answer(byte msgTypeId, BinaryReader request)
        {
            switch (msgTypeId)
            {
                case 44: return new[] { SecurityLevel(request) };
                case 45: return new[] { (byte)(SetPassword(request) ? 1 : 0) };
                case 0: return new byte[] { 4, 2, 31, 0 };   // hardware, OS, software, features
                case 52: return Bytes(5, w => { w.WriteSingle(3.25f); w.WriteBoolean(true); });
                case 24:
                    return Bytes(99, w =>
                    {
                        w.WriteBoolean(true);
                        for (int i = 0; i < 6; i++) w.WriteInt32(0);
                        w.Write((new DateTime(2012, 3, 4, 10, 0, 0, DateTimeKind.Utc) - DateTime.MinValue).TotalDays);
                        for (int i = 0; i < 3; i++) w.WriteSingle((float)AdcGain);
                        for (int i = 0; i < 3; i++) w.WriteSingle((float)ImpulseGain);
                        w.WriteByteLengthPrefixedPackedString("Calibrator", 21);
                        w.WriteByteLengthPrefixedPackedString("Lab", 21);
                    });
                case 21: return Slots;
                case 31:
                    Slots = request.ReadBytes(9);
                    return new byte[] { 1 };
                case 22:
                    {
                        byte[] setup;
                        return _setups.TryGetValue(request.ReadByte(), out setup) ? setup : null;
                    }
                case 32:
                    {
                        var setup = request.ReadBytes(89);
                        _setups[setup[0]] = setup;
                        if (setup[0] == 2)
                            ConfigurationDate = new BinaryReader(new MemoryStream(setup, 73, 4)).ReadUnixDateTimeUtc();
                        return new byte[] { setup[0], 1 };
                    }
                case 23:
                    {
                        int start = request.ReadInt32();
                        byte n = request.ReadByte();
                        if (start + n > ScratchArea.Length) return new byte[] { 0, 0, 0, 0, 0, 0 };
                        return Bytes(0, w => { w.WriteBoolean(true); w.WriteInt32(start); w.WriteByte(n); w.Write(ScratchArea, start, n); });
                    }
                case 33:
                    {
                        request.ReadBoolean();
                        int start = request.ReadInt32();
                        byte n = request.ReadByte();
                        request.ReadBytes(n).CopyTo(ScratchArea, start);
                        return Bytes(0, w => { w.WriteInt32(start); w.WriteByte(n); });
                    }
                case 30:
                    Halted = request.ReadBoolean();
                    return new[] { (byte)(Halted ? 1 : 0) };
                case 43:
                    ClockOffset += TimeSpan.FromSeconds(request.ReadInt32());
                    return new byte[] { 1 };
                case 42:
                    return Bytes(165, w =>
                    {
                        for (int i = 0; i < 3; i++) w.WriteInt32((int)Math.Round(VoltsRms[i] * Sqrt2 / ImpulseGain));
                        for (int i = 0; i < 3; i++) w.WriteInt32(Adc(i, VoltsRms[i]));
                        for (int i = 0; i < 3; i++) w.WriteInt32(Adc(i, VoltsRms[i]));
                        foreach (var angle in new[] { 0, -1200, 1200 }) w.WriteInt32(angle);
                        w.WriteInt32(SecondsSinceConfiguration());
                        w.WriteInt32(MemoryNextWriteIndex);
                        w.WriteInt32(Memory.Length);
                        w.WriteInt32(MemoryWrapCount);
                        w.WriteBoolean(false);
                        w.WriteBoolean(true);   // frequency locked
                        w.WriteBoolean(Halted);
                        w.WriteInt32(20000000); // cycle period (ns)
                        w.WriteSingle(0f);      // unbalance
                        for (int i = 0; i < 3; i++) w.WriteSingle(0f);   // THD
                    });
                case 40:
                    _latchedWaveforms = new short[3][];
                    for (int c = 0; c < 3; c++)
                    {
                        _latchedWaveforms[c] = new short[128];
                        for (int k = 0; k < 128; k++)
                            _latchedWaveforms[c][k] = (short)-Adc(c, VoltsRms[c] * Sqrt2 * Math.Sin(2 * Math.PI * k / 128 - c * 2 * Math.PI / 3));
                    }
                    return new byte[] { 1 };
                case 41:
                    {
                        byte segment = request.ReadByte();
                        if (_latchedWaveforms == null || segment > 5) return null;
                        return Bytes(0, w =>
                        {
                            w.WriteByte(segment);
                            w.WriteInt32(156250);   // sample period (ns): 20 ms / 128
                            for (int k = 0; k < 64; k++) w.WriteInt16(_latchedWaveforms[segment / 2][64 * (segment % 2) + k]);
                        });
                    }
                case 50:
                    {
                        int index = request.ReadInt32();
                        int n = Math.Max(0, Math.Min(MaxSectionLocations, Memory.Length - index));
                        return Bytes(0, w =>
                        {
                            w.WriteInt32(MemoryNextWriteIndex);
                            w.WriteInt32(MemoryWrapCount);
                            w.WriteInt32(0);
                            w.WriteInt32(index);
                            for (int i = 0; i < n; i++) w.WriteUInt16(Memory[index + i]);
                        });
                    }
                default:
                    return null;
            }
        }
    }
}
