/*
 * Records, for each kind of stored data, an integer or 64-bit mark, together with ids for the
 * data, meta, log and telemetry databases and partial-record arrays. It offers a field-by-field
 * copy from another instance, resets for each database group, a shallow clone and a reflective
 * dump of its properties. Each reset zeroes only its own group's marks and records the new
 * database id.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace Osprey.Common.DataContracts
{
    [DataContract]
	[Serializable]
	public class HighwaterMarks
	{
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
		public int SysLogEventsHighwater { get; set; }
		[DataMember]
		public int ConfigurationsHighwater { get; set; }
		[DataMember]
		public int MeterPointsHighwater { get; set; }
		[DataMember]
		public int TelemetryHighwater { get; set; }
		[DataMember]
		public int BillingHighwater { get; set; }
		[DataMember]
		public string DataDatabaseId { get; set; }
		[DataMember]
		public string MetaDatabaseId { get; set; }
		[DataMember]
		public string LogDatabaseId { get; set; }
		[DataMember]
		public string TelemetryDatabaseId { get; set; }
		[DataMember]
		public Int64 VectoHighwater { get; set; }
		[DataMember]
		public Int32[] VectoSystemPartialRecord { get; set; }	// Channel ID, LastTick
		[DataMember]
		public Int32[] VectoDipSurgePartialRecord { get; set; }	// Channel ID, LastTick
		[DataMember]
		public Int32[] VectoPhasorPartialRecord { get; set; }	// Channel ID, LastTick, Phasor Index
		[DataMember]
		public Int32[] VectoImpulsePartialRecord { get; set; }	// Channel ID, LastTick
		[DataMember]
		public Int32[] VectoTrendPartialRecord { get; set; }	// Channel ID, LastPeriod
		[DataMember]
		public Int32[] VectoRelayPartialRecord { get; set; }	// Channel ID, LastTick
		[DataMember]
		public int FreqBandsHighwater { get; set; }
		[DataMember]
		public int ContWavesHighwater { get; set; }


		/// <summary>
		/// Copies all 24 properties. The partial-record arrays are shared by reference, so a later
		/// change to an element shows in both instances.
		/// </summary>
		public void Assign(HighwaterMarks src)
		{
			BlockHighwater = src.BlockHighwater;
			TrendHighwater = src.TrendHighwater;
			PQEventsHighwater = src.PQEventsHighwater;
			FreqHighwater = src.FreqHighwater;
			FreqBandsHighwater=src.FreqBandsHighwater;
			ContWavesHighwater=src.ContWavesHighwater;
			SynchroPhasorHighwater = src.SynchroPhasorHighwater;

			SegHighwater = src.SegHighwater;
			SysLogEventsHighwater = src.SysLogEventsHighwater;
			BillingHighwater = src.BillingHighwater;
			ConfigurationsHighwater = src.ConfigurationsHighwater;
			MeterPointsHighwater = src.MeterPointsHighwater;

			TelemetryHighwater = src.TelemetryHighwater;
			DataDatabaseId = src.DataDatabaseId;
			MetaDatabaseId = src.MetaDatabaseId;
			LogDatabaseId = src.LogDatabaseId;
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
		/// Zeroes the data-side marks, clears every partial record and records the new data
		/// database id. TelemetryDatabaseId becomes null, while TelemetryHighwater, the meta marks
		/// and the log mark are left as they were.
		/// </summary>
		public void ResetData(string databaseID)
		{
			BlockHighwater = 0;
			TrendHighwater = 0;
			PQEventsHighwater = 0;
			FreqHighwater = 0;
			FreqBandsHighwater=0;
			ContWavesHighwater=0;
			SynchroPhasorHighwater = 0;
			SegHighwater = 0;
			BillingHighwater = 0;
			DataDatabaseId = databaseID;
			TelemetryDatabaseId = null;
			VectoHighwater = 0;
			VectoSystemPartialRecord = null;
			VectoDipSurgePartialRecord = null;
			VectoPhasorPartialRecord = null;
			VectoImpulsePartialRecord = null;
			VectoTrendPartialRecord = null;
			VectoRelayPartialRecord = null;
		}

		/// <summary>
		/// Resets only the configuration and meter point marks along with the meta database id.
		/// </summary>
		public void ResetMeta(string databaseID)
		{
			ConfigurationsHighwater = 0;
			MeterPointsHighwater = 0;
			MetaDatabaseId = databaseID;
		}

        /// <summary>
        /// Resets the telemetry mark and sets its database id.
        /// </summary>
        public void ResetTelemetry(string databaseID)
		{
			TelemetryHighwater = 0;
			TelemetryDatabaseId = databaseID;
		}

		/// <summary>
		/// Resets the system log mark and sets its database id.
		/// </summary>
		public void ResetLog(string databaseID)
		{
			SysLogEventsHighwater = 0;
			LogDatabaseId = databaseID;
		}

		/// <summary>
		/// MemberwiseClone is shallow, so the clone shares the partial-record arrays with this
		/// instance.
		/// </summary>
		public HighwaterMarks Clone()
		{
			return (HighwaterMarks) MemberwiseClone();
		}

		/// <summary>
		/// Writes one "Name = value" line per public property using reflection. Array properties
		/// print their type name, not their elements, and null values print as empty.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();

			foreach (var p in GetType().GetProperties())
			{
				sb.AppendFormat("{0} = {1}", p.Name, p.GetValue(this, null));
				sb.AppendLine();
			}

			return sb.ToString();
		}
	}
}
