/*
 * Holds one dip or surge record: its start and end times, its duration, minimum and maximum RMS
 * voltages and dip/surge flags in three-element arrays, and a series of voltage profile samples.
 * The constructor sizes and fills the profile array. IsDipEvent and IsSurgeEvent fold the
 * per-index flags into one answer, and the end time serves as the record date.
 */
using System;
using System.Text;

namespace GaldeRio.RecordTypes.Data
{
	/// <summary>
	/// This class stores data corresponding to a captured VectoGraph event.
	/// </summary>
	public class VectoGraphDipSurgeEvent : IVectoGraphDataRecord
	{
		#region Class Fields

		public DateTime StartTimestamp;
		public DateTime EndTimestamp;
		public Boolean  Incomplete;
		public TimeSpan Duration;

		public TimeSpan VoltageProfilePeriod;

		/// <summary>
		/// Allocated and filled by the constructor. ToString calls ToString on every element, so a
		/// null entry placed here later would make it throw.
		/// </summary>
		public VectoGraphDipSurgeVoltage[] VoltageProfiles;
		public Boolean VoltageProfilesComplete;

		public Double[] VRmsMin = new Double[3];
		public Double[] VRmsMax = new Double[3];

		public Boolean[] IsDip   = new Boolean[3];
		public Boolean[] IsSurge = new Boolean[3];

		#endregion

		#region Constructors

		/// <summary>
		/// The array gets noProfiles + 1 entries, each a new object, so noProfiles = 4 gives five
		/// profiles. A value of -1 gives an empty array, and -2 or lower throws.
		/// </summary>
		public VectoGraphDipSurgeEvent(Int32 noProfiles)
		{
			VoltageProfiles = new VectoGraphDipSurgeVoltage[noProfiles + 1];

			for (Int32 i = 0; i < VoltageProfiles.Length; i++)
			{
				VoltageProfiles[i] = new VectoGraphDipSurgeVoltage();
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// True when any of the three flags is set, for example IsDip = [false, true, false]. The
		/// same event can report both a dip and a surge.
		/// </summary>
		public Boolean IsDipEvent
		{
			get
			{
				return (IsDip[0] || IsDip[1] || IsDip[2]);
			}
		}

		public Boolean IsSurgeEvent
		{
			get
			{
				return (IsSurge[0] || IsSurge[1] || IsSurge[2]);
			}
		}

		#endregion

		#region ToString()

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.AppendLine(String.Format("StartTimestamp          : {0}", StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
			stringBuilder.AppendLine(String.Format("EndTimestamp            : {0}", EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
			stringBuilder.AppendLine(String.Format("Incomplete              : {0}", Incomplete));
			stringBuilder.AppendLine(String.Format("Duration                : {0}", Duration));
			stringBuilder.AppendLine(String.Format("VRmsMin                 : [{0}, {1}, {2}]", VRmsMin[0], VRmsMin[1], VRmsMin[2]));
			stringBuilder.AppendLine(String.Format("VRmsMax                 : [{0}, {1}, {2}]", VRmsMax[0], VRmsMax[1], VRmsMax[2]));
			stringBuilder.AppendLine(String.Format("IsDip                   : [{0}, {1}, {2}]", IsDip[0], IsDip[1], IsDip[2]));
			stringBuilder.AppendLine(String.Format("IsSurge                 : [{0}, {1}, {2}]", IsSurge[0], IsSurge[1], IsSurge[2]));
			stringBuilder.AppendLine(String.Format("IsDipEvent              : {0}", IsDipEvent));
			stringBuilder.AppendLine(String.Format("IsSurgeEvent            : {0}", IsSurgeEvent));
			stringBuilder.AppendLine(String.Format("VoltageProfilesComplete : {0}", VoltageProfilesComplete));
			stringBuilder.AppendLine(String.Format("VoltageProfilePeriod    : {0}", VoltageProfilePeriod));

			for (Int32 i = 0; i < VoltageProfiles.Length; i++)
			{
				stringBuilder.AppendLine(String.Format("VoltageProfile[{0}]:", i));
				stringBuilder.Append(VoltageProfiles[i].ToString());
			}

			return stringBuilder.ToString();
		}

		#endregion

		#region IVectoGraphDataRecord Members

		/// <summary>
		/// Uses the end time, not the start, as the record date.
		/// </summary>
		public DateTime RecordDate
		{
			get
			{
				return EndTimestamp;
			}
		}
		#endregion
	}
}
