/*
 * Holds a mains failure record as a start time and an end time. ToString prints both, and the end
 * time is reported as the record date.
 */
using System;
using System.Text;

namespace GaldeRio.RecordTypes.Data
{
	/// <summary>
	/// This class stores data corresponding to a captured VectoGraph event.
	/// </summary>
	public class VectoGraphMainsFailEvent : IVectoGraphDataRecord
	{
		#region Class Fields

		public DateTime StartTimestamp;
		public DateTime EndTimestamp;

		#endregion

		#region ToString()

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.AppendLine(String.Format("StartTimestamp : {0}", StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
			stringBuilder.AppendLine(String.Format("EndTimestamp   : {0}", EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));

			return stringBuilder.ToString();
		}

		#endregion

		#region IVectoGraphDataRecord Members

		public DateTime RecordDate
		{
			get
			{
				// Records are dated by the time the failure ended, the same as
				// VectoGraphDipSurgeEvent.
				return EndTimestamp;
			}
		}

		#endregion
	}
}
