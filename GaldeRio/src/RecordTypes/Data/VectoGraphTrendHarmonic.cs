/*
 * Holds one numbered harmonic within a trend: a calculated flag plus three-element RMS values and
 * their percentages of declared and of fundamental, printed as indented lines.
 */
using System.Text;

namespace GaldeRio.RecordTypes.Data
{
	public class VectoGraphTrendHarmonic
	{
		public int HarmonicNumber;
		public bool IsCalculated;
		public double[] VRms = new double[3];
		public double[] VRmsPctDeclared = new double[3];
		public double[] VRmsPctFundamental = new double[3];

		/// <summary>
		/// The number is stored as given; VectoGraphTrend passes the array index, so its first
		/// harmonic is numbered 0.
		/// </summary>
		public VectoGraphTrendHarmonic(int harmonicNumber)
		{
			HarmonicNumber = harmonicNumber;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine($"    HarmonicNumber     : {HarmonicNumber}");
			sb.AppendLine($"    IsCalculated       : {IsCalculated}");
			sb.AppendLine($"    VRms               : [{VRms[0]}, {VRms[1]}, {VRms[2]}]");
			sb.AppendLine($"    VRmsPctDeclared    : [{VRmsPctDeclared[0]}, {VRmsPctDeclared[1]}, {VRmsPctDeclared[2]}]");
			sb.AppendLine($"    VRmsPctFundamental : [{VRmsPctFundamental[0]}, {VRmsPctFundamental[1]}, {VRmsPctFundamental[2]}]");

			return sb.ToString();
		}
	}
}
