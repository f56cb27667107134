/*
 * Holds a highwater value for each data category as an int (a long for VectoHighwater), along with
 * the ids of the databases those values belong to and several Vecto partial-record arrays. Assign
 * copies every member from another instance. The arrays are copied by reference, so both instances
 * then share them. Each Reset method zeroes one group of marks and stores the given database id:
 * ResetData covers the data marks and Vecto state, ResetMeta covers the configuration and
 * meter-point marks, and ResetTelemetry and ResetLog reset one mark each. Clone makes a shallow
 * copy, and ToString lists every public property.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	[DataContract]
	public class HighwaterMarks
	{
		#region Data Contract Members

		[DataMember]
		public int BlockHighwater { get; set; }

		[DataMember]
		public int TrendHighwater { get; set; }

		[DataMember]
		public int PQEventsHighwater { get; set; }

		[DataMember]
		public int FreqHighwater { get; set; }

		[DataMember]
		public int SegHighwater { get; set; }

		[DataMember]
		public int SynchroPhasorHighwater { get; set; }

		[DataMember]
		public int OscillationPhasorHighwater { get; set; }

		[DataMember]
		public int SysLogEventsHighwater { get; set; }

		[DataMember]
		public int ConfigurationsHighwater { get; set; }

		[DataMember]
		public int MeterPointsHighwater { get; set; }

		[DataMember]
		public int TelemetryHighwater { get; set; }

		[DataMember]
		public int BillingHighwater { get; set; }

		/// <summary>
		/// DataDatabaseId is replaced only by ResetData. The other three ids are each replaced by
		/// their own Reset method.
		/// </summary>
		[DataMember]
		public string DataDatabaseId { get; set; }

		[DataMember]
		public string MetaDatabaseId { get; set; }

		[DataMember]
		public string LogDatabaseId { get; set; }

		[DataMember]
		public string TelemetryDatabaseId { get; set; }


		[DataMember]
		public long VectoHighwater { get; set; }

		/// <summary>
		/// Any partial-record array may be null. ResetData sets all of them to null, and Assign
		/// makes this instance share the source's arrays.
		/// </summary>
		[DataMember]
		public int[] VectoSystemPartialRecord { get; set; }

		[DataMember]
		public int[] VectoDipSurgePartialRecord { get; set; }

		[DataMember]
		public int[] VectoPhasorPartialRecord { get; set; }

		[DataMember]
		public int[] VectoImpulsePartialRecord { get; set; }

		[DataMember]
		public int[] VectoTrendPartialRecord { get; set; }

		[DataMember]
		public int[] VectoRelayPartialRecord { get; set; }

		[DataMember]
		public int FreqBandsHighwater { get; set; }
		[DataMember]
		public int ContWavesHighwater { get; set; }
		[DataMember]
		public int HyperWavesHighwater { get; set; }

		[DataMember]
		public int TrendStatsHourlyHighwater { get; set; }
		[DataMember]
		public int TrendStatsDailyHighwater { get; set; }
		[DataMember]
		public int SmallSignalsHighwater { get; set; }
		[DataMember]
		public int UserDefinedHighwater { get; set; }

		#endregion

		/// <summary>
		/// Copies all thirty members, including the four database ids; src must not be null.
		/// </summary>
		public void Assign(HighwaterMarks src)
		{
			this.BlockHighwater = src.BlockHighwater;
			this.TrendHighwater = src.TrendHighwater;
			this.PQEventsHighwater = src.PQEventsHighwater;
			this.FreqHighwater = src.FreqHighwater;
			this.FreqBandsHighwater = src.FreqBandsHighwater;
			ContWavesHighwater = src.ContWavesHighwater;
			HyperWavesHighwater = src.HyperWavesHighwater;
			SmallSignalsHighwater = src.SmallSignalsHighwater;
			UserDefinedHighwater = src.UserDefinedHighwater;
			SynchroPhasorHighwater = src.SynchroPhasorHighwater;
			OscillationPhasorHighwater = src.OscillationPhasorHighwater;
			SegHighwater = src.SegHighwater;
			SysLogEventsHighwater = src.SysLogEventsHighwater;
			BillingHighwater = src.BillingHighwater;
			ConfigurationsHighwater = src.ConfigurationsHighwater;
			MeterPointsHighwater = src.MeterPointsHighwater;
			TelemetryHighwater = src.TelemetryHighwater;
			DataDatabaseId = src.DataDatabaseId;
			MetaDatabaseId = src.MetaDatabaseId;
			LogDatabaseId = src.LogDatabaseId;
			TrendStatsDailyHighwater = src.TrendStatsDailyHighwater;
			TrendStatsHourlyHighwater = src.TrendStatsHourlyHighwater;
			TelemetryDatabaseId = src.TelemetryDatabaseId;
			VectoHighwater = src.VectoHighwater;
			VectoSystemPartialRecord = src.VectoSystemPartialRecord;
			VectoDipSurgePartialRecord = src.VectoDipSurgePartialRecord;
			VectoPhasorPartialRecord = src.VectoPhasorPartialRecord;
			VectoImpulsePartialRecord = src.VectoImpulsePartialRecord;
			VectoTrendPartialRecord = src.VectoTrendPartialRecord;
			VectoRelayPartialRecord = src.VectoRelayPartialRecord;
		}

		/// <summary>
		/// Clears TelemetryDatabaseId but leaves TelemetryHighwater unchanged. It does not touch
		/// the syslog, configuration or meter-point marks, or the Meta and Log ids.
		/// </summary>
		public void ResetData(string databaseID)
		{
			BlockHighwater = 0;
			TrendHighwater = 0;
			PQEventsHighwater = 0;
			FreqHighwater = 0;
			FreqBandsHighwater = 0;
			ContWavesHighwater = 0;
			HyperWavesHighwater = 0;
			SmallSignalsHighwater = 0;
			UserDefinedHighwater = 0;
			SynchroPhasorHighwater = 0;
			OscillationPhasorHighwater = 0;
			SegHighwater = 0;
			TrendStatsHourlyHighwater = 0;
			TrendStatsDailyHighwater = 0;
			BillingHighwater = 0;
			DataDatabaseId = databaseID;
			TelemetryDatabaseId = null;

			VectoHighwater = 0L;
			VectoSystemPartialRecord = null;
			VectoDipSurgePartialRecord = null;
			VectoPhasorPartialRecord = null;
			VectoImpulsePartialRecord = null;
			VectoTrendPartialRecord = null;
			VectoRelayPartialRecord = null;
			
		}

		/// <summary>
		/// Resets only the meta group: ConfigurationsHighwater and MeterPointsHighwater become zero
		/// and MetaDatabaseId takes the given id.
		/// </summary>
		public void ResetMeta(string databaseID)
		{
			ConfigurationsHighwater = 0;
			MeterPointsHighwater = 0;
			MetaDatabaseId = databaseID;
		}

		/// <summary>
		/// Resets the telemetry mark together with its id. After ResetData, which nulls
		/// TelemetryDatabaseId, this call is what restores the id.
		/// </summary>
		public void ResetTelemetry(string databaseID)
		{
			TelemetryHighwater = 0;
			TelemetryDatabaseId = databaseID;
		}

		public void ResetLog(string databaseID)
		{
			SysLogEventsHighwater = 0;
			LogDatabaseId = databaseID;
		}

		/// <summary>
		/// MemberwiseClone copies value fields and references, so the clone shares the
		/// partial-record arrays with this instance.
		/// </summary>
		public HighwaterMarks Clone()
		{
			return (HighwaterMarks)this.MemberwiseClone();
		}

		public override string ToString()
		{
			var sb = new StringBuilder();

			// Reflection picks up any added property automatically. Arrays print as their type
			// name rather than their contents, and nulls print as empty.
			foreach (var prp in this.GetType().GetProperties())
			{
				sb.AppendFormat("{0} = {1}", prp.Name, prp.GetValue(this, null));
				sb.AppendLine();
			}

			return sb.ToString();
		}
	}
}
