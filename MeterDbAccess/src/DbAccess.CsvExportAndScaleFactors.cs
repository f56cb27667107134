/*
 * Exports meter data from the database to CSV and builds per-segment scale factors from stored
 * configurations. Both CSV writers follow the same pattern. They join the segment IDs into an SQL
 * IN list and use LoadScaleFactors to map each segment to scale factors, using unity for any
 * segment without a configuration row. Each section then runs its own query, picks blob decoders
 * by the SegmentID column, decodes and scales the blobs, and writes rows, repeating the column
 * header whenever the decoder key changes. LoadScaleFactors reads segment-to-config links through
 * the caller's command, then reads the configuration ratios through a separate meta connection.
 */
using Ionic.Zlib;
using ZlibStream = Ionic.Zlib.ZlibStream;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace MeterDbAccess
{
    public static partial class DbAccess
    {
        /// <summary>
        /// Loads data from the meter points table for the meter points used by the given segments.
        /// </summary>
        /// <param name="segmentIDs">The segment IDs to load</param>
        /// <param name="meterPointIdSet">a boolean lookup table for all of the meter point IDs that have been loaded so far - used to avoid loading 
        /// the same metadata twice</param>
        /// <param name="dbDataConnection">The SQLite database connection to load the data from</param>
        /// <returns>a table containing the relevant metadata</returns>
        private static MeterPointsMeterTable LoadMeterPointsData(HashSet<int> segmentIDs, HashSet<int> meterPointIdSet, IDbConnection dbDataConnection)
        {
            // because the metadata is now linked to the segment, not the Template - we need to get the ID of the actual meter point to get the meta data
            var modifiedMeterPointIDList = new List<int>(meterPointIdSet);

            // The list already holds every ID in meterPointIdSet, and this query appends the meter
            // points that the segments point at, so the final array covers both groups. The set
            // itself is left unchanged here.
            using(var loadMeterPointMeterPointIdCommand = dbDataConnection.CreateCommand())
            {
                // DISTINCT collapses segments that share a meter point; e.g. segments 4 and 9 both
                // on meter point 2 give a single row for 2.
                loadMeterPointMeterPointIdCommand.CommandText = String.Format(@"SELECT DISTINCT MeterPointID FROM Segments WHERE SegmentID in ({0})", segmentIDs.Concat(","));
                using (var reader = loadMeterPointMeterPointIdCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var meterPointID = reader.GetField<int>(0);
                        // The list started as a copy of the set, so skipping IDs already in the
                        // set keeps them from appearing twice in the array.
                        if (!meterPointIdSet.Contains(meterPointID))
                        {
                            modifiedMeterPointIDList.Add(meterPointID);
                        }
                    }
                }
            }

            // Hands the combined IDs to the array overload, which performs the actual metadata
            // load.
            return LoadMeterPointsData(modifiedMeterPointIDList.ToArray());
        }
        /// <summary>
        /// Writes a "Trends" section with one RMS line per trend row and a "Harmonics" section with
        /// one line per harmonic, for the given segments, each section ending in a blank line.
        /// Meter point IDs are added to meterPointSet only during the Trends pass.
        /// </summary>
        private static void WriteTrendDataToCsv(StreamWriter writer, int[] segmentIDs, HashSet<int> meterPointSet, IDbConnection dbDataConnection)
        {            
            using(var command = dbDataConnection.CreateCommand())
            {
                // first read the scale factors...
                var segmentList = segmentIDs.Concat(",");

                // When we load the templates from the CT calibrations and regular configuration settings are probably different to the 
                // meter concentrator client - so we need to load the scale factors the hard way via the segments
                var scaleFactorMap = LoadScaleFactors(command, segmentList);

                // A segment without a configuration row (for example one unassigned for CT calibration) is
                // exported with unity scale factors, as in the block export, which also logs the warning
                foreach (var forSegmentID in segmentIDs)
                {
                    // Without this fill-in, the scaleFactorMap[templateID] lookups below would
                    // throw KeyNotFoundException for a segment that has trend rows but no
                    // configuration row.
                    if (!scaleFactorMap.ContainsKey(forSegmentID))
                    {
                        var scaleFactors = new ScaleFactors();
                        scaleFactors.SetUnity();
                        scaleFactorMap[forSegmentID] = scaleFactors;
                    }
                }

                // Section title line, written before the first header and rows of this section.
                writer.WriteLine("Trends");

                // Decoder sets are fetched once for all segments and indexed below by the
                // SegmentID column held in templateID, whereas the Harmonics pass fetches a set
                // per row.
                var decoderSets = GetBlobDecoderSets(segmentIDs);
                // CommandText must be set again here because LoadScaleFactors replaced it with its
                // own Segments query on this same command.
                command.CommandText = String.Format(@"SELECT Timestamp, MeterPointID, SegmentID, TrendPeriod, HasMinMax, HasCurrentData, TrendRms, TrendRmsMin, TrendRmsMax FROM Trends t WHERE SegmentID in ({0})", segmentList);
                using (var reader = command.ExecuteReader())
                {
                    // Starting at null forces a header before the first row.
                    string currentDecoderKey = null;
                    while (reader.Read())
                    {
                        var timestamp = reader.GetField<long>(0).ConvertTimestamp();
                        var meterPointID = reader.GetField<int>(1);
                        var templateID = reader.GetField<int>(2);
                        var trendPeriod = reader.GetField<int>(3);
                        var hasMinMax = reader.GetBoolean(4);
                        var hasCurrentData = reader.GetBoolean(5);
                        var rmsData = reader.GetField<byte[]>(6);
                        var rmsMinData = reader.GetField<byte[]>(7);
                        var rmsMaxData = reader.GetField<byte[]>(8);
                        meterPointSet.Add(meterPointID);

                        // All three decoders come from the same set, but only the RMS decoder key
                        // is compared below, so the min and max headers are rewritten only
                        // alongside the RMS header.
                        var rmsValues = decoderSets[templateID][BlobDecoderTypes.TrendRms];
                        var rmsMinValues = decoderSets[templateID][BlobDecoderTypes.TrendRmsMin];
                        var rmsMaxValues = decoderSets[templateID][BlobDecoderTypes.TrendRmsMax];

                        // if our decoder key changes - we need to write out the CSV header
                        if (currentDecoderKey != rmsValues.DecoderKey)
                        {
                            currentDecoderKey = rmsValues.DecoderKey;

                            // The fixed prefix names the timestamp, meter point, segment and trend
                            // period columns that precede the decoded value columns.
                            rmsValues.WriteCsvHeader(writer, "MEASUREMENT_DATE_UTC,METER_POINT_ID,SEG_ID,TREND_PERIOD,", ",");
                            rmsMinValues.WriteCsvHeader(writer);
                            rmsMaxValues.WriteCsvHeader(writer);
                            writer.WriteLine();
                        }

                        // A one-row table receives the decoded RMS values in row 0, scaled by this
                        // segment's factors.
                        var rmsTable = new TableDataHandler(1, rmsValues);
                        rmsValues.Decode(new BinaryReader(new MemoryStream(rmsData)), rmsTable, 0, scaleFactorMap[templateID], hasCurrentData);
                        // The extra object array fills the METER_POINT_ID, SEG_ID and TREND_PERIOD
                        // columns after the timestamp.
                        rmsTable.WriteCsvRow(writer, ",", timestamp, new object[] { meterPointID, templateID, trendPeriod });

                        // Min and max values are appended to the same line only when the trend
                        // stored them; otherwise the line ends after the RMS values.
                        if (hasMinMax)
                        {
                            rmsTable = new TableDataHandler(1, rmsMinValues);
                            rmsMinValues.Decode(new BinaryReader(new MemoryStream(rmsMinData)), rmsTable, 0, scaleFactorMap[templateID], hasCurrentData);
                            rmsTable.WriteCsvRow(writer, 0, ",");

                            rmsTable = new TableDataHandler(1, rmsMaxValues);
                            rmsMaxValues.Decode(new BinaryReader(new MemoryStream(rmsMaxData)), rmsTable, 0, scaleFactorMap[templateID], hasCurrentData);
                            rmsTable.WriteCsvRow(writer, 0, ",");
                        }
                        // Ends the CSV line for this trend row.
                        writer.WriteLine();
                    }
                }

                // A blank line separates the Trends section from the Harmonics section.
                writer.WriteLine();
                writer.WriteLine("Harmonics");
                // The same trend rows are read a second time, now selecting the three harmonics
                // blobs instead of the RMS blobs.
                command.CommandText = String.Format(@"SELECT Timestamp, MeterPointID, SegmentID, TrendPeriod, HasMinMax, HasCurrentData, TrendHarmonics, TrendHarmonicsMin, TrendHarmonicsMax FROM Trends t WHERE SegmentID in ({0})", segmentList);
                using (var reader = command.ExecuteReader())
                {
                    // Holds the concatenation of all three decoder keys, so a change in any of
                    // them triggers a new header.
                    string currentKey = null;
                    while (reader.Read())
                    {
                        var timestamp = reader.GetField<long>(0).ConvertTimestamp();
                        var meterPointID = reader.GetField<int>(1);
                        var templateID = reader.GetField<int>(2);
                        var trendPeriod = reader.GetField<int>(3);
                        var hasMinMax = reader.GetBoolean(4);
                        var hasCurrentData = reader.GetBoolean(5);

                        // A trend stored without harmonics (its blob is NULL) has no harmonic lines
                        if (reader.IsDBNull(6))
                        {
                            // A trend without harmonics writes neither a header nor rows, and the
                            // next row's header check is unaffected.
                            continue;
                        }

                        var factor = scaleFactorMap[templateID];

                        // Unlike the Trends pass, the decoder set is looked up per row by the
                        // SegmentID column.
                        var decoderSet = GetBlobDecoderSet(templateID);
                        var vHarmonics = decoderSet[BlobDecoderTypes.HarmRms];
                        var viHarmonics = decoderSet[BlobDecoderTypes.HarmRmsMin];
                        var pHarmonics = decoderSet[BlobDecoderTypes.HarmRmsMax];
                        // E.g. keys "A", "B" and "C" give "ABC", compared against the key of the
                        // last header written.
                        var newKey = vHarmonics.DecoderKey + viHarmonics.DecoderKey + pHarmonics.DecoderKey;

                        if (currentKey != newKey)
                        {
                            currentKey = newKey;

                            vHarmonics.WriteCsvHeader(writer, "MEASUREMENT_DATE_UTC,METER_POINT_ID,SEG_ID,TREND_PERIOD,", ",");
                            viHarmonics.WriteCsvHeader(writer);
                            pHarmonics.WriteCsvHeader(writer);
                            writer.WriteLine();
                        }

                        // Harmonics blobs are zlib-compressed, unlike the trend RMS blobs, which
                        // are decoded directly from their bytes.
                        var vData = ZlibStream.UncompressBuffer(reader.GetField<byte[]>(6));
                        // GetAllData turns the decoded harmonics into a jagged array with one
                        // inner array per harmonic, and the loop below writes one CSV line per
                        // entry.
                        var vtHarmonics = vHarmonics.DecodeHarmonics(vData, null, factor, hasCurrentData, false, timestamp, meterPointID, templateID).GetAllData(vHarmonics);

                        // These stay null when the trend has no min/max data and are only
                        // dereferenced under the same hasMinMax check.
                        object[][] iHarmonics = null;
                        object[][] pHarmonicsData = null;
                        if (hasMinMax)
                        {
                            var iData = ZlibStream.UncompressBuffer(reader.GetField<byte[]>(7));
                            var pData = ZlibStream.UncompressBuffer(reader.GetField<byte[]>(8));

                            iHarmonics = viHarmonics.DecodeHarmonics(iData, null, factor, hasCurrentData, false, timestamp, meterPointID, templateID)
                                                    .GetAllData(viHarmonics);
                            pHarmonicsData = pHarmonics.DecodeHarmonics(pData, null, factor, hasCurrentData, false, timestamp, meterPointID, templateID)
                                                 .GetAllData(pHarmonics);
                        }

                        // The min and max arrays are indexed with the same harmonicIndex, so they
                        // must have at least as many entries as vtHarmonics.
                        for (var harmonicIndex = 0; harmonicIndex < vtHarmonics.Length; harmonicIndex++)
                        {
                            // The F specifiers drop trailing zeros of the fraction; e.g. a time
                            // half a second past the minute prints its seconds as "00.5".
                            writer.Write("{0},{1},{2},{3},", timestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF"), meterPointID, templateID, trendPeriod);

                            for (var valueIndex = 0; valueIndex < vtHarmonics[harmonicIndex].Length; valueIndex++)
                            {
                                // Every value is followed by a comma, so each harmonic line ends
                                // with a trailing comma before the line break.
                                writer.Write("{0},", vtHarmonics[harmonicIndex][valueIndex]);
                            }

                            if (hasMinMax)
                            {
                                for (var valueIndex = 0; valueIndex < iHarmonics[harmonicIndex].Length; valueIndex++)
                                {
                                    writer.Write("{0},", iHarmonics[harmonicIndex][valueIndex]);
                                }
                                for (var valueIndex = 0; valueIndex < pHarmonicsData[harmonicIndex].Length; valueIndex++)
                                {
                                    writer.Write("{0},", pHarmonicsData[harmonicIndex][valueIndex]);
                                }
                            }

                            writer.WriteLine();
                        }
                    }
                }
                // Closing blank line after the Harmonics section.
                writer.WriteLine();
            }
        }
        /// <summary>
        /// Writes four sections for the given segments: "Waves", "Block Harmonics", "Block Cycles"
        /// and "Block RMS data". Each comes from Blocks joined on BlockID with its own data table
        /// and is followed by a blank line. Every meter point met in any section is added to
        /// meterPointSet.
        /// </summary>
        private static void WriteBlocksDataToCsv(StreamWriter writer, int[] segmentIDs, HashSet<int> meterPointSet, IDbConnection dbDataConnection)
        {
            using (var command = dbDataConnection.CreateCommand())
            {
                // first read the scale factors...
                var segmentList = segmentIDs.Concat(",");
                // Segments absent from this result have no configuration row, and the loop below
                // fills them with unity factors so every lookup by SegmentID succeeds.
                var scaleFactorMap = LoadScaleFactors(command, segmentList);

                // it is possible that the segment ID won't be found in the configuration meta data if it was unassigned
                // for CT calibration - in which case we want to just create a new "default" set of scale factors
                // so that the CSV output still works
                foreach(var forSegmentID in segmentIDs)
                {
                    ScaleFactors scaleFactors;
                    if (!scaleFactorMap.TryGetValue(forSegmentID, out scaleFactors))
                    {
                        // One warning is logged per missing segment, before any rows are read.
                        _logger.Warn(OspreyCommonLogs.ScalefactorLoadingFailed, "Scalefactor loading failed - most likely configuration for segment ID {0} was not found. Using unity factors.", null, forSegmentID);
                        scaleFactors = new ScaleFactors();
                        scaleFactors.SetUnity();
                        scaleFactorMap[forSegmentID] = scaleFactors;
                    }
                }

                // The Waves header is written once with a fixed layout rather than per decoder
                // key.
                writer.WriteLine("Waves");
                // Waves
                Waveform.WriteCsvHeader(writer, ",", false);

                // The implicit join keeps only blocks that have both a wave header row and a waves
                // row.
                command.CommandText = String.Format(@"
SELECT Timestamp, MeterPointID, SegmentID, WaveHeader, Waves, HasCurrentData
FROM Blocks b, BlockWaveHeader bwh, BlockWaves bw 
WHERE SegmentID in ({0}) AND b.BlockID = bwh.BlockID AND b.BlockID = bw.BlockID", segmentList);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var meterPointID = reader.GetField<int>(1);
                        var templateID = reader.GetField<int>(2);
                        var waveHeaderData = reader.GetField<byte[]>(3);
                        var wavesData = reader.GetField<byte[]>(4);
                        var hasCurrentData = reader.GetField<bool>(5);
                        meterPointSet.Add(meterPointID);

                        // Parses the header and waves blobs into a waveform scaled by the
                        // segment's factors, then writes its rows with meter point and segment
                        // columns.
                        WaveParser.Parse(waveHeaderData, wavesData, scaleFactorMap[templateID])
                                  .WriteCsvData(writer, meterPointID, templateID, ",", false);
                    }
                }
                writer.WriteLine();

                writer.WriteLine("Block Harmonics");
                command.CommandText = String.Format(@"
SELECT Timestamp, MeterPointID, SegmentID, HarmonicData, HasCurrentData, HarmonicAngles
FROM Blocks b, BlockHarmonicData bd
WHERE SegmentID in ({0}) AND b.BlockID = bd.BlockID", segmentList);
                using (var reader = command.ExecuteReader())
                {
                    // Starting at null forces a header before the first block.
                    string key = null;

                    while (reader.Read())
                    {
                        var timestamp = reader.GetField<long>(0).ConvertTimestamp();
                        var meterPointID = reader.GetField<int>(1);
                        var templateID = reader.GetField<int>(2);
                        var hasCurrentData = reader.GetField<bool>(4);
                        meterPointSet.Add(meterPointID);

                        var decoder = GetBlobDecoderSet(templateID)[BlobDecoderTypes.HarmRms];
                        // The angles blob from column 5 is zlib-compressed like the harmonic data,
                        // and the parsed angles are passed to WriteCsvRows below.
                        var anglesData = ZlibStream.UncompressBuffer(reader.GetField<byte[]>(5));
                        var harmonicAngles = HarmonicsAngles.CreateFromBinary(anglesData, null, hasCurrentData);

                        var harmonicData = ZlibStream.UncompressBuffer(reader.GetField<byte[]>(3));
                        var transientHarmonics = decoder.DecodeHarmonics(harmonicData, null, scaleFactorMap[templateID], hasCurrentData, false, timestamp, meterPointID, templateID);

                        if (key != decoder.DecoderKey)
                        {
                            key = decoder.DecoderKey;

                            // The prefix adds four voltage and four current angle columns after
                            // the meter point and segment columns, matching the angles passed with
                            // each row.
                            decoder.WriteCsvHeader(writer, "MEASUREMENT_DATE_UTC,METER_POINT_ID,SEG_ID,V_ANGLE_0,V_ANGLE_1,V_ANGLE_2,V_ANGLE_3,I_ANGLE_0,I_ANGLE_1,I_ANGLE_2,I_ANGLE_3,", ",");
                            writer.WriteLine();
                        }

                        // Writes this block's harmonic rows, each led by the block timestamp,
                        // meter point, segment and angle values.
                        transientHarmonics.WriteCsvRows(writer, decoder, timestamp, new object[] { meterPointID, templateID }, harmonicAngles);
                    }
                }
                writer.WriteLine();

                writer.WriteLine("Block Cycles");
                command.CommandText = String.Format(@"
SELECT Timestamp, MeterPointID, SegmentID, CycleData, HasCurrentData
FROM Blocks b, BlockCycleData bd
WHERE SegmentID in ({0}) AND b.BlockID = bd.BlockID", segmentList);
                using (var reader = command.ExecuteReader())
                {
                    string key = null;
                    while (reader.Read())
                    {
                        var timestamp = reader.GetField<long>(0).ConvertTimestamp();
                        var meterPointID = reader.GetField<int>(1);
                        var templateID = reader.GetField<int>(2);
                        var cycleData = reader.GetField<byte[]>(3);
                        var hasCurrentData = reader.GetField<bool>(4);
                        meterPointSet.Add(meterPointID);

                        // Cycle records are decoded with the CycleRms decoder of the block's
                        // segment.
                        var decoder = GetBlobDecoderSet(templateID)[BlobDecoderTypes.CycleRms];
                        if (key != decoder.DecoderKey)
                        {
                            key = decoder.DecoderKey;

                            decoder.WriteCsvHeader(writer, "MEASUREMENT_DATE_UTC,METER_POINT_ID,SEG_ID,", ",");
                            writer.WriteLine();
                        }

                        // A cycle blob packs several records back to back, and the loop decodes
                        // one record per pass until the reader has no more data.
                        var reader2 = new BinaryReader(new MemoryStream(cycleData));
                        var metaData = new object[] { meterPointID, templateID };

                        while (reader2.HasMoreData())
                        {
                            // A fresh one-row table is used for each record so each record writes
                            // its own line.
                            var handler = new TableDataHandler(1, decoder);
                            decoder.Decode(reader2, handler, 0, scaleFactorMap[templateID], hasCurrentData);

                            // Each record carries its own Timestamp cell, which replaces the block
                            // timestamp for that line; e.g. a block holding three cycle records
                            // yields three lines with three timestamps.
                            timestamp = handler.GetCellValue<long>("Timestamp", 0).ConvertTimestamp();
                            handler.WriteCsvRow(writer, ",", timestamp, metaData);
                            writer.WriteLine();
                        }
                    }
                }
                writer.WriteLine();

                writer.WriteLine("Block RMS data");
                command.CommandText = String.Format(@"
SELECT Timestamp, MeterPointID, SegmentID, RmsData, HasCurrentData
FROM Blocks b, BlockRmsData bd
WHERE SegmentID in ({0}) AND b.BlockID = bd.BlockID", segmentList);
                using (var reader = command.ExecuteReader())
                {
                    string key = null;
                    while (reader.Read())
                    {
                        var timestamp = reader.GetField<long>(0).ConvertTimestamp();
                        var meterPointID = reader.GetField<int>(1);
                        var templateID = reader.GetField<int>(2);
                        var rmsData = reader.GetField<byte[]>(3);
                        var hasCurrentData = reader.GetField<bool>(4);
                        meterPointSet.Add(meterPointID);

                        // Block RMS uses the BlockRms decoder and writes one row per block,
                        // stamped with the block's own timestamp.
                        var decoder = GetBlobDecoderSet(templateID)[BlobDecoderTypes.BlockRms];
                        if (key != decoder.DecoderKey)
                        {
                            key = decoder.DecoderKey;

                            decoder.WriteCsvHeader(writer, "MEASUREMENT_DATE_UTC,METER_POINT_ID,SEG_ID,", ",");
                            writer.WriteLine();
                        }

                        var handler = new TableDataHandler(1, decoder);
                        decoder.Decode(new BinaryReader(new MemoryStream(rmsData)), handler, 0, scaleFactorMap[templateID], hasCurrentData);

                        handler.WriteCsvRow(writer, ",", timestamp, new object[] { meterPointID, templateID });
                    }
                }
                // Closing blank line after the last block section.
                writer.WriteLine();
            }
        }

        /// <summary>
        /// Maps between segment ID and scale factors for the given segments.
        /// </summary>
        /// <param name="segmentIDs">The segment IDs to load the scale factors for</param>
        /// <returns>A lookup table that maps between segment ID and the selected scale factors</returns>
        public static Dictionary<int, ScaleFactors> GetSegmentToScaleFactorMap(IEnumerable<int> segmentIDs)
        {
            // Opens its own data connection and disposes it before returning. Segments without a
            // configuration row are absent from the returned map, with no unity fill-in.
            using (var templateConnection = GetDataConnection(false))
            {
                using (var command = templateConnection.CreateCommand())
                {
                    var segmentList = segmentIDs.Concat(",");
                    return LoadScaleFactors(command, segmentList);
                }
            }
        }
        
        /// <summary>
        /// A utility that lets the user load scale factors from a segment ID directly using the provided SQL command. It is assumed
        /// that the command will be in the right state and it is assumed that they have a valid connection open.
        /// </summary>
        /// <param name="command">A command with a valid connection</param>
        /// <param name="segmentList">The list of segment IDs to load the scale factors for</param>
        /// <returns>A lookup table that maps between segment ID and the selected scale factors</returns>
        private static Dictionary<int, ScaleFactors> LoadScaleFactors(IDbCommand command, string segmentList)
        {
            // load just scale factors
            command.CommandText = String.Format("SELECT SegmentID, ConfigID FROM Segments WHERE SegmentID in ({0})", segmentList);
            // Despite its name, this map is keyed by ConfigID and lists the segments that use each
            // config; e.g. segments 5 and 7 on config 2 give {2: [5, 7]}. The caller's CommandText
            // has just been replaced, so a caller reusing the command must set it again.
            var segmentConfigMap = new Dictionary<int, List<int>>();
            using (var reader = command.ExecuteReader())
            {
                while(reader.Read())
                {
                    var segmentID = reader.GetField<int>(0);
                    var configID = reader.GetField<int>(1);
                    // Creates the segment list the first time a config ID is seen.
                    if (!segmentConfigMap.ContainsKey(configID))
                    {
                        segmentConfigMap[configID] = new List<int>();
                    }
                    segmentConfigMap[configID].Add(segmentID);
                }
            }

            // Configurations are read through the meta connection, so the caller's command is used
            // only for the Segments query above.
            using (var configConnection = GetMetaConnection())
            {
                using (var configCommand = configConnection.CreateCommand())
                {
                    var query = @"
SELECT DISTINCT
    VtRatio1,
    VtRatio2,
    VtRatio3,
    VtRatio4,
    CtRatio1,
    CtRatio2,
    CtRatio3,
    CtRatio4,
    CurrentSensorType1, 
    CurrentSensorType2, 
    CurrentSensorType3,  
    CurrentSensorType4,
    ConfigID 
FROM 
    Configurations WHERE ConfigID in ({0})
";
                    var scaleFactorMap = new Dictionary<int, ScaleFactors>();
                    // The config IDs gathered above become the IN list, so each configuration is
                    // queried once however many segments share it.
                    configCommand.CommandText = String.Format(query, segmentConfigMap.Keys.Concat(","));
                    using (var configReader = configCommand.ExecuteReader())
                    {
                        while(configReader.Read())
                        {
                            // VT ratios 1 to 4 come from columns 0 to 3, in order.
                            var vt = new float[] { configReader.GetField<float>(0), configReader.GetField<float>(1), configReader.GetField<float>(2), configReader.GetField<float>(3) };
                            float[] ct = null;

                            // Only CtRatio1 is checked for NULL; when it is NULL, ct stays null
                            // and none of the four CT ratios are read.
                            if (!configReader.IsDBNull(4))
                            {
                                 ct = new float[] { configReader.GetField<float>(4), configReader.GetField<float>(5), configReader.GetField<float>(6), configReader.GetField<float>(7) };
                            }
                            // The sensor type columns are stored as integers and cast straight to
                            // the enum.
                            var sensors = new CurrentSensorTypes[] { 
                                (CurrentSensorTypes)configReader.GetField<int>(8), 
                                (CurrentSensorTypes)configReader.GetField<int>(9), 
                                (CurrentSensorTypes)configReader.GetField<int>(10), 
                                (CurrentSensorTypes)configReader.GetField<int>(11) };

                            // ConfigID is selected last so each configuration row can be matched
                            // back to its segments.
                            var configID = configReader.GetField<int>(12);
                            // Every segment sharing this config gets scale factors built from the
                            // same row; e.g. segments 5 and 7 on config 2 both receive config 2's
                            // ratios.
                            foreach(var segmentID in segmentConfigMap[configID])
                            {
                                // Both voltage full-scale arguments use DefaultFullScaleVoltage,
                                // and each current pair repeats its own default; only the ratios
                                // and sensor types come from the row.
                                scaleFactorMap[segmentID] = new ScaleFactors(vt, ct, sensors, ScaleFactors.DefaultFullScaleVoltage, ScaleFactors.DefaultFullScaleVoltage, ScaleFactors.DefaultFullScaleCurrentSensorCurrent, ScaleFactors.DefaultFullScaleCurrentSensorCurrent, ScaleFactors.DefaultFullScaleCurrentTransducerVoltage, ScaleFactors.DefaultFullScaleCurrentTransducerVoltage);
                            }                            
                        }
                    }
                    // Segments whose configuration row was not found are simply missing from the
                    // map, and callers decide how to handle them.
                    return scaleFactorMap;
                }
            }
        }

        /// <summary>
        /// Builds scale factors for a single configuration from the meta database, using the same
        /// columns, NULL handling and defaults as LoadScaleFactors.
        /// </summary>
        public static ScaleFactors LoadScaleFactorsFromConfigID(int configID)
        {
            // load just scale factors
            using (var configConnection = GetMetaConnection())
            {
                using (var configCommand = configConnection.CreateCommand())
                {
                    var query = @"
SELECT DISTINCT
    VtRatio1,
    VtRatio2,
    VtRatio3,
    VtRatio4,
    CtRatio1,
    CtRatio2,
    CtRatio3,
    CtRatio4,
    CurrentSensorType1, 
    CurrentSensorType2, 
    CurrentSensorType3,  
    CurrentSensorType4
FROM 
    Configurations 
WHERE ConfigID = " + configID.ToString();
                    configCommand.CommandText = query;
                    using (var configReader = configCommand.ExecuteReader())
                    {
                        // Only the first row returned is used.
                        if(configReader.Read())
                        {
                            var vt = new float[] { configReader.GetField<float>(0), configReader.GetField<float>(1), configReader.GetField<float>(2), configReader.GetField<float>(3) };
                            float[] ct = null;

                            // As in LoadScaleFactors, the CT ratios are read only when CtRatio1 is
                            // not NULL.
                            if (!configReader.IsDBNull(4))
                            {
                                ct = new float[] { configReader.GetField<float>(4), configReader.GetField<float>(5), configReader.GetField<float>(6), configReader.GetField<float>(7) };
                            }
                            var sensors = new CurrentSensorTypes[] { 
                                (CurrentSensorTypes)configReader.GetField<int>(8), 
                                (CurrentSensorTypes)configReader.GetField<int>(9), 
                                (CurrentSensorTypes)configReader.GetField<int>(10), 
                                (CurrentSensorTypes)configReader.GetField<int>(11) };

                            return new ScaleFactors(vt, ct, sensors, ScaleFactors.DefaultFullScaleVoltage, ScaleFactors.DefaultFullScaleVoltage, ScaleFactors.DefaultFullScaleCurrentSensorCurrent, ScaleFactors.DefaultFullScaleCurrentSensorCurrent, ScaleFactors.DefaultFullScaleCurrentTransducerVoltage, ScaleFactors.DefaultFullScaleCurrentTransducerVoltage);
                        }
                    }
                }
            }

            // Reached only when the query returned no row, so callers get an exception rather than
            // a null result.
            throw new Exception("Could not load scale factors - ConfigID not found");
        }
    }
}
