// Stand-in for a legacy ProVo / VECTO meter: the state both instrument types keep (passwords, voltages, clock, memory ring).
using System;
using System.IO;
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

        protected StandInMeter(ushort instrumentNumber, int memoryLocations)
        {
            InstrumentNumber = instrumentNumber;
            Memory = new ushort[memoryLocations];
            ConfigurationDate = new DateTime(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc);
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

        /// <summary>Date of the last configuration, from which the meter counts its seconds.</summary>
        public DateTime ConfigurationDate { get; set; }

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
            return (int)(DateTime.UtcNow + ClockOffset - ConfigurationDate).TotalSeconds;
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
