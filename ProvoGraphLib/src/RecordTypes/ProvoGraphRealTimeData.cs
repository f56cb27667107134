using System;
using System.Text;

namespace ProvoGraphLib.RecordTypes
{
    /// <summary>
    /// A live snapshot of an instrument. It holds the state of its circular memory (next write
    /// index, size, wrap count and a full flag) and its latest measurements (time, lag, cycle
    /// period, frequency, unbalance and per-channel RMS). From the memory fields it derives high-
    /// and low-water marks that count locations ever written rather than array positions. Together
    /// with a download HWM, these drive where the next read starts and how many locations are left
    /// to fetch. Setters are internal, and the two RMS arrays are exposed directly for filling.
    /// </summary>
    public class ProvoGraphRealTimeData
    {
        /// <summary>
        /// Each memory location is two bytes; ProvoGraphDecoder also uses this to report bytes
        /// downloaded.
        /// </summary>
        public const int NoBytesPerMemoryLocation = 2;
        private static readonly double _sqrt2 = Math.Sqrt(2.0d);

        #region --- fields ---------

        private int _memoryNextWriteIndex;
        private int _memoryNoLocations;
        private int _memoryWrapCount;
        private bool _memoryFull;
        private DateTime _timestamp;
        private TimeSpan _timeLag;
        private bool _halfCycleTrendEnabled;
        private TimeSpan _cyclePeriod;
        private double _frequency;
        private double _VUnbalance;
        /// <summary>
        /// Readonly only fixes which array the field points to; the three elements can still be
        /// written through the VRms property.
        /// </summary>
        private readonly double[] _VRms = new double[3];
        private readonly double[] _VRmsPctDeclared = new double[3];
        #endregion

        #region --- functions ------

        public int MemoryNextWriteIndex
        {
            get
            {
                return _memoryNextWriteIndex;
            }
            internal set
            {
                this._memoryNextWriteIndex = value;
            }
        }

        public int MemoryNoLocations
        {
            get
            {
                return _memoryNoLocations;
            }
            internal set
            {
                this._memoryNoLocations = value;
            }
        }

        public int MemoryWrapCount
        {
            get
            {
                return _memoryWrapCount;
            }
            internal set
            {
                this._memoryWrapCount = value;
            }
        }

        public bool MemoryFull
        {
            get
            {
                return _memoryFull;
            }
            internal set
            {
                this._memoryFull = value;
            }
        }

        public long MemoryHwm
        {
            get
            {
                // Counts every location ever written, e.g. next index 100 in a 1000-location
                // memory wrapped 3 times gives 3100; the long cast keeps size times wraps from
                // overflowing int.
                return _memoryNextWriteIndex + ((long)_memoryNoLocations * _memoryWrapCount);
            }
        }

        public long MemoryLwm
        {
            get
            {
                // Oldest location still held: 3100 - 1000 gives 2100; before the first wrap, 100 -
                // 1000 is clamped to 0.
                return Math.Max(MemoryHwm - MemoryNoLocations, 0);
            }
        }

        public DateTime Timestamp
        {
            get
            {
                return this._timestamp;
            }
            internal set
            {
                this._timestamp = value;
            }
        }

        public TimeSpan TimeLag
        {
            get
            {
                return this._timeLag;
            }
            internal set
            {
                this._timeLag = value;
            }
        }

        public bool HalfCycleTrendEnabled
        {
            get
            {
                return this._halfCycleTrendEnabled;
            }
            internal set
            {
                this._halfCycleTrendEnabled = value;
            }
        }

        public TimeSpan CyclePeriod
        {
            get
            {
                return this._cyclePeriod;
            }
            internal set
            {
                this._cyclePeriod = value;
            }
        }

        public double Frequency
        {
            get
            {
                return this._frequency;
            }
            internal set
            {
                this._frequency = value;
            }
        }

        public double VUnbalance
        {
            get
            {
                return this._VUnbalance;
            }
            internal set
            {
                this._VUnbalance = value;
            }
        }

        public double[] VRms
        {
            get
            {
                // Returns the live array, not a copy, so writes through it change this snapshot.
                return this._VRms;
            }
        }

        public double[] VRmsPctDeclared
        {
            get
            {
                return this._VRmsPctDeclared;
            }
        }

        /// <summary>
        /// Calculates the memory index to read next from a high water mark.
        /// </summary>
        public int GetMemoryNextReadIndex(long hwm)
        {
            // Maps a running HWM onto a position in the circular memory, e.g. 2150 % 1000 gives
            // index 150; a memory size of 0 throws DivideByZeroException.
            return (int)(hwm % MemoryNoLocations);
        }

        /// <summary>
        /// return number of available Locations
        /// </summary>
        public int AvailableLocations(long hwm)
        {
            // Caps the backlog at the memory size because older locations have been overwritten:
            // for a download HWM of 1500 against MemoryHwm 3100, 1600 becomes 1000; a download HWM
            // past MemoryHwm gives a negative count.
            return Math.Min((int)(MemoryHwm - hwm), MemoryNoLocations);
        }

        /// <summary>
        /// return number of available bytes
        /// </summary>
        public int AvailableBytes(long hwm)
        {
            // For example, 1000 available locations give 2000 bytes.
            return AvailableLocations(hwm) * NoBytesPerMemoryLocation;
        }

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            strb.AppendLine(string.Format("MemoryNextWriteIndex  : {0}", MemoryNextWriteIndex));
            strb.AppendLine(string.Format("MemoryNoLocations     : {0}", MemoryNoLocations));
            strb.AppendLine(string.Format("MemoryWrapCount       : {0}", MemoryWrapCount));
            strb.AppendLine(string.Format("MemoryFull            : {0}", MemoryFull));
            strb.AppendLine(string.Format("MemoryHwm             : {0}", MemoryHwm));
            strb.AppendLine(string.Format("MemoryLwm             : {0}", MemoryLwm));
            // Unlike the record types, this timestamp is printed without fractional seconds.
            strb.AppendLine(string.Format("Timestamp             : {0}", Timestamp.ToString("yyyy-MM-dd HH:mm:ss")));
            strb.AppendLine(string.Format("TimeLag               : {0}", TimeLag));
            strb.AppendLine(string.Format("HalfCycleTrendEnabled : {0}", HalfCycleTrendEnabled));
            strb.AppendLine(string.Format("CyclePeriod           : {0}", CyclePeriod));
            strb.AppendLine(string.Format("Frequency             : {0}", Frequency));
            strb.AppendLine(string.Format("VUnbalance            : {0}", VUnbalance));
            strb.AppendLine(string.Format("VRms[0]               : {0}", VRms[0]));
            strb.AppendLine(string.Format("VRms[1]               : {0}", VRms[1]));
            strb.AppendLine(string.Format("VRms[2]               : {0}", VRms[2]));
            strb.AppendLine(string.Format("VRmsPctDeclared[0]    : {0}", VRmsPctDeclared[0]));
            strb.AppendLine(string.Format("VRmsPctDeclared[1]    : {0}", VRmsPctDeclared[1]));
            strb.AppendLine(string.Format("VRmsPctDeclared[2]    : {0}", VRmsPctDeclared[2]));

            return strb.ToString();
        }

        #endregion
    }
}
