/*
 * Loads meter telemetry rows (synchrophasors, continuous waves, blocks and PQ events) from a
 * database connection into pooled or freshly allocated column tables, and writes PQ events out as
 * CSV. Each kind except phasors has a time-window overload that turns a timestamp range into an ID
 * range by finding the smallest ID at or after the highwater time and the largest ID up to the
 * stop time. It then hands that range to an ID-range overload that does the actual read. Every
 * loader adds the segment IDs it meets to the caller's set and returns how much data lies beyond
 * what it read. When the settings disable a kind, its loader returns an empty table and 0 without
 * touching the database.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Ionic.Zlib;
using ZlibStream = Ionic.Zlib.ZlibStream;
using Constants = Osprey.Common.Constants;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using System.Data.SqlTypes;

namespace MeterDbAccess
{
    public static partial class DbAccess
    {
        /// <summary>
        /// Reads phasor rows with IDs in (highwater, maxID] into a pooled table, capped at
        /// MaxPhasorRowsOnLoad rows. It returns the distance between the last ID read and the range
        /// end, floored at 0. meterpointWhereClause is appended verbatim after the ID bounds, so it
        /// must be empty or start with a connective such as AND.
        /// </summary>
        private static int LoadSynchroPhasorData(int highwater, int maxID, HashSet<int> segmentIDs, out PhasorsTable synchroPhasorData, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            if (!downloadSettings.GetSynchroPhasors)
            {
                synchroPhasorData = PhasorsTable.EmptyTable;
                return 0;
            }

            using (var syncPhasorsCmd = dbDataConnection.CreateCommand())
            {
                var numRowsRead = 0;

                syncPhasorsCmd.CommandText =
                    $"SELECT PhasorID, MeterPointID, SegmentID, MeterIndex, Timestamp, NumPhasors, Phasors FROM Phasors WHERE PhasorID > {highwater} and PhasorID <= {maxID} {meterpointWhereClause}";

                // The table comes from the object pool, and the pool item is registered on the
                // table rather than disposed here, because the table itself is handed back to the
                // caller.
                var phasorsTablePoolItem =
                    ObjectPool.GetPoolItem<PhasorsTable>(out synchroPhasorData, downloadSettings.MaxPhasorRowsOnLoad);
                synchroPhasorData.Init(downloadSettings.MaxPhasorRowsOnLoad);
                synchroPhasorData.AddDisposableItem(phasorsTablePoolItem);

                using (var reader = syncPhasorsCmd.ExecuteReader())
                {
                    // The row cap is checked before Read, so no row beyond the cap is consumed
                    // from the reader.
                    while (numRowsRead < downloadSettings.MaxPhasorRowsOnLoad && reader.Read())
                    {
                        var i = numRowsRead++;

                        synchroPhasorData.PhasorID[i] = reader.GetField<int>(0);
                        synchroPhasorData.METER_POINT_ID[i] = reader.GetField<int>(1);
                        synchroPhasorData.SEG_ID[i] = reader.GetField<int>(2);
                        synchroPhasorData.MeterIndex[i] = reader.GetField<byte>(3);
                        synchroPhasorData.MEASUREMENT_DATE_UTC[i] = reader.GetField<long>(4).ConvertTimestamp();
                        synchroPhasorData.NumPhasors[i] = reader.GetField<int>(5);
                        synchroPhasorData.Phasors[i] = reader.GetField<byte[]>(6);

                        // Segment IDs go into the caller's set so that later steps can look up the
                        // configuration for every segment this batch touched.
                        segmentIDs.Add(synchroPhasorData.SEG_ID[i]);

                        // highwater moves to the largest PhasorID actually read, so the remaining
                        // count below is measured from where this batch stopped.
                        if (synchroPhasorData.PhasorID[i] > highwater)
                        {
                            highwater = synchroPhasorData.PhasorID[i];
                        }
                    }
                }

                var remaining = 0;
                // A finite maxID gives the range end directly; int.MaxValue means the range is
                // open-ended, so the table's largest _ROWID_ (0 if empty) stands in for the end.
                if (maxID < Int32.MaxValue)
                {
                    // For example, with maxID 500 and the last ID read at 320, remaining is 180.
                    // This is an ID distance, not a row count, so gaps in IDs or rows dropped by
                    // the meter point filter make it an upper bound.
                    remaining = maxID - highwater;
                }
                else
                {
                    syncPhasorsCmd.CommandText = "select ifnull(max(_ROWID_),0) from Phasors";
                    remaining = Convert.ToInt32(syncPhasorsCmd.ExecuteScalar()) - highwater;
                }
                // Clamped because highwater can end past the table's largest row id, and callers
                // get 0 rather than a negative number.
                if (remaining < 0)
                {
                    remaining = 0;
                }

                return remaining;
            }
        }

        /// <summary>
        /// Converts a time window into an ID window for continuous waves and then delegates to the
        /// ID-range overload. Only IDs above highwaterMark are considered in both lookups.
        /// </summary>
        private static int LoadContWaves(int highwaterMark, DateTime highwaterTime, DateTime stopTime, HashSet<int> segmentIDs, out ContWavesTable contWaves, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            if (!downloadSettings.GetContWaves)
            {
                contWaves = ContWavesTable.EmptyTable;
                return 0;
            }
            using (var cmdContWavesWindow = dbDataConnection.CreateCommand())
            {
                var stopTimestamp = stopTime.ConvertTimestamp();
                var highwaterTimestamp = highwaterTime.ConvertTimestamp();

                // The lower bound is the smallest ContWaveID newer than highwaterMark whose
                // Timestamp is at or after highwaterTime.
                cmdContWavesWindow.CommandText =
                    $"SELECT ContWaveID FROM ContWaves WHERE Timestamp >= {highwaterTimestamp} AND ContWaveID > {highwaterMark}";

                var minID = QueryReaderGetMin(cmdContWavesWindow);
                // No matching row means nothing new in the window, so an empty table and 0 are
                // returned without running the upper-bound query.
                if (!minID.HasValue)
                {
                    contWaves = ContWavesTable.EmptyTable;
                    return 0;
                }

                // The ID-range overload uses an exclusive lower bound (ID > highwater), so one is
                // subtracted to include the first row: a minimum of 101 becomes 100, and the load
                // then covers IDs 101 up to maxID.
                var firstMinusOne = minID.Value - 1;

                // The upper bound is the largest ID newer than highwaterMark whose Timestamp is at
                // or before stopTime.
                cmdContWavesWindow.CommandText =
                    $"SELECT ContWaveID FROM ContWaves WHERE Timestamp <= {stopTimestamp} AND ContWaveID > {highwaterMark}";

                var maxID = QueryReaderGetMax(cmdContWavesWindow);
                if (!maxID.HasValue)
                {
                    contWaves = ContWavesTable.EmptyTable;
                    return 0;
                }

                return LoadContWaves(firstMinusOne, maxID.Value, segmentIDs, out contWaves, meterpointWhereClause,
                    downloadSettings, dbDataConnection);
            }
        }

        /// <summary>
        /// Public ID-range load of continuous waves: reads rows in (highwater, maxID], at most
        /// MaxContWaveRowsOnLoad of them, into a pooled table. It returns the ID distance still
        /// left, computed the same way as for phasors.
        /// </summary>
        public static int LoadContWaves(int highwater, int maxID, HashSet<int> segmentIDs, out ContWavesTable contWaves, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            if (!downloadSettings.GetContWaves)
            {
                contWaves = ContWavesTable.EmptyTable;
                return 0;
            }

            using (var contWavesCmd = dbDataConnection.CreateCommand())
            {
                var numRowsRead = 0;

                contWavesCmd.CommandText =
                    $"SELECT ContWaveID, MeterPointID, SegmentID, MeterIndex, Timestamp, NumPackets, NumComponentsV, NumComponentsI, NumChannels, NumCycles, Periods, VRe, VIm, IRe, IIm, vWaves, iWaves, vCycles, iCycles FROM ContWaves WHERE ContWaveID > {highwater} and ContWaveID <= {maxID} {meterpointWhereClause}";

                // The pooled table is initialised to the full row cap; MaxRow is set after reading
                // to record how many rows are actually filled.
                var contWavesTablePoolItem = ObjectPool.GetPoolItem<ContWavesTable>(out contWaves, downloadSettings.MaxContWaveRowsOnLoad);
                contWaves.Init(downloadSettings.MaxContWaveRowsOnLoad);
                contWaves.AddDisposableItem(contWavesTablePoolItem);

                using (var reader = contWavesCmd.ExecuteReader())
                {
                    while (numRowsRead < downloadSettings.MaxContWaveRowsOnLoad && reader.Read())
                    {
                        var i = numRowsRead++;

                        // j walks the columns in SELECT order, so any column added to or removed
                        // from the query must be matched here in the same position.
                        int j = 0;

                        contWaves.ContWaveID[i] = reader.GetField<int>(j++);
                        contWaves.MeterPointID[i] = reader.GetField<int>(j++);
                        contWaves.SegmentID[i] = reader.GetField<int>(j++);
                        contWaves.MeterIndex[i] = reader.GetField<byte>(j++);
                        contWaves.Timestamp[i] = reader.GetField<long>(j++).ConvertTimestamp();
                        contWaves.NumPackets[i] = reader.GetField<int>(j++);
                        contWaves.NumComponentsV[i] = reader.GetField<int>(j++);
                        contWaves.NumComponentsI[i] = reader.GetField<int>(j++);
                        contWaves.NumChannels[i] = reader.GetField<int>(j++);
                        contWaves.NumCycles[i] = reader.GetField<int>(j++);

                        contWaves.Periods[i] = reader.GetField<byte[]>(j++);
                        contWaves.VRe[i] = reader.GetField<byte[]>(j++);
                        contWaves.VIm[i] = reader.GetField<byte[]>(j++);
                        contWaves.IRe[i] = reader.GetField<byte[]>(j++);
                        contWaves.IIm[i] = reader.GetField<byte[]>(j++);
                        contWaves.VWaves[i] = reader.GetField<byte[]>(j++);
                        contWaves.IWaves[i] = reader.GetField<byte[]>(j++);
                        contWaves.VCycles[i] = reader.GetField<byte[]>(j++);
                        contWaves.ICycles[i] = reader.GetField<byte[]>(j++);

                        segmentIDs.Add(contWaves.SegmentID[i]);
                        if (contWaves.ContWaveID[i] > highwater)
                        {
                            highwater = contWaves.ContWaveID[i];
                        }
                    }
                }

                // Only rows 0 to numRowsRead-1 hold data; anything past MaxRow in the pooled
                // arrays must not be read by callers.
                contWaves.MaxRow = numRowsRead;

                var remaining = 0;
                // As with phasors, int.MaxValue as maxID means open-ended, and the largest _ROWID_
                // of ContWaves is used as the range end.
                if (maxID < Int32.MaxValue)
                {
                    remaining = maxID - highwater;
                }
                else
                {
                    contWavesCmd.CommandText = "select ifnull(max(_ROWID_),0) from ContWaves";
                    remaining = Convert.ToInt32(contWavesCmd.ExecuteScalar()) - highwater;
                }
                if (remaining < 0)
                {
                    remaining = 0;
                }

                return remaining;
            }
        }

        /// <summary>
        /// Public time-window entry for blocks: finds the ID range for the window and hands it to
        /// the private ID-range overload, which applies the download delay and row cap.
        /// </summary>
        public static int LoadBlockData(int highwaterMark, DateTime highwaterTime, DateTime stopTime, Dictionary<int, HarmonicMask> maskLookup, HashSet<int> segmentIDs, out BlocksTable blocks, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            if (!downloadSettings.GetBlocks)
            {
                blocks = BlocksTable.EmptyTable;
                return 0;
            }

            using (var cmdBlocksWindow = dbDataConnection.CreateCommand())
            {
                var stopTimestamp = stopTime.ConvertTimestamp();
                var highwaterTimestamp = highwaterTime.ConvertTimestamp();

                cmdBlocksWindow.CommandText =
                    $"SELECT BlockID FROM Blocks WHERE Timestamp >= {highwaterTimestamp} and BlockID > {highwaterMark}";

                var minID = QueryReaderGetMin(cmdBlocksWindow);
                if (!minID.HasValue)
                {
                    blocks = BlocksTable.EmptyTable;
                    return 0;
                }

                // Subtracting one makes the smallest qualifying BlockID fall inside the exclusive
                // lower bound of the ID-range load.
                var firstMinusOne = minID.Value - 1;

                // The upper bound compares Timestamp minus Period with the stop time. A block
                // whose Timestamp lies past stopTime by less than its Period still counts as
                // inside the window.
                cmdBlocksWindow.CommandText =
                    $"SELECT BlockID FROM Blocks WHERE Timestamp - Period <= {stopTimestamp} AND BlockID > {highwaterMark} ";

                var maxID = QueryReaderGetMax(cmdBlocksWindow);
                if (!maxID.HasValue)
                {
                    blocks = BlocksTable.EmptyTable;
                    return 0;
                }


                return LoadBlockData(firstMinusOne, maxID.Value, maskLookup, segmentIDs, out blocks, meterpointWhereClause, downloadSettings, dbDataConnection);
            }
        }

        /// <summary>
        /// Loads blocks in (highwater, maxID], decodes their harmonics, and returns the number of
        /// qualifying rows left beyond this batch. Unlike the other loaders, this is a real row
        /// count. maskLookup is shared with the caller and gains a default mask for each new meter
        /// point.
        /// </summary>
        private static int LoadBlockData(int highwater, int maxID, Dictionary<int, HarmonicMask> maskLookup, HashSet<int> segmentIDs, out BlocksTable blocks, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            if (!downloadSettings.GetBlocks)
            {
                blocks = BlocksTable.EmptyTable;
                return 0;
            }

            using (var blocksCmd = dbDataConnection.CreateCommand())
            {
                // The cutoff is long.MaxValue, so nothing is held back, unless the platform is
                // Unix and the delay is enabled. In that case blocks newer than now minus
                // BlockDownloadDelaySeconds are withheld.
                var downloadTimestamp = downloadSettings.DisableBlockDelay || Environment.OSVersion.Platform != PlatformID.Unix
                    ? long.MaxValue
                    : new DateTime(DateTime.UtcNow.AddSeconds(-1 * Constants.BlockDownloadDelaySeconds).Ticks, DateTimeKind.Utc).ConvertTimestamp();

                // A block qualifies if it is older than the cutoff or its segment is not open (no
                // SegmentEndTimestamp). Only recent blocks of still-open segments are deferred.
                // The same filter is repeated in every query below so that counts and the read
                // agree.
                blocksCmd.CommandText =
                    $"SELECT COUNT(1) FROM Blocks WHERE BlockID > {highwater} and BlockID <= {maxID} and (timestamp < {downloadTimestamp} OR SegmentId NOT IN (SELECT SegmentId FROM Segments WHERE SegmentEndTimestamp IS NULL)) {meterpointWhereClause}";

                var actualNumRows = Convert.ToInt32(blocksCmd.ExecuteScalar());


                var numRowsRead = actualNumRows;

                // When too many rows qualify, maxID is pulled down so that roughly
                // MaxBlockRowsOnLoad rows fall in range, and the rows are counted again against
                // the new bound.
                if (actualNumRows > downloadSettings.MaxBlockRowsOnLoad)
                {
                    numRowsRead = downloadSettings.MaxBlockRowsOnLoad;

                    // The largest BlockID is taken from either highwater+N or the first ID above
                    // highwater plus N. For example, with highwater 1000, N 500 and IDs starting
                    // at 1200, the second test admits IDs up to 1699 rather than stopping at 1500
                    // with nothing read.
                    blocksCmd.CommandText =
                        $"SELECT BlockID FROM Blocks WHERE (BlockID <= {(highwater + numRowsRead)} OR BlockID < (SELECT MIN(BlockID) + {numRowsRead} From Blocks WHERE BlockID > {highwater})) AND (timestamp < {downloadTimestamp} OR SegmentId NOT IN (SELECT SegmentId FROM Segments WHERE SegmentEndTimestamp IS NULL)) {meterpointWhereClause}";

                    var maxRowsMaxID = QueryReaderGetMax(blocksCmd);
                    // If the lookup finds no row, maxID becomes 0, so the recount and the read
                    // that follow cover no IDs above a positive highwater.
                    maxID = maxRowsMaxID ?? 0;

                    blocksCmd.CommandText =
                        $"SELECT COUNT(1) FROM Blocks WHERE BlockID > {highwater} and BlockID <= {maxID} and (timestamp < {downloadTimestamp} OR SegmentId NOT IN (SELECT SegmentId FROM Segments WHERE SegmentEndTimestamp IS NULL)) {meterpointWhereClause} ";
                    numRowsRead = Convert.ToInt32(blocksCmd.ExecuteScalar());
                }

                // What is left in actualNumRows is the number of qualifying rows this batch does
                // not cover, and that is the return value.
                actualNumRows -= numRowsRead;

                // The table is sized to the counted rows. Rows skipped for lack of a decoder leave
                // trailing slots unfilled.
                blocks = new BlocksTable(numRowsRead);

                // Everything borrowed here (the two pooled arrays of compressed harmonic blobs and
                // each byte buffer) is collected and released in finally, after decoding no longer
                // needs it.
                var disposables = new List<IDisposable>();
                try
                {
                    // The pooled arrays hold the raw compressed harmonic and angle blobs per row
                    // index between the read loop and the decoding loop.
                    disposables.Add(ObjectPool.GetPoolItem<byte[][]>(ObjectPool.ArrayConstructor<byte[]>(downloadSettings.MaxBlockRowsOnLoad), ObjectPool.ArrayDestrutor<byte[]>(), out var wholeHarmonics, downloadSettings.MaxBlockRowsOnLoad));
                    disposables.Add(ObjectPool.GetPoolItem<byte[][]>(ObjectPool.ArrayConstructor<byte[]>(downloadSettings.MaxBlockRowsOnLoad), ObjectPool.ArrayDestrutor<byte[]>(), out var wholeHarmonicAngles, downloadSettings.MaxBlockRowsOnLoad));

                    var segmentIDSet = new HashSet<int>();

                    blocksCmd.CommandText =
                        $@"SELECT b.BlockID, MeterPointID, SegmentID, MeterIndex, Timestamp, Period, HasCurrentData, RmsData, WaveHeader, Waves, CycleData, HarmonicData, HarmonicAngles
FROM Blocks b LEFT OUTER JOIN BlockRmsData br ON b.BlockID = br.BlockID 
LEFT OUTER JOIN BlockWaveHeader bwh ON b.BlockID = bwh.BlockID
LEFT OUTER JOIN BlockWaves bw ON b.BlockID = bw.BlockID
LEFT OUTER JOIN BlockHarmonicData bh ON b.BlockID = bh.BlockID
LEFT OUTER JOIN BlockCycleData bc ON b.BlockID = bc.BlockID
WHERE b.BlockID > {highwater} and b.BlockID <= {maxID} and (b.timestamp < {downloadTimestamp} OR SegmentId NOT IN (SELECT SegmentId FROM Segments WHERE SegmentEndTimestamp IS NULL)) {meterpointWhereClause}";

                    using (var reader = blocksCmd.ExecuteReader())
                    {
                        var i = 0;

                        while (reader.Read())
                        {
                            var segmentId = reader.GetField<int>(2);
                            var timestamp = reader.GetField<long>(4).ConvertTimestamp();

                            // A block whose segment has no blob decoder set is logged and skipped.
                            // Because i is not advanced, the next row reuses the same slot.
                            if (GetBlobDecoderSetKey(segmentId) == null)
                            {
                                _logger.Error(OspreyCommonLogs.NoDecoderForSeg, "Unable to load blob decoders for segment {0} - ignoring block at {1}", null, segmentId, timestamp);
                                continue;
                            }

                            blocks.BlockID[i] = reader.GetField<int>(0);
                            blocks.MeterPointID[i] = reader.GetField<int>(1);
                            blocks.SegmentID[i] = segmentId;
                            blocks.MeterIndex[i] = reader.GetField<byte>(3);
                            blocks.Timestamp[i] = timestamp;
                            blocks.Period[i] = reader.GetField<int>(5);
                            blocks.HasCurrentData[i] = reader.GetBoolean(6);

                            segmentIDSet.Add(blocks.SegmentID[i]);

                            // With GetHarmonicsOnly set, the RMS, wave and cycle blobs are not
                            // read and stay unset.
                            if (!downloadSettings.GetHarmonicsOnly)
                            {
                                blocks.RmsData[i] = reader.GetField<byte[]>(7);
                                blocks.Waves[i] = reader.GetField<byte[]>(9);

                                // The wave header is read only when wave data exists, so a block
                                // without waves keeps no header.
                                if (blocks.Waves[i] != null)
                                {
                                    blocks.WaveHeader[i] = reader.GetField<byte[]>(8);
                                }

                                blocks.CycleData[i] = reader.GetField<byte[]>(10);
                            }

                            if (!downloadSettings.DisableHarmonics)
                            {
                                HarmonicMask mask = null;
                                // A meter point with no mask yet gets a new HarmonicMask(true),
                                // stored in the shared lookup so later batches and the decode loop
                                // below find the same mask.
                                if (!maskLookup.TryGetValue(blocks.MeterPointID[i], out mask))
                                {
                                    mask = new HarmonicMask(true);
                                    maskLookup[blocks.MeterPointID[i]] = mask;
                                }

                                // Harmonic blobs are read only when the mask selects something.
                                // Otherwise wholeHarmonics stays null for this row, and the decode
                                // loop skips it.
                                if (mask != null && mask.HasValues)
                                {
                                    var bp = BufferPool.GetBuffer(Constants.MaxHarmonicsRmsStructSize);
                                    reader.GetBytes(11, bp);
                                    // An empty blob leaves the slot null, which is how the decode
                                    // loop recognises rows with nothing to decode; the buffer is
                                    // still recorded for release either way.
                                    if (bp.BufferLength > 0)
                                    {
                                        wholeHarmonics[i] = bp.Buffer;
                                    }
                                    disposables.Add(bp);

                                    bp = BufferPool.GetBuffer(Constants.MaxHarmonicAnglesStructSize);
                                    reader.GetBytes(12, bp);
                                    if (bp.BufferLength > 0)
                                    {
                                        wholeHarmonicAngles[i] = bp.Buffer;
                                    }
                                    disposables.Add(bp);
                                }
                            }
                            segmentIDSet.Add(blocks.SegmentID[i]);

                            ++i;
                        }
                    }

                    // Scale factors and decoder sets are loaded once for all segments seen in this
                    // batch, rather than per row.
                    var scalefactors = LoadScaleFactors(blocksCmd, segmentIDSet.Concat(","));
                    var decoderSets = GetBlobDecoderSets(segmentIDSet);

                    for (var i = 0; i < blocks.BlockID.Length; i++)
                    {
                        // Rows without a stored harmonics blob, because harmonics are disabled,
                        // masked out, empty or the slot is unused, are not decoded.
                        if (wholeHarmonics[i] == null) continue;

                        // When a segment's scale factors are missing, unity factors matching the
                        // row's current flag are used and cached under that segment, so the
                        // warning appears once per segment per call.
                        if (!scalefactors.TryGetValue(blocks.SegmentID[i], out ScaleFactors scalefactor))
                        {
                            _logger.Warn(OspreyCommonLogs.UnableToDecodeHarmonics4, "Unable to decode harmonics - scalefactor loading failed - most likely configuration for segment ID {0} was not found", null, blocks.SegmentID[i]);
                            scalefactor = blocks.HasCurrentData[i] ? ScaleFactors.UnityFactorsWithCurrent : ScaleFactors.UnityFactorsWithoutCurrent;
                            scalefactors[blocks.SegmentID[i]] = scalefactor;
                        }

                        var mask = maskLookup[blocks.MeterPointID[i]];

                        // The harmonics blob is zlib-decompressed and decoded by the segment's
                        // HarmRms decoder, using the meter point's mask and the segment's scale
                        // factors.
                        var harmonics = decoderSets[blocks.SegmentID[i]][BlobDecoderTypes.HarmRms]
                            .DecodeHarmonics(
                                ZlibStream.UncompressBuffer(wholeHarmonics[i]),
                                mask,
                                scalefactor,
                                blocks.HasCurrentData[i],
                                false,
                                blocks.Timestamp[i],
                                blocks.MeterPointID[i],
                                blocks.SegmentID[i]);

                        blocks.Harmonics[i] = harmonics;
                        // HasCurrentData is replaced by what the decoded harmonics report, and the
                        // angles below are built with that updated flag.
                        blocks.HasCurrentData[i] = harmonics.HasCurrentData;
                        blocks.HarmonicsAngles[i] = HarmonicsAngles.CreateFromBinary(ZlibStream.UncompressBuffer(wholeHarmonicAngles[i]), mask, blocks.HasCurrentData[i]);
                    }

                    // The caller's segment set is extended only after decoding completes, so an
                    // exception during decoding leaves it unchanged.
                    segmentIDs.UnionWith(segmentIDSet);

                    return actualNumRows;
                }
                finally
                {
                    foreach (var disposable in disposables)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Writes a "PQ Events" section (title, CSV header, one line per event for the given
        /// segments, then a blank line) and records every meter point it sees in meterPointSet.
        /// </summary>
        private static void WritePQEventsDataToCsv(StreamWriter writer, int[] segmentIDs, HashSet<int> meterPointSet, IDbConnection dbDataConnection)
        {
            using (var eventLogCmd = dbDataConnection.CreateCommand())
            {
                // The segment IDs are joined with commas to form the IN list of the query.
                var strSegmentIDs = segmentIDs.Concat(",");

                writer.WriteLine("PQ Events");
                PQEventTable.WriteCsvHeader(writer);

                eventLogCmd.CommandText =
                    $"SELECT Timestamp, MeterPointID, SegmentID, Message FROM PQEvents WHERE SegmentID in ({strSegmentIDs})";

                // A single-row table is reused: each event overwrites row 0 and is written out at
                // once, so memory does not grow with the number of events.
                var eventLog = new PQEventTable(1);

                using (var reader = eventLogCmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        eventLog.Timestamp[0] = reader.GetField<long>(0).ConvertTimestamp();
                        eventLog.MeterPointID[0] = reader.GetField<int>(1);
                        eventLog.SegmentID[0] = reader.GetField<int>(2);
                        eventLog.Message[0] = reader.GetString(3);

                        meterPointSet.Add(eventLog.MeterPointID[0]);

                        eventLog.WriteCsvRow(writer, 0);
                    }
                }

                writer.WriteLine();
            }
        }

        /// <summary>
        /// Time-window entry for PQ events; it mirrors the continuous-wave version, returning an
        /// empty table and 0 when there are no matching IDs.
        /// </summary>
        private static int LoadPQEventsData(int highwaterMark, DateTime highwaterTime, DateTime stopTime, HashSet<int> segmentIDs, out PQEventTable eventLog, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            if (!downloadSettings.GetPQEvents)
            {
                eventLog = new PQEventTable(0);
                return 0;
            }
            using (var cmdEventslWindow = dbDataConnection.CreateCommand())
            {
                var stopTimestamp = stopTime.ConvertTimestamp();
                var highwaterTimestamp = highwaterTime.ConvertTimestamp();

                cmdEventslWindow.CommandText =
                    $"SELECT PQEventID FROM PQEvents WHERE Timestamp >= {highwaterTimestamp} AND PQEventID > {highwaterMark}";

                var minID = QueryReaderGetMin(cmdEventslWindow);
                if (!minID.HasValue)
                {
                    eventLog = new PQEventTable(0);
                    return 0;
                }

                // Minus one so the smallest qualifying PQEventID is included by the exclusive
                // lower bound of the ID-range overload.
                var firstMinusOne = minID.Value - 1;

                cmdEventslWindow.CommandText =
                    $"SELECT PQEventID FROM PQEvents WHERE Timestamp <= {stopTimestamp} AND PQEventID > {highwaterMark}";

                var maxID = QueryReaderGetMax(cmdEventslWindow);
                if (!maxID.HasValue)
                {
                    eventLog = new PQEventTable(0);
                    return 0;
                }

                return LoadPQEventsData(firstMinusOne, maxID.Value, segmentIDs, out eventLog, meterpointWhereClause,
                    downloadSettings, dbDataConnection);
            }
        }

        /// <summary>
        /// Reads PQ events in (highwater, maxID], up to MaxPQEventsRowsOnLoad, into a new table
        /// that is trimmed to the rows read. Returns the remaining ID distance, as the phasor
        /// loader does.
        /// </summary>
        private static int LoadPQEventsData(int highwater, int maxID, HashSet<int> segmentIDs, out PQEventTable eventLog, string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            if (!downloadSettings.GetPQEvents)
            {
                eventLog = new PQEventTable(0);
                return 0;
            }

            using (var eventLogCmd = dbDataConnection.CreateCommand())
            {
                var numRowsRead = 0;

                eventLogCmd.CommandText =
                    $"SELECT PQEventID, MeterPointID, SegmentID, MonitorID, TimeStamp, Severity, GroupID, Payload, Message, ContWaveIds FROM PQEvents WHERE PQEventID > {highwater} and PQEventID <= {maxID} {meterpointWhereClause}";
                // The table is allocated at the full cap and cut down after reading by TrimToRows.
                eventLog = new PQEventTable(downloadSettings.MaxPQEventsRowsOnLoad);

                using (var reader = eventLogCmd.ExecuteReader())
                {
                    while (numRowsRead < downloadSettings.MaxPQEventsRowsOnLoad && reader.Read())
                    {
                        var i = numRowsRead++;

                        eventLog.PQEventID[i] = reader.GetField<int>(0);
                        eventLog.MeterPointID[i] = reader.GetField<int>(1);
                        eventLog.SegmentID[i] = reader.GetField<int>(2);
                        eventLog.MonitorID[i] = reader.GetField<int>(3);

                        // If the timestamp cannot be converted, the identifying fields of the row,
                        // including its severity column, are printed to the console, and the
                        // exception is rethrown so the load still fails.
                        try
                        {
                            eventLog.Timestamp[i] = reader.GetField<long>(4).ConvertTimestamp();
                        }
                        catch (Exception)
                        {
                            Console.WriteLine(
                                $"eventid = {eventLog.PQEventID[i]}, meterpointId = {eventLog.MeterPointID[i]}, segementId = {eventLog.SegmentID[i]}, monitorId = {eventLog.MonitorID[i]}, severity = {reader.GetField<byte>(5)}");
                            throw;
                        }

                        eventLog.Severity[i] = reader.GetField<byte>(5);
                        eventLog.GroupID[i] = reader.GetField<int>(6);
                        eventLog.Payload[i] = reader.GetField<byte[]>(7);
                        eventLog.Message[i] = reader.GetField<string>(8);
                        eventLog.ContWaveIds[i] = reader.GetField<string>(9);

                        segmentIDs.Add(eventLog.SegmentID[i]);
                        if (eventLog.PQEventID[i] > highwater)
                        {
                            highwater = eventLog.PQEventID[i];
                        }
                    }
                }

                // eventLog is replaced by the trimmed table holding exactly numRowsRead rows.
                eventLog = eventLog.TrimToRows(numRowsRead);

                var remaining = 0;
                if (maxID < Int32.MaxValue)
                {
                    remaining = maxID - highwater;
                }
                else
                {
                    // As elsewhere, an open-ended maxID is measured against the largest _ROWID_ of
                    // PQEvents, or 0 for an empty table.
                    eventLogCmd.CommandText = "select ifnull(max(_ROWID_),0) from PQEvents";
                    remaining = Convert.ToInt32(eventLogCmd.ExecuteScalar()) - highwater;
                }
                if (remaining < 0)
                {
                    remaining = 0;
                }

                return remaining;
            }
        }

        /// <summary>
        /// Opens a telemetry connection for this call only, disposes it on return, and loads
        /// everything above the telemetry highwater.
        /// </summary>
        public static TelemetryData LoadNewTelemetryData(HighwaterMarks highwater,
            DataDownloadSettings downloadSettings)
        {
            using (var dbConnection = GetTelemetryConnection())
            {
                // The highwater check runs on the same connection before any data is read.
                CheckTlmHighwater(dbConnection, highwater);

                // int.MaxValue is passed as the upper ID bound, leaving the range open-ended above
                // TelemetryHighwater.
                return LoadTelemetryData(highwater.TelemetryHighwater, int.MaxValue, downloadSettings, dbConnection);
            }
        }

    }
}
