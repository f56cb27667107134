/*
 * Describes one phasor event: its start and end times, duration, an incomplete flag, three-element
 * minimum and maximum fundamental voltages and angles, and a series of voltage profiles. ToString
 * prints every field and then each profile in index order, and RecordDate exposes the end time so
 * the decoder can track the latest record date.
 */
using System;
using System.Text;

namespace GaldeRio.RecordTypes.Data
{
	public class VectoGraphPhasorEvent : IVectoGraphDataRecord
	{
		public DateTime StartTimestamp;
		public DateTime EndTimestamp;
		public bool Incomplete;
		public TimeSpan Duration;

		public double[] VFundMin = new double[3];
		public double[] VFundMax = new double[3];
		public double[] VFundAngleMin = new double[3];
		public double[] VFundAngleMax = new double[3];

		public TimeSpan VoltageProfilePeriod;
		public VectoGraphPhasorVoltage[] VoltageProfiles;
		public bool VoltageProfilesComplete;

		public VectoGraphPhasorEvent(int noProfiles)
		{
			// The array gets one more slot than requested, and each slot is filled at once so
			// ToString never meets a null entry; for example, noProfiles 4 gives five profiles,
			// indexed 0 to 4.
			VoltageProfiles = new VectoGraphPhasorVoltage[noProfiles + 1];
			for (int i = 0; i < VoltageProfiles.Length; i++) {
				VoltageProfiles[i] = new VectoGraphPhasorVoltage();
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine($"StartTimestamp          : {StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")}");
			sb.AppendLine($"EndTimestamp            : {EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")}");
			sb.AppendLine($"Incomplete              : {Incomplete}");
			sb.AppendLine($"Duration                : {Duration}");
			sb.AppendLine($"VFundMin                : [{VFundMin[0]}, {VFundMin[1]}, {VFundMin[2]}]");
			sb.AppendLine($"VFundMax                : [{VFundMax[0]}, {VFundMax[1]}, {VFundMax[2]}]");
			sb.AppendLine($"VFundAngleMin           : [{VFundAngleMin[0]}, {VFundAngleMin[1]}, {VFundAngleMin[2]}]");
			sb.AppendLine($"VFundAngleMax           : [{VFundAngleMax[0]}, {VFundAngleMax[1]}, {VFundAngleMax[2]}]");
			sb.AppendLine($"VoltageProfilesComplete : {VoltageProfilesComplete}");
			sb.AppendLine($"VoltageProfilePeriod    : {VoltageProfilePeriod}");
			// Each profile's header line is followed by that profile's own text, which comes
			// straight after it because the header uses AppendLine.
			for (int i = 0; i < VoltageProfiles.Length; i++) {
				sb.AppendLine($"VoltageProfile[{i}]:");
				sb.Append(VoltageProfiles[i].ToString());
			}

			return sb.ToString();
		}

		/// <summary>
		/// VectoGraphDecoder.Decode compares this value with LatestRecordDate for each non-corrupt
		/// record, so a phasor event counts by when it ended.
		/// </summary>
		public DateTime RecordDate {
			get { return EndTimestamp; }
		}
	}
}
