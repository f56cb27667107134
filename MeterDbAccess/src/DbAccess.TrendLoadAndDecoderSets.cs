/*
 * Loads trend rows from the meter database into three pooled column tables: ten-minute,
 * three-second, and every other period. It then decodes their compressed harmonic blobs and
 * resolves the decoder sets and segment rows needed along the way. The time-window overload of
 * LoadTrendData turns a time range into a TrendID range, reconciling the main data connection with
 * an optional in-memory connection. It then calls the ID-range overload, which reads raw rows in
 * one pass and decodes them only after the reader has closed. Decoding needs each segment's
 * decoder set, which GetBlobDecoderSets gathers and GetBlobDecoderSet caches per set key under a
 * lock. The segment loaders first count matching rows and then select them, so LoadSegments
 * receives the row count.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Ionic.Zlib;
using ZlibStream = Ionic.Zlib.ZlibStream;
using Constants = Osprey.Common.Constants;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using System;

namespace MeterDbAccess
{
    public static partial class DbAccess
    {
        /// <summary>
        /// Converts a time window into an exclusive-lower, inclusive-upper TrendID range above
        /// highwaterMark and loads it through the ID-range overload. The return value is that
        /// overload's count of IDs still unread plus any IDs the in-memory connection covers. When
        /// trends are disabled or no IDs fall in the window, it returns 0 with the shared empty
        /// tables.
        /// </summary>
        private static int LoadTrendData(int highwaterMark, DateTime highwaterTime, DateTime stopTime,
                                         out TrendsMeterTable trends10Min, out TrendsMeterTable trends3Sec, out TrendsMeterTable trendsVar,
                                         Dictionary<int, HarmonicMask> maskLookup, HashSet<int> segmentIDs, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            if (!downloadSettings.GetTrends)
            {
                trends10Min = TrendsMeterTable.EmptyTenMinuteTable;
                trends3Sec = TrendsMeterTable.EmptyNonTenMinTable;
                trendsVar = TrendsMeterTable.EmptyNonTenMinTable;
                return 0;
            }

            // Both bounds are converted to the numeric timestamp form that the Trends table
            // stores, so they can be placed directly in the SQL text.
            var start = DuoData.ConvertTimestamp(highwaterTime);
            var stop = DuoData.ConvertTimestamp(stopTime);

            // The local function GetMaxId writes both maxId and highwater. The caller therefore
            // copies them before reusing the function on a second connection.
            int? maxId = null;

            var highwater = 0;

            // Finds the ID range for the window on one connection. It returns false if no TrendID
            // above highwaterMark starts at or after the window start, or none ends at or before
            // the window stop. It may have already overwritten highwater when the second query
            // fails.
            bool GetMaxId(IDbConnection connection)
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = $"SELECT TrendID FROM Trends WHERE Timestamp >= {start} AND TrendID > {highwaterMark}";

                    // highwater becomes one less than the smallest qualifying TrendID, so the
                    // exclusive lower bound used later still includes that first row. For example,
                    // a minimum of 101 gives a highwater of 100.
                    maxId = QueryReaderGetMin(command);
                    if (!maxId.HasValue)
                    {
                        return false;
                    }

                    highwater = maxId.Value - 1;

                    command.CommandText = $"SELECT TrendID FROM Trends WHERE Timestamp <= {stop} AND TrendID > {highwaterMark}";
                    // maxId now holds the largest qualifying TrendID, which becomes the inclusive
                    // upper bound.
                    maxId = QueryReaderGetMax(command);
                    if (!maxId.HasValue)
                    {
                        return false;
                    }
                }
                return true;
            }

            // The main connection's range is computed first. It is the baseline that the in-memory
            // range is compared against.
            var dataMaxIdpresent = GetMaxId(dbDataConnection);
            var amountOfDelta = 0;

            using (var dbDataInMemConnection = GetDataInMemConnection(false))
            {
                // A null in-memory connection leaves the main connection's range untouched.
                if (dbDataInMemConnection != null)
                {
                    // The main connection's results are saved because GetMaxId on the in-memory
                    // connection overwrites maxId and highwater.
                    var saveMaxId = maxId;
                    var saveHighwater = highwater;

                    if (GetMaxId(dbDataInMemConnection))
                    {
                        if (dataMaxIdpresent)
                        {
                            // Here the in-memory range starts before the main range. Only the
                            // in-memory rows below the main start are loaded, from the in-memory
                            // connection. For example, with a main highwater of 100 and an
                            // in-memory range of (50, 180], it loads (50, 100] and adds 180 - 100
                            // = 80.
                            if (highwater < saveHighwater)
                            {
                                var result = LoadTrendData(highwater, saveHighwater, out trends10Min, out trends3Sec, out trendsVar, maskLookup, segmentIDs, meterpointWhereClause, downloadSettings, dbDataInMemConnection);
                                if (saveHighwater < maxId && maxId != int.MaxValue)
                                {
                                    return result + (maxId.Value - saveHighwater);
                                }
                                else
                                {
                                    // When the in-memory maximum does not exceed the main start,
                                    // or is int.MaxValue, a count of 1 is added instead of an ID
                                    // difference.
                                    return result + 1;
                                }
                            }
                            else
                            {
                                // Here the in-memory range starts at or after the main start. Its
                                // ID span is counted but not loaded, and the main load is capped
                                // just below it. For example, with main (100, 200] and in-memory
                                // (150, 180], the delta is 30 and the main load becomes (100,
                                // 150].
                                amountOfDelta = maxId == int.MaxValue ? 1 : maxId.Value - highwater;

                                maxId = highwater;
                                highwater = saveHighwater;
                            }
                        }

                        // The final load below always runs on dbDataConnection, even when only the
                        // in-memory connection found a range.
                        dataMaxIdpresent = true;
                    }
                    else
                    {
                        // The in-memory lookup failed, possibly after overwriting highwater, so
                        // the main connection's values are restored.
                        maxId = saveMaxId;
                        highwater = saveHighwater;
                    }
                }
            }

            if (!dataMaxIdpresent)
            {
                trends10Min = TrendsMeterTable.EmptyTenMinuteTable;
                trends3Sec = TrendsMeterTable.EmptyNonTenMinTable;
                trendsVar = TrendsMeterTable.EmptyNonTenMinTable;
                return 0;
            }

            // amountOfDelta is 0 unless the in-memory range was counted in the branch above.
            return LoadTrendData(highwater, maxId.Value, out trends10Min, out trends3Sec, out trendsVar, maskLookup, segmentIDs, meterpointWhereClause, downloadSettings, dbDataConnection) + amountOfDelta;
        }

        /// <summary>
        /// Reads at most MaxTrendRowsOnLoad rows with TrendID in (highwater, maxID] and fills the
        /// three output tables, choosing by trend period. It then decodes harmonics and adds the
        /// segments it used to segmentIDs. It returns how many IDs remain above the largest TrendID
        /// seen, never below 0. For example, with a range of (100, 200] and a limit of 50 that
        /// stops at ID 150, it returns 50.
        /// </summary>
        private static int LoadTrendData(int highwater, int maxID, out TrendsMeterTable trends10Min, out TrendsMeterTable trends3Sec, out TrendsMeterTable trendsVar,
                                         Dictionary<int, HarmonicMask> maskLookup, HashSet<int> segmentIDs, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            if (!downloadSettings.GetTrends)
            {
                trends10Min = TrendsMeterTable.EmptyTenMinuteTable;
                trends3Sec = TrendsMeterTable.EmptyNonTenMinTable;
                trendsVar = TrendsMeterTable.EmptyNonTenMinTable;
                return 0;
            }

            // trendLimit sizes every pooled table and staging array. It also stops the read loop,
            // so one call never holds more rows than this.
            var trendLimit = downloadSettings.MaxTrendRowsOnLoad;

            // Raw compressed blobs and their pooled buffers are only needed until decoding
            // finishes. They are collected here and released in the finally block, while each
            // output table keeps its own pool item through AddDisposableItem.
            var disposables = new List<IDisposable>();
            try
            {
                //Read all the data from the database
                //Note: The decoding cannot be done while the reader is active because multi-query is not enabled.
                var poolItem = ObjectPool.GetPoolItem(out trends10Min, trendLimit);
                trends10Min.Init(trendLimit, hasMinMax: true);
                trends10Min.AddDisposableItem(poolItem);
                poolItem = ObjectPool.GetPoolItem(out trends3Sec, trendLimit);
                trends3Sec.Init(trendLimit, hasMinMax: true);
                trends3Sec.AddDisposableItem(poolItem);
                poolItem = ObjectPool.GetPoolItem(out trendsVar, trendLimit);
                trendsVar.Init(trendLimit, hasMinMax: true);
                trendsVar.AddDisposableItem(poolItem);

                // These staging arrays hold the compressed harmonic blobs for each table row
                // index. Decoding needs them after the reader closes, and an entry left null means
                // that row has no harmonics to decode.
                disposables.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(trendLimit), ObjectPool.ArrayDestrutor<byte[]>(), out byte[][] t3rmsHarmonics, downloadSettings.MaxTrendRowsOnLoad));
                disposables.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(trendLimit), ObjectPool.ArrayDestrutor<byte[]>(), out byte[][] rmsHarmonics, downloadSettings.MaxTrendRowsOnLoad));
                disposables.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(trendLimit), ObjectPool.ArrayDestrutor<byte[]>(), out byte[][] trendRmsMin, downloadSettings.MaxTrendRowsOnLoad));
                disposables.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(trendLimit), ObjectPool.ArrayDestrutor<byte[]>(), out byte[][] trendRmsMax, downloadSettings.MaxTrendRowsOnLoad));
                disposables.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(trendLimit), ObjectPool.ArrayDestrutor<byte[]>(), out byte[][] varHarmonics, downloadSettings.MaxTrendRowsOnLoad));

                // Collects only the segments that actually produced rows. These drive the scale
                // factor and decoder lookups and are merged into segmentIDs at the end.
                var trendSegmentIDs = new HashSet<int>();


                var trends10MinTable = trends10Min;
                var trends3SecTable = trends3Sec;
                var trendsVarTable = trendsVar;
                // Each table fills its own row counter independently. The counters later become
                // each table's MaxRow and bound the decode loops.
                int readRows = 0;
                int tenMinRow = 0;
                int threeSecRow = 0;
                int varRow = 0;
                int maxIdOfData = 0;
                using (IDbCommand command = dbDataConnection.CreateCommand())
                {
                    command.CommandText = string.Format(
                        "SELECT t.TrendID, MeterPointID, SegmentID, MeterIndex, Timestamp, TrendPeriod, HasMinMax, HasCurrentData, TrendRms, TrendHarmonics, TrendRmsMin, TrendRmsMax, TrendHarmonicsMin, TrendHarmonicsMax " +
                        "FROM Trends t " +
                        "WHERE t.TrendID > {0} and t.TrendID <= {1} {2}", highwater, maxID, meterpointWhereClause);

                    // With HF trends disabled, only rows whose period is 600000 are selected.
                    if (downloadSettings.DisableHFTrends)
                    {
                        command.CommandText += " AND TrendPeriod = 600000";
                    }

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (readRows < trendLimit && reader.Read())
                        {
                            // readRows is incremented before the decoder check, so rows skipped
                            // for a missing decoder still count toward trendLimit.
                            readRows++;

                            var meterPointID = reader.GetField<int>(1);
                            var segmentID = reader.GetField<int>(2);
                            var timestamp = DuoData.ConvertTimestamp(reader.GetField<long>(4));

                            // This issues a separate Segments query on a new connection for every
                            // row read.
                            if (GetBlobDecoderSetKey(segmentID) == null)
                            {
                                _logger.Error(OspreyCommonLogs.UnableToLoadDecoder, "Unable to load decoder for segment ID {0} - ignoring trend at {1}", null, segmentID, timestamp);
                                // A skipped row still advances highwater, so it counts as consumed
                                // and is not reported as remaining.
                                highwater = Math.Max(highwater, reader.GetField<int>(0));
                                continue;
                            }

                            int row;

                            var trendPeriod = reader.GetField<int>(5);
                            TrendsMeterTable loadTable;
                            byte[][] loadHarmonics;

                            var hasMinMax = reader.GetBoolean(6);

                            HarmonicMask mask = null;
                            // A meter point without a mask gets AllOn, stored back into the shared
                            // maskLookup. The decode loops index maskLookup directly and rely on
                            // every loaded meter point having an entry.
                            if (!maskLookup.TryGetValue(meterPointID, out mask))
                            {
                                mask = HarmonicMask.AllOn;
                                maskLookup[meterPointID] = mask;
                            }

                            // Harmonics are read only when they are not disabled globally and the
                            // mask has values; a null mask counts as having none.
                            var readHarmonics = !downloadSettings.DisableHarmonics && mask?.HasValues == true;

                            if (trendPeriod == TenMinTrendPeriod)
                            {
                                loadTable = trends10MinTable;
                                row = tenMinRow++;
                                loadHarmonics = rmsHarmonics;

                                // Only ten-minute rows carry min and max blobs. The RMS min and
                                // max go straight into the table, while the harmonic min and max
                                // are staged for decoding.
                                if (hasMinMax)
                                {
                                    if (!downloadSettings.GetHarmonicsOnly)
                                    {
                                        trends10MinTable.TrendRmsMin[row] = reader.GetField<byte[]>(10);
                                        trends10MinTable.TrendRmsMax[row] = reader.GetField<byte[]>(11);
                                    }
                                    if (readHarmonics)
                                    {
                                        // Each blob is copied into a pooled buffer sized to the
                                        // largest harmonics struct. Only the buffer reference is
                                        // kept, and the buffer itself is added to disposables.
                                        var min = BufferPool.GetBuffer(Constants.MaxHarmonicsRmsStructSize);
                                        reader.GetBytes(12, min);
                                        trendRmsMin[row] = min.Buffer;
                                        disposables.Add(min);

                                        var max = BufferPool.GetBuffer(Constants.MaxHarmonicsRmsStructSize);
                                        reader.GetBytes(13, max);
                                        trendRmsMax[row] = max.Buffer;
                                        disposables.Add(max);
                                    }
                                }
                            }
                            else if (trendPeriod == ThreeSecPeriod)
                            {
                                loadTable = trends3SecTable;
                                row = threeSecRow++;
                                loadHarmonics = t3rmsHarmonics;
                            }
                            else
                            {
                                loadTable = trendsVarTable;
                                row = varRow++;
                                loadHarmonics = varHarmonics;
                            }

                            loadTable.TrendID[row] = reader.GetField<int>(0);
                            loadTable.MeterPointID[row] = meterPointID;
                            loadTable.SegmentID[row] = segmentID;
                            loadTable.MeterIndex[row] = reader.GetField<byte>(3);
                            loadTable.Timestamp[row] = timestamp;
                            loadTable.TrendPeriod[row] = trendPeriod;
                            loadTable.HasMinMax[row] = hasMinMax;
                            loadTable.HasCurrentData[row] = reader.GetBoolean(7);
                            if (!downloadSettings.GetHarmonicsOnly)
                            {
                                // In harmonics-only mode, the RMS blob is not copied into the
                                // table.
                                loadTable.TrendRms[row] = reader.GetField<byte[]>(8);
                            }
                            if (readHarmonics)
                            {
                                var rmsHarmonicsBuffer = BufferPool.GetBuffer(Constants.MaxHarmonicsRmsStructSize);
                                reader.GetBytes(9, rmsHarmonicsBuffer);
                                // An empty blob leaves the staging entry null, so the decode loop
                                // skips that row, but the buffer is still returned to the pool.
                                if (rmsHarmonicsBuffer.BufferLength > 0)
                                {
                                    loadHarmonics[row] = rmsHarmonicsBuffer.Buffer;
                                }
                                disposables.Add(rmsHarmonicsBuffer);
                            }

                            trendSegmentIDs.Add(loadTable.SegmentID[row]);

                            // highwater tracks the largest TrendID read. This does not depend on
                            // the order in which the reader returns rows.
                            if (loadTable.TrendID[row] > highwater)
                            {
                                highwater = loadTable.TrendID[row];
                            }
                        }
                    }
                }

                // An open-ended range has no numeric upper bound. The table's largest row ID is
                // used instead when computing the remaining count.
                if (maxID == int.MaxValue)
                {
                    using (IDbCommand command = dbDataConnection.CreateCommand())
                    {
                        command.CommandText =
                            "select ifnull(max(_ROWID_),0) from Trends";
                        maxIdOfData = Math.Max(maxIdOfData, Convert.ToInt32(command.ExecuteScalar()));
                    }
                }

                //Get scale factors
                Dictionary<int, ScaleFactors> scaleFactors;
                using (IDbCommand command = dbDataConnection.CreateCommand())
                {
                    // Scale factors are loaded in one query for every segment that produced rows.
                    scaleFactors = LoadScaleFactors(command, trendSegmentIDs.Concat(","));
                }
                //Get all the decoders for the segments we loaded
                var blobDecoderSets = GetBlobDecoderSets(trendSegmentIDs);
                //Decode

                //10 Minute Trends (has harmonics)
                for (int i = 0; i < tenMinRow; i++)
                {
                    // Only rows with staged harmonics are decoded. Rows without them keep a null
                    // Harmonics entry.
                    if (rmsHarmonics[i] != null)
                    {
                        var segmentID = trends10MinTable.SegmentID[i];

                        var rmsDecoder = blobDecoderSets[segmentID][BlobDecoderTypes.HarmRms];
                        var rmsMinDecoder = blobDecoderSets[segmentID][BlobDecoderTypes.HarmRmsMin];
                        var rmsMaxDecoder = blobDecoderSets[segmentID][BlobDecoderTypes.HarmRmsMax];

                        var meterPointID = trends10MinTable.MeterPointID[i];
                        // Missing scale factors fall back to unity factors, chosen by this row's
                        // HasCurrentData. The fallback is stored so later rows in the same segment
                        // reuse it without another warning.
                        if (!scaleFactors.TryGetValue(segmentID, out var scales))
                        {
                            _logger.Warn(OspreyCommonLogs.UnableToDecodeHarmonics, "Unable to decode harmonics - scalefactor loading failed - most likely configuration for segment ID {0} was not found", null, segmentID);
                            scales = trends10MinTable.HasCurrentData[i] ? ScaleFactors.UnityFactorsWithCurrent : ScaleFactors.UnityFactorsWithoutCurrent;
                            scaleFactors[segmentID] = scales;
                        }

                        var mask = maskLookup[meterPointID];

                        // Each staged blob is zlib-decompressed before the segment's decoder
                        // applies the meter point's mask and the scale factors.
                        trends10MinTable.Harmonics[i] = rmsDecoder.DecodeHarmonics(ZlibStream.UncompressBuffer(rmsHarmonics[i]), mask, scales, trends10MinTable.HasCurrentData[i], false, trends10MinTable.Timestamp[i], trends10MinTable.MeterPointID[i], trends10MinTable.SegmentID[i]);
                        // Min and max decoding depends only on the min blob being present. The max
                        // decoder is handed trendRmsMax, which the read loop filled together with
                        // the min blob.
                        if (trendRmsMin[i] != null)
                        {
                            trends10MinTable.HarmonicsMin[i] = rmsMinDecoder.DecodeHarmonics(ZlibStream.UncompressBuffer(trendRmsMin[i]), mask, scales, trends10MinTable.HasCurrentData[i], false, trends10MinTable.Timestamp[i], trends10MinTable.MeterPointID[i], trends10MinTable.SegmentID[i]);
                            trends10MinTable.HarmonicsMax[i] = rmsMaxDecoder.DecodeHarmonics(ZlibStream.UncompressBuffer(trendRmsMax[i]), mask, scales, trends10MinTable.HasCurrentData[i], false, trends10MinTable.Timestamp[i], trends10MinTable.MeterPointID[i], trends10MinTable.SegmentID[i]);
                        }
                    }
                }

                //3 Second Trends (always short duration - no mins/maxes)
                for (int i = 0; i < threeSecRow; i++)
                {
                    // Three-second rows use only the segment's HarmRms decoder, because no min or
                    // max blobs were staged for them.
                    if (t3rmsHarmonics[i] != null)
                    {
                        if (!scaleFactors.TryGetValue(trends3SecTable.SegmentID[i], out var scales))
                        {
                            _logger.Warn(OspreyCommonLogs.UnableToDecodeHarmonics2, "Unable to decode harmonics - scalefactor loading failed - most likely configuration for segment ID {0} was not found", null, trends3SecTable.SegmentID[i]);
                            scales = trends3SecTable.HasCurrentData[i] ? ScaleFactors.UnityFactorsWithCurrent : ScaleFactors.UnityFactorsWithoutCurrent;
                            scaleFactors[trends3SecTable.SegmentID[i]] = scales;
                        }
                        var rmsDecoder = blobDecoderSets[trends3SecTable.SegmentID[i]][BlobDecoderTypes.HarmRms];
                        var mask = maskLookup[trends3SecTable.MeterPointID[i]];
                        trends3SecTable.Harmonics[i] = rmsDecoder.DecodeHarmonics(ZlibStream.UncompressBuffer(t3rmsHarmonics[i]), mask, scales, trends3SecTable.HasCurrentData[i], false, trends3SecTable.Timestamp[i], trends3SecTable.MeterPointID[i], trends3SecTable.SegmentID[i]);
                    }
                }

                //Various Trends (always short duration - no mins/maxes)
                for (int i = 0; i < varRow; i++)
                {
                    if (varHarmonics[i] != null)
                    {
                        if (!scaleFactors.TryGetValue(trendsVarTable.SegmentID[i], out var scales))
                        {
                            _logger.Warn(OspreyCommonLogs.UnableToDecodeHarmonic3, "Unable to decode harmonics - scalefactor loading failed - most likely configuration for segment ID {0} was not found", null, trendsVarTable.SegmentID[i]);
                            scales = trendsVarTable.HasCurrentData[i] ? ScaleFactors.UnityFactorsWithCurrent : ScaleFactors.UnityFactorsWithoutCurrent;
                            scaleFactors[trendsVarTable.SegmentID[i]] = scales;
                        }
                        var rmsDecoder = blobDecoderSets[trendsVarTable.SegmentID[i]][BlobDecoderTypes.HarmRms];
                        var mask = maskLookup[trendsVarTable.MeterPointID[i]];
                        // A decoding failure on a variable-period row is logged and leaves that
                        // row's Harmonics unset. Failures in the ten-minute and three-second loops
                        // are not caught here.
                        try
                        {
                            trendsVarTable.Harmonics[i] = rmsDecoder.DecodeHarmonics(ZlibStream.UncompressBuffer(varHarmonics[i]), mask, scales, trendsVarTable.HasCurrentData[i], false, trendsVarTable.Timestamp[i], trendsVarTable.MeterPointID[i], trendsVarTable.SegmentID[i]);
                        }
                        catch (Exception exception)
                        {
                            _logger.Warn(OspreyCommonLogs.UnableToDecodeHarmonics5, "Error decoding harmonics at {0} row id {1}", exception, trendsVarTable.Timestamp[i], trendsVarTable.TrendID[i]);
                        }
                    }
                }

                // MaxRow records how many rows of each pooled table are valid. Entries beyond it
                // are whatever the pool held.
                trends10Min.MaxRow = tenMinRow;
                trends3Sec.MaxRow = threeSecRow;
                trendsVar.MaxRow = varRow;
                // Segments are merged into the caller's set only after decoding has completed
                // without throwing.
                segmentIDs.UnionWith(trendSegmentIDs);

                int result;
                if (maxID < int.MaxValue)
                {
                    result = maxID - highwater;
                }
                else
                {
                    result = maxIdOfData - highwater;
                }

                // The count is clamped to 0, which covers highwater passing the bound used above.
                if (result < 0)
                {
                    result = 0;
                }

                return result;
            }
            finally
            {
                // Runs on both success and failure, releasing every staging array and buffer.
                // Decoded results have already been written into the tables by this point.
                foreach (var item in disposables)
                {
                    item.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a map from segment ID to decoder set. A null argument means every segment.
        /// Duplicate IDs are looked up once, and a segment whose lookup throws is logged and left
        /// out of the map.
        /// </summary>
        public static Dictionary<int, DecoderSet> GetBlobDecoderSets(IEnumerable<int> segmentIDs)
        {
            var results = new Dictionary<int, DecoderSet>();
            if (segmentIDs == null)
            {
                segmentIDs = GetAllSegments();
            }
            foreach (var segmentID in segmentIDs)
            {
                if (!results.ContainsKey(segmentID))
                {
                    try
                    {
                        results[segmentID] = GetBlobDecoderSet(segmentID);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(OspreyCommonLogs.UnabledToFindDecoder2, "Unable to find decoder for segment {0}", ex, segmentID);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Resolves the segment's set key through the Segments table and throws if there is no key,
        /// rather than returning null.
        /// </summary>
        public static DecoderSet GetBlobDecoderSet(int segmentID)
        {
            var decoderKey = GetBlobDecoderSetKey(segmentID);
            if (decoderKey == null)
            {
                throw new Exception("No blob decoder set found for segment " + segmentID);
            }
            return GetBlobDecoderSet(decoderKey);
        }

        /// <summary>
        /// Produces an XML document describing the most recent decoder set. The set key goes in the
        /// root element, and each decoder's own XML is wrapped in an element named by its type.
        /// </summary>
        public static string GetDecoderXmlSchema()
        {
            string key = GetMostRecentDecoderSetKey();
            var decoders = GetBlobDecoderSet(key);
            StringWriter sb = new StringWriter();

            sb.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>");
            // This WriteLine overload formats its argument, so {0} becomes the set key.
            sb.WriteLine(@"<decoders key=""{0}"">", key);

            decoders.ToList().ForEach(kv =>
            {
                var bd = kv.Value;
                // Decoders without raw source fields are left out of the document.
                if (bd.SourceFieldsRaw != null)
                {
                    sb.WriteLine("\t<decoder type=\"{0}\">", bd.DecoderType);
                    sb.WriteLine(bd.GetXml());
                    sb.WriteLine("\t</decoder>");
                }
            });

            sb.WriteLine(@"</decoders>");

            return sb.ToString();
        }

        /// <summary>
        /// Returns the cached decoder set for a key, building it on first use from
        /// GetDecoderSetInfo by mapping each decoder type to its blob decoder. The lock covers both
        /// the lookup and the insert, so concurrent callers build a set at most once.
        /// </summary>
        public static DecoderSet GetBlobDecoderSet(string setKey)
        {
            lock (_decoderSetCache)
            {
                try
                {
                    DecoderSet results;
                    if (!_decoderSetCache.TryGetValue(setKey, out results))
                    {
                        var decoders = GetDecoderSetInfo(setKey);

                        results = new DecoderSet(setKey);

                        foreach (var di in decoders)
                        {
                            results[di.BlobDecoderType] = GetBlobDecoder(di.BlobDecoderKey);
                        }
                        _decoderSetCache[setKey] = results;
                    }
                    return results;
                }
                finally
                {
                    // The finally block runs on cache hits as well as builds. It clears
                    // _currentDecoderSet and deletes the marker file if it exists, while still
                    // inside the lock.
                    _currentDecoderSet = null;
                    var LockFile = IsUnix ? @"/android/jaltenia/.decoderset" : ".decoderset";
                    if (File.Exists(LockFile))
                    {
                        File.Delete(LockFile);
                    }
                }
            }
        }

        /// <summary>
        /// Opens its own data connection on every call and returns the BlobDecoderSetKey column for
        /// the segment. Callers treat a null result as no decoder set.
        /// </summary>
        public static string GetBlobDecoderSetKey(int segmentID)
        {
            using (IDbConnection conn = GetDataConnection(false))
            {
                using (IDbCommand command = conn.CreateCommand())
                {
                    command.CommandText = "SELECT BlobDecoderSetKey FROM Segments WHERE SegmentID = " + segmentID;
                    return command.ExecuteScalar<string>();
                }
            }
        }

        /// <summary>
        /// Loads all segments of one meter point. The count query runs first so LoadSegments
        /// receives the number of rows to expect.
        /// </summary>
        public static SegmentsTable LoadMeterPointSegmentsTable(int meterPointId)
        {
            using (var dbDataConnection = GetDataConnection(false))
            {
                using (var command = dbDataConnection.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(1) FROM Segments WHERE MeterPointID = " + meterPointId;
                    int size = Convert.ToInt32(command.ExecuteScalar());
                    var result = new SegmentsTable(size);
                    // The second query reuses the same command, and its row order is not
                    // constrained.
                    command.CommandText = "SELECT SegmentID, Timestamp, ConfigKey, MeterPointID, SegmentEndTimestamp, BlobDecoderSetKey, ConfigId FROM Segments WHERE MeterPointID = " + meterPointId;
                    return LoadSegments(command, size);
                }
            }
        }

        /// <summary>
        /// Loads every segment with an ID at or above highwater, using the same count-then-select
        /// pattern on the caller's connection.
        /// </summary>
        private static SegmentsTable LoadSegmentsData(int highwater, IDbConnection dbDataConnection)
        {
            using (var command = dbDataConnection.CreateCommand())
            {
                command.CommandText = string.Format("SELECT COUNT(1) FROM Segments WHERE SegmentID >= {0}", highwater);
                int size = Convert.ToInt32(command.ExecuteScalar());
                var result = new SegmentsTable(size);
                command.CommandText = string.Format("SELECT SegmentID, Timestamp, ConfigKey, MeterPointID, SegmentEndTimestamp, BlobDecoderSetKey, ConfigId FROM Segments WHERE SegmentID >= {0}", highwater);
                return LoadSegments(command, size);
            }
        }

        /// <summary>
        /// Opens a data connection only for the duration of the ID-list load.
        /// </summary>
        public static SegmentsTable LoadSegmentsData(int[] segmentIds)
        {
            using (var dbDataConnection = GetDataConnection(false))
            {
                return LoadSegmentsData(segmentIds, dbDataConnection);
            }
        }

        private static SegmentsTable LoadSegmentsData(int[] segmentIDs, IDbConnection dbDataConnection)
        {
            using (var command = dbDataConnection.CreateCommand())
            {
                // The segment IDs are formatted into the list used by both IN clauses, so the
                // count and the select cover the same rows.
                var segmentIdsJoined = segmentIDs.Concat(",");
                command.CommandText = string.Format("SELECT COUNT(1) FROM Segments WHERE SegmentID in ({0})", segmentIdsJoined);
                var tmp = command.ExecuteScalar();
                // A DBNull count yields an empty table without running the select.
                if (tmp == DBNull.Value)
                {
                    return new SegmentsTable(0);
                }
                int size = Convert.ToInt32(tmp);

                var result = new SegmentsTable(size);
                command.CommandText = string.Format("SELECT SegmentID, Timestamp, ConfigKey, MeterPointID, SegmentEndTimestamp, BlobDecoderSetKey, ConfigId FROM Segments WHERE SegmentID in ({0})", segmentIdsJoined);
                return LoadSegments(command, size);
            }
        }

        /// <summary>
        /// Loads segments by config key, binding each key as a numbered parameter rather than
        /// formatting it into the SQL.
        /// </summary>
        public static SegmentsTable LoadSegmentsData(string[] configKeys)
        {
            using (var dbDataConnection = GetDataConnection(false))
            {
                using (var command = dbDataConnection.CreateCommand())
                {
                    var parameterNames = new List<string>();
                    if (configKeys != null)
                    {
                        for (int i = 0; i < configKeys.Length; i++)
                        {
                            var parameter = command.CreateParameter();
                            parameter.ParameterName = "@configKey" + i;
                            // A null key is bound as DBNull. Under SQL comparison rules it matches
                            // no row in the IN list.
                            parameter.Value = (object)configKeys[i] ?? DBNull.Value;
                            command.Parameters.Add(parameter);
                            parameterNames.Add(parameter.ParameterName);
                        }
                    }
                    // With no keys, the IN list holds a single empty literal instead of being left
                    // empty, which would not be valid SQL.
                    var usedKeys = parameterNames.Count > 0 ? string.Join(",", parameterNames) : "''";
                    command.CommandText = string.Format("SELECT COUNT(1) FROM Segments WHERE ConfigKey in ({0})", usedKeys);
                    int size = Convert.ToInt32(command.ExecuteScalar());

                    // The select reuses the same parameters as the count query, so both run
                    // against the same key list.
                    command.CommandText = string.Format(@"
SELECT SegmentID, Timestamp, ConfigKey, MeterPointID, SegmentEndTimestamp, BlobDecoderSetKey, ConfigId 
FROM Segments WHERE ConfigKey in ({0})", usedKeys);
                    return LoadSegments(command, size);
                }
            }
        }
    }
}
