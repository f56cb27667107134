using ProvoGraphLib.Raw;
using ProvoGraphLib.RecordTypes.Data;
using System;
using System.Collections.Generic;
using System.Text;

namespace ProvoGraphLib.RecordTypes
{
    /// <summary>
    /// The result of one decode pass. It holds download bookkeeping (the high-water marks before
    /// and after, bytes read, and timings), the decoded records sorted into one list per type,
    /// error counts per virtual recorder, and the partial records to carry into the next pass. The
    /// counters are computed on demand from those collections, so they are always in step with
    /// whatever was added to the lists. ProvoGraphDecoder.Decode creates and fills one instance per
    /// call.
    /// </summary>
    public class ProvoGraphData
    {
        #region --- fields ---------

        /// <summary>
        /// The HWM the download started from; NewDownloadHwm is where it stopped.
        /// </summary>
        public long OldDownloadHwm;
        public long NewDownloadHwm;
        public bool MoreDataAvailable;
        /// <summary>
        /// Set by the decoder to the number of locations times two bytes.
        /// </summary>
        public int NoBytesDownloaded;
        public TimeSpan DownloadDuration = TimeSpan.Zero;

        // how long it took to reconstruct raw records from memory locations
        public TimeSpan RawRecordReconstructionDuration = TimeSpan.Zero;

        // how long it took to decode the reconstructed raw records
        public TimeSpan RawRecordDecodeDuration = TimeSpan.Zero;

        /// <summary>
        /// Only corrupt records are counted here, keyed by the virtual recorder they came from; a
        /// recorder with no errors has no entry.
        /// </summary>
        public Dictionary<ProvoGraphVirtualRecorder, int> NoErrorRecordsPerVirtualRecorder = new Dictionary<ProvoGraphVirtualRecorder, int>();

        /// <summary>
        /// Holds at most one incomplete raw record per virtual recorder, which the caller can pass
        /// back into the next Decode call.
        /// </summary>
        public Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord> PartialRecords = new Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord>();
        public long MemoryHwm;

        //Most recent record date
        public DateTime LatestRecordDate = new DateTime(0, DateTimeKind.Utc);

        public List<ProvoGraphMainsFailEvent> MainsFailEvents = new List<ProvoGraphMainsFailEvent>();
        public List<ProvoGraphClockSyncEvent> ClockSyncEvents = new List<ProvoGraphClockSyncEvent>();
        public List<ProvoGraphDipSurgeEvent> DipSurgeEvents = new List<ProvoGraphDipSurgeEvent>();
        public List<ProvoGraphTimedEvent> TimedEvents = new List<ProvoGraphTimedEvent>();
        public List<ProvoGraphTrend> Trends = new List<ProvoGraphTrend>();
        #endregion

        #region --- functions ------

        public int NoPartialRecords
        {
            get
            {
                return PartialRecords.Count;
            }
        }

        public int NoSuccessRecords
        {
            get
            {
                // Adds up the five typed lists, so a record counts as a success only once it has
                // been added to one of them.
                return MainsFailEvents.Count + ClockSyncEvents.Count + DipSurgeEvents.Count + TimedEvents.Count + Trends.Count;
            }
        }

        public int NoErrorRecords
        {
            get
            {
                // Sums the per-recorder counts; with no entries the total is 0.
                int total = 0;
                foreach (KeyValuePair<ProvoGraphVirtualRecorder, int> kvp in NoErrorRecordsPerVirtualRecorder)
                {
                    total += kvp.Value;
                }

                return total;
            }
        }

        public int NoRecords
        {
            get
            {
                // Errors, successes and pending partial records together; for example, 2 + 40 + 1
                // gives 43.
                return NoErrorRecords + NoSuccessRecords + NoPartialRecords;
            }
        }

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            strb.AppendLine(string.Format("OldDownloadHwm                  : {0}", OldDownloadHwm));
            strb.AppendLine(string.Format("NewDownloadHwm                  : {0}", NewDownloadHwm));
            strb.AppendLine(string.Format("MoreDataAvailable               : {0}", MoreDataAvailable));
            strb.AppendLine(string.Format("NoBytesDownloaded               : {0}", NoBytesDownloaded));
            strb.AppendLine(string.Format("DownloadDuration                : {0}", DownloadDuration));
            strb.AppendLine(string.Format("RawRecordReconstructionDuration : {0}", RawRecordReconstructionDuration));
            strb.AppendLine(string.Format("RawRecordDecodeDuration         : {0}", RawRecordDecodeDuration));

            strb.AppendLine(string.Format("NoRecords                       : {0}", NoRecords));
            strb.AppendLine(string.Format("NoSuccessRecords                : {0}", NoSuccessRecords));
            strb.AppendLine(string.Format("NoPartialRecords                : {0}", NoPartialRecords));
            strb.AppendLine(string.Format("NoErrorRecords                  : {0}", NoErrorRecords));

            strb.AppendLine("NoErrorRecordsPerVirtualRecorder:");
            foreach (KeyValuePair<ProvoGraphVirtualRecorder, int> kvp in NoErrorRecordsPerVirtualRecorder)
            {
                // Recorder names are padded to 27 characters so the counts line up in a column.
                strb.AppendLine(string.Format("    {0} : {1} Error Records", kvp.Key.ToString().PadRight(27), kvp.Value));
            }

            strb.AppendLine("PartialRecords:");
            foreach (KeyValuePair<ProvoGraphVirtualRecorder, ProvoGraphRawRecord> kvp in PartialRecords)
            {
                // Reports how many memory locations each pending partial record has gathered so
                // far.
                strb.AppendLine(string.Format("    {0} : {1} Memory Locations", kvp.Key.ToString().PadRight(27), kvp.Value.Data.Count));
            }

            strb.AppendLine(string.Format("LatestRecordDate                : {0}", LatestRecordDate.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            strb.AppendLine(string.Format("MainsFailEvents                 : {0} Records", MainsFailEvents.Count));
            strb.AppendLine(string.Format("ClockSyncEvents                 : {0} Records", ClockSyncEvents.Count));
            strb.AppendLine(string.Format("DipSurgeEvents                  : {0} Records", DipSurgeEvents.Count));
            strb.AppendLine(string.Format("TimedEvents                     : {0} Records", TimedEvents.Count));
            strb.AppendLine(string.Format("Trends                          : {0} Records", Trends.Count));


            return strb.ToString();
        }

        #endregion

    }
}
