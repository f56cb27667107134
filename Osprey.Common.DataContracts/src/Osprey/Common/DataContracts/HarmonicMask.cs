/*
 * Holds two 64-slot flag arrays, one for harmonics and one for inter-harmonics, plus optional
 * voltage and current limits, and converts the flags to and from compact bit forms. Pack() writes
 * 16 bytes: harmonics fill bytes 0–7 and inter-harmonics fill bytes 8–15, least significant bit
 * first. Pack(bool) and PackToLongs produce one 64-bit word per array, with index n at bit n. Each
 * Unpack overload reverses one of these forms. HasValues caches its answer on first read, so later
 * edits to the flags or limits do not change it.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Osprey.Common.DataContracts.Framework;


namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// Harmonic enable/disable mask with harmonic and inter-harmonic by index
	///    where index 0 is harmonic 0, index 1 is harmonic 1, etc.
	/// </summary>
	[Serializable]
	public class HarmonicMask
	{

		#region Constants And Defaults

		// the following might seem ambiguous about ordering because depending on your bit ordering it could be any of these
		public const long Even = 0x5555555555555555; // in case our DC term is missing in some cases
		/// <summary>
		/// Uneven sets every odd bit (1, 3, …, 63); UnevenAndDc also sets bit 0, so in the
		/// Pack(bool) layout index 0 is enabled as well.
		/// </summary>
		public const long Uneven = unchecked((long)0xaaaaaaaaaaaaaaaa);
		public const long UnevenAndDc = unchecked((long)0xaaaaaaaaaaaaaaab);

		public static readonly HarmonicMask AllOn;
		public static readonly HarmonicMask AllHarmsOn;

		#endregion


		#region Fields

		public bool[] EnableHarmonic;
		public bool[] EnableInterHarmonic;
		
		/// <summary>
		/// The limit arrays are not created by any constructor and stay null until a caller assigns
		/// them.
		/// </summary>
		public float[] VoltageHarmLimit;
		public float[] CurrentHarmLimit;
		public float VoltageInterHarmLimit;
		public float CurrentInterHarmLimit;
		
		#endregion

		/// <summary>
		/// This is the length of both flag arrays and the bit count of each packed form; Pack()
		/// relies on it being exactly 8 bytes × 8 bits.
		/// </summary>
		public const int NumHarmonics = 64;


		#region Constructors

		static HarmonicMask()
		{
			AllOn = new HarmonicMask(true);
			// AllHarmsOn enables only the harmonic flags, while AllOn enables both arrays.
			AllHarmsOn = new HarmonicMask();
			for (var idx = 0; idx < NumHarmonics; idx++)
				AllHarmsOn.EnableHarmonic[idx] = true;

		}

		public HarmonicMask()
		{
			EnableHarmonic = new bool[NumHarmonics];
			EnableInterHarmonic = new bool[NumHarmonics];
		}
		/// <summary>
		/// Out-of-range indices are skipped and duplicates set the same flag again. A null sequence
		/// leaves its array all false. For example, harms {1, 3, 70} enables indices 1 and 3 only.
		/// </summary>
		public HarmonicMask(System.Collections.Generic.IEnumerable<int> harms, System.Collections.Generic.IEnumerable<int> interHarms = null) : this()
		{
			if (harms != null)
			{
				foreach (int n in harms)
				{
					if (n >= 0 && n < NumHarmonics)
						EnableHarmonic[n] = true;
				}
			}

			if (interHarms != null)
			{
				foreach (int n in interHarms)
				{
					if (n >= 0 && n < NumHarmonics)
						EnableInterHarmonic[n] = true;
				}
			}
		}
		public HarmonicMask(bool allOn) : this()
		{
			if (allOn)
				for (var idx = 0; idx < NumHarmonics; idx++)
				{
					EnableHarmonic[idx] = true;
					EnableInterHarmonic[idx] = true;
				}
		}

		#endregion


		#region Methods
		public byte[] Pack()
		{
			byte[] codedMask = new byte[16];

			int cix = 0;
			int ix = 0;
			// Index ix equals cix × 8 + bit. For example, index 10 goes to byte 1, bit 2, and its
			// inter-harmonic flag goes to byte 9, bit 2.
			for (cix = 0; cix < 8; ++cix)
			{
				int bit = 0;
				while (bit < 8)
				{
					if (EnableHarmonic[ix])
						codedMask[cix] |= (byte)(1 << bit);

					if (EnableInterHarmonic[ix])
						codedMask[cix + 8] |= (byte)(1 << bit);

					bit += 1;
					ix += 1;
				}
			}

			return codedMask;
		}

		public long Pack(bool isHarmonics)
		{
			// binVal walks 1, 2, 4, … so index n maps to bit n. Bit 63 is the sign bit, so a mask
			// with index 63 enabled comes out negative.
			long binVal = 1;
			long maskVal = 0;
			for (var idx = 0; idx < NumHarmonics; idx++)
			{
				if (isHarmonics ? EnableHarmonic[idx] : EnableInterHarmonic[idx])
					maskVal |= binVal;

				binVal <<= 1;
			}

			return maskVal;
		}


		public (long harmonics, long interHarmonics) PackToLongs() => (Pack(true), Pack(false));


		/// <summary>
		/// codedMask needs at least 16 bytes. Any bytes past 16 are ignored.
		/// </summary>
		public static HarmonicMask Unpack(byte[] codedMask)
		{
			var h = new HarmonicMask();

			int cix = 0;
			int ix = 0;
			for (cix = 0; cix < 8; ++cix)
			{
				int bit = 0;
				while (bit < 8)
				{

					if ((codedMask[cix] & (byte)(1 << bit)) != 0)
						h.EnableHarmonic[ix] = true;

					if ((codedMask[cix + 8] & (byte)(1 << bit)) != 0)
						h.EnableInterHarmonic[ix] = true;

					bit += 1;
					ix += 1;
				}
			}

			return h;
		}

		public static HarmonicMask Unpack(long harmonics, long interHarmonics)
		{
			var h = new HarmonicMask();

			long binVal = 1;
			for (var idx = 0; idx < NumHarmonics; idx++)
			{
				// Each flag is set straight from its bit, so harmonics = 5 enables indices 0 and 2
				// and nothing else.
				h.EnableHarmonic[idx] = (harmonics & binVal) == binVal;
				h.EnableInterHarmonic[idx] = (interHarmonics & binVal) == binVal;

				binVal <<= 1;
			}

			return h;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Null means the value has not been computed yet; once set, nothing clears it.
		/// </summary>
		private bool? _hasValues;

		public bool HasValues
		{
			get
			{
				if (_hasValues == null)
				{
					_hasValues = false;

					// The limits are examined only when VoltageHarmLimit is set. A positive limit
					// returns true without checking the flags; otherwise the result comes from
					// whether any flag is enabled.
					if (VoltageHarmLimit != null)
					{
						_hasValues = VoltageHarmLimit.Any(x => x > 0) || CurrentHarmLimit.Any(x => x > 0) || VoltageInterHarmLimit > 0 ||
									 CurrentInterHarmLimit > 0;
						if (_hasValues == true)
							return (bool)_hasValues;
					}

					_hasValues = EnableHarmonic.Any(x => x) || EnableInterHarmonic.Any(x => x);
				}
				return (bool)_hasValues;
			}
		}
		#endregion
	}

}
