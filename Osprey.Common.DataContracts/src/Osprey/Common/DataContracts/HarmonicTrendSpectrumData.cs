/*
 * Pairs a harmonic number with a single float data value.
 */
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{

	public class HarmonicTrendSpectrumData : DataContractBase
	{
		public int HarmNum;
		public float Data;
	}

}
