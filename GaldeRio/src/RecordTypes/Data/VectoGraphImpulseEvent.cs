/*
 * Holds one impulse record: a timestamp, a single threshold value, and three-element arrays of
 * peak voltages and impulse flags. ToString prints each array on one line, and RecordDate returns
 * the timestamp.
 */
using System;
using System.Text;

namespace GaldeRio.RecordTypes.Data
{
	/// <summary>
	/// This class stores data corresponding to a captured VectoGraph event.
	/// </summary>
	public class VectoGraphImpulseEvent : IVectoGraphDataRecord
	{
		#region Class Fields

		public DateTime Timestamp;

		public Double   VThreshold;
		/// <summary>
		/// Both arrays are created with three entries, and ToString reads indexes 0 to 2, so
		/// replacing either with a shorter array makes it throw.
		/// </summary>
		public Double[] VPeak     = new Double[3];
		public Boolean[] IsImpulse = new Boolean[3];

		#endregion

		#region ToString()

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.AppendLine(String.Format("Timestamp  : {0}", Timestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
			stringBuilder.AppendLine(String.Format("VThreshold : {0}", VThreshold));
			stringBuilder.AppendLine(String.Format("VPeak      : [{0}, {1}, {2}]", VPeak[0], VPeak[1], VPeak[2]));
			stringBuilder.AppendLine(String.Format("IsImpulse  : [{0}, {1}, {2}]", IsImpulse[0], IsImpulse[1], IsImpulse[2]));

			return stringBuilder.ToString();
		}

		#endregion

		#region IVectoGraphDataRecord Members

		public DateTime RecordDate
		{
			get
			{
				return Timestamp;
			}
		}

		#endregion
	}
}
