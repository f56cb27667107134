/*
 * Turns one batch of downloaded memory locations into a ProvoGraphData result. Decode first copies
 * the download bookkeeping into the result. It then has a ProvoGraphRawRecordFactory, seeded with
 * the partial records passed in, group the locations into raw records per virtual recorder. Each
 * raw record, and then each record left in the factory's PartialRecords, goes through
 * ProvoGraphRawRecordCodec.DecodeRawRecord, which is handed the same result object. Afterwards the
 * result holds error counts per recorder, the latest record date and any records still incomplete
 * for the next call. The reconstruction phase and the decode phase are timed separately with
 * DateTime.UtcNow.
 */
using ProvoGraphLib.Codec;
using ProvoGraphLib.RecordTypes;
using ProvoGraphLib.RecordTypes.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProvoGraphLib.Raw
{
    public static class ProvoGraphDecoder
    {
        public static ProvoGraphData Decode(ProvoGraphCalibration calibration,
                                                     ProvoGraphConfiguration configuration,
                                                     Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord> partialRecords,
                                                     long oldDownloadHwm,
                                                     long newDownloadHwm,
                                                     long instrumentHwm,
                                                     TimeSpan downloadDuration,
                                                     List<ushort> dataLocations,
                                                     bool dataIsContiguous)
        {
            ProvoGraphData data = new ProvoGraphData();

            // For example, a new download HWM of 500 against an instrument HWM of 800 sets this to
            // true, because locations 500 to 799 have not been fetched yet.
            data.MoreDataAvailable = newDownloadHwm < instrumentHwm;
            data.OldDownloadHwm = oldDownloadHwm;
            data.NewDownloadHwm = newDownloadHwm;
            // Each memory location is two bytes, so 100 locations report 200 bytes.
            data.NoBytesDownloaded = dataLocations.Count * ProvoGraphRealTimeData.NoBytesPerMemoryLocation;
            data.DownloadDuration = downloadDuration;

            // reconstruct Raw Records from memory sections
            ProvoGraphRawRecordFactory rawRecordFactory = new ProvoGraphRawRecordFactory(partialRecords);

            // time how long it takes to 'reconstruct' the raw records; 'reconstruct' meaning to align records to a 
            // virtual recorder type, and group memory locations into seperate raw records 
            DateTime reconstructionStartUtc = DateTime.UtcNow;
            // The factory was built from the partial records passed in, and its PartialRecords
            // property is read again in the second loop below, so Manufacture has to run before
            // that loop.
            List<ProvoGraphRawRecord> rawRecords = rawRecordFactory.Manufacture(configuration, dataLocations, dataIsContiguous);
            DateTime reconstructionEndUtc = DateTime.UtcNow;
            data.RawRecordReconstructionDuration = reconstructionEndUtc - reconstructionStartUtc;


            // time how long it takes to decode the raw records
            DateTime decodeStartUtc = DateTime.UtcNow;
            foreach (ProvoGraphRawRecord rawRecord in rawRecords)
            {
                // decode the complete raw record
                List<IProvoGraphDataRecord> decodedRecords = ProvoGraphRawRecordCodec.DecodeRawRecord(rawRecord, calibration, configuration, data);
                // IsCorrupt holds only for a complete record whose decode attempt failed; such a
                // record adds one to its recorder's error count and adds nothing to the latest
                // date.
                if (rawRecord.IsCorrupt)
                {
                    IncrementValueForVirtualRecorder(data.NoErrorRecordsPerVirtualRecorder, rawRecord.VirtualRecorder);
                    continue;
                }

                // any successfully decoded records will be the most recent record date
                DateTime maxDate = decodedRecords.Max(rec => rec.RecordDate);

                // LatestRecordDate starts at tick 0 UTC, so the first decoded date always replaces
                // it; after that it only moves forward.
                if (data.LatestRecordDate < maxDate)
                {
                    data.LatestRecordDate = maxDate;
                }
            }

            // The factory's PartialRecords are the leftovers from reconstruction; each one is
            // still offered to the codec, because it may have become complete.
            foreach (KeyValuePair<ProvoGraphVirtualRecorder, ProvoGraphRawRecord> kvp in rawRecordFactory.PartialRecords)
            {
                ProvoGraphRawRecord partialRawRecord = kvp.Value;

                // decode the partial raw record
                List<IProvoGraphDataRecord> decodedRecords = ProvoGraphRawRecordCodec.DecodeRawRecord(partialRawRecord, calibration, configuration, data);

                // A complete leftover only adds to the error count when its decode failed; an
                // incomplete one is stored by virtual recorder, so each recorder keeps at most one
                // pending record and a later one replaces an earlier one.
                if (partialRawRecord.IsComplete)
                {
                    if (partialRawRecord.IsCorrupt)
                    {
                        IncrementValueForVirtualRecorder(data.NoErrorRecordsPerVirtualRecorder, partialRawRecord.VirtualRecorder);
                    }
                }
                else
                {
                    // there still isn't enough data to decode the whole record
                    data.PartialRecords[partialRawRecord.VirtualRecorder] = partialRawRecord;
                }

                // A partial record can yield no records, and Max throws on an empty sequence, so
                // the date is only updated when something was decoded.
                if (decodedRecords != null && decodedRecords.Count > 0)
                {
                    // any successfully decoded records will be the most recent record date
                    DateTime maxDate = decodedRecords.Max(rec => rec.RecordDate);

                    if (data.LatestRecordDate < maxDate)
                    {
                        data.LatestRecordDate = maxDate;
                    }
                }
            }
            // The decode duration covers both loops, including the partial records.
            DateTime decodeEndUtc = DateTime.UtcNow;
            data.RawRecordDecodeDuration = decodeEndUtc - decodeStartUtc;

            return data;

        }

        /// <summary>
        /// Counts one more error for a recorder; a recorder not yet in the dictionary starts at 1,
        /// so two corrupt records give 1 and then 2.
        /// </summary>
        private static void IncrementValueForVirtualRecorder(Dictionary<ProvoGraphVirtualRecorder, int> dictionary, ProvoGraphVirtualRecorder vr)
        {
            if (dictionary.ContainsKey(vr))
            {
                dictionary[vr]++;
            }
            else
            {
                dictionary[vr] = 1;
            }
        }
    }
}
