/*
 * Holds one timestamped voltage reading with three RMS values and three
 * RMS-as-percentage-of-declared values, and prints them as indented lines with the time shown to
 * at most seven fractional-second digits.
 */
using System;
using System.Text;

namespace GaldeRio.RecordTypes.Data
{
	public class VectoGraphDipSurgeVoltage
	{
		public DateTime Timestamp;
		public double[] VRms = new double[3];
		public double[] VRmsPctDeclared = new double[3];

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine($"    Timestamp        : {Timestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")}");
			sb.AppendLine($"    VRms             : [{VRms[0]}, {VRms[1]}, {VRms[2]}]");
			sb.AppendLine($"    VRmsPctDeclared  : [{VRmsPctDeclared[0]}, {VRmsPctDeclared[1]}, {VRmsPctDeclared[2]}]");

			return sb.ToString();
		}
	}
}
