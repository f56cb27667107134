using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MeterDbAccess;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;
using Osprey.Tests.Common;
using Osprey.Tests.MeterDb;
using Xunit;
using Constants = Osprey.Common.Constants;

namespace Osprey.Tests.Server
{
    /// <summary>
    /// A copied meter database folder (made with MeterDbAccess's DbAccess) imported by the in-process server
    /// for a meter it knows, and read back through the client RPC.
    /// </summary>
    [Collection("Server")]
    public class ImportTests : IDisposable
    {
        private readonly ServerHostFixture _fixture;
        /// <summary>
        /// Each test instance gets a new GUID, so each test builds its own folder and Dispose
        /// removes it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "meterdb-import-" + Guid.NewGuid().ToString("N"));

        public ImportTests(ServerHostFixture fixture)
        {
            _fixture = fixture;
            Osprey.Tests.Common.TestLogging.Ensure();
        }

        public void Dispose()
        {
            // DirectoryNotFoundException is an IOException. A test that never created the folder,
            // or a file still held open, does not fail the cleanup.
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        /// <summary>The meter's folder: one configured meter point and its first segment, trends from t0 on.</summary>
        private int MakeMeterDbFolder(string meterPointName, DateTime t0, int trends)
        {
            Directory.CreateDirectory(_folder);
            // DbAccess works through static file names. They point into the folder only while it
            // is built and are cleared in the finally block.
            DbAccess.MetaStoreDbFilename = Path.Combine(_folder, Constants.MetaStoreDbFilename);
            DbAccess.DataStoreDbFilename = Path.Combine(_folder, Constants.DataStoreDbFilename);
            try
            {
                // The meta store starts as a copy of the restore file, and the data store is
                // created empty.
                File.Copy(Constants.MetaStoreDbRestoreFilename, DbAccess.MetaStoreDbFilename);
                DbAccess.RestoreEmptyDatabase(MeterDatabases.Data);
                var decoders = Path.Combine(_folder, "decoders");
                Directory.CreateDirectory(decoders);
                // There is one decoder file per BlobDecoderTypes value. Only TrendRms declares
                // fields: an Int64 timestamp and four Single VRms values, matching the layout Blob
                // writes.
                foreach (BlobDecoderTypes type in Enum.GetValues(typeof(BlobDecoderTypes)))
                    File.WriteAllLines(Path.Combine(decoders, type + ".txt"), new[] { "Type " + type }
                        .Concat(type == BlobDecoderTypes.TrendRms ? new[] { "Field Timestamp, Int64", "Field VRms, Single, None, 4" } : new string[0]));
                DbAccess.CurrentDecoderSet = decoders;

                var meterPoint = new MeterPoint { Name = meterPointName, Description = "Copied from site", TopologyId = 1, VoltageLevel = 400, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 };
                var config = DbAccess.CreateOrUpdateMeterPoint(meterPoint, new MeteringConfigExt
                {
                    VtRatios = new[] { 1f, 1f, 1f, 1f }, CtRatios = new[] { 1f, 1f, 1f, 1f }, CurrentSensorTypes = Enumerable.Repeat(CurrentSensorTypes.CurrentTransducer, 4).ToArray(),
                    DeclaredVoltage = 230, TenMinuteTrend = true
                }, new MonitorConfig[0]).Config;
                // One segment starting at t0, carrying the new config's ID and key and the decoder
                // folder, for the trends below to refer to.
                DbAccess.Insert_Segments(1, new string[1], new[] { true }, new[] { 1 }, new[] { meterPoint.Id }, new int[1], new[] { DuoData.ConvertTimestamp(t0) },
                    new long?[1], new[] { config.ConfigID }, new[] { config.ConfigKey }, new[] { decoders });

                // Stamps start one period after t0. With two trends they are t0+10 and t0+20
                // minutes, the times the trend test expects.
                var stamps = Enumerable.Range(1, trends).Select(i => DuoData.ConvertTimestamp(t0.AddMinutes(10 * i))).ToArray();
                var none = stamps.Select(_ => new byte[0]).ToArray();
                // The Select index is zero-based, so trend n carries 230+n as its first VRms
                // value: 230 and 231 for two trends.
                DbAccess.Insert_Trends(trends, new string[trends], stamps.Select(_ => true).ToArray(), Enumerable.Range(1, trends).ToArray(), stamps.Select(_ => meterPoint.Id).ToArray(),
                    stamps.Select(_ => 1).ToArray(), new int[trends], stamps, stamps.Select(_ => DbAccess.TenMinTrendPeriod).ToArray(), new int[trends], new int[trends],
                    stamps.Select((t, i) => Blob(t, 230f + i, 231f + i, 232f + i, 0f)).ToArray(), none, none, none, none, none,
                    DbAccess.GetConnection(MeterDatabases.Data).OpenAnd(), p => true, null);
                // Callers use this id as MeterPointID for rows added straight to the data store.
                return meterPoint.Id;
            }
            finally
            {
                // The server points DbAccess at the folder itself.
                DbAccess.MetaStoreDbFilename = null;
                DbAccess.DataStoreDbFilename = null;
                DbAccess.CurrentDecoderSet = null;
            }
        }

        /// <summary>
        /// BinaryWriter writes little-endian: 8 bytes of timestamp, then 4 per float. Four values
        /// give 24 bytes.
        /// </summary>
        private static byte[] Blob(long timestamp, params float[] values)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(timestamp);
                foreach (var value in values) writer.Write(value);
            }
            // MemoryStream.ToArray still works after the writer has closed the stream.
            return stream.ToArray();
        }

        /// <summary>
        /// The meter file holds the serial as a length-prefixed string, the key length 32 as an
        /// Int32, then 32 ASCII key bytes padded with dots.
        /// </summary>
        private static Meter AddMeter(IElveTecService service, string serial)
        {
            var file = new MemoryStream();
            var writer = new BinaryWriter(file);
            writer.Write(serial);
            writer.Write(32);
            writer.Write(Encoding.ASCII.GetBytes(("key of " + serial).PadRight(32, '.')));
            // The writer is flushed so every written byte is in the stream before ToArray.
            writer.Flush();
            return service.AddMeterFromMeterFile(file.ToArray(), 1);
        }

        [Fact]
        public void MeterPointsOfAMeterDbFolderAreStoredForTheMeter()
        {
            MakeMeterDbFolder("Imported feeder", new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), 0);
            using (var session = _fixture.Connect(new ClientCallback()))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                // Each test uses its own serial so meters added to the shared server do not
                // collide.
                var meter = AddMeter(service, "Nod000000071");

                service.ImportMeterPoints(Guid.NewGuid().ToString(), meter, _folder);

                var stored = Assert.Single(service.GetMeterMeterPoints(meter.Id));
                Assert.Equal(new[] { "Imported feeder", "Copied from site" }, new[] { stored.Name, stored.Description });
                Assert.Equal(400, stored.VoltageLevel);
                Assert.Equal(230, Assert.Single(service.GetAllMeteringConfigsForMeterPoint(stored.Id)).DeclaredVoltage);

                // A second import of the same folder adds nothing.
                service.ImportMeterPoints(Guid.NewGuid().ToString(), meter, _folder);
                Assert.Single(service.GetMeterMeterPoints(meter.Id));
            }
        }

        [Fact]
        public void TrendsOfAMeterDbFolderAreImportedByAGatewayTaskAndNotTwice()
        {
            var t0 = new DateTime(2024, 3, 2, 0, 0, 0, DateTimeKind.Utc);
            MakeMeterDbFolder("Imported trends", t0, 2);
            using (var session = _fixture.Connect(new ClientCallback()))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                var meter = AddMeter(service, "Nod000000073");

                // The same folder is imported twice. The second import must add no trends and
                // leave the highwater mark at 2.
                for (var import = 0; import < 2; import++)
                {
                    // The folder holds the meta and data databases, no log database: no system events are read.
                    var settings = new DataDownloadSettings(true) { GetSysLogEvents = false };
                    service.ImportMeterData(Guid.NewGuid().ToString(), meter, _folder, settings, null, null);
                    // ImportMeterData runs as a server task. The test waits up to 30 seconds until
                    // no ImportingFromMeterDb task remains before reading.
                    Assert.True(SpinWait.SpinUntil(() => !service.ListTasks().Any(t => t.TaskType == TaskType.ImportingFromMeterDb), 30000));
                }

                var meterPoint = Assert.Single(service.GetMeterMeterPoints(meter.Id));
                var trends = service.ListTenMinuteTrendData(meterPoint.Id, t0, t0.AddHours(1), "V_RMS_1");
                Assert.Equal(new[] { t0.AddMinutes(10), t0.AddMinutes(20) }, trends.Select(t => t.TimestampUtc));
                Assert.Equal(new decimal?[] { 230m, 231m }, trends.Select(t => t.Data[0]));
                Assert.Equal(2, service.GetMeter(meter.Id).HighwaterMarks.TrendHighwater);
            }
        }

        [Fact]
        public void BillingAndFrequencyRowsOfAMeterDbFolderAreStoredWithTheirValues()
        {
            var t0 = new DateTime(2024, 3, 3, 0, 0, 0, DateTimeKind.Utc);
            var meterPointId = MakeMeterDbFolder("Billing feeder", t0, 0);
            // The DbAccess paths were cleared after the folder was built. The data store is opened
            // by explicit path to add one billing row and one frequency row at t0+10 minutes.
            using (var data = DbAccess.GetConnection(Path.Combine(_folder, Constants.DataStoreDbFilename)).OpenAnd())
            using (var command = data.CreateCommand())
            {
                command.CommandText = "INSERT INTO Billing (MeterPointID, Timestamp, SampleCount, VAh, Wh, VARh) VALUES (@MP, @T, 600, 12.5, 10.25, 3.5); " +
                                      "INSERT INTO FrequencyData (MeterPointID, SegmentID, MeterIndex, Timestamp, Frequency, NumCycles, Duration) VALUES (@MP, 1, 0, @T, 49.98, 500, 10000)";
                command.AddNewParameter("@MP", meterPointId);
                command.AddNewParameter("@T", DuoData.ConvertTimestamp(t0.AddMinutes(10)));
                command.ExecuteNonQuery();
            }
            using (var session = _fixture.Connect(new ClientCallback()))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                var meter = AddMeter(service, "Nod000000074");
                service.ImportMeterData(Guid.NewGuid().ToString(), meter, _folder, new DataDownloadSettings(true) { GetSysLogEvents = false }, null, null);
                Assert.True(SpinWait.SpinUntil(() => !service.ListTasks().Any(t => t.TaskType == TaskType.ImportingFromMeterDb), 30000));
            }
            using (var db = new FirebirdSql.Data.FirebirdClient.FbConnection(_fixture.Database.ConnectionString))
            using (var command = db.CreateCommand())
            {
                db.Open();
                command.CommandText = "SELECT b.SAMPLE_COUNT, b.VAH, b.WH, b.VARH, f.M_FREQUENCY, f.M_IEC_FLAGGED FROM MDATA_BILLING b JOIN MDATA_10SF f ON f.METER_POINT_ID = b.METER_POINT_ID " +
                                      "JOIN METERS m ON m.METER_ID = b.METER_ID WHERE m.METER_SERIAL_NUMBER = @SERIAL";
                command.Parameters.AddWithValue("@SERIAL", "Nod000000074");
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    // Frequency is read back as a double and rounded to two places. The IEC flag
                    // must be 0.
                    Assert.Equal(new object[] { 600L, 12.5, 10.25, 3.5, 49.98, (short)0 },
                        new object[] { reader.GetInt64(0), reader.GetDouble(1), reader.GetDouble(2), reader.GetDouble(3), Math.Round(reader.GetDouble(4), 2), reader.GetInt16(5) });
                    // The join must yield exactly one row.
                    Assert.False(reader.Read());
                }
            }
        }

        [Fact]
        public void AFolderWithoutMeterDatabaseIsRefused()
        {
            // The folder is empty: no meta or data database.
            Directory.CreateDirectory(_folder);
            using (var session = _fixture.Connect(new ClientCallback()))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                var meter = AddMeter(service, "Nod000000072");

                Assert.ThrowsAny<Exception>(() => service.ImportMeterPoints(Guid.NewGuid().ToString(), meter, _folder));
                // The refused import must leave no meter points behind.
                Assert.Empty(service.GetMeterMeterPoints(meter.Id));
            }
        }
    }
}
