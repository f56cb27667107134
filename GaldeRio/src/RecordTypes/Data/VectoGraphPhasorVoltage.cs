/*
 * Holds one timestamped set of fundamental voltage magnitudes and angles, three of each. Unlike
 * the event records, it does not implement IVectoGraphDataRecord and has no record date.
 */
using System;
using System.Text;

namespace GaldeRio.RecordTypes.Data
{
	/// <summary>
	/// This class stores data corresponding to a captured VectoGraph event.
	/// </summary>
	public class VectoGraphPhasorVoltage
	{
		#region Class Fields

		public DateTime Timestamp;

		public Double[] VFund = new Double[3];
		public Double[] VFundAngle = new Double[3];

		#endregion

		#region ToString()

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			// Each line is indented by four spaces, so the text reads as a nested block when
			// appended beneath a heading.
			stringBuilder.AppendLine(String.Format("    Timestamp  : {0}", Timestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
			stringBuilder.AppendLine(String.Format("    VFund      : [{0}, {1}, {2}]", VFund[0], VFund[1], VFund[2]));
			stringBuilder.AppendLine(String.Format("    VFundAngle : [{0}, {1}, {2}]", VFundAngle[0], VFundAngle[1], VFundAngle[2]));

			return stringBuilder.ToString();
		}

		#endregion
	}
}
