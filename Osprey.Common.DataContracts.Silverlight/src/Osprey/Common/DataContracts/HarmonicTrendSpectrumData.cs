/*
 * Pairs one harmonic number with one float value in public fields.
 */
using System;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	public class HarmonicTrendSpectrumData : DataContractBase
	{
		public Int32 HarmNum;
		public float Data;
	}
}
