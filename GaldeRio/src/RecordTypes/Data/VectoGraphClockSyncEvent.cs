/*
 * Holds one clock synchronisation record, made of a timestamp and an adjustment period, and
 * reports that timestamp as its record date through IVectoGraphDataRecord.
 */
using System;
using System.Text;

namespace GaldeRio.RecordTypes.Data
{
	/// <summary>
	/// This class stores data corresponding to a captured VectoGraph event.
	/// </summary>
	public class VectoGraphClockSyncEvent : IVectoGraphDataRecord
	{
		#region Class Fields

		public DateTime Timestamp;
		public TimeSpan AdjustmentPeriod;

		#endregion

		#region ToString()

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			// The FFFFFFF specifier shows up to seven fraction digits and drops trailing zeros.
			stringBuilder.AppendLine(String.Format("Timestamp        : {0}", Timestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
			stringBuilder.AppendLine(String.Format("AdjustmentPeriod : {0}", AdjustmentPeriod));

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
