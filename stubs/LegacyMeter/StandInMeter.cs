// Stand-in for a legacy ProVo / VECTO meter: the state both instrument types keep (passwords, voltages, clock, memory ring) and what it records.
using System;
using System.IO;
using System.Linq;
using ElreLin.Util;

namespace LegacyMeter
{
    /// <summary>
    /// State shared by both stand-in meters. Payloads use the ElreLin byte layout (little-endian, UTF-8 strings).
    /// </summary>
    public abstract class StandInMeter
    {
        /// <summary>Security levels answered for a password: 0 Administration .. 3 View; 4 means none.</summary>
        public const byte NoAccess = 4;

        /// <summary>How long before the program started the meter was configured; it has recorded since then.</summary>
        public static readonly TimeSpan RecordedBeforeStart = TimeSpan.FromMinutes(30);

        /// <summary>The dip the meter records halfway into that time: down to this share of the measured voltage ...</summary>
        protected const double DipDepth = 0.7;

        /// <summary>... for this many half cycles.</summary>
        protected const int DipHalfCycles = 8;

        private DateTime _lastTrend;
        private DateTime? _dipAt;
        private DateTime _configurationDate;

        protected StandInMeter(ushort instrumentNumber, int memoryLocations)
        {
            InstrumentNumber = instrumentNumber;
            Memory = new ushort[memoryLocations];
            ConfigurationDate = new DateTime(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc) - RecordedBeforeStart;
        }

        public ushort InstrumentNumber { get; }

        /// <summary>Password per security level, index 0 (Administration) to 3 (View).</summary>
        public string[] Passwords { get; } = { "admin", "configure", "retrieve", "view" };

        /// <summary>RMS voltage measured on each channel.</summary>
        public double[] VoltsRms { get; } = { 230.0, 231.0, 229.0 };

        /// <summary>Volts per ADC count on each channel.</summary>
        public double AdcGain { get; set; } = 0.1;

        /// <summary>How far the meter's clock runs ahead of UTC; moved by clock-adjust requests.</summary>
        public TimeSpan ClockOffset { get; set; }

        /// <summary>
        /// Date of the last configuration, from which the meter counts its seconds. A new date clears the memory ring, as
        /// the meter resets its memory when configured: it records afresh from that date (the dip a quarter of an hour on).
        /// </summary>
        public DateTime ConfigurationDate
        {
            get { return _configurationDate; }
            set
            {
                lock (this)
                {
                    if (value == _configurationDate) return;
                    _configurationDate = _lastTrend = value;
                    _dipAt = value + TimeSpan.FromTicks(RecordedBeforeStart.Ticks / 2);
                    Array.Clear(Memory, 0, Memory.Length);
                    MemoryNextWriteIndex = MemoryWrapCount = 0;
                }
            }
        }

        public ushort[] Memory { get; }
        public int MemoryNextWriteIndex { get; private set; }
        public int MemoryWrapCount { get; private set; }

        /// <summary>
        /// Records memory words (bit 15 record start, bits 12-14 recorder or slot, bits 0-11 value) into the ring.
        /// </summary>
        public void AppendMemory(params ushort[] words)
        {
            lock (this)
            {
                foreach (var w in words)
                {
                    Memory[MemoryNextWriteIndex++] = w;
                    if (MemoryNextWriteIndex == Memory.Length)
                    {
                        MemoryNextWriteIndex = 0;
                        MemoryWrapCount++;
                    }
                }
            }
        }

        /// <summary>Encodes one memory word.</summary>
        public static ushort Word(int recorder, int value, bool recordStart = false)
        {
            return (ushort)((recordStart ? 0x8000 : 0) | (recorder & 7) << 12 | (value & 0xFFF));
        }

        /// <summary>Seconds the meter's clock has counted since the configuration date.</summary>
        protected int SecondsSinceConfiguration()
        {
            return (int)(Now - ConfigurationDate).TotalSeconds;
        }

        /// <summary>The meter's clock.</summary>
        protected DateTime Now => DateTime.UtcNow + ClockOffset;

        /// <summary>The configured trend period.</summary>
        public abstract TimeSpan TrendPeriod { get; }

        /// <summary>
        /// Records into the memory ring, in time order, what fell due on the meter's clock since the last call: a trend
        /// record at each trend period after the configuration date, and the dip. Called before every request is answered,
        /// so the ring holds what a meter recording all along holds (from the start: the trends and the dip of
        /// <see cref="RecordedBeforeStart"/>).
        /// </summary>
        public void Record()
        {
            lock (this)
            {
                if (_lastTrend < ConfigurationDate) _lastTrend = ConfigurationDate;
                for (var now = Now; ; )
                {
                    var nextTrend = _lastTrend + TrendPeriod;
                    if (_dipAt <= nextTrend && _dipAt <= now)
                    {
                        RecordDip(_dipAt.Value);
                        _dipAt = null;
                    }
                    else if (nextTrend <= now)
                        RecordTrend(_lastTrend = nextTrend);
                    else
                        return;
                }
            }
        }

        /// <summary>Records the trend of the period ending at the given time (meter clock).</summary>
        protected abstract void RecordTrend(DateTime at);

        /// <summary>Records a dip starting at the given time (meter clock).</summary>
        protected abstract void RecordDip(DateTime at);

        /// <summary>Voltage unbalance in 0.1 %: the largest deviation from the mean of the measured voltages.</summary>
        protected int Unbalance()
        {
            return (int)Math.Round(1000 * VoltsRms.Max(v => Math.Abs(v - VoltsRms.Average())) / VoltsRms.Average());
        }

        /// <summary>Seconds since the configuration date and half cycles past the second, of a time on the meter's clock.</summary>
        protected void Since(DateTime at, int hz, out long seconds, out int halfCycles)
        {
            var ticks = (at - ConfigurationDate).Ticks;
            seconds = ticks / TimeSpan.TicksPerSecond;
            halfCycles = (int)(ticks % TimeSpan.TicksPerSecond * 2 * hz / TimeSpan.TicksPerSecond);
        }

        protected int Adc(int channel, double volts)
        {
            return (int)Math.Round(volts / AdcGain);
        }

        /// <summary>Answers a request; null means no answer.</summary>
        public abstract byte[] Answer(byte msgTypeId, BinaryReader request);

        protected byte SecurityLevel(BinaryReader request)
        {
            var password = request.ReadNullTerminatedString(16);
            for (byte level = 0; level < Passwords.Length; level++)
                if (Passwords[level] == password) return level;
            return NoAccess;
        }

        protected bool SetPassword(BinaryReader request)
        {
            var level = request.ReadByte();
            var current = request.ReadNullTerminatedString(16);
            var next = request.ReadNullTerminatedString(16);
            if (level >= Passwords.Length || Passwords[level] != current)
                return false;
            Passwords[level] = next;
            return true;
        }

        protected static byte[] Bytes(int length, Action<BinaryWriter> write)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            write(w);
            var result = new byte[Math.Max(length, (int)ms.Length)];
            Array.Copy(ms.ToArray(), result, ms.Length);
            return result;
        }
    }
}
