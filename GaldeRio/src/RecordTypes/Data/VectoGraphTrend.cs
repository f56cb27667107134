/*
 * Holds one trend sample: a timestamp, three-element voltage arrays (THD, RMS, under, over,
 * fundamental and their percentages of declared), a single unbalance value, and an optional set of
 * harmonics. ToString prints the scalar and array fields, then each harmonic, and RecordDate
 * returns the sample timestamp.
 */
using System;
using System.Linq;
using System.Text;

namespace GaldeRio.RecordTypes.Data
{
	public class VectoGraphTrend : IVectoGraphDataRecord
	{
		public DateTime Timestamp;

		public double[] VThd = new double[3];
		public double[] VRms = new double[3];
		public double[] VRmsPctDeclared = new double[3];
		public double[] VRmsUnder = new double[3];
		public double[] VRmsOver = new double[3];
		public double[] VFund = new double[3];
		public double[] VFundPctDeclared = new double[3];
		public double VUnbalance;

		public static int NoHarmonics = 26;
		public VectoGraphTrendHarmonic[] Harmonics;

		public VectoGraphTrend(bool harmonicsEnabled)
		{
			// With harmonics enabled the array gets 26 entries, each numbered by its index from 0
			// to 25; when disabled it is empty, so ToString prints no harmonic sections.
			int noHarmonics = harmonicsEnabled ? 26 : 0;
			Harmonics = new VectoGraphTrendHarmonic[noHarmonics];
			for (int i = 0; i < Harmonics.Length; i++) {
				Harmonics[i] = new VectoGraphTrendHarmonic(i);
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine($"Timestamp        : {Timestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")}");
			sb.AppendLine($"VUnbalance       : {VUnbalance}");
			sb.AppendLine($"VThd             : [{VThd[0]}, {VThd[1]}, {VThd[2]}]");
			sb.AppendLine($"VRms             : [{VRms[0]}, {VRms[1]}, {VRms[2]}]");
			sb.AppendLine($"VRmsPctDeclared  : [{VRmsPctDeclared[0]}, {VRmsPctDeclared[1]}, {VRmsPctDeclared[2]}]");
			sb.AppendLine($"VRmsUnder        : [{VRmsUnder[0]}, {VRmsUnder[1]}, {VRmsUnder[2]}]");
			sb.AppendLine($"VRmsOver         : [{VRmsOver[0]}, {VRmsOver[1]}, {VRmsOver[2]}]");
			sb.AppendLine($"VFund            : [{VFund[0]}, {VFund[1]}, {VFund[2]}]");
			sb.AppendLine($"VFundPctDeclared : [{VFundPctDeclared[0]}, {VFundPctDeclared[1]}, {VFundPctDeclared[2]}]");
			for (int i = 0; i < Harmonics.Length; i++) {
				sb.AppendLine($"Harmonic[{i}]:");
				sb.Append(Harmonics[i].ToString());
			}

			return sb.ToString();
		}

		/// <summary>
		/// VectoGraphDecoder.Decode uses this to raise LatestRecordDate for each trend record that
		/// is not corrupt.
		/// </summary>
		public DateTime RecordDate {
			get { return Timestamp; }
		}
	}
}
