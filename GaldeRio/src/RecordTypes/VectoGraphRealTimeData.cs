/*
 * Holds one real-time snapshot read from the device: position counters for its circular memory,
 * clock and frequency status, three-element voltage arrays, one cycle of sampled waveform per
 * index, and 64 harmonic entries. MemoryHwm combines the write index and the wrap count into a
 * running position that keeps counting past each wrap. GetMemoryNextReadIndex, AvailableLocations
 * and AvailableBytes turn a caller's saved position into an array index and an amount left to
 * read. DeriveHarmonics fills the harmonic entries from the waveform and needs VRms to be set
 * first. The arrays are exposed by reference, so callers fill them in place.
 */
using System;
using System.Text;
using GaldeRio.RecordTypes.Data;
using ElreLin.Util;

namespace GaldeRio.RecordTypes
{
	/// <summary>
	/// This class stores the real time data that is downloaded from a VectoGraph.
	/// </summary>
	public class VectoGraphRealTimeData
	{
		#region Class Constants

		/// <summary>
		/// 128 is 2^7, matching the order 7 that DeriveHarmonics passes to RealFFT, so the two
		/// values must change together.
		/// </summary>
		public const Int32 NoWaveSamplesPerCycle = 128;
		/// <summary>
		/// Sets the size of the harmonic array. DeriveHarmonics reads this many entries from each
		/// FFT result, so each result needs at least 64 entries.
		/// </summary>
		public const Int32 NoHarmonics           = 64;

		/// <summary>
		/// Each memory location is two bytes wide; AvailableBytes multiplies by this value.
		/// </summary>
		public const Int32 NoBytesPerMemoryLocation = 2;

		#endregion

		#region Class Fields

		/// <summary>
		/// Computed once and shared; DeriveHarmonics divides each FFT magnitude by it.
		/// </summary>
		private static readonly Double _sqrt2 = Math.Sqrt(2);

		/// <summary>
		/// Together with MemoryNoLocations and MemoryWrapCount, describes the device's circular
		/// memory; MemoryHwm and MemoryLwm are derived from these three.
		/// </summary>
		private Int32    _memoryNextWriteIndex;
		private Int32    _memoryNoLocations;
		private Int32    _memoryWrapCount;

		/// <summary>
		/// Arrays of three values each, readonly so the references never change. The getters hand
		/// out these same arrays, and callers write into them.
		/// </summary>
		private readonly Double[] _VPeak                  = new Double[3];
		private readonly Double[] _VRms                  = new Double[3];
		private readonly Double[] _VRmsPctDeclared       = new Double[3];
		private readonly Double[] _VRmsPctFundamental    = new Double[3];
		private readonly Double[] _VFund                 = new Double[3];
		private readonly Double[] _VFundAngle            = new Double[3];
		private readonly Double[] _VFundRelativeAngle    = new Double[3];
		private readonly Double[] _VThd                  = new Double[3];
		private readonly Double[] _VFundRe               = new Double[3];
		private readonly Double[] _VFundIm               = new Double[3];

		/// <summary>
		/// Three rows of 128 samples; DeriveHarmonics transforms each row separately.
		/// </summary>
		private readonly Double[][] _waveform =
		{
			new Double[NoWaveSamplesPerCycle],
			new Double[NoWaveSamplesPerCycle],
			new Double[NoWaveSamplesPerCycle]
		};

		/// <summary>
		/// Static and not readonly, so a single value of 10 is shared by every instance.
		/// DeriveHarmonics compares each VRms entry with it.
		/// </summary>
		private static          Double                   _voltageSuppressThreshold = 10;
		/// <summary>
		/// Each instance builds its own 64 harmonic objects.
		/// </summary>
		private VectoGraphTrendHarmonic[] _harmonics                = InitHarmonics();

		private DateTime _timestamp;
		private TimeSpan _timeLag;
		private Boolean  _frequencyLocked;
		private Boolean  _halted;
		private TimeSpan _cyclePeriod;
		private Double   _frequency;
		private Double   _VUnbalance;
		private TimeSpan _waveformPeriod;
		
		#endregion

		#region Public Properties

		/// <summary>
		/// The setters are internal, so the counters are assigned only inside the assembly.
		/// </summary>
		public Int32 MemoryNextWriteIndex
		{
			get
			{
				return _memoryNextWriteIndex;
			}
			internal set
			{
				_memoryNextWriteIndex = value;
			}
		}

		public Int32 MemoryNoLocations
		{
			get
			{
				return _memoryNoLocations;
			}
			internal set
			{
				_memoryNoLocations = value;
			}
		}

		public Int32 MemoryWrapCount
		{
			get
			{
				return _memoryWrapCount;
			}
			internal set
			{
				_memoryWrapCount = value;
			}
		}

		/// <summary>
		/// Adds full laps of the memory to the write index: with 1000 locations, 3 wraps and index
		/// 100, this gives 3100. The cast to Int64 keeps the product from overflowing Int32.
		/// </summary>
		public Int64 MemoryHwm
		{
			get
			{
				return _memoryNextWriteIndex + ((Int64)_memoryNoLocations * _memoryWrapCount);
			}
		}

		/// <summary>
		/// The oldest position still held, one buffer length behind MemoryHwm, so 3100 gives 2100.
		/// Before the first wrap, for example at MemoryHwm 100, the difference is negative and is
		/// clamped to 0.
		/// </summary>
		public Int64 MemoryLwm
		{
			get
			{
				return Math.Max((MemoryHwm - MemoryNoLocations), 0);
			}
		}

		public DateTime Timestamp
		{
			get
			{
				return _timestamp;
			}
			internal set
			{
				_timestamp = value;
			}
		}

		public TimeSpan TimeLag
		{
			get
			{
				return _timeLag;
			}
			internal set
			{
				_timeLag = value;
			}
		}

		public Boolean FrequencyLocked
		{
			get
			{
				return _frequencyLocked;
			}
			internal set
			{
				_frequencyLocked = value;
			}
		}

		public Boolean Halted
		{
			get
			{
				return _halted;
			}
			internal set
			{
				_halted = value;
			}
		}

		public TimeSpan CyclePeriod
		{
			get
			{
				return _cyclePeriod;
			}
			internal set
			{
				_cyclePeriod = value;
			}
		}

		public Double Frequency
		{
			get
			{
				return _frequency;
			}
			internal set
			{
				_frequency = value;
			}
		}

		public Double VUnbalance
		{
			get
			{
				return _VUnbalance;
			}
			internal set
			{
				_VUnbalance = value;
			}
		}

		public Double[] VPeak
		{
			get
			{
				return _VPeak;
			}
		}

		public Double[] VRms
		{
			get
			{
				return _VRms;
			}
		}

		public Double[] VRmsPctDeclared
		{
			get
			{
				return _VRmsPctDeclared;
			}
		}

		public Double[] VRmsPctFundamental
		{
			get
			{
				return _VRmsPctFundamental;
			}
		}

		public Double[] VFund
		{
			get
			{
				return _VFund;
			}
		}

		public Double[] VFundAngle
		{
			get
			{
				return _VFundAngle;
			}
		}

		public Double[] VFundRelativeAngle
		{
			get
			{
				return _VFundRelativeAngle;
			}
		}

		public Double[] VThd
		{
			get
			{
				return _VThd;
			}
		}

		public Double[] VFundRe
		{
			get
			{
				return _VFundRe;
			}
		}

		public Double[] VFundIm
		{
			get
			{
				return _VFundIm;
			}
		}

		public TimeSpan WaveformPeriod
		{
			get
			{
				return _waveformPeriod;
			}
			internal set
			{
				_waveformPeriod = value;
			}
		}

		public Double[][] Waveform
		{
			get
			{
				return _waveform;
			}
		}

		public VectoGraphTrendHarmonic[] Harmonics
		{
			get
			{
				return _harmonics;
			}
		}

		#endregion

		#region GetMemoryNextReadIndex()

		/// <summary>
		/// This method is used for retrieving the next index in the memory locations set to read from.
		/// </summary>
		/// <param name="hwm">The memory location from which we will start reading.</param>
		/// <returns>The memory location to read next.</returns>
		public Int32 GetMemoryNextReadIndex(Int64 hwm)
		{
			// Maps a running position back into the array: 3150 with 1000 locations gives 150. A
			// MemoryNoLocations of 0 throws DivideByZeroException.
			return ((Int32)(hwm % MemoryNoLocations));
		}

		#endregion

		#region AvailableLocations()

		/// <summary>
		/// This method is used for working out how many memory locations are still available for reading from.
		/// </summary>
		/// <param name="hwm">The memory location from which we will start reading.</param>
		/// <returns>The number of available memory locations remaining to read from.</returns>
		public Int32 AvailableLocations(Int64 hwm)
		{
			// Caps the gap to MemoryHwm at one buffer length. With MemoryHwm 3100 and 1000
			// locations, a position of 2500 gives 600 and a position of 1000 gives 1000. A
			// position past MemoryHwm gives a negative count.
			return Math.Min((Int32)(MemoryHwm - hwm), MemoryNoLocations);
		}

		#endregion

		#region AvailableBytes()

		/// <summary>
		/// This method is used for working out how many bytes are still available for reading from.
		/// </summary>
		/// <param name="hwm">The memory location from which we will start reading.</param>
		/// <returns>The number of available bytes remaining to read from.</returns>
		public Int32 AvailableBytes(Int64 hwm)
		{
			// Converts locations to bytes: 600 locations give 1200 bytes.
			return AvailableLocations(hwm) * NoBytesPerMemoryLocation;
		}

		#endregion

		#region DeriveHarmonics()

		/// <summary>
		/// This method is used for reconstructing the first 64 harmonics from the captured waveform.
		/// </summary>
		/// <param name="configuration">The meta data set to use for the reconstruction.</param>
		public void DeriveHarmonics(VectoGraphConfiguration configuration)
		{
			// Throws before any harmonic is touched, since the DeclaredVoltage percentage needs
			// the configuration.
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			// Each waveform row is transformed and written into its own index of every harmonic's
			// arrays.
			for (Int32 phase = 0; phase < Waveform.Length; phase++)
			{
				// The loop below indexes the result by harmonic and reads entries 0 to 63.
				Double[] derivedHarmonics = Fourier.RealFFT(Waveform[phase], 7);

				// Derive Vrms for each compontent.
				for (Int32 harmonic = 0; harmonic < Harmonics.Length; harmonic++)
				{
					Harmonics[harmonic].IsCalculated                = true;
					// Each magnitude is divided by √2, so 325.27 becomes about 230.0.
					Harmonics[harmonic].VRms        [phase]         = derivedHarmonics[harmonic] / _sqrt2;
					// A percentage of the configured DeclaredVoltage: 11.5 over 230 gives 5. A
					// DeclaredVoltage of 0 produces infinity or NaN rather than an exception.
					Harmonics[harmonic].VRmsPctDeclared[phase]      = 100 * Harmonics[harmonic].VRms[phase] / configuration.DeclaredVoltage;
				}

				// Now calculate the VrmsPctFUnd.
				for (Int32 harmonic = 0; harmonic < Harmonics.Length; harmonic++)
				{
					// Reads the snapshot's own VRms, not a derived value, so VRms must be filled
					// before this call. Below the threshold of 10, the ratios are fixed values
					// instead of divisions.
					if (VRms[phase] < _voltageSuppressThreshold)
					{
						if (harmonic == 1)
						{
							// 100% VPctFund for the fundamental if below the cut-out voltage.
							Harmonics[harmonic].VRmsPctFundamental[phase] = 100;
						}
						else
						{
							// 0% VPctFund for the rest of the harmonics if below the cut-out voltage.
							Harmonics[harmonic].VRmsPctFundamental[phase] = 0;
						}
					}
					else
					{
						// Normal cal for all harmonics if the voltage is above the cut-out threshold.
						Harmonics[harmonic].VRmsPctFundamental[phase] = 100 * Harmonics[harmonic].VRms[phase] / Harmonics[1].VRms[phase];
					}
				}
			}

			return;
		}

		#endregion

		#region InitHarmonics()

		/// <summary>
		/// This method is used for initialising all of the harmonic class members.
		/// </summary>
		/// <returns>An array of Trend Harmonic objects.</returns>
		private static VectoGraphTrendHarmonic[] InitHarmonics()
		{
			// Each entry is built with its own array position, 0 to 63.
			VectoGraphTrendHarmonic[] trendHarmonics = new VectoGraphTrendHarmonic[NoHarmonics];

			for (Int32 i = 0; i < trendHarmonics.Length; i++)
			{
				trendHarmonics[i] = new VectoGraphTrendHarmonic(i);
			}
			
			return trendHarmonics;
		}

		#endregion

		#region ToString()

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.AppendLine(String.Format("MemoryNextWriteIndex  : {0}", MemoryNextWriteIndex));
			stringBuilder.AppendLine(String.Format("MemoryNoLocations     : {0}", MemoryNoLocations));
			stringBuilder.AppendLine(String.Format("MemoryWrapCount       : {0}", MemoryWrapCount));
			stringBuilder.AppendLine(String.Format("MemoryHwm             : {0}", MemoryHwm));
			stringBuilder.AppendLine(String.Format("MemoryLwm             : {0}", MemoryLwm));
			// Unlike the record classes, this timestamp is printed without fraction digits.
			stringBuilder.AppendLine(String.Format("Timestamp             : {0}", Timestamp.ToString("yyyy-MM-dd HH:mm:ss")));
			stringBuilder.AppendLine(String.Format("TimeLag               : {0}", TimeLag));
			stringBuilder.AppendLine(String.Format("FrequencyLocked       : {0}", FrequencyLocked));
			stringBuilder.AppendLine(String.Format("Halted                : {0}", Halted));
			stringBuilder.AppendLine(String.Format("CyclePeriod           : {0}", CyclePeriod));
			stringBuilder.AppendLine(String.Format("Frequency             : {0}", Frequency));
			stringBuilder.AppendLine(String.Format("VUnbalance            : {0}", VUnbalance));
			stringBuilder.AppendLine(String.Format("VPeak[0]              : {0}", VPeak[0]));
			stringBuilder.AppendLine(String.Format("VPeak[1]              : {0}", VPeak[1]));
			stringBuilder.AppendLine(String.Format("VPeak[2]              : {0}", VPeak[2]));
			stringBuilder.AppendLine(String.Format("VRms[0]               : {0}", VRms[0]));
			stringBuilder.AppendLine(String.Format("VRms[1]               : {0}", VRms[1]));
			stringBuilder.AppendLine(String.Format("VRms[2]               : {0}", VRms[2]));
			stringBuilder.AppendLine(String.Format("VRmsPctDeclared[0]    : {0}", VRmsPctDeclared[0]));
			stringBuilder.AppendLine(String.Format("VRmsPctDeclared[1]    : {0}", VRmsPctDeclared[1]));
			stringBuilder.AppendLine(String.Format("VRmsPctDeclared[2]    : {0}", VRmsPctDeclared[2]));
			stringBuilder.AppendLine(String.Format("VRmsPctFundamental[0] : {0}", VRmsPctFundamental[0]));
			stringBuilder.AppendLine(String.Format("VRmsPctFundamental[1] : {0}", VRmsPctFundamental[1]));
			stringBuilder.AppendLine(String.Format("VRmsPctFundamental[2] : {0}", VRmsPctFundamental[2]));
			stringBuilder.AppendLine(String.Format("VFund[0]              : {0}", VFund[0]));
			stringBuilder.AppendLine(String.Format("VFund[1]              : {0}", VFund[1]));
			stringBuilder.AppendLine(String.Format("VFund[2]              : {0}", VFund[2]));
			stringBuilder.AppendLine(String.Format("VFundAngle[0]         : {0}", VFundAngle[0]));
			stringBuilder.AppendLine(String.Format("VFundAngle[1]         : {0}", VFundAngle[1]));
			stringBuilder.AppendLine(String.Format("VFundAngle[2]         : {0}", VFundAngle[2]));
			stringBuilder.AppendLine(String.Format("VFundRelativeAngle[0] : {0}", VFundRelativeAngle[0]));
			stringBuilder.AppendLine(String.Format("VFundRelativeAngle[1] : {0}", VFundRelativeAngle[1]));
			stringBuilder.AppendLine(String.Format("VFundRelativeAngle[2] : {0}", VFundRelativeAngle[2]));
			stringBuilder.AppendLine(String.Format("VThd[0]               : {0}", VThd[0]));
			stringBuilder.AppendLine(String.Format("VThd[1]               : {0}", VThd[1]));
			stringBuilder.AppendLine(String.Format("VThd[2]               : {0}", VThd[2]));
			stringBuilder.AppendLine(String.Format("VFundRe[0]            : {0}", VFundRe[0]));
			stringBuilder.AppendLine(String.Format("VFundRe[1]            : {0}", VFundRe[1]));
			stringBuilder.AppendLine(String.Format("VFundRe[2]            : {0}", VFundRe[2]));
			stringBuilder.AppendLine(String.Format("VFundIm[0]            : {0}", VFundIm[0]));
			stringBuilder.AppendLine(String.Format("VFundIm[1]            : {0}", VFundIm[1]));
			stringBuilder.AppendLine(String.Format("VFundIm[2]            : {0}", VFundIm[2]));
			stringBuilder.AppendLine(String.Format("WaveformPeriod        : {0}", WaveformPeriod));

			for (Int32 i = 0; i < NoHarmonics; i++)
			{
				stringBuilder.AppendLine(String.Format("Harmonic[{0}]:", i));
				stringBuilder.Append(Harmonics[i].ToString());
			}

			// Prints one line per sample, with the three rows side by side.
			for (Int32 i = 0; i < NoWaveSamplesPerCycle; i++)
			{
				stringBuilder.AppendLine(String.Format("Wave[{0,3}] : [{1}, {2}, {3}]", i, Waveform[0][i], Waveform[1][i], Waveform[2][i]));
			}

			return stringBuilder.ToString();
		}

		#endregion
	}
}
