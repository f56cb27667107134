/*
 * Gathers the results of one download: the memory positions before and after it, the byte count
 * and timings, decoded records sorted into one list per record type, error counts per recorder,
 * and raw records left incomplete per recorder. The count properties are recomputed from these
 * collections on each read rather than stored, so they match the current contents. ToString
 * summarises the positions and counts but prints only the size of each collection, not the records
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GaldeRio.RecordTypes.Data;
using GaldeRio.Raw;

namespace GaldeRio.RecordTypes
{
	/// <summary>
	/// This class stores the data that is downloaded from a VectoGraph.
	/// </summary>
	public class VectoGraphData
	{
		#region Class Fields

		public Int64 OldDownloadHwm;
		public Int64 MemoryHwm;
		public Int64 NewDownloadHwm;
		public bool MoreDataAvailable;
		public Int32 NoBytesDownloaded;
		/// <summary>
		/// Timings start at zero, so a report written before they are set prints 00:00:00.
		/// </summary>
		public TimeSpan DownloadDuration = new TimeSpan(0);
		public TimeSpan RawRecordReconstructionDuration = new TimeSpan(0);
		public TimeSpan RawRecordDecodeDuration = new TimeSpan(0);
		/// <summary>
		/// Keyed by virtual recorder, so each recorder has at most one error count and one partial
		/// raw record. NoErrorRecords sums these counts, and NoPartialRecords counts the partial
		/// entries.
		/// </summary>
		public Dictionary<VectoGraphVirtualRecorder, Int32> NoErrorRecordsPerVirtualRecorder = new Dictionary<VectoGraphVirtualRecorder, Int32>();
		public Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord> PartialRecords = new Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord>();
		/// <summary>
		/// Starts at tick 0 in UTC, that is 0001-01-01 00:00:00, the earliest DateTime.
		/// </summary>
		public DateTime LatestRecordDate = new DateTime(0, DateTimeKind.Utc);

		public List<VectoGraphMainsFailEvent> MainsFailEvents = new List<VectoGraphMainsFailEvent>();
		public List<VectoGraphClockSyncEvent> ClockSyncEvents = new List<VectoGraphClockSyncEvent>();
		public List<VectoGraphDipSurgeEvent>  DipSurgeEvents  = new List<VectoGraphDipSurgeEvent>();
		public List<VectoGraphPhasorEvent>    PhasorEvents    = new List<VectoGraphPhasorEvent>();
		public List<VectoGraphImpulseEvent>   ImpulseEvents   = new List<VectoGraphImpulseEvent>();
		public List<VectoGraphTrend>          Trends          = new List<VectoGraphTrend>();

		#endregion

		#region Public Properties

		/// <summary>
		/// Counts recorders that have a partial record, not memory locations; ToString lists those
		/// location counts separately.
		/// </summary>
		public Int32 NoPartialRecords
		{
			get
			{
				return PartialRecords.Count;
			}
		}

		/// <summary>
		/// The sum of all six typed lists; for example, 2 mains fail, 1 clock sync and 7 trend
		/// records give 10.
		/// </summary>
		public Int32 NoSuccessRecords
		{
			get
			{
				return MainsFailEvents.Count +
				       ClockSyncEvents.Count +
				       DipSurgeEvents.Count  +
				       PhasorEvents.Count    +
				       ImpulseEvents.Count   +
				       Trends.Count;
			}
		}

		/// <summary>
		/// Walks the dictionary on each read; an empty dictionary yields 0.
		/// </summary>
		public Int32 NoErrorRecords
		{
			get
			{
				Int32 noErrorRecords = 0;

				foreach (KeyValuePair<VectoGraphVirtualRecorder, Int32> pair in NoErrorRecordsPerVirtualRecorder)
				{
					noErrorRecords += pair.Value;
				}

				return noErrorRecords;
			}
		}

		/// <summary>
		/// Adds the three counts: 3 error, 10 success and 2 partial records give 15.
		/// </summary>
		public Int32 NoRecords
		{
			get
			{
				return NoErrorRecords + NoSuccessRecords + NoPartialRecords;
			}
		}

		#endregion

		#region ToString()

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.AppendLine(String.Format("OldDownloadHwm                  : {0}", OldDownloadHwm));
			stringBuilder.AppendLine(String.Format("NewDownloadHwm                  : {0}", NewDownloadHwm));
			stringBuilder.AppendLine(String.Format("MoreDataAvailable               : {0}", MoreDataAvailable));
			stringBuilder.AppendLine(String.Format("NoBytesDownloaded               : {0}", NoBytesDownloaded));
			stringBuilder.AppendLine(String.Format("DownloadDuration                : {0}", DownloadDuration));
			stringBuilder.AppendLine(String.Format("RawRecordReconstructionDuration : {0}", RawRecordReconstructionDuration));
			stringBuilder.AppendLine(String.Format("RawRecordDecodeDuration         : {0}", RawRecordDecodeDuration));
			stringBuilder.AppendLine(String.Format("NoRecords                       : {0}", NoRecords));
			stringBuilder.AppendLine(String.Format("NoSuccessRecords                : {0}", NoSuccessRecords));
			stringBuilder.AppendLine(String.Format("NoPartialRecords                : {0}", NoPartialRecords));
			stringBuilder.AppendLine(String.Format("NoErrorRecords                  : {0}", NoErrorRecords));

			stringBuilder.AppendLine("NoErrorRecordsPerVirtualRecorder:");

			foreach (KeyValuePair<VectoGraphVirtualRecorder, Int32> pair in NoErrorRecordsPerVirtualRecorder)
			{
				// PadRight(27) left-aligns the recorder names in a fixed-width column so the
				// counts line up.
				stringBuilder.AppendLine(String.Format("    {0} : {1} Error Records",
				                                       pair.Key.ToString().PadRight(27),
				                                       pair.Value));
			}

			stringBuilder.AppendLine("PartialRecords:");

			foreach (KeyValuePair<VectoGraphVirtualRecorder, VectoGraphRawRecord> pair in PartialRecords)
			{
				// Reports how many entries each partial record's Data collection holds.
				stringBuilder.AppendLine(String.Format("    {0} : {1} Memory Locations",
				                                       pair.Key.ToString().PadRight(27),
				                                       pair.Value.Data.Count));
			}

			stringBuilder.AppendLine(String.Format("LatestRecordDate                : {0}", LatestRecordDate.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
			stringBuilder.AppendLine(String.Format("MainsFailEvents                 : {0} Records", MainsFailEvents.Count));
			stringBuilder.AppendLine(String.Format("ClockSyncEvents                 : {0} Records", ClockSyncEvents.Count));
			stringBuilder.AppendLine(String.Format("DipSurgeEvents                  : {0} Records", DipSurgeEvents.Count));
			stringBuilder.AppendLine(String.Format("PhasorEvents                    : {0} Records", PhasorEvents.Count));
			stringBuilder.AppendLine(String.Format("ImpulseEvents                   : {0} Records", ImpulseEvents.Count));
			stringBuilder.AppendLine(String.Format("Trends                          : {0} Records", Trends.Count));

			return stringBuilder.ToString();
		}

		#endregion
	}
}
