/*
 * Runs the data-access classes against a Firebird database shared through the xunit collection
 * fixture named Firebird. Each test builds parent rows through the DAL helpers or through raw SQL
 * via the fixture, then checks what the DAL reads back, updates or deletes. The database persists
 * across tests, so each test uses its own serial numbers, names, keys and ids; this keeps rows
 * left by other tests out of its queries. Every DAL instance gets the same static Firebird SQL
 * provider.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Light.Providers;
using Constants = Osprey.Common.DataAccess.Constants;
using Xunit;

namespace Osprey.Tests.Dal
{
    /// <summary>
    /// The collection attribute makes xunit give this class the shared FirebirdFixture and keeps it
    /// from running in parallel with other members of the collection.
    /// </summary>
    [Collection("Firebird")]
    public class DalTests
    {
        private readonly FirebirdFixture _db;
        /// <summary>
        /// One provider is shared, because each DAL is created with SqlProvider set and needs no
        /// other setup.
        /// </summary>
        private static readonly FbOspreySqlProvider Sql = new FbOspreySqlProvider();

        public DalTests(FirebirdFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// Inserts a meter under service provider 0 unless one with the serial already exists, and
        /// returns the meter's id.
        /// </summary>
        private static int NewMeter(string serial) =>
            new MetersDal { SqlProvider = Sql }.AddIfNotExistMeterDirect(new Meter { SerialNumber = serial, Password = "pw", ServiceProviderId = 0 });

        /// <summary>
        /// Creates a meter point that refers to the given meter, because events and data rows need
        /// a real meter point id.
        /// </summary>
        private static int NewMeterPoint(string name, int meterId) =>
            new MeterPointsDal { SqlProvider = Sql }.CreateMeterPoint(new MeterPoint { Name = name, Description = "d", TopologyId = 1, VoltageLevel = 400, MeterId = meterId });

        [Fact]
        public void MeterPointsAreCreatedFoundAndMasked()
        {
            var dal = new MeterPointsDal { SqlProvider = Sql };
            var meterId = NewMeter("MP-METER-1");
            var id = NewMeterPoint("Feeder 1", meterId);

            var found = dal.GetMeterPoint("Feeder 1", 0);
            Assert.Equal(id, found.Id);
            Assert.Equal(meterId, found.MeterId);
            Assert.True(dal.MeterPointWithNameExists("Feeder 1", 0));
            // The meter point is found under 0, the service provider of the helper's meter, but
            // not under 7.
            Assert.False(dal.MeterPointWithNameExists("Feeder 1", 7));

            // Only the meter point id of the stored masks is checked; the mask values themselves
            // are not asserted.
            dal.UpdateHarmonicMasks(id, 0x0F, 0x03);
            var masks = dal.ListHarmonicMasks(new List<int> { id });
            Assert.Equal(id, masks.Single().Item1);
        }

        [Fact]
        public void MeterFileAddsMeterWithItsKey()
        {
            var dal = new MetersDal { SqlProvider = Sql };
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // BinaryWriter writes the serial with a one-byte length prefix. Then come an Int32 key
            // length of 32 and the 32 key bytes, 49 bytes in all.
            writer.Write("FILE-METER-1");
            writer.Write(32);
            writer.Write(Enumerable.Range(1, 32).Select(i => (byte)i).ToArray());
            writer.Flush();

            var meter = dal.AddMeterFromMeterFile(stream.ToArray(), 0);

            Assert.Equal("FILE-METER-1", meter.SerialNumber);
            // The key stored for the meter must match the 32 bytes from the file.
            Assert.True(dal.ValidatePassKey(Enumerable.Range(1, 32).Select(i => (byte)i).ToArray(), dal.GetMeterKey("FILE-METER-1")));
            Assert.Equal(meter.Id, dal.GetMeterWithSerialNumber("FILE-METER-1").Id);
        }

        [Fact]
        public void PassKeyMustMatchInEveryByte()
        {
            var dal = new MetersDal { SqlProvider = Sql };
            var key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            var lastByteDiffers = (byte[])key.Clone();
            lastByteDiffers[31] = 0;

            // Matching compares content, not references, so a cloned array is accepted.
            Assert.True(dal.ValidatePassKey((byte[])key.Clone(), key));
            Assert.False(dal.ValidatePassKey(lastByteDiffers, key));
            // A key one byte short is refused even though all 31 bytes it has do match.
            Assert.False(dal.ValidatePassKey(key.Take(31).ToArray(), key));
        }

        [Fact]
        public void ShortMeterFileIsRefused()
        {
            // Ten bytes are too short for the layout above, and the DAL throws with a fixed
            // message.
            var ex = Assert.Throws<Exception>(() => new MetersDal { SqlProvider = Sql }.AddMeterFromMeterFile(new byte[10], 0));
            Assert.Equal("Illegal meter file", ex.Message);
        }

        [Fact]
        public void MeterMonitorsAreInsertedPerConfiguration()
        {
            var dal = new MeterMonitorsDal { SqlProvider = Sql };
            var monitor = new MeterMonitor { MonitorId = 12, MeteringConfigId = 500 };

            // Existence is checked for the monitor and metering config pair both before and after
            // the insert.
            Assert.False(dal.CheckMeterMonitorExists(monitor));
            var id = dal.InsertMeterMonitor(monitor);

            Assert.True(dal.CheckMeterMonitorExists(monitor));
            var listed = dal.GetMeterMonitors(500).Single();
            Assert.Equal(id, listed.MeterMonitorId);
            dal.DeleteAllMeterMonitors(500);
            Assert.Empty(dal.GetMeterMonitors(500));
            // The monitor parameter type list contains an entry named Voltage.
            Assert.Contains(new MonitorsDal { SqlProvider = Sql }.ListMonitorParameterTypes(), t => t.Name == "Voltage");
        }

        [Fact]
        public void MeteringTemplatesAreSavedRenamedAndDeleted()
        {
            var dal = new MeteringTemplateDal { SqlProvider = Sql };
            // The template is keyed by MeteringConfigID 900, which is also the key used to delete
            // it below.
            dal.SaveToTemplate(new MeteringTemplates { MeteringConfigID = 900, TemplateName = "T1", TemplateDescription = "x", TemplateType = MeteringTemplateTypeEnum.VectoGraph });

            var saved = dal.GetMeterTemplateByName("T1", MeteringTemplateTypeEnum.VectoGraph);
            Assert.Equal("VectoGraph", saved.TemplateTypeName);
            saved.TemplateName = "T2";
            // After the rename, the template can no longer be looked up by its old name.
            dal.UpdateTemplateName(saved);
            Assert.Null(dal.GetMeterTemplateByName("T1", MeteringTemplateTypeEnum.VectoGraph));

            dal.DeleteMeteringTemplate(900);
            Assert.DoesNotContain(dal.GetAllMeteringTemplates(), t => t.MeteringConfigID == 900);
        }

        [Fact]
        public void EventsComeBackThroughTheClassificationProcedure()
        {
            var meterId = NewMeter("EV-METER-1");
            var mpId = NewMeterPoint("Event point", meterId);
            var at = new DateTime(2023, 5, 1, 10, 0, 0, DateTimeKind.Utc);
            var ts = DuoData.ConvertTimestamp(at);
            // Raw inserts build what event classification needs: a segment tied to the meter and
            // meter point, and a metering config that shares the segment's config key.
            _db.Execute($"INSERT INTO SEGMENTS (SEG_ID, METER_ID, METER_SEGMENT_ID, METER_POINT_ID, INSTRUMENT_CONFIG_KEY) VALUES (7001, {meterId}, 1, {mpId}, 'EVKEY')");
            _db.Execute($"INSERT INTO METERING_CONFIG (INSTRUMENT_CONFIG_KEY, METER_POINT_ID) VALUES ('EVKEY', {mpId})");
            // Every time in the event row is set relative to ts. MIN1 holds 180.5, which comes
            // back as ResidualVoltage.
            _db.Execute("INSERT INTO MDATA_EVENTS (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_ID, METER_POINT_ID, SEG_ID, EVENT_TYPE_ID, MONITOR_ID, START_TIMESTAMP_UTC, MIN1, DURATION, " +
                        "START_PRE_STORE_TIME, START_POST_STORE_TIME, STOP_PRE_STORE_TIME, STOP_POST_STORE_TIME) " +
                        $"VALUES ({ts}, '2023-05-01 10:00:00', {meterId}, {mpId}, 7001, 1, 4, {ts - 1000}, 180.5, 0.2, {ts - 2000}, {ts - 500}, {ts - 400}, {ts + 1000})");
            var dal = new MeterPointEventDal { SqlProvider = Sql };

            // The window is one hour on each side of the event, and false means the search is not
            // anchored on the last event.
            var events = dal.ListEvents(ClassificationStandardType.NRS048_2007, mpId, at.AddHours(-1), at.AddHours(1), false);

            var ev = Assert.Single(events);
            Assert.Equal(at, ev.MeasurementTimestampUtc);
            Assert.Equal("EV-METER-1", ev.MeterSerialNumber);
            Assert.Equal(180.5, ev.ResidualVoltage);
            // Searching from the last event re-anchors the period on the day of that event.
            Assert.Single(dal.ListEvents(ClassificationStandardType.NRS048_2007, mpId, at.AddYears(-3), at.AddYears(-3).AddHours(1), true));
        }

        [Fact]
        public void EventsNeedUtcTimes()
        {
            var local = new DateTime(2023, 5, 1, 10, 0, 0, DateTimeKind.Local);
            // Times of kind Local are refused with ArgumentException before any query runs.
            Assert.Throws<ArgumentException>(() => new MeterPointEventDal { SqlProvider = Sql }.ListEvents(ClassificationStandardType.NRS048_2007, 1, local, local.AddHours(1), false));
        }

        [Fact]
        public void TenMinuteTrendsAreListedForTheAskedParameters()
        {
            var at = new DateTime(2023, 6, 1, 0, 10, 0, DateTimeKind.Utc);
            // The row uses meter point 8001 directly, with no meter point created, and fills only
            // FREQ and V_RMS_1.
            _db.Execute($"INSERT INTO MDATA_10M (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID, FREQ, V_RMS_1) VALUES ({DuoData.ConvertTimestamp(at)}, '2023-06-01 00:10:00', 8001, 50.01, 231.5)");
            var dal = new MeterPointTrendsDal { SqlProvider = Sql };

            // Columns are requested by name, and Data returns their values as nullable decimals in
            // the same order.
            var samples = dal.ListTenMinuteTrendData(8001, at.AddMinutes(-10), at.AddMinutes(10), "FREQ", "V_RMS_1");

            var sample = Assert.Single(samples);
            Assert.Equal(at, sample.TimestampUtc);
            Assert.Equal(new decimal?[] { 50.01m, 231.5m }, sample.Data);
        }

        [Fact]
        public void LogEntriesAreWrittenCountedAndPaged()
        {
            var dal = new LogEntryDal { SqlProvider = Sql };
            var at = new DateTime(2022, 2, 2, 2, 2, 2, DateTimeKind.Utc);
            for (var i = 0; i < 3; i++)
                dal.LogMessage(at.AddMinutes(i), 4, "Error", "message " + i, "t", null, 1, 2, null, null, "host", "user", "osprey");

            Assert.Equal(3, dal.GetCountLogEntries(at, at.AddHours(1)));
            // Entries come newest first, and this call returns two of them after skipping the
            // newest, so message 1 and then message 0.
            var page = dal.GetLogEntries(2, 1, at, at.AddHours(1));
            Assert.Equal(new[] { "message 1", "message 0" }, page.Select(e => e.LogMessage));
            Assert.Equal("1:2", page[0].LogEventID);
        }

        [Fact]
        public void EnvironmentValuesAndDatabaseVersion()
        {
            var dal = new OspreyConfigDal { SqlProvider = Sql };
            // The schema version string is read from the database.
            Assert.Equal("005.012.001", dal.GetDatabaseVersion());
            Assert.Equal(240, dal.GetElvolioExportMinutes());

            dal.SetEnvironmentValue("Osprey.ElvolioExportMinutes", 15);
            // A second set overwrites the first value, so the read returns 30.
            dal.SetEnvironmentValue("Osprey.ElvolioExportMinutes", 30);
            Assert.Equal(30, dal.GetElvolioExportMinutes());
            // Setting null removes the stored value, and the read falls back to 240.
            dal.SetEnvironmentValue("Osprey.ElvolioExportMinutes", null);
            Assert.Equal(240, dal.GetElvolioExportMinutes());
        }

        [Fact]
        public void GraphTemplatesKeepTheirChartsAndParameters()
        {
            var dal = new GraphsTemplatesDal { SqlProvider = Sql };
            var template = new GraphTemplate
            {
                TemplateName = "Voltages",
                TemplateType = GraphTemplateType.Trends,
                Charts = new List<GraphTemplateChart>
                {
                    new GraphTemplateChart { Params = new List<GraphTemplateChartParameter> { new GraphTemplateChartParameter { ParamName = "V_RMS_1", HarmNumber = 0, TrendPeriod = 600 } } }
                }
            };

            // AddTemplate stores the nested charts and parameters and returns the new template id.
            var id = dal.AddTemplate(template);

            var stored = dal.GetTemplates(GraphTemplateType.Trends).Single(t => t.TemplateId == id);
            Assert.Equal("V_RMS_1", stored.Charts.Single().Params.Single().ParamName);
            dal.RemoveTemplate(id);
            Assert.DoesNotContain(dal.GetTemplates(GraphTemplateType.Trends), t => t.TemplateId == id);
        }

        [Fact]
        public void DataOfAMeterPointIsDeletedByDateRange()
        {
            // The data rows are inserted under placeholder id 8101 before the meter point exists,
            // then moved to its real id.
            _db.Execute("INSERT INTO MDATA_3S (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID) VALUES (1, '2021-01-01 00:00:00', 8101)");
            _db.Execute("INSERT INTO MDATA_3S (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID) VALUES (2, '2021-03-01 00:00:00', 8101)");
            var meterId = NewMeter("DEL-METER-1");
            var dal = new MeterPointsDal { SqlProvider = Sql };
            var mpId = NewMeterPoint("Delete point", meterId);
            _db.Execute($"UPDATE MDATA_3S SET METER_POINT_ID = {mpId} WHERE METER_POINT_ID = 8101");

            // The range from 1 February to 1 April 2021 covers the row dated 2021-03-01 but not
            // the one dated 2021-01-01.
            dal.DeleteDataByDateRange(mpId, new DateTime(2021, 2, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2021, 4, 1, 0, 0, 0, DateTimeKind.Utc), null);

            Assert.Empty(DbHelper.ExecuteReader(Constants.OspreyLightDbName, $"SELECT TIMESTAMP_UTC FROM MDATA_3S WHERE METER_POINT_ID = {mpId} AND TIMESTAMP_UTC = 2", r => r.GetInt64(0)));
            Assert.Single(DbHelper.ExecuteReader(Constants.OspreyLightDbName, $"SELECT TIMESTAMP_UTC FROM MDATA_3S WHERE METER_POINT_ID = {mpId}", r => r.GetInt64(0)));
        }

        [Fact]
        public void LegacyDownloadFindsItsMeterPointAndConfigurationByNameAndKey()
        {
            var dal = new MeterPointsDal { SqlProvider = Sql };
            var mpId = NewMeterPoint("Legacy point", NewMeter("LEG-METER-1"));
            _db.Execute($"INSERT INTO METERING_CONFIG (INSTRUMENT_CONFIG_KEY, METER_POINT_ID) VALUES ('LEGKEY', {mpId})");

            // The lookup by name finds the meter point under 0 and gives null under 3.
            Assert.Equal(mpId, dal.GetMeterPointIDByName("Legacy point", 0));
            Assert.Null(dal.GetMeterPointIDByName("Legacy point", 3));
            Assert.NotNull(dal.GetMeteringConfigByMeterPointAndKey(mpId, "LEGKEY"));
            Assert.Null(dal.GetMeteringConfigByMeterPointAndKey(mpId, "OTHERKEY"));
        }

        [Fact]
        public void ExecuteScalarRunsTheStatementOnce()
        {
            using (var connection = DbHelper.CreateDbConnection(Constants.OspreyLightDbName))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // The Firebird generator gen_row_id moves forward on every evaluation, and
                // rdb$database has one row, so each execution yields one new value.
                command.CommandText = "select next value for gen_row_id from rdb$database";
                var first = command.ExecuteScalar<long>();
                // The second result is exactly first + 1, so each ExecuteScalar call runs the
                // statement once.
                Assert.Equal(first + 1, command.ExecuteScalar<long>());
            }
        }

        [Fact]
        public void UnknownDatabaseNameIsAConfigurationError()
        {
            // A database name that has no configured connection throws
            // ConfigurationErrorsException.
            Assert.Throws<ConfigurationErrorsException>(() => DbHelper.CreateDbConnection("NoSuchOspreyDb"));
        }
    }
}
