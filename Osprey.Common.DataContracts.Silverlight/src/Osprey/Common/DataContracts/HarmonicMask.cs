/*
 * Holds on/off flags for 64 harmonics and 64 interharmonics, with optional limit values. It
 * converts the flags to and from a 16-byte array and to and from a pair of 64-bit integers. Each
 * Unpack reverses the matching Pack.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	public class HarmonicMask
	{
		public const Int64 Even		= 0x5555555555555555;
		public const Int64 Uneven	= unchecked((Int64)0xAAAAAAAAAAAAAAAAL);

		/// <summary>
		/// These are shared instances whose arrays are public, so changing their elements changes
		/// them for every reader. AllOn enables harmonics and interharmonics; AllHarmsOn enables
		/// harmonics only.
		/// </summary>
		public static readonly HarmonicMask AllOn;
		public static readonly HarmonicMask AllHarmsOn;

		public const int NumHarmonics = 64;

		public bool[] EnableHarmonic;
		public bool[] EnableInterHarmonic;
		/// <summary>
		/// No constructor allocates the limit arrays, so they stay null until assigned.
		/// </summary>
		public float[] VoltageHarmLimit;
		public float[] CurrentHarmLimit;
		public float VoltageInterHarmLimit;
		public float CurrentInterHarmLimit;

		static HarmonicMask()
		{
			AllOn = new HarmonicMask(true);
			AllHarmsOn = new HarmonicMask();
			for (var i = 0; i < NumHarmonics; i++)
			{
				AllHarmsOn.EnableHarmonic[i] = true;
			}
		}

		public HarmonicMask()
		{
			EnableHarmonic = new bool[NumHarmonics];
			EnableInterHarmonic = new bool[NumHarmonics];
		}

		public HarmonicMask (IEnumerable<Int32> harms, IEnumerable<Int32> interHarms = null)
		{
			EnableHarmonic = new bool[NumHarmonics];
			EnableInterHarmonic = new bool[NumHarmonics];

			// Indices outside 0 to 63 are skipped, and duplicates are harmless. harms itself must
			// not be null, while interHarms may be.
			foreach (var h in harms)
			{
				if (h >= 0 && h < NumHarmonics)
				{
					EnableHarmonic[h] = true;
				}
			}

			if (interHarms != null)
			{
				foreach (var ih in interHarms)
				{
					if (ih >= 0 && ih < NumHarmonics)
					{
						EnableInterHarmonic[ih] = true;
					}
				}
			}
		}

		public HarmonicMask(bool allOn): this()
		{
			if (allOn)
			{
				for (var i = 0; i < NumHarmonics; i++)
				{
					EnableHarmonic[i] = EnableInterHarmonic[i] = true;
				}
			}
		}

		//harmonics arrive in the following order: 1, 2, 3, 4, ... MaxHarmonics-1.
		//interharmonics arrive in the following order: .5, 1.5, 2.5, 3.5.. MaxHarmonics-.5
		public byte[] Pack()
		{
			// Bytes 0 to 7 hold harmonic flags and bytes 8 to 15 hold interharmonic flags, least
			// significant bit first. Flag i goes to byte i/8, bit i%8. For example, harmonic 10
			// sets bit 2 (value 4) of byte 1, and interharmonic 10 sets the same bit of byte 9.
			var codedMask = new byte[16];

			for (int index = 0, iBit = 0; index < (NumHarmonics / 8); index++)
			{
				for (var bit = 0; bit < 8; bit++, iBit++)
				{
					if (EnableHarmonic[iBit])
						codedMask[index] |= (byte)(1 << bit);
					if (EnableInterHarmonic[iBit])
						codedMask[index + 8] |= (byte)(1 << bit);
				}
			}

			return codedMask;
		}

		/// <summary>
		/// Flag i becomes bit i. For example, flags 0 and 2 give 5. Flag 63 lands in the sign bit,
		/// so the result is negative when it is set.
		/// </summary>
		public Int64 Pack(bool isHarmonics)
		{
			Int64 mask = 0x1;
			Int64 packed = 0;

			for (var i = 0; i < NumHarmonics; i++)
			{
				if (isHarmonics ? EnableHarmonic[i] : EnableInterHarmonic[i])
				{
					packed |= mask;
				}

				mask <<= 1;
			}

			return packed;
		}

		/// <summary>
		/// Reads only the first 16 bytes, so the array must be at least that long.
		/// </summary>
		public static HarmonicMask Unpack (byte[] codedMask)
		{
			var mask = new HarmonicMask();

			for (int index = 0, iBit = 0; index < (NumHarmonics / 8); index++)
			{
				for (var bit = 0; bit < 8; bit++, iBit++)
				{
					if ((codedMask[index] & (byte)(1 << bit)) != 0)
						mask.EnableHarmonic[iBit] = true;
					if ((codedMask[index + 8] & (byte)(1 << bit)) != 0)
						mask.EnableInterHarmonic[iBit] = true;
				}
			}
			
			return mask;
		}

		/// <summary>
		/// Bit i of each argument sets flag i. Both arrays are fully rewritten, so a zero argument
		/// clears every flag.
		/// </summary>
		public static HarmonicMask Unpack (Int64 harmonics, Int64 interHarmonics)
		{
			var mask = new HarmonicMask();
			Int64 bit = 1;

			for (var i = 0; i < NumHarmonics; i++)
			{
				mask.EnableHarmonic[i] = ((harmonics & bit) == bit);
				mask.EnableInterHarmonic[i] = ((interHarmonics & bit) == bit);

				bit <<= 1;
			}
			
			return mask;
		}

		/// <summary>
		/// Computed on first read and cached, so later changes to flags or limits are not
		/// reflected.
		/// </summary>
		private bool? _hasValues;
		public bool HasValues
		{
			get
			{
				if (_hasValues == null)
				{
					_hasValues = false;

					// Limits count only when VoltageHarmLimit is non-null. If no limit is
					// positive, the result falls back to whether any flag is enabled.
					if (VoltageHarmLimit != null &&
						(VoltageHarmLimit.Any(x => x > 0) ||
						CurrentHarmLimit.Any(x => x > 0) ||
						VoltageInterHarmLimit > 0 ||
						CurrentInterHarmLimit > 0))
					{ 
						_hasValues = true;
						if (_hasValues == true)
							return true;
					}

					// Note that when pulling this back from WCF services, the length of the array is still NumHarmonics regardless of whether the harmonics are
					// enabled. But the individual values in the array can be all false.
					_hasValues = EnableHarmonic.Any(x => x == true) || EnableInterHarmonic.Any(y => y == true);
				}

				return (bool)_hasValues;
			}
		}
	}
}
