/*
 * Maps database rows to meter point, data segment, topology and date-range objects, builds the
 * named parameter lists for meter point inserts, updates and lookups, and exports hyper-wave rows
 * into a zip archive as CSV or XML workbook files. Each export reads rows from the reader in
 * order, gets scale factors for each row's meter point and segment through GetScalefactors, and
 * appends formatted rows to an in-memory stream through WriteStreamData. The stream becomes one
 * zip entry, named after its first wave's time, whenever rows are more than 300 ms apart or 100
 * wave rows have been written, and once more when reading stops. Both exports keep the same local
 * state: the current stream, a row count, a flag for written data, and the first and previous
 * timestamps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;
using ICSharpCode.SharpZipLib.Zip;
using System.ServiceModel.Channels;
using Osprey.Common.DataContracts.DataTables;


namespace Osprey.Common.DataAccess
{
    public partial class MeterPointsDal : DalBase<IOspreySqlProvider>, IMeterPointsDal
    {
        /// <summary>
        /// Runs the provider's ratio query for one meter point and segment and turns the row's
        /// metering config into scale factors; it returns null when the query yields no row, and
        /// only the first row is read.
        /// </summary>
        public ScaleFactors GetScalefactors(int meterPointID, int segmentID)
        {
            using IDbConnection conn = CreateConnection();
            conn.Open();
            using IDbCommand cmd = DbHelper.CreateDbCommand(conn);
            cmd.AddNewParameter("METER_POINT_ID", DbType.Int32, meterPointID);
            cmd.AddNewParameter("SEG_ID", DbType.Int32, segmentID);
            cmd.CommandText = SqlProvider.GetVtCtRatios();
            using IDataReader reader = cmd.ExecuteReader();
            if (!reader.Read())
                return null;
            // Short term fix for mixed database return types of serializing metering config.
            string json;
            // The config column may arrive as text or as raw bytes; bytes are decoded as UTF-8, so
            // both paths feed the same JSON deserializer.
            if (reader.GetFieldType(reader.GetOrdinal("METERING_CONFIG_JSON")) == typeof(string))
                json = reader.GetField<string>("METERING_CONFIG_JSON");
            else
                json = Encoding.UTF8.GetString(reader.GetField<byte[]>("METERING_CONFIG_JSON"));

            // Nothing else from the row is used; the scale factors come entirely from the
            // deserialized config.
            MeteringConfigExt metCon = JsonConvert.DeserializeObject<MeteringConfigExt>(json);
            return metCon.CreateScaleFactors();
        }

        /// <summary> A meterpoint is defined in relation to the serial no of the meter monitoring it,
        /// so if you need to change monitoring instruments, you need to change that as well. </summary>
        private void RelocateMeterpoint(string meterPointName, int serviceProviderId, int meterId)
        {
            var meterpoint = this.GetMeterPoint(meterPointName, serviceProviderId);
            Meter originalMeter = null;

            // The current meter is loaded before the update so its serial number can still be
            // logged as the origin; a meter point with no meter yet gets the "found at" message
            // instead.
            if (meterpoint.MeterId.HasValue)
                originalMeter = MetersDal.GetMeter(meterpoint.MeterId.Value);

            var newMeter = MetersDal.GetMeter(meterId);

            // The relocation is one SQL statement built from the meter point id and the new meter
            // id, and its scalar result is discarded.
            this.ExecuteScalar<object>(SqlProvider.RelocateMeterPoint(meterpoint.Id, meterId));

            if (meterpoint.MeterId.HasValue)
                _logger.Info("MeterPoint '{0}' was shifted from {1} to {2}", meterpoint.Name, originalMeter.SerialNumber, newMeter.SerialNumber);
            else
                _logger.Info("MeterPoint '{0}' found at {1}.", meterpoint.Name, newMeter.SerialNumber);
        }





        /// <summary>
        /// Builds one MeterPoint from the current reader row; notifying is off while the fields are
        /// filled and is switched back on in the finally block, even if a column read throws.
        /// </summary>
        private MeterPoint ToMeterPoint(IDataReader reader)
        {
            var meterPoint = new MeterPoint { IsNotifying = false };
            try
            {
                meterPoint.Id = reader.GetField<int>("METER_POINT_ID");
                meterPoint.Name = reader.GetField<string>("METER_POINT_NAME");
                meterPoint.Description = reader.GetField<string>("METER_POINT_DESCRIPTION");
                // Supply frequency is stored as the enum's integer value, as the int casts in the
                // parameter builders show, and is parsed back here.
                meterPoint.SupplyFrequency = reader.ParseEnum<SupplyFrequenciesEnum>("SUPPLY_FREQUENCY");
                meterPoint.TopologyId = reader.GetField<int>("TOPOLOGY_ID");
                meterPoint.VoltageLevel = reader.GetField<int>("VOLTAGE_LEVEL");
                meterPoint.MeterId = reader.GetField<int?>("METER_ID");
                meterPoint.HarmonicMask = reader.GetField<long>("HARMONIC_MASK");
                meterPoint.InterHarmonicMask = reader.GetField<long>("INTERHARMONIC_MASK");
                meterPoint.ServiceProviderId = reader.GetField<int>("SERVICE_PROVIDER_ID");
                meterPoint.ElvolioExportEnabled = reader.ParseBool("ELVOLIO_EXPORT_ENABLED");
                meterPoint.ElvolioExportHwm10M = reader.GetField<int>("ELVOLIO_EXPORT_HWM_10M");
                meterPoint.ElvolioExportHwmEvents = reader.GetField<int>("ELVOLIO_EXPORT_HWM_EVENTS");

                if (meterPoint.VoltageLevel == 230)
                    meterPoint.VoltageLevel = 400; // To migrate old values, correct old voltage levels of 230 to 400.

                // Works around the SQL driver's handling of historical data.
                var meterSN = reader.GetField<string>("METER_SERIAL_NUMBER");

                // With a serial number, the meter type and legacy flag both come from it; without
                // one, they are inferred from the meter point's metering config and its Vecto
                // config, each lookup costing an extra query for this row.
                if (meterSN != null)
                {
                    meterPoint.AttachedMeterType = Osprey.Common.DataAccess.MetersDal.GetMeterTypeFromSerialNumber(meterSN);

                    meterPoint.AttachedInstrumentIsLegacy = Osprey.Common.DataAccess.MetersDal.IsLegacy(meterPoint.AttachedMeterType);
                }
                else
                {
                    // If the metering config or the Vecto config is missing, AttachedMeterType and
                    // AttachedInstrumentIsLegacy keep their default values.
                    var metCon = MeteringConfigDal.GetMeteringConfigForMeterPoint(meterPoint.Id);
                    if (metCon != null)
                    {
                        var vectoConfig = VectoDal.GetVectoConfig(metCon.MeteringConfigID);
                        if (vectoConfig != null)
                        {
                            // A meter point resolved only through a Vecto config counts as legacy,
                            // whichever of the two meter types is chosen below.
                            meterPoint.AttachedInstrumentIsLegacy = true;
                            // Vecto configs map to Vecto, the rest to Provo.
                            meterPoint.AttachedMeterType = vectoConfig.IsVecto ? MeterTypeEnum.Vecto : MeterTypeEnum.Provo;
                        }
                    }
                }

                // end crappy code.
            }
            finally
            {
                meterPoint.IsNotifying = true;
            }

            return meterPoint;
        }

        private static DataSegment ToMeterPointDataSegment(IDataReader reader)
        {
            // The insert time is relabelled below: rebuilding it from its ticks with
            // DateTimeKind.Utc keeps the clock value and changes only the kind, so 10:00
            // Unspecified becomes 10:00 UTC, not a shifted time.
            DataSegment dataSegment = new()
            {
                Id = reader.GetField<int>("SEG_ID"),
                TimestampUtc = reader.GetField<DateTime>("INSERT_TIME_UTC"),
                MeterSerialNumber = reader.GetField<string>("METER_SERIAL_NUMBER"),
                MeteringConfigId = reader.GetField<int>("METERING_CONFIG_ID")
            };

            // The DAL was at fault here, since the SqlServer drop the offset, and MySql report the offset as UTC. The Wapi should return UTC.
            dataSegment.TimestampUtc = new DateTime(dataSegment.TimestampUtc.Ticks, DateTimeKind.Utc);
            return dataSegment;
        }

        /// <summary>
        /// Maps one topology row, with notifying off while its two fields are set, as in
        /// ToMeterPoint.
        /// </summary>
        private static MeterPointTopology ToMeterPointTopologies(IDataReader reader)
        {
            var topology = new MeterPointTopology { IsNotifying = false };

            try
            {
                topology.Id = reader.GetField<int>("TOPOLOGY_ID");
                topology.Name = reader.GetField<string>("TOPOLOGY_NAME");
            }
            finally
            {
                topology.IsNotifying = true;
            }

            return topology;
        }

        private static DateRange ToDateRange(IDataReader reader)
        {
            // The dates are stored as UTC, so DateTimeKind.Utc is specified.
            return new DateRange
                (
                DateTime.SpecifyKind(reader.GetField<DateTime>("FROM_DATE"), DateTimeKind.Utc),
                DateTime.SpecifyKind(reader.GetField<DateTime>("TO_DATE"), DateTimeKind.Utc)
                );
        }

        /// <summary>
        /// Parameter names must match the placeholders in the provider's update SQL; unlike the
        /// insert list, this one carries the id that locates the row and has no service provider
        /// parameter.
        /// </summary>
        private static IEnumerable<DbParameterMapping> ToMeterPointUpdateParams(MeterPoint meterPoint)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, meterPoint.Id),
                DbParameterMapping.Create("METER_POINT_NAME", DbType.String, meterPoint.Name),
                DbParameterMapping.Create("METER_POINT_DESCRIPTION", DbType.String, meterPoint.Description),
                DbParameterMapping.Create("SUPPLY_FREQUENCY", DbType.Int32, ((int)meterPoint.SupplyFrequency)),
                DbParameterMapping.Create("TOPOLOGY_ID", DbType.Int32, meterPoint.TopologyId),
                DbParameterMapping.Create("VOLTAGE_LEVEL", DbType.Int32, meterPoint.VoltageLevel),
                DbParameterMapping.Create("METER_ID", DbType.Int32, meterPoint.MeterId),
                DbParameterMapping.Create("HARMONIC_MASK", DbType.Int64, meterPoint.HarmonicMask),
                DbParameterMapping.Create("INTERHARMONIC_MASK", DbType.Int64, meterPoint.InterHarmonicMask)
            };
        }

        /// <summary>
        /// Binds only the name; the new meter id is put into the SQL text itself by
        /// UpdateMeterPointMeterId.
        /// </summary>
        private static IEnumerable<DbParameterMapping> ToMeterPointMeterIdUpdateParams(string mpName)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("METER_POINT_NAME", DbType.String, mpName)
            };
        }

        /// <summary>
        /// Unlike the update list, this one has no meter point id and adds the service provider id.
        /// </summary>
        private static IEnumerable<DbParameterMapping> ToMeterPointInsertParams(MeterPoint meterPoint)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("METER_POINT_NAME", DbType.String, meterPoint.Name),
                DbParameterMapping.Create("METER_POINT_DESCRIPTION", DbType.String, meterPoint.Description),
                DbParameterMapping.Create("SUPPLY_FREQUENCY", DbType.Int32, ((int)meterPoint.SupplyFrequency)),
                DbParameterMapping.Create("TOPOLOGY_ID", DbType.Int32, meterPoint.TopologyId),
                DbParameterMapping.Create("VOLTAGE_LEVEL", DbType.Int32, meterPoint.VoltageLevel),
                DbParameterMapping.Create("METER_ID", DbType.Int32, meterPoint.MeterId),
                DbParameterMapping.Create("HARMONIC_MASK", DbType.Int64, meterPoint.HarmonicMask),
                DbParameterMapping.Create("INTERHARMONIC_MASK", DbType.Int64, meterPoint.InterHarmonicMask),
                DbParameterMapping.Create("SERVICE_PROVIDER_ID", DbType.Int32, meterPoint.ServiceProviderId)
            };
        }

        /// <summary>
        /// Pairs the name with the service provider, the same two values RelocateMeterpoint passes
        /// to GetMeterPoint.
        /// </summary>
        private static IEnumerable<DbParameterMapping> ToMeterPointNameParams(MeterPoint meterPoint)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("METER_POINT_NAME", DbType.String, meterPoint.Name),
                DbParameterMapping.Create("SERVICE_PROVIDER_ID", DbType.Int32, meterPoint.ServiceProviderId)
            };
        }

        private static IEnumerable<DbParameterMapping> ToMeterPointMergeParams(int meterPointId1)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, meterPointId1)
            };
        }

        private static IEnumerable<DbParameterMapping> ToMeterMeterPointsParams(int meterId)
        {
            // An array serves here as well as a list, since callers see only IEnumerable.
            return new[] {DbParameterMapping.Create("METER_ID", DbType.Int32, meterId)};
        }

        /// <summary>
        /// The meter id, which may be null, is passed to the provider to shape the SQL text, while
        /// the name is bound as a parameter by ToMeterPointMeterIdUpdateParams.
        /// </summary>
        public void UpdateMeterPointMeterId(string mpName, int? Id)
        {
            ExecuteUpdate(SqlProvider.UpdateMeterPointMeterId(Id), mpName, ToMeterPointMeterIdUpdateParams);
        }

        /// <summary>
        /// The id list is handed to the provider to build the SQL; each returned row becomes a pair
        /// of meter point id and a HarmonicMask unpacked from the harmonic and interharmonic
        /// columns, in reader order.
        /// </summary>
        public List<Tuple<int, HarmonicMask>> ListHarmonicMasks(List<int> meterPointIds)
        {
            return ExecuteReader(
                SqlProvider.ListMeterPointHarmonicMasks(meterPointIds),
                r => Tuple.Create(
                    r.GetField<int>("METER_POINT_ID"),
                    HarmonicMask.Unpack(
                        r.GetField<long>("HARMONIC_MASK"),
                        r.GetField<long>("INTERHARMONIC_MASK")
                        )
                    ));
        }

        /// <summary>
        /// The values travel as an object array and the mapper picks them by position, so indexes
        /// 0, 1 and 2 must stay the id, harmonic mask and interharmonic mask.
        /// </summary>
        public void UpdateHarmonicMasks(int meterPointId, long harmonicMask, long interHarmonicMask)
        {
            ExecuteUpdate(
                SqlProvider.UpdateMeterPointHarmonicMasks(),
                new object[] { meterPointId, harmonicMask, interHarmonicMask },
                (args) => new[] {
                    DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, args[0]),
                    DbParameterMapping.Create("HARMONIC_MASK", DbType.Int64, args[1]),
                    DbParameterMapping.Create("INTERHARMONIC_MASK", DbType.Int64, args[2])
                });
        }

        /// <summary>
        /// Appends text to ms without partial output: writeAction writes into a private temporary
        /// stream, and bytes are copied to ms only after it returns and the writer is flushed, so
        /// an exception from writeAction leaves ms unchanged.
        /// </summary>
        private void WriteStreamData(MemoryStream ms, Action<StreamWriter> writeAction)
        {
            using MemoryStream tempStream = new MemoryStream();
            using StreamWriter writer = new StreamWriter(tempStream);
            writeAction(writer);
            writer.Flush();

            // GetBuffer can return an array larger than the data written; after the flush,
            // Position equals the bytes written, so only those are copied, at ms's current
            // position.
            ms.Write(tempStream.GetBuffer(), 0, (int)tempStream.Position);
        }


        /// <summary>
        /// Each CSV file starts with one header and holds wave rows only; rows without 50 kHz
        /// voltage data still take part in the time-gap check but produce no output.
        /// </summary>
        private void ExportHyperWavesToCsvZip(ZipFile zipFile, string filenamebase, IDataReader reader, string dateFormat, IProgressIndicator progressIndicator, ICancellation cancelToken)
        {
            DateTime firstTimestamp = DateTime.MinValue;
            DateTime prevTimestamp = DateTime.MinValue;

            int wavesCount = 0;
            bool hasWavesData = false;
            const string meterPointHyperWavesExport = "MDATA_HYPER_WAVES";
            // The separator comes from the environment setting, defaulting to a comma, and the
            // header and rows both use it so the columns line up.
            string separator = ConfigDal.GetEnvironmentValue<string>("Osprey.CsvSeparator", ",");

            var memoryStream = new MemoryStreamSource();
            // The lambda captures the memoryStream variable rather than its value, so after
            // AddFileToZip swaps in a new stream, resetStream writes the header into that new
            // stream.
            Action resetStream = () => WriteStreamData(memoryStream, (sw) => HyperWavesTable.WriteCsvHeader(sw, separator));

            resetStream();

            // helper action to create new file every 100 waves configs or when max wave time diff is over 300ms
            Action AddFileToZip = () =>
            {
                zipFile.BeginUpdate();
                // Rewinding lets the zip entry read the stream from its first byte; the stream is
                // then replaced rather than cleared.
                memoryStream.Position = 0;
                // The name uses the first written wave's time, and FFFFFF drops trailing zero
                // fractions, so a first wave at 12:30:05.250000 yields 12_30_05_25 in the time
                // part.
                var filename = $"{filenamebase}_{meterPointHyperWavesExport}_{firstTimestamp.ToString("yyyy_MM_dd-HH_mm_ss_FFFFFF")}.csv";
                progressIndicator?.Update("Compressing " + filename);
                zipFile.Add(memoryStream, filename);
                // Each file is committed as its own update, so it is already in the archive before
                // reading continues.
                zipFile.CommitUpdate();
                memoryStream = new MemoryStreamSource();
                hasWavesData = false;
                firstTimestamp = DateTime.MinValue;
            };

            // Read is evaluated before the cancellation check, so when cancellation is requested
            // the row just read is dropped and the loop ends; the file in progress is still added
            // after the loop.
            while (reader.Read() && (cancelToken == null || !cancelToken.IsCancellationRequested))
            {
                long i64TimeDelta = reader.GetField<long>("TIMESTAMP_UTC"); //10 micro seconds

                var timestampUTC = DuoData.ConvertTimestamp(i64TimeDelta);
                var meterID = reader.GetField<int>("METER_ID");
                var meterPointID = reader.GetField<int>("METER_POINT_ID");
                var segID = reader.GetField<int>("SEG_ID");
                // Scale factors are fetched for every row, each through its own connection in
                // GetScalefactors, so rows from different segments use their own segment's config.
                var scaleFactors = GetScalefactors(meterPointID, segID);

                byte[] vWaves50kHz = reader.GetField<byte[]>("V_WAVES_50KHZ");
                byte[] vWaves500kHz = reader.GetField<byte[]>("V_WAVES_500KHZ");
                byte[] vWaves5MHz = reader.GetField<byte[]>("V_WAVES_5MHZ");
                byte[] iWaves50kHz = reader.GetField<byte[]>("I_WAVES_50KHZ");
                byte[] iWaves500kHz = reader.GetField<byte[]>("I_WAVES_500KHZ");
                byte[] iWaves5MHz = reader.GetField<byte[]>("I_WAVES_5MHZ");

                // A new file starts when this row is more than 300 ms after the previous one or
                // after 100 wave rows; with the previous row at 10.000 s, a row at 10.301 s
                // splits, but one at 10.300 s does not, since the comparison is strict.
                if ((prevTimestamp != DateTime.MinValue && prevTimestamp.AddMilliseconds(300) < timestampUTC) || wavesCount == 100)
                {
                    // close stream and create new

                    if (hasWavesData)
                    {
                        AddFileToZip();
                        // Only a flushed stream is replaced, so only then is a header written;
                        // a segment with no wave rows keeps the stream and its one header.
                        resetStream();
                    }

                    // The count is reset even when nothing was flushed, so a run of rows without
                    // waves restarts the 100-row window.
                    wavesCount = 0;
                }

                // Every row updates prevTimestamp, with or without waves, so gaps are measured
                // between consecutive rows.
                prevTimestamp = timestampUTC;

                // Only the 50 kHz voltage column decides whether a row has waves; the other five
                // arrays are passed on as read.
                var hasWaves = vWaves50kHz != null;

                if (hasWaves)
                {
                    try
                    {
                        WriteStreamData(memoryStream,
                            (sw)=> HyperWavesTable.WriteCsvRows(sw, timestampUTC,
                                vWaves50kHz, vWaves500kHz, vWaves5MHz,
                                iWaves50kHz, iWaves500kHz, iWaves5MHz,
                                scaleFactors, separator));

                        // The first row written successfully into a file sets the time that names
                        // that file.
                        if (firstTimestamp == DateTime.MinValue)
                            firstTimestamp = timestampUTC;

                        wavesCount++;
                        hasWavesData = true;
                    }
                    catch (Exception ex)
                    {
                        // A failing row is logged and skipped; since WriteStreamData copies only
                        // after the write succeeds, no partial row reaches the file, and the row
                        // counts neither toward the 100 nor as data.
                        _logger.Warn("An error occurred while deserializing hyper waves at " + timestampUTC.ToString("yyyy-MM-dd-HH:mm:ss.FFFFFF")+": "+ex.Message, ex);
                        continue;
                    }
                }
            }

            // Adds the last file, whether the reader ran out or cancellation stopped the loop.
            AddFileToZip();
        }

        /// <summary>
        /// Uses the same batching as the CSV export, but each file is an XML workbook: resetStream
        /// writes its header, and AddFileToZip appends the closing Table, Worksheet and Workbook
        /// tags before adding the entry.
        /// </summary>
        private void ExportHyperWavesToXmlZip(ZipFile zipFile, string filenamebase, IDataReader reader, string dateFormat, IProgressIndicator progressIndicator, ICancellation cancelToken)
        {
            DateTime firstTimestamp = DateTime.MinValue;
            DateTime prevTimestamp = DateTime.MinValue;

            int wavesCount = 0;
            bool hasWavesData = false;
            const string meterPointHyperWavesExport = "MDATA_HYPER_WAVES";

            var memoryStream = new MemoryStreamSource();
            Action resetStream = () => WriteStreamData(memoryStream, (sw)=> HyperWavesTable.WriteXmlHeader(sw));

            resetStream();

            // helper action to create new file every 100 waves configs or when max wave time diff is over 300ms
            Action AddFileToZip = () =>
            {
                // The footer is written before the stream is rewound, so it lands after the last
                // row.
                WriteStreamData(memoryStream, (fs)=>fs.WriteLine("  </Table>\n </Worksheet>\n</Workbook>\n" ) );
                zipFile.BeginUpdate();
                memoryStream.Position = 0;
                var filename = $"{filenamebase}_{meterPointHyperWavesExport}_{firstTimestamp.ToString("yyyy_MM_dd-HH_mm_ss_FFFFFF")}.xml";
                progressIndicator?.Update("Compressing " + filename);
                zipFile.Add(memoryStream, filename);
                zipFile.CommitUpdate();
                memoryStream = new MemoryStreamSource();
                hasWavesData = false;
                firstTimestamp = DateTime.MinValue;
            };

            while (reader.Read() && (cancelToken == null || !cancelToken.IsCancellationRequested))
            {
                long i64TimeDelta = reader.GetField<long>("TIMESTAMP_UTC"); //10 micro seconds

                var timestampUTC = DuoData.ConvertTimestamp(i64TimeDelta);
                var meterID = reader.GetField<int>("METER_ID");
                var meterPointID = reader.GetField<int>("METER_POINT_ID");
                var segID = reader.GetField<int>("SEG_ID");
                var scaleFactors = GetScalefactors(meterPointID, segID);

                byte[] vWaves50kHz = reader.GetField<byte[]>("V_WAVES_50KHZ");
                byte[] vWaves500kHz = reader.GetField<byte[]>("V_WAVES_500KHZ");
                byte[] vWaves5MHz = reader.GetField<byte[]>("V_WAVES_5MHZ");
                byte[] iWaves50kHz = reader.GetField<byte[]>("I_WAVES_50KHZ");
                byte[] iWaves500kHz = reader.GetField<byte[]>("I_WAVES_500KHZ");
                byte[] iWaves5MHz = reader.GetField<byte[]>("I_WAVES_5MHZ");

                if ((prevTimestamp != DateTime.MinValue && prevTimestamp.AddMilliseconds(300) < timestampUTC) || wavesCount == 100)
                {
                    // close stream and create new

                    if (hasWavesData)
                    {
                        AddFileToZip();
                        // The header goes into the fresh stream only after a flush, so each file
                        // carries exactly one header and one footer.
                        resetStream();
                    }

                    wavesCount = 0;
                }

                prevTimestamp = timestampUTC;

                var hasWaves = vWaves50kHz != null;

                if (hasWaves)
                {
                    try
                    {
                        WriteStreamData(memoryStream,
                            (sw) => HyperWavesTable.WriteXmlRows(sw, timestampUTC,
                                vWaves50kHz, vWaves500kHz, vWaves5MHz,
                                iWaves50kHz, iWaves500kHz, iWaves5MHz,
                                scaleFactors));

                        if (firstTimestamp == DateTime.MinValue)
                            firstTimestamp = timestampUTC;

                        wavesCount++;
                        hasWavesData = true;
                    }
                    catch (Exception ex)
                    {
                        // As in the CSV export, a failing row leaves no partial XML in the stream
                        // and does not count toward the 100 rows.
                        _logger.Warn("An error occurred while xml deserializing hyper waves at " + timestampUTC.ToString("yyyy-MM-dd-HH:mm:ss.FFFFFF") + ": " + ex.Message, ex);
                        continue;
                    }
                }
            }

            // Closes and adds the last workbook, whether the reader ran out or cancellation
            // stopped the loop.
            AddFileToZip();
        }
    }
}
