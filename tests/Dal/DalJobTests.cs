using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Providers;
using Xunit;

namespace Osprey.Tests.Dal
{
    /// <summary>
    /// Metering configurations, blob decoders and field mappers through their DALs against Firebird.
    /// </summary>
    [Collection("Firebird")]
    public class DalJobTests
    {
        private readonly FirebirdFixture _db;
        private static readonly FbOspreySqlProvider Sql = new FbOspreySqlProvider();

        public DalJobTests(FirebirdFixture db)
        {
            _db = db;
        }

        private static BlobDecoderDal Decoders() => new BlobDecoderDal { SqlProvider = Sql };

        private static MeteringConfigDal Configs() => new MeteringConfigDal
        {
            SqlProvider = Sql,
            BlobDecoderDal = Decoders(),
            MonitorsDal = new MonitorsDal { SqlProvider = Sql },
            MeterMonitorsDal = new MeterMonitorsDal { SqlProvider = Sql },
            MeteringTemplateDal = new MeteringTemplateDal { SqlProvider = Sql },
            VectoDal = new VectoDal { SqlProvider = Sql }
        };

        [Fact]
        public void MeteringConfigKeepsTrendFiltersBetweenMeterTextAndGraphNodes()
        {
            // Tests in this collection share one database, so every test uses its own serial
            // numbers and names.
            var meterId = new MetersDal { SqlProvider = Sql }.AddIfNotExistMeterDirect(new Meter { SerialNumber = "MC-METER-1", Password = "pw", ServiceProviderId = 0 });
            var mpId = new MeterPointsDal { SqlProvider = Sql }.CreateMeterPoint(new MeterPoint { Name = "Config point", Description = "d", TopologyId = 1, VoltageLevel = 400, MeterId = meterId });
            _db.Execute("INSERT INTO GRAPH_NODES (NAME, SEQUENCE_NUMBER, SQL_COLUMN, SQL_TABLE) VALUES ('TF Harmonic', 3, 'V_HARM_1', 'MDATA_HARM_10M')");
            // InitializeTrendFilters names filters by the MDATA_10M destination column, so this
            // mapper must exist before it runs.
            Decoders().InsertFieldMapper(FieldMapperTypes.MDATA_10M, FieldMapper.Create(new[] { "Table MDATA_10M", "VRms_0, V_RMS_1, Double" }));
            var dal = Configs();

            var config = new MeteringConfigExt
            {
                InstrumentConfigKey = "MC-KEY-1", MeterPointID = mpId, DeclaredVoltage = 230, VtRatios = new float[] { 1, 1, 1 },
                TrendFilterString = "TrendFilters = { { TrendPeriod = 600000, IncludedFields = { 'VRms_0', }, }, }"
            };
            dal.InitializeTrendFilters(config);
            // TrendPeriod 600000 is ten minutes, which puts the filter among the ten-minute
            // filters, named after V_RMS_1 rather than the source field.
            Assert.Equal("Trends V_RMS_1", config.TenMinuteTrendFilters.Single().Name);

            // Clearing the string shows that preparing the upload rebuilds it from TrendFilters
            // for this meter type.
            config.TrendFilterString = null;
            dal.PrepareMeteringConfigForUpload(MeterTypeEnum.VectoMeter, config, 1f);
            Assert.Equal(new[] { "VRms_0" }, config.TrendFilters.Single().IncludedFields);
            Assert.Contains("'VRms_0'", config.TrendFilterString);

            var id = dal.InsertMeteringConfig(config);
            var stored = dal.GetMeteringConfigForMeterPoint(mpId);
            Assert.Equal(id, stored.MeteringConfigID);
            Assert.Equal("Trends V_RMS_1", stored.TenMinuteTrendFilters.Single().Name);
            Assert.Equal(id, dal.ListMeteringConfigsForMeterPoint(mpId).Single().MeteringConfigID);
            Assert.Equal(meterId, dal.GetMeterId(mpId));
            Assert.True(dal.MeterIdExists(mpId));
            Assert.True(dal.MeterConfigExists(meterId));

            var group = dal.GetTrendFilterGraph().Children.Single(n => n.Name == "Trends");
            Assert.Contains(group.Children, n => n.Name == "Trends V_RMS_1");
            // The GRAPH_NODES row from the setup must not show up at the graph's top level.
            Assert.DoesNotContain(dal.GetTrendFilterGraph().Children, n => n.Name == "TF Harmonic");
        }

        [Fact]
        public void LegacyInstrumentsKeepTheirConfigurationForUpload()
        {
            var config = new MeteringConfigExt { TrendFilterString = "TrendFilters = { }" };
            // For the older instrument type the stored string is passed through unchanged.
            Configs().PrepareMeteringConfigForUpload(MeterTypeEnum.Vecto, config, 1f);
            Assert.Equal("TrendFilters = { }", config.TrendFilterString);
        }

        [Fact]
        public void TemplateConfigurationIsStoredWithItsMonitors()
        {
            var dal = Configs();
            var template = new MeteringTemplates { TemplateName = "MC-T1", TemplateDescription = "x", TemplateType = MeteringTemplateTypeEnum.ImpedoDuoVectoII };
            dal.InsertMeteringConfig(new MeteringConfigExt { InstrumentConfigKey = "MC-TKEY" }, new List<MeterMonitor> { new MeterMonitor { MonitorId = 31 } }, template);

            var saved = new MeteringTemplateDal { SqlProvider = Sql }.GetMeterTemplateByName("MC-T1", MeteringTemplateTypeEnum.ImpedoDuoVectoII);
            Assert.Equal("MC-TKEY", dal.GetMeteringConfig(saved.MeteringConfigID).InstrumentConfigKey);
            Assert.Equal(31, new MeterMonitorsDal { SqlProvider = Sql }.GetMeterMonitors(saved.MeteringConfigID).Single().MonitorId);
        }

        [Fact]
        public void DecoderSetsAreStoredAndFoundBySegment()
        {
            var dal = Decoders();
            var decoder = BlobDecoder.CreateDecoder(new[] { "Type TrendRms", "Key DEC-TEST-1", "Skip 2", "Field VRms, Single, Voltage, 3" });
            dal.InsertBlobDecoder(BlobDecoderTypes.TrendRms, decoder, "SET-TEST-1");
            // Inserting a decoder under a set key does not by itself create the set.
            Assert.False(dal.BlobDecoderSetExists("SET-TEST-1"));
            dal.InsertBlobDecoderSet("SET-TEST-1", new[] { "DEC-TEST-1" });

            Assert.True(dal.BlobDecoderSetExists("SET-TEST-1"));
            Assert.True(dal.BlobDecoderExists("DEC-TEST-1"));
            // Record length 14 is the two skipped bytes plus three four-byte Single values (2 + 3
            // × 4).
            Assert.Equal(14, dal.GetDecoderSet("SET-TEST-1")[BlobDecoderTypes.TrendRms].RecordLength);

            // A segment points at a decoder set by key, so the set can be looked up from a segment
            // id.
            _db.Execute("INSERT INTO SEGMENTS (SEG_ID, METER_ID, METER_SEGMENT_ID, BLOB_DECODER_SET_KEY) VALUES (8101, 1, 1, 'SET-TEST-1')");
            var cache = new Dictionary<int, DecoderSet>();
            // The lookup fills the cache under the segment id.
            Assert.Equal("SET-TEST-1", dal.GetDecoderSet(cache, 8101).DecoderSetKey);
            // A field with count 3 expands to source names with suffixes _0 to _2.
            Assert.Equal(new[] { "VRms_0", "VRms_1", "VRms_2" }, cache[8101][BlobDecoderTypes.TrendRms].SourceFieldNames);
        }

        [Fact]
        public void UnknownDecodersAndSetsAreErrors()
        {
            var dal = Decoders();
            Assert.Contains("NO-SUCH-DECODER", Assert.Throws<Exception>(() => dal.GetBlobDecoder("NO-SUCH-DECODER")).Message);
            Assert.Throws<Exception>(() => dal.GetDecoderSet("NO-SUCH-SET"));
            // An unknown segment id throws as well, rather than returning null.
            Assert.Throws<Exception>(() => dal.GetDecoderSet(new Dictionary<int, DecoderSet>(), 999999));
        }

        [Fact]
        public void FieldMappersKeepTheirDerivations()
        {
            var dal = Decoders();
            // The schema ships a mapper of every type; without its row a type has none.
            _db.Execute($"DELETE FROM FIELD_MAPPERS WHERE FIELD_MAPPER_TYPE = {(int)FieldMapperTypes.MDATA_OP_H}");
            Assert.Null(dal.GetFieldMapper(FieldMapperTypes.MDATA_OP_H));
            dal.InsertFieldMapper(FieldMapperTypes.MDATA_CYCLE, FieldMapper.Create(new[] { "Table MDATA_CYCLE", "Angle_0, P_ANGLE_1, Double", "P_FACTOR_1, $COS, Angle_0, Double" }));

            var mapper = dal.GetFieldMapper(FieldMapperTypes.MDATA_CYCLE);
            Assert.Equal("MDATA_CYCLE", mapper.DestinationTable);
            Assert.Equal("Angle_0", mapper.ReverseLookup("P_ANGLE_1"));
            // The $COS derivation takes degrees: cos 60° = 0.5.
            Assert.Equal(0.5, (double)mapper.Derivations.Single().Derive(60.0), 9);
        }

        private static int NewPoint(string serial, string name)
        {
            var meterId = new MetersDal { SqlProvider = Sql }.AddIfNotExistMeterDirect(new Meter { SerialNumber = serial, Password = "pw", ServiceProviderId = 0 });
            return new MeterPointsDal { SqlProvider = Sql }.CreateMeterPoint(new MeterPoint
            {
                Name = name, Description = "d", TopologyId = 1, VoltageLevel = 400, MeterId = meterId, SupplyFrequency = SupplyFrequenciesEnum.Hertz50
            });
        }

        private void AddTrendAndEvent(int mpId, DateTime at)
        {
            var ts = DuoData.ConvertTimestamp(at);
            // The event starts 200000 timestamp units before ts and lasts 0.2, which the PQDIF
            // test reads back as 0.2 seconds.
            _db.Execute($"INSERT INTO MDATA_10M (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID, FREQ, V_RMS_1) VALUES ({ts}, '{at:yyyy-MM-dd HH:mm:ss}', {mpId}, 50.01, 231.5)");
            _db.Execute("INSERT INTO MDATA_EVENTS (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID, EVENT_TYPE_ID, MONITOR_ID, START_TIMESTAMP_UTC, MIN1, MAX1, DURATION) " +
                        $"VALUES ({ts}, '{at:yyyy-MM-dd HH:mm:ss}', {mpId}, 1, 4, {ts - 200000}, 180.5, 230.1, 0.2)");
        }

        private static OspreyConfigDal Config() => new OspreyConfigDal { SqlProvider = Sql, MonitorsDal = new MonitorsDal { SqlProvider = Sql } };

        [Fact]
        public void ElvolioExportWritesNewRowsOnceAndMovesTheMarks()
        {
            var mpId = NewPoint("EX-METER-1", "Elvolio point");
            AddTrendAndEvent(mpId, new DateTime(2023, 6, 1, 10, 0, 0, DateTimeKind.Utc));
            // A fresh folder per run keeps files from earlier runs out of the assertions.
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "osprey-elvolio-" + Guid.NewGuid().ToString("N"));
            Config().SetEnvironmentValue("Osprey.ElvolioExportPath", folder);
            var meterPoints = new MeterPointsDal { SqlProvider = Sql };
            var dal = new ElvolioExportDal { SqlProvider = Sql, MeterPointsDal = meterPoints, OspreyConfigDal = Config() };

            dal.ExportNew(mpId);

            var files = System.IO.Directory.GetFiles(folder).Select(System.IO.Path.GetFileName).ToList();
            Assert.Contains(files, f => f.StartsWith("Elvolio point_10M_"));
            Assert.Contains(files, f => f.StartsWith("Elvolio point_EVENTS_"));
            Assert.Contains("231.5", System.IO.File.ReadAllText(System.IO.Directory.GetFiles(folder, "*_10M_*").Single()));
            // The high-water mark moves past the exported rows.
            Assert.True(meterPoints.GetMeterPoint(mpId).ElvolioExportHwm10M > 0);

            System.IO.Directory.Delete(folder, true);
            // The folder was deleted, and the assertion below needs GetFiles to succeed. So the
            // export recreates it, and with the mark already past the data it writes no file.
            dal.ExportNew(mpId);
            Assert.Empty(System.IO.Directory.GetFiles(folder));
        }

        [Fact]
        public void PQDifExportReadsBackAndImportsIntoAnotherMeterPoint()
        {
            var mpId = NewPoint("PQ-METER-1", "PQDIF point");
            var at = new DateTime(2023, 7, 1, 10, 0, 0, DateTimeKind.Utc);
            AddTrendAndEvent(mpId, at);
            var meterPoints = new MeterPointsDal { SqlProvider = Sql };
            var export = new PQDifExportDal
            {
                SqlProvider = Sql, MeterPointsDal = meterPoints, MetersDal = new MetersDal { SqlProvider = Sql },
                MeteringConfigDal = Configs(), MonitorsDal = new MonitorsDal { SqlProvider = Sql }
            };
            var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "osprey-dal-" + Guid.NewGuid().ToString("N") + ".pqd");

            export.ExportPQDif(file, mpId);

            var record = global::PQDif.Codec.PQDifCodec.Decode(file).Single();
            Assert.Equal("PQDIF point", record.MeterPointName);
            Assert.Equal(231.5, record.TenMinTrend.TrendRecords.Single().V_RMS[0]);
            Assert.Contains(record.Events, e => e.Category != null && e.Duration == TimeSpan.FromSeconds(0.2));

            var target = NewPoint("PQ-METER-2", "PQDIF copy");
            var import = new PQDifImportDal { SqlProvider = Sql, MeterPointsDal = meterPoints, MeteringConfigDal = Configs() };
            // Without a mapping, the record resolves back to the meter point it was exported from.
            Assert.Equal(mpId, import.SetupDefaultMeterPointIndex(new List<global::PQDif.Data.PQDifMeterPointRecord> { record })[0].Item1);
            Assert.Empty(import.SetupDefaultMeterPointIndex(new List<global::PQDif.Data.PQDifMeterPointRecord> { record }, null, true));
            import.ImportPQDif(file, new Dictionary<int, Tuple<int, int>> { [0] = Tuple.Create(target, 0) });
            System.IO.File.Delete(file);

            var copied = new MeterPointTrendsDal { SqlProvider = Sql }.ListTenMinuteTrendData(target, at.AddMinutes(-1), at.AddMinutes(1), "V_RMS_1");
            Assert.NotEmpty(copied);
        }

        [Fact]
        public void AssessmentDataHoldsTheWeeksStatisticsAndAvailability()
        {
            var mpId = NewPoint("RP-METER-1", "Report point");
            var from = new DateTime(2023, 8, 1, 0, 0, 0, DateTimeKind.Utc);
            for (var i = 0; i < 20; i++)
            {
                var at = from.AddMinutes(10 * i);
                _db.Execute($"INSERT INTO MDATA_10M (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID, IEC_CONF_FLAG, V_RMS_PCT_1, V_RMS_PCT_2, V_RMS_PCT_3, S_TOTAL, P_TOTAL) " +
                            $"VALUES ({DuoData.ConvertTimestamp(at)}, '{at:yyyy-MM-dd HH:mm:ss}', {mpId}, '{(i == 0 ? "T" : "F")}', {100 + i}, 100, 100, {i}, 6)");
            }
            var dal = new ReportingDal { SqlProvider = Sql };
            var criteria = new ReportCriteria { MeterPoint = new MeterPointsDal { SqlProvider = Sql }.GetMeterPoint(mpId), DateFrom = from, DateTo = from.AddDays(7) };

            var data = dal.GetAssessmentReportData(criteria);

            Assert.Equal(20, data.TenMinuteRows.Count);
            var week = Assert.Single(data.SevenDayAssessments);
            Assert.Equal(119m, week.VRMS_MAX);
            // Row 0 is flagged and left out. Of the 19 remaining rows (101 to 119), the ten from
            // 101 to 110 lie in the 90 to 110 band, so 10 / 19 × 100 = 1000 / 19.
            Assert.Equal(Math.Round(1000m / 19, 6), Math.Round(week.VRMS1_PCT_BETWEEN_90_110, 6));
            Assert.Equal(1, data.DataAvailabilityAssessment.FlaggedRecords);
            // One week of ten-minute intervals gives 7 × 144 = 1008 expected rows, whatever was
            // stored.
            Assert.Equal(1008, data.DataAvailabilityAssessment.ExpectedRecords);
            // The maximum apparent demand is the largest S_TOTAL, from row 19.
            Assert.Equal(19m, data.ConsumptionSummary.MaxDemandS);
            // All 20 rows count here: 20 rows × 6 × 1/6 hour = 20.
            Assert.Equal(20m, Math.Round(data.ConsumptionSummary.TotalActiveEnergy, 6));

            criteria.DateFrom = from.AddYears(-1);
            criteria.DateTo = from.AddYears(-1).AddDays(7);
            // A week holding no rows for the point yields null rather than an empty report.
            Assert.Null(dal.GetAssessmentReportData(criteria));
        }
    }
}
