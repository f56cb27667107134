/*
 * Every fact follows one pattern. Static helpers write meter points, configurations, segments and
 * measurement rows straight into the fixture's Firebird database, through the DALs or through raw
 * SQL. Run then opens a client session with a TaskWatcher as its callback, subscribes under a
 * fresh GUID and hands the service proxy and the watcher to the fact's body. Work the server runs
 * as a task is awaited through TaskWatcher.Ended, which matches on text in the task description.
 * Facts that need a live meter use OnlineMeter to sign a StandInOspreyMeter in first. Serial
 * numbers, point names and fixed row ids differ from fact to fact, because all facts write into
 * the one database the collection shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Osprey.Common;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Providers;
using Xunit;

namespace Osprey.Tests.Server
{
    /// <summary>
    /// Tests of the server's services, each through Osprey.Light.Client's RPC proxy against the in-process host.
    /// Meter points and stored data the tests read are put in place through the DALs first.
    /// </summary>
    [Collection("Server")]
    public class ServerJobTests
    {
        /// <summary>
        /// One provider serves every DAL the helpers build. Each DAL is created on each call with
        /// this provider as its SqlProvider.
        /// </summary>
        private static readonly FbOspreySqlProvider Sql = new FbOspreySqlProvider();
        /// <summary>
        /// The collection's shared fixture: the host, and the database the helpers write into.
        /// </summary>
        private readonly ServerHostFixture _fixture;

        public ServerJobTests(ServerHostFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>A client that keeps the task states the server reports.</summary>
        private sealed class TaskWatcher : IOspreyClientCallback
        {
            /// <summary>
            /// The callback adds to this list on the session's thread while Ended polls it on the
            /// test thread, so both take its lock.
            /// </summary>
            private readonly List<TaskInfo> _ended = new List<TaskInfo>();

            /// <summary>
            /// Only task status changes matter to these facts, so the other callbacks do nothing.
            /// </summary>
            public void StatusChanged(ServerGatewayEvent @event) { }
            public void TaskProgressChanged(TaskInfo taskInfo) { }

            public void TaskStatusChanged(TaskInfo taskInfo)
            {
                // Only tasks that ended as Completed or Cancelled are kept, so Ended never answers
                // for a task that is still running.
                if (taskInfo.Status == TaskStatus.Completed || taskInfo.Status == TaskStatus.Cancelled)
                    lock (_ended) _ended.Add(taskInfo);
            }

            /// <summary>The end state of the task whose description names text.</summary>
            public TaskStatus Ended(string text)
            {
                TaskInfo task = null;
                // The assignment inside the locked lambda carries the first match out. If no
                // description contains the text within 30 s, the assertion fails with that text as
                // its message. The first match wins over tasks from every fact, so the text has to
                // pick out one task.
                Assert.True(SpinWait.SpinUntil(() => { lock (_ended) return (task = _ended.FirstOrDefault(t => t.Description.Contains(text))) != null; }, 30000), text);
                // The fact compares this status with the one it expects.
                return task.Status;
            }
        }

        /// <summary>
        /// A fact's body runs inside one session and one watcher. Both end when the body returns or
        /// throws, because the using block disposes the session.
        /// </summary>
        private void Run(Action<IElveTecService, TaskWatcher> calls)
        {
            var watcher = new TaskWatcher();
            using (var session = _fixture.Connect(watcher))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                // Only an id the server has not seen answers true to Subscribe, so a fresh GUID is
                // expected to succeed here.
                Assert.True(service.Subscribe(Guid.NewGuid().ToString()));
                calls(service, watcher);
            }
        }

        /// <summary>
        /// A GUID in the name gives each call a new path in the temp folder, and the facts delete
        /// their files themselves.
        /// </summary>
        private static string TempFile(string extension) => Path.Combine(Path.GetTempPath(), "osprey-server-" + Guid.NewGuid().ToString("N") + extension);

        private static int NewPoint(string serial, string name)
        {
            // The meter is written by the DAL alone, without a meter file or a signed-in meter,
            // and its returned id ties the new point to it.
            var meterId = new MetersDal { SqlProvider = Sql }.AddIfNotExistMeterDirect(new Meter { SerialNumber = serial, Password = "pw", ServiceProviderId = 0 });
            // The new point's id is returned and is used as the key for every later helper call.
            return new MeterPointsDal { SqlProvider = Sql }.CreateMeterPoint(new MeterPoint
            {
                Name = name, Description = "d", TopologyId = 1, VoltageLevel = 400, MeterId = meterId, SupplyFrequency = SupplyFrequenciesEnum.Hertz50
            });
        }

        /// <summary>
        /// The configuration DAL gets its dependent DALs set by hand, each one on the same
        /// provider.
        /// </summary>
        private static MeteringConfigDal Configs() => new MeteringConfigDal
        {
            SqlProvider = Sql,
            BlobDecoderDal = new BlobDecoderDal { SqlProvider = Sql },
            MonitorsDal = new MonitorsDal { SqlProvider = Sql },
            MeterMonitorsDal = new MeterMonitorsDal { SqlProvider = Sql },
            MeteringTemplateDal = new MeteringTemplateDal { SqlProvider = Sql },
            VectoDal = new VectoDal { SqlProvider = Sql }
        };

        /// <summary>A meter point with its metering configuration (230 V declared).</summary>
        private static int NewConfiguredPoint(string serial, string name)
        {
            // The point and its meter are created first, so the configuration can name the point
            // through MeterPointID.
            var meterPointId = NewPoint(serial, name);
            // The configuration key is the point's name followed by " key". AddSegment and the SQL
            // the facts write rebuild the key the same way, so segments and configuration agree.
            Configs().InsertMeteringConfig(new MeteringConfigExt { InstrumentConfigKey = name + " key", MeterPointID = meterPointId, DeclaredVoltage = 230, VtRatios = new[] { 1f, 1f, 1f, 1f }, CtRatios = new[] { 1f, 1f, 1f, 1f },
                CurrentSensorTypes = Enumerable.Repeat(CurrentSensorTypes.CurrentTransducer, 4).ToArray() });
            return meterPointId;
        }

        /// <summary>
        /// Looks the meter up each time it is called: AddTenMinuteRows makes one lookup per row,
        /// and AddSegment makes two.
        /// </summary>
        private static int MeterOf(int meterPointId) => new MetersDal { SqlProvider = Sql }.GetMeterPointMeter(meterPointId).Id;

        /// <summary>The segment and instrument configuration a download stores with the data.</summary>
        private void AddSegment(int meterPointId, string serial, DateTime at)
        {
            // Rebuilds the key NewConfiguredPoint stored from the point's current name, so the
            // point must still carry the name it was created with.
            var key = new MeterPointsDal { SqlProvider = Sql }.GetMeterPoint(meterPointId).Name + " key";
            // First comes an instrument configuration tying the meter, the key and the point
            // together.
            _fixture.Database.Execute($"INSERT INTO INSTRUMENT_CONFIGURATIONS (METER_ID, INSTRUMENT_CONFIG_KEY, METER_POINT_ID) VALUES ({MeterOf(meterPointId)}, '{key}', {meterPointId})");
            // Then comes the segment for the same meter, point and key. Its serial number is what
            // ListSegments reports, and its insert time is the given moment, written as a
            // date-time literal.
            _fixture.Database.Execute("INSERT INTO SEGMENTS (METER_ID, METER_POINT_ID, INSERT_TIME_UTC, INSTRUMENT_CONFIG_KEY, METER_SERIAL_NUMBER) " +
                                      $"VALUES ({MeterOf(meterPointId)}, {meterPointId}, '{at:yyyy-MM-dd HH:mm:ss}', '{key}', '{serial}')");
        }

        private void AddTenMinuteRows(int meterPointId, DateTime from, int count)
        {
            // Row i lies 10·i minutes after from. With count 3 the rows fall at 0, 10 and 20
            // minutes.
            for (var i = 0; i < count; i++)
            {
                var at = from.AddMinutes(10 * i);
                // TIMESTAMP_UTC holds DuoData.ConvertTimestamp's numeric form of the same moment
                // that MEASUREMENT_DATE_UTC holds as text. V_RMS_1 is 230 + i, V_RMS_PCT_1 is 100
                // + i and S_TOTAL is i, so three rows read back as 230, 231 and 232. IEC_CONF_FLAG
                // is the text 'F' that the XML export fact expects.
                _fixture.Database.Execute("INSERT INTO MDATA_10M (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_ID, METER_POINT_ID, IEC_CONF_FLAG, FREQ, V_RMS_1, V_RMS_PCT_1, V_RMS_PCT_2, V_RMS_PCT_3, S_TOTAL, P_TOTAL) " +
                                          $"VALUES ({DuoData.ConvertTimestamp(at)}, '{at:yyyy-MM-dd HH:mm:ss}', {MeterOf(meterPointId)}, {meterPointId}, 'F', 50.01, {230 + i}, {100 + i}, 100, 100, {i}, 6)");
            }
        }

        [Fact]
        public void DomainUsersSignInAndAdministratorsAreKnown()
        {
            // A directory file of user lines, each with a password, and group lines, each with its
            // members.
            var directory = TempFile(".txt");
            File.WriteAllLines(directory, new[] { "user alice s3cret", "user bob hunter2", "group PQUsers alice,bob", "group PQAdmins alice" });
            // The server runs in this process, so it reads the same variable and with it the
            // directory's path.
            Environment.SetEnvironmentVariable("OSPREY_AD_USERS", directory);
            try
            {
                Run((service, _) =>
                {
                    // The server is told which group of the file grants access and which grants
                    // administration.
                    service.SetEnvironmentVariable("Osprey.LDAPGroupName", "PQUsers");
                    service.SetEnvironmentVariable("Osprey.LDAPAdministratorGroupName", "PQAdmins");
                    // A local function builds credentials, with the password encrypted through
                    // StringEncryption before it is sent.
                    UserAuthentication User(string name, string password) => new UserAuthentication
                    {
                        Domain = "northwind", DomainUserName = name, EncryptedDomainPassword = StringEncryption.EncryptString(password)
                    };

                    // The right password signs the user in, and GetUserAuthentication reports that
                    // user back. A wrong password throws.
                    service.AuthenticateOspreyUser(User("bob", "hunter2"));
                    Assert.Equal("bob", service.GetUserAuthentication().DomainUserName);
                    Assert.ThrowsAny<Exception>(() => service.AuthenticateOspreyUser(User("bob", "wrong")));
                    // Administration follows the administrator group: the first user in the file
                    // is in both groups, the second only in the member group.
                    Assert.True(service.IsOspreyUserAdministrator(User("alice", "s3cret")));
                    Assert.False(service.IsOspreyUserAdministrator(User("bob", "hunter2")));

                    // After logout, the authentication holds no domain user name.
                    service.LogoutOspreyAndMeterUsers();
                    Assert.Null(service.GetUserAuthentication().DomainUserName);
                });
            }
            finally
            {
                // The variable and the file are cleared in finally, so later facts do not read
                // this directory even when an assertion fails.
                Environment.SetEnvironmentVariable("OSPREY_AD_USERS", null);
                File.Delete(directory);
            }
        }

        [Fact]
        public void SettingsAreKeptAndTheAboutBoxNamesTheDatabaseVersion()
        {
            Run((service, _) =>
            {
                // Each setting is written and then read back within the same session.
                service.SetGraphDataWindow(21);
                service.SetSyncLegacyInstrumentClockOnDownload(true);
                service.SetEnvironmentVariable("Osprey.CsvSeparator", ";");
                Assert.Equal(21, service.GetGraphDataWindow());
                Assert.True(service.GetSyncLegacyInstrumentClockOnDownload());
                // The second argument is the default, and it may come back only when the variable
                // is unset. Here ";" must come back, not ",".
                Assert.Equal(";", service.GetEnvironmentVariable("Osprey.CsvSeparator", ","));
                Assert.NotEmpty(service.ListCultures());
                Assert.NotNull(service.GetOspreyParameterTree());
                // The fresh database reports this schema version in the about box details.
                Assert.Equal("005.012.001", service.GetHelpDetails().DatabaseVersion);
            });
        }

        [Fact]
        public void TemplatesAreSavedListedRenamedExportedDeletedAndImported()
        {
            Run((service, _) =>
            {
                // The template's type and name are given here, apart from its configuration.
                var template = new MeteringTemplates { TemplateName = "Srv-T1", TemplateDescription = "feeder", TemplateType = MeteringTemplateTypeEnum.ImpedoDuoVectoII };
                // A template is built from a configuration key, a VT ratio set and one monitor, id
                // 31.
                service.InsertMeteringTemplate(new MeteringConfigExt { InstrumentConfigKey = "SRV-TKEY", VtRatios = new[] { 1f, 1f, 1f, 1f } }, new List<MeterMonitor> { new MeterMonitor { MonitorId = 31 } }, template);
                var saved = service.GetAllMeteringTemplates().Single(t => t.TemplateName == "Srv-T1");
                // The copy is saved with the same MeteringConfigID as the saved template, under a
                // new name.
                service.SaveToTemplate(new MeteringTemplates { MeteringConfigID = saved.MeteringConfigID, TemplateName = "Srv-T1 copy", TemplateDescription = "copy", TemplateType = MeteringTemplateTypeEnum.ImpedoDuoVectoII });
                Assert.Contains(service.GetAllMeteringTemplates(), t => t.TemplateName == "Srv-T1 copy");

                saved.TemplateName = "Srv-T2";
                // The rename goes through the template object, with its new name set.
                service.UpdateTemplateName(saved);
                var file = TempFile(".tpl");
                // The template is exported under its new name before deletion, so after the
                // deletion the file is the only copy.
                service.ExportMeteringTemplate("Srv-T2", file, MeteringTemplateTypeEnum.ImpedoDuoVectoII);
                service.DeleteMeteringTemplate(saved.MeteringConfigID);
                // Only one config id is deleted, yet no name starting with "Srv-T" may remain. The
                // copy, saved with that same id, must go with it.
                Assert.DoesNotContain(service.GetAllMeteringTemplates(), t => t.TemplateName.StartsWith("Srv-T"));

                // The import stores the file's template under the name passed and returns that
                // name.
                Assert.Equal("Srv-T3", service.ImportMeteringTemplate(file, "Srv-T3"));
                File.Delete(file);
                var imported = service.GetAllMeteringTemplates().Single(t => t.TemplateName == "Srv-T3");
                // The key and the single monitor come back from the file, so both were written by
                // the export.
                Assert.Equal("SRV-TKEY", service.GetMeteringConfig(imported.MeteringConfigID).InstrumentConfigKey);
                Assert.Equal(31, service.GetMeterMonitors(imported.MeteringConfigID).Single().MonitorId);
            });
        }

        [Fact]
        public void GraphTemplatesAreAddedListedAndRemoved()
        {
            Run((service, _) =>
            {
                // The template has one chart holding one parameter, V_RMS_1, with a trend period
                // of 10 and table id 1.
                var chart = new GraphTemplateChart { Params = new List<GraphTemplateChartParameter> { new GraphTemplateChartParameter { ParamName = "V_RMS_1", TrendPeriod = 10, TableId = 1 } } };
                var id = service.AddTemplate(new GraphTemplate { TemplateName = "Voltages", TemplateType = GraphTemplateType.Trends, Charts = new List<GraphTemplateChart> { chart } });

                // The stored template is found again by the id AddTemplate returned, with its
                // chart and parameter intact.
                var stored = service.GetTemplates(GraphTemplateType.Trends).Single(t => t.TemplateId == id);
                Assert.Equal("V_RMS_1", stored.Charts.Single().Params.Single().ParamName);
                // Templates are listed by type, so a Trends template is not among the Events
                // templates.
                Assert.DoesNotContain(service.GetTemplates(GraphTemplateType.Events), t => t.TemplateId == id);

                // After removal, the id is gone from its own type's list too.
                service.RemoveTemplate(id);
                Assert.DoesNotContain(service.GetTemplates(GraphTemplateType.Trends), t => t.TemplateId == id);
            });
        }

        [Fact]
        public void TransducersAreAddedAndMergedByName()
        {
            Run((service, _) =>
            {
                // The transducer is given as JSON carrying an explicit id, 901; the second
                // argument is null.
                service.AddOrUpdateTransducer("{\"TransducerTypeId\":901,\"Name\":\"CT 100/5\",\"Method\":0,\"MagPoly\":[1,0,0,0,0],\"AnglePoly\":[0,0,0,0],\"CurrentWaveOffsetMicroSecs\":3}", null);
                Assert.Equal("CT 100/5", service.GetTransducerTypes().Single(t => t.TransducerTypeId == 901).Name);

                // The same name keeps its id; a new name gets the next one.
                service.LoadTransducers("[{\"Name\":\"CT 100/5\",\"MagPoly\":[2,0,0,0,0],\"AnglePoly\":[0,0,0,0]},{\"Name\":\"CT 200/5\",\"MagPoly\":[4,0,0,0,0],\"AnglePoly\":[1,0,0,0]}]");
                var types = service.GetTransducerTypes();
                // MagPoly[0] went from 1 to 2, so the entry matched by name was updated in place
                // under id 901, and the new name received 902.
                Assert.Equal(2f, types.Single(t => t.TransducerTypeId == 901).MagPoly[0]);
                Assert.Equal(902, types.Single(t => t.Name == "CT 200/5").TransducerTypeId);
            });
        }

        [Fact]
        public void ElvolioSettingsAreKeptAndAnExportRequestWritesTheFiles()
        {
            // The point has no metering configuration; three ten-minute rows give the export
            // something to write.
            var meterPointId = NewPoint("SRV-ELV-1", "Srv Elvolio");
            AddTenMinuteRows(meterPointId, new DateTime(2023, 6, 1, 10, 0, 0, DateTimeKind.Utc), 3);
            // A new folder name that does not exist yet. The wait below needs the export to create
            // it.
            var folder = Path.Combine(Path.GetTempPath(), "osprey-server-elvolio-" + Guid.NewGuid().ToString("N"));
            Run((service, _) =>
            {
                service.SetElvolioExportPath(folder);
                service.SetElvolioExportMinutes(30);
                service.SetElvolioExportEventDelayMinutes(5);
                service.SetElvolioExportSecondary(true);
                // Each Elvolio setting is read back as it was set.
                Assert.Equal(folder, service.GetElvolioExportPath());
                Assert.Equal(30, service.GetElvolioExportMinutes());
                Assert.Equal(5, service.GetElvolioExportEventDelayMinutes());
                Assert.True(service.GetElvolioExportSecondary());
                // Export is enabled because the fixture switched it on in the database before the
                // server started.
                Assert.True(service.GetElvolioExportEnabled());

                // The point itself has to be enabled before an export for it is requested, and the
                // flag is read back on the point.
                service.UpdateMeterPointElvolioExportEnabled(meterPointId, true);
                Assert.True(service.GetMeterPoint(meterPointId).ElvolioExportEnabled);
                // The export request returns before the files are written.
                service.ElvolioExportNew(service.GetMeterPoint(meterPointId), "ui");

                // Polls for up to 20 s for a file of the ten-minute table, named with the point's
                // name followed by "_10M_".
                Assert.True(SpinWait.SpinUntil(() => Directory.Exists(folder) && Directory.GetFiles(folder, "Srv Elvolio_10M_*").Any(), 20000));
                // Secondary export is turned off again, because the setting lives in the database
                // the later facts share.
                service.SetElvolioExportSecondary(false);
            });
            // The folder is removed with every file exported into it.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ReportTypesAreListedAndAReportIsRendered()
        {
            var meterPointId = NewPoint("SRV-RPT-1", "Srv Report");
            var from = new DateTime(2023, 8, 1, 0, 0, 0, DateTimeKind.Utc);
            // Twenty rows ten minutes apart cover 190 minutes, well inside the week the report
            // asks for.
            AddTenMinuteRows(meterPointId, from, 20);
            Run((service, _) =>
            {
                var types = service.GetReportTypes();
                // Report type 2 must be the voltage magnitude report, and the criteria below take
                // that type object.
                Assert.Contains(types, t => t.Id == 2 && t.Name == "Voltage Magnitude");

                var criteria = new ReportCriteria { MeterPoint = service.GetMeterPoint(meterPointId), ReportType = types.Single(t => t.Id == 2), DateFrom = from, DateTo = from.AddDays(7) };
                // The report is rendered from the criteria: point, type and a seven-day range.
                var report = service.RunReport(criteria);
                Assert.False(report.NoData);
                // The report comes back as PDF bytes, recognised by "%PDF" in its first four
                // bytes.
                Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(report.PDF, 0, 4));

                // The same week one year earlier holds no rows for this point.
                criteria.DateFrom = from.AddYears(-1);
                criteria.DateTo = from.AddYears(-1).AddDays(7);
                // With no rows in range, the report sets NoData instead of failing.
                Assert.True(service.RunReport(criteria).NoData);
            });
        }

        [Fact]
        public void MetersAreAddedFromTheirFileUpdatedAndDeleted()
        {
            var meter = new OspreyMeter.StandInOspreyMeter("Nod000000051", System.Text.Encoding.UTF8.GetBytes("pass key of meter Nod000000051 .."));
            Run((service, tasks) =>
            {
                // The serial number is read from the meter file without adding the meter.
                Assert.Equal("Nod000000051", service.GetMeterSerialFromMeterFile(meter.CreateMeterFile()));
                // The meter is added from the same file and is never signed in.
                var added = service.AddMeterFromMeterFile(meter.CreateMeterFile(), 1);

                // The text is read back as TransportParameter and the flag as AutoConnect.
                service.UpdateMeter(added.Id, "10.1.2.3", true);
                var updated = service.GetMeterWithSerialNumber("Nod000000051");
                Assert.Equal("10.1.2.3", updated.TransportParameter);
                Assert.True(updated.AutoConnect);

                // Deleting a meter runs as a task described with "Delete Meter" and the serial
                // number. The meter is checked as gone only after that task completes.
                service.DeleteMeter(added.Id);
                Assert.Equal(TaskStatus.Completed, tasks.Ended("Delete Meter Nod000000051"));
                Assert.DoesNotContain(service.GetMeters(), m => m.SerialNumber == "Nod000000051");
            });
        }

        [Fact]
        public void MeteringConfigurationAndMonitorsOfAMeterPoint()
        {
            // The point comes with a configuration keyed "Srv Config key".
            var meterPointId = NewConfiguredPoint("SRV-CFG-1", "Srv Config");
            // The group and the monitor get fixed ids that no other fact uses, so the lookup by
            // group name finds exactly one monitor.
            _fixture.Database.Execute("INSERT INTO MONITOR_GROUPS (MONITOR_GROUP_ID, MONITOR_GROUP_NAME) VALUES (901, 'Srv dips')");
            _fixture.Database.Execute("INSERT INTO MONITORS (MONITOR_ID, MONITOR_NAME, MONITOR_TYPE_ID, MONITOR_GROUP_ID) VALUES (901, 'Srv dip V1', 1, 901)");
            Run((service, _) =>
            {
                var config = service.GetMeteringConfigForMeterPoint(meterPointId);
                Assert.Equal("Srv Config key", config.InstrumentConfigKey);
                // MeterIdExists is given the point's id here and must answer true.
                Assert.True(service.MeterIdExists(meterPointId));
                // The point has a single configuration: the one NewConfiguredPoint inserted.
                Assert.Equal(config.MeteringConfigID, service.GetAllMeteringConfigsForMeterPoint(meterPointId).Single().MeteringConfigID);
                // Both calls name the same meter for the point.
                Assert.Equal(service.GetMeterPointMeter(meterPointId).Id, service.GetMeterId(meterPointId));

                var monitor = service.GetMonitorsByGroup(service.GetMonitorGroups().Single(g => g.MonitorGroupName == "Srv dips").MonitorGroupId).Single();
                Assert.Contains(service.ListMonitors(), m => m.MonitorId == 901);
                // The meter monitor links the point's configuration to the new monitor, with an
                // upper threshold of 110.
                var meterMonitor = new MeterMonitor { MeteringConfigId = config.MeteringConfigID, MonitorId = monitor.MonitorId, UpperThreshold = 110 };
                // CheckMeterMonitorExists answers false before the insert and true after it. The
                // id the insert returns is kept on the object for the update and delete below.
                Assert.False(service.CheckMeterMonitorExists(meterMonitor));
                meterMonitor.MeterMonitorId = service.InsertMeterMonitor(meterMonitor);
                Assert.True(service.CheckMeterMonitorExists(meterMonitor));
                // The raised threshold, 115, is read back by MeterMonitorId after the update.
                meterMonitor.UpperThreshold = 115;
                service.UpdateMeterMonitors(meterMonitor);
                Assert.Equal(115, service.GetSelectedMeterMonitor(meterMonitor.MeterMonitorId).UpperThreshold);
                Assert.Equal(monitor.MonitorId, service.GetMeterMonitors(config.MeteringConfigID).Single().MonitorId);

                // After the delete, the configuration has no monitors left.
                service.DeleteMeterMonitor(meterMonitor.MeterMonitorId);
                Assert.Empty(service.GetMeterMonitors(config.MeteringConfigID));
                // Monitor parameter types come with the fresh database.
                Assert.NotEmpty(service.ListMonitorParameterTypes());
            });
        }

        [Fact]
        public void EventsAreListedWithTheirCyclesAndDeleted()
        {
            var meterPointId = NewConfiguredPoint("SRV-EVT-1", "Srv Events");
            // ts is the event moment in DuoData's numeric form. The event's start and store times
            // are written as offsets from it in the same form.
            var at = new DateTime(2023, 5, 1, 10, 0, 0, DateTimeKind.Utc);
            var ts = DuoData.ConvertTimestamp(at);
            var meterId = MeterOf(meterPointId);
            // A segment with a fixed SEG_ID, which the event row refers to.
            _fixture.Database.Execute($"INSERT INTO SEGMENTS (SEG_ID, METER_ID, METER_SEGMENT_ID, METER_POINT_ID, INSTRUMENT_CONFIG_KEY) VALUES (7101, {meterId}, 1, {meterPointId}, 'Srv Events key')");
            // One event with MIN1 180.5 and a duration of 0.2, which ListEvents reports back as
            // its residual voltage.
            _fixture.Database.Execute("INSERT INTO MDATA_EVENTS (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_ID, METER_POINT_ID, SEG_ID, EVENT_TYPE_ID, MONITOR_ID, START_TIMESTAMP_UTC, MIN1, DURATION, " +
                                      "START_PRE_STORE_TIME, START_POST_STORE_TIME, STOP_PRE_STORE_TIME, STOP_POST_STORE_TIME) " +
                                      $"VALUES ({ts}, '2023-05-01 10:00:00', {meterId}, {meterPointId}, 7101, 1, 4, {ts - 200000}, 180.5, 0.2, {ts - 3000000}, {ts - 1000000}, {ts - 1000000}, {ts + 1000000})");
            // Ten cycle rows 50 ms apart run from 250 ms before the event to 200 ms after it, with
            // V_RMS_1 rising from 180 to 189. All ten fall inside the ±1 s window read below.
            for (var i = 0; i < 10; i++)
            {
                var cycleAt = at.AddMilliseconds(-250 + 50 * i);
                _fixture.Database.Execute("INSERT INTO MDATA_CYCLE (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID, FREQ, V_RMS_1, V_RMS_2, V_RMS_3, I_RMS_1) " +
                                          $"VALUES ({DuoData.ConvertTimestamp(cycleAt)}, '{cycleAt:yyyy-MM-dd HH:mm:ss.fff}', {meterPointId}, 50, {180 + i}, 230, 230, 5)");
            }
            Run((service, _) =>
            {
                // The classification standards list includes EN50160_2010, beside the NRS048_2007
                // used here.
                Assert.Contains(service.ListClassificationStandards(), c => c.Name == "EN50160_2010");
                // The one-hour window on each side holds exactly this one event.
                var ev = service.ListEvents(ClassificationStandardType.NRS048_2007, meterPointId, at.AddHours(-1), at.AddHours(1), false).Single();
                Assert.Equal(180.5, ev.ResidualVoltage);
                Assert.Equal(10, service.ListSixthCycleData(meterPointId, at.AddSeconds(-1), at.AddSeconds(1)).Count);
                // The spark line is drawn from the stored cycle rows around the listed event.
                var png = service.CreateSixthCycleSparkLine(ClassificationStandardType.NRS048_2007, ev, SixthCycleSparkLineCategory.Vrms);
                // The spark line comes back as PNG bytes, recognised by its four-byte signature.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));

                // The deletion is keyed by the point, the event's start timestamp and its monitor
                // id.
                service.DeleteSelectedEvent(meterPointId, ev.StartTimestampUtc.Value, ev.MonitorId);
                // After the deletion, the same window lists no events.
                Assert.Empty(service.ListEvents(ClassificationStandardType.NRS048_2007, meterPointId, at.AddHours(-1), at.AddHours(1), false));
            });
        }

        [Fact]
        public void ListedDipsAreClassifiedUnderTheStandardPassed()
        {
            var meterPointId = NewConfiguredPoint("SRV-EVT-2", "Srv Classes");
            // All four store times below equal ts, and the three phase minima are 161, 160 and 159
            // with a duration of 0.08.
            var ts = DuoData.ConvertTimestamp(new DateTime(2023, 5, 2, 10, 0, 0, DateTimeKind.Utc));
            var meterId = MeterOf(meterPointId);
            _fixture.Database.Execute($"INSERT INTO SEGMENTS (SEG_ID, METER_ID, METER_SEGMENT_ID, METER_POINT_ID, INSTRUMENT_CONFIG_KEY) VALUES (7102, {meterId}, 1, {meterPointId}, 'Srv Classes key')");
            // The event carries three phase minima (161, 160 and 159) and a duration of 0.08;
            // every store time equals ts.
            _fixture.Database.Execute("INSERT INTO MDATA_EVENTS (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_ID, METER_POINT_ID, SEG_ID, EVENT_TYPE_ID, MONITOR_ID, MIN1, MIN2, MIN3, DURATION, " +
                                      $"START_PRE_STORE_TIME, START_POST_STORE_TIME, STOP_PRE_STORE_TIME, STOP_POST_STORE_TIME) VALUES ({ts}, '2023-05-02 10:00:00', {meterId}, {meterPointId}, 7102, 2, 5, 161, 160, 159, 0.08, {ts}, {ts}, {ts}, {ts})");
            Run((service, _) =>
            {
                // The lowest phase, 159 V of the declared 230 V (69 %), for 80 ms: EN 50160 cell C1, NRS 048-2 window X1, as the reports class it.
                var from = new DateTime(2023, 5, 2, 9, 0, 0, DateTimeKind.Utc);
                // EN 50160 reports its class in EventClass, while NRS 048 reports it in
                // EventClassName.
                Assert.Equal("DIP_CELL_C1", service.ListEvents(ClassificationStandardType.EN50160_2010, meterPointId, from, from.AddHours(2), false).Single().EventClass);
                Assert.Equal("X1", service.ListEvents(ClassificationStandardType.NRS048_2007, meterPointId, from, from.AddHours(2), false).Single().EventClassName);
            });
        }

        [Fact]
        public void ListsToPickFromAreTheCodesDeclarations()
        {
            Run((service, _) =>
            {
                // Each picker list follows its enum's declaration order: the same names in the
                // same order.
                Assert.Equal(Enum.GetNames(typeof(CurrentSensorTypes)), service.ListCurrentSensorTypes().Select(t => t.Name));
                // Only as many groups as MonitorGroupType has names are compared, because the
                // database can also hold groups other facts add.
                Assert.Equal(Enum.GetNames(typeof(MonitorGroupType)), service.GetMonitorGroups().Select(g => g.MonitorGroupName).Take(Enum.GetNames(typeof(MonitorGroupType)).Length));
                // The dip-or-swell group holds four monitors, 5, 7, 9 and 11, one on each channel
                // from 0 to 3.
                Assert.Equal(new[] { 5, 7, 9, 11 }, service.GetMonitorsByGroup((int)MonitorGroupType.VoltageDipOrSwell).Select(m => m.MonitorId));
                Assert.Equal(new int?[] { 0, 1, 2, 3 }, service.GetMonitorsByGroup((int)MonitorGroupType.VoltageDipOrSwell).Select(m => m.Channel));
                // Both built-in transducer types are listed with the input type that matches their
                // name.
                Assert.Contains(service.GetTransducerTypes(), t => t.Name == "Current sensor" && t.InputType == HarmonicLinearization.InputTypes.CurrentSensor);
                Assert.Contains(service.GetTransducerTypes(), t => t.Name == "Current transducer" && t.InputType == HarmonicLinearization.InputTypes.CurrentTransducer);
                var config = service.ListConfig();
                // The plain FleetPassword comes back empty, and EncryptedFleetPassword must
                // decrypt successfully.
                Assert.Equal("", config.FleetPassword);
                Assert.True(StringEncryption.DecryptString(config.EncryptedFleetPassword, out var fleetPassword));
                Assert.Empty(fleetPassword);
                // The exceedance parameters come back in this order.
                Assert.Equal(new[] { "CurrentExceedance", "RocofExceedance", "AltVoltExceedance" }, service.GetExceedanceParameters().Select(p => p.ParameterName));
                // The parameter tree's Trends node has a Synchrophasor child.
                Assert.Contains(service.GetOspreyParameterTree().Children.Single(n => n.Name == "Trends").Children, n => n.Name == "Synchrophasor");
                // The trend filter graph's Trends node holds a leaf whose SqlColumnName is
                // V_RMS_1.
                Assert.Contains(service.GetTrendFilterGraph().Children.Single(n => n.Name == "Trends").Children, n => n.SqlColumnName == "V_RMS_1");
            });
        }

        [Fact]
        public void TrendsSpansAndGraphDataOfStoredTenMinuteRows()
        {
            var meterPointId = NewConfiguredPoint("SRV-TRD-1", "Srv Trends");
            var from = new DateTime(2023, 9, 1, 0, 0, 0, DateTimeKind.Utc);
            // Six rows lie at 0 to 50 minutes, and a segment starts at the first of them.
            AddTenMinuteRows(meterPointId, from, 6);
            AddSegment(meterPointId, "SRV-TRD-1", from);
            Run((service, _) =>
            {
                var samples = service.ListTenMinuteTrendData(meterPointId, from, from.AddHours(1), "V_RMS_1");
                // The hour from from covers all six rows.
                Assert.Equal(6, samples.Count);
                // The available spans are asked for over a day on each side of the rows.
                Assert.NotEmpty(service.GetTrendDataAvailableSpans(meterPointId, from.AddDays(-1), from.AddDays(1)));
                var range = service.GetDataDateRange(DataSource.Osprey, meterPointId);
                // The stored range starts at from, where both the first row and the segment lie.
                Assert.Equal(from, range.StartUtc);
                Assert.Equal("SRV-TRD-1", service.ListSegments(DataSource.Osprey, meterPointId).Single().MeterSerialNumber);

                // The leaf names the table and column directly, so the graph reads V_RMS_1 of the
                // ten-minute table.
                var leaf = new GraphNode { Name = "V1 RMS", SqlTableName = "MDATA_10M", SqlColumnName = "V_RMS_1", DataSource = MonitorDataStructureType.Summary };
                var graph = service.GetGraphData(service.GetMeterId(meterPointId), meterPointId, leaf, new DateRange(from, from.AddHours(1)), TrendPeriod.Ten_Minute, 600000, 0);
                // The graph returns the six voltages, 230 to 235, in time order.
                Assert.Equal(new double[] { 230, 231, 232, 233, 234, 235 }, graph.Content.Select(p => p.Value));
                // The latest row lies 50 minutes after from, at the sixth row.
                Assert.Equal(from.AddMinutes(50), service.GetMaxAvailableGraphDate(new[] { "MDATA_10M" }, meterPointId));
            });
        }

        [Fact]
        public void StoredDataIsExportedAsTextPqdifComtradeAndDbTransfer()
        {
            var meterPointId = NewConfiguredPoint("SRV-EXP-1", "Srv Export");
            var at = new DateTime(2023, 10, 1, 10, 0, 0, DateTimeKind.Utc);
            AddSegment(meterPointId, "SRV-EXP-1", at);
            AddTenMinuteRows(meterPointId, at, 3);
            // Five cycle rows 20 ms apart, with V_RMS_1 from 229 to 233 and P_TOTAL 1000. The
            // COMTRADE configuration must name both columns.
            for (var i = 0; i < 5; i++)
            {
                var cycleAt = at.AddMilliseconds(20 * i);
                _fixture.Database.Execute("INSERT INTO MDATA_CYCLE (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_ID, METER_POINT_ID, FREQ, V_RMS_1, P_TOTAL) " +
                                          $"VALUES ({DuoData.ConvertTimestamp(cycleAt)}, '{cycleAt:yyyy-MM-dd HH:mm:ss.fff}', {MeterOf(meterPointId)}, {meterPointId}, 50.02, {229 + i}, 1000)");
            }
            var txt = TempFile(".csv");
            var pqd = TempFile(".pqd");
            var zip = TempFile(".zip");
            var db = TempFile(".dbt");
            Run((service, tasks) =>
            {
                // The first flag is false here and true in the XML fact.
                service.ExportMeterPointDataToTxt(txt, meterPointId, false, false, "ui");
                service.ExportMeterPointDataToPQDif(pqd, meterPointId, "ui");
                service.ExportMeterPointDataByRangeToComtrade(zip, meterPointId, at.AddHours(-1), at.AddHours(1), "ui");
                service.ExportMeterPointDataToDbTransfer(db, meterPointId, "ui", false);
                // Each export runs as a task whose description contains its file's name, so the
                // four tasks are awaited in turn. The order in which they end doesn't matter,
                // because the watcher keeps every ended task.
                foreach (var file in new[] { txt, pqd, zip, db })
                    Assert.Equal(TaskStatus.Completed, tasks.Ended(Path.GetFileName(file)));
            });

            // Despite its .csv name, the text export is a zip archive, and one entry must contain
            // "230", the first row's voltage.
            using (var archive = System.IO.Compression.ZipFile.OpenRead(txt))
                Assert.Contains(archive.Entries, e => new StreamReader(e.Open()).ReadToEnd().Contains("230"));
            // The PQDIF file decodes to a single record carrying the point's name.
            Assert.Equal("Srv Export", global::PQDif.Codec.PQDifCodec.Decode(pqd).Single().MeterPointName);
            // The COMTRADE archive nests cycles.zip, whose single .cfg entry names the cycle
            // columns.
            using (var archive = System.IO.Compression.ZipFile.OpenRead(zip))
            using (var cycles = new System.IO.Compression.ZipArchive(archive.GetEntry("cycles.zip").Open()))
            {
                var cfg = new StreamReader(cycles.Entries.Single(e => e.Name.EndsWith(".cfg")).Open()).ReadToEnd();
                Assert.Contains("V_RMS_1", cfg);
                Assert.Contains("P_TOTAL", cfg);
            }
            // The DbTransfer file only has to be non-empty here.
            Assert.True(new FileInfo(db).Length > 0);
            foreach (var file in new[] { txt, pqd, zip, db })
                File.Delete(file);
        }

        [Fact]
        public void XmlTextCellsAndMediumRatePhasorsAreExported()
        {
            var meterPointId = NewConfiguredPoint("SRV-EXP-2", "Srv Export 2");
            var at = new DateTime(2023, 10, 3, 10, 0, 0, DateTimeKind.Utc);
            AddSegment(meterPointId, "SRV-EXP-2", at);
            AddTenMinuteRows(meterPointId, at, 1);
            // One medium-rate row, whose phasors the COMTRADE export takes from this table.
            _fixture.Database.Execute("INSERT INTO MDATA_OP_M (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_ID, METER_POINT_ID, V_RMS_1) " +
                                      $"VALUES ({DuoData.ConvertTimestamp(at)}, '{at:yyyy-MM-dd HH:mm:ss}', {MeterOf(meterPointId)}, {meterPointId}, 230.5)");
            var xml = TempFile(".zip");
            var zip = TempFile(".zip");
            Run((service, tasks) =>
            {
                // The first flag set to true gives an archive with one XML entry per table, named
                // after the table.
                service.ExportMeterPointDataToTxt(xml, meterPointId, true, false, "ui");
                service.ExportMeterPointDataByRangeToComtrade(zip, meterPointId, at.AddHours(-1), at.AddHours(1), "ui");
                foreach (var file in new[] { xml, zip })
                    Assert.Equal(TaskStatus.Completed, tasks.Ended(Path.GetFileName(file)));
            });

            // The ten-minute rows' IEC flag is text ('F'), so its cell is a String.
            using (var archive = System.IO.Compression.ZipFile.OpenRead(xml))
                Assert.Contains(@"<Data ss:Type=""String"">F</Data>", new StreamReader(archive.Entries.Single(e => e.Name.EndsWith("_MDATA_10M.xml")).Open()).ReadToEnd());
            // The medium-rate phasors come from their own table.
            using (var archive = System.IO.Compression.ZipFile.OpenRead(zip))
                Assert.Equal(new[] { "osc_phasors_med.zip" }, archive.Entries.Select(e => e.Name).Where(n => n.StartsWith("osc_")));
            // Both archives are deleted once they have been read.
            File.Delete(xml);
            File.Delete(zip);
        }

        /// <summary>
        /// The fact runs twice, once with each extension. Each run has its own serial number and
        /// point name, so the two runs don't meet in the shared database.
        /// </summary>
        [Theory]
        [InlineData(".dbt", "SRV-DBT-1", "Srv DbTransfer")]
        [InlineData(".dbt.gz", "SRV-DBT-2", "Srv DbTransfer gz")]
        public void ADbTransferFileBringsADeletedPointsTrendsAndEventBack(string extension, string serial, string name)
        {
            var meterPointId = NewConfiguredPoint(serial, name);
            var at = new DateTime(2023, 10, 2, 10, 0, 0, DateTimeKind.Utc);
            AddSegment(meterPointId, serial, at);
            AddTenMinuteRows(meterPointId, at, 3);
            // The event times below all equal ts.
            var ts = DuoData.ConvertTimestamp(at);
            // INSERT … SELECT takes the meter, point and segment ids from the segment AddSegment
            // wrote, one event per segment of the point.
            _fixture.Database.Execute("INSERT INTO MDATA_EVENTS (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_ID, METER_POINT_ID, SEG_ID, EVENT_TYPE_ID, MONITOR_ID, START_TIMESTAMP_UTC, MIN1, DURATION, " +
                                      "START_PRE_STORE_TIME, START_POST_STORE_TIME, STOP_PRE_STORE_TIME, STOP_POST_STORE_TIME) " +
                                      $"SELECT {ts}, '{at:yyyy-MM-dd HH:mm:ss}', METER_ID, METER_POINT_ID, SEG_ID, 1, 4, {ts}, 180.5, 0.2, {ts}, {ts}, {ts}, {ts} FROM SEGMENTS WHERE METER_POINT_ID = {meterPointId}");
            // A log entry written at the same moment, with the serial number as its logger.
            _fixture.Database.Execute($"INSERT INTO LOG_ENTRIES (DATE_LOGGED, LOG_MESSAGE, LOG_LEVEL, LOGGER) VALUES ('{at:yyyy-MM-dd HH:mm:ss}', 'log of {serial}', 'Info', '{serial}')");
            // The extension passed by the theory decides the file's name.
            var file = TempFile(extension);
            Run((service, tasks) =>
            {
                // The export finishes before the delete, because it is awaited on its own
                // description.
                service.ExportMeterPointDataToDbTransfer(file, meterPointId, "ui", false);
                Assert.Equal(TaskStatus.Completed, tasks.Ended("Exporting DB to " + Path.GetFileName(file)));
                // Deleting everything runs as a task. The point's absence from GetMeterPoints is
                // polled for up to 30 s.
                service.DeleteEverythingForSingleMeterPoint(DataSource.Osprey, meterPointId);
                Assert.True(SpinWait.SpinUntil(() => service.GetMeterPoints().All(p => p.Name != name), 30000));

                // The import must complete before anything is read back.
                service.ImportMeterPointDataFromDbTransfer(file, "ui");
                Assert.Equal(TaskStatus.Completed, tasks.Ended("Importing from " + Path.GetFileName(file)));
                // The import recreates the point, which is found again by name.
                var imported = service.GetMeterPoints().Single(p => p.Name == name).Id;
                // The three voltages AddTenMinuteRows wrote, 230, 231 and 232, come back on the
                // imported point.
                Assert.Equal(new decimal?[] { 230, 231, 232 }, service.ListTenMinuteTrendData(imported, at, at.AddHours(1), "V_RMS_1").Select(t => t.Data[0]));
                // The event's residual voltage comes back with it.
                Assert.Equal(180.5, service.ListEvents(ClassificationStandardType.NRS048_2007, imported, at.AddHours(-1), at.AddHours(1), false).Single().ResidualVoltage);
                // The meter's log entries, the file's last table, are added beside the ones kept.
                Assert.Equal(2, service.GetLogEntries(100, 0, at.AddHours(-1), at.AddHours(1)).Count(e => e.LogMessage == "log of " + serial));
            });
            // The transfer file is deleted once the import has been checked.
            File.Delete(file);
        }

        /// <summary>Another server's database: its provider names another connection string.</summary>
        private sealed class LinkedDatabase : FbOspreySqlProvider, Osprey.Common.Interfaces.Providers.IOspreySqlProvider
        {
            /// <summary>
            /// Because the class lists IOspreySqlProvider again, calls made through the interface
            /// reach this hiding DbName rather than the base one.
            /// </summary>
            public new string DbName => "OspreyLinkedDb";
        }

        [Fact]
        public void AnotherServersDatabaseImportsThisServersRowsThroughTheDatabaseLinkOnce()
        {
            // The point gets a segment, three trend rows and, below, one event.
            var meterPointId = NewConfiguredPoint("SRV-LNK-1", "Srv Link");
            var at = new DateTime(2023, 10, 3, 10, 0, 0, DateTimeKind.Utc);
            AddSegment(meterPointId, "SRV-LNK-1", at);
            AddTenMinuteRows(meterPointId, at, 3);
            var ts = DuoData.ConvertTimestamp(at);
            // One event per segment, as in the DbTransfer fact.
            _fixture.Database.Execute("INSERT INTO MDATA_EVENTS (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_ID, METER_POINT_ID, SEG_ID, EVENT_TYPE_ID, MONITOR_ID, START_TIMESTAMP_UTC, MIN1, DURATION, " +
                                      "START_PRE_STORE_TIME, START_POST_STORE_TIME, STOP_PRE_STORE_TIME, STOP_POST_STORE_TIME) " +
                                      $"SELECT {ts}, '{at:yyyy-MM-dd HH:mm:ss}', METER_ID, METER_POINT_ID, SEG_ID, 1, 4, {ts}, 180.5, 0.2, {ts}, {ts}, {ts}, {ts} FROM SEGMENTS WHERE METER_POINT_ID = {meterPointId}");
            // A saved template (a configuration of no meter point) and a detached point (no meter) come along.
            Configs().InsertMeteringConfig(new MeteringConfigExt { InstrumentConfigKey = "Srv Link template" }, null,
                new MeteringTemplates { TemplateName = "Srv Link T", TemplateDescription = "t", TemplateType = MeteringTemplateTypeEnum.ImpedoDuoVectoII });
            // A point with no MeterId: the detached point the import must also bring.
            new MeterPointsDal { SqlProvider = Sql }.CreateMeterPoint(new MeterPoint { Name = "Srv Link detached", Description = "d", TopologyId = 1, VoltageLevel = 400, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 });
            // A second fresh Firebird database that receives the import and is disposed when the
            // block ends.
            using (var other = new Osprey.Tests.Dal.FirebirdFixture())
            {
                // This server keeps its database; the importing DAL writes the other one.
                Environment.SetEnvironmentVariable(Osprey.Common.DataAccess.Constants.OspreyLightDbName, _fixture.Database.ConnectionString);
                Environment.SetEnvironmentVariable("OspreyLinkedDb", other.ConnectionString);
                var linked = new LinkedDatabase();
                // The importer writes through the provider that names the other database.
                var importer = new MeterPointsDal { SqlProvider = linked };
                // The non-public ConfigDal is set by reflection, so the importer's configuration
                // reads and writes go to the other database too.
                typeof(MeterPointsDal).GetProperty("ConfigDal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(importer, new OspreyConfigDal { SqlProvider = linked });
                // The database link service is reached on the meter ports, not on the client
                // ports.
                using (var session = Osprey.Tests.Common.RpcServer.Connect(ServerHostFixture.Host, 27033, 27034, new Osprey.Tests.Common.ClientCallback(), 10))
                {
                    // The proxy reads from this server's database, which the importer copies from.
                    var link = SecureProxyFactory<IOspreyDatabaseLinkService>.Create(session);
                    // The second import starts past the high waters the first stored: no row comes twice.
                    for (var import = 0; import < 2; import++)
                    {
                        // Each import gets a new DbLinkStream over the link, disposed after it.
                        using (var stream = new Osprey.Common.ServerGateway.OspreyServerGateway.DbLinkStream(link))
                            importer.ImportDataFromDBLink(link, stream, ServerHostFixture.Host, null, null);
                        // Each import brings every table: the event's follows the trends' in the last piece the link hands out.
                        Assert.Equal(180.5, new MeterPointEventDal { SqlProvider = linked }.ListEvents(ClassificationStandardType.NRS048_2007,
                            importer.GetMeterPointIDByName("Srv Link", 0).Value, at.AddHours(-1), at.AddHours(1), false).Single().ResidualVoltage);
                    }
                }

                // The point is looked up by name in the other database, where it has its own id.
                var importedPoint = importer.GetMeterPointIDByName("Srv Link", 0).Value;
                // After both imports the three voltages appear once each. A second copy would have
                // lengthened the sequence.
                Assert.Equal(new decimal?[] { 230, 231, 232 }, new MeterPointTrendsDal { SqlProvider = linked }
                    .ListTenMinuteTrendData(importedPoint, at, at.AddHours(1), "V_RMS_1").Select(t => t.Data[0]));
                // The detached point was imported as well.
                Assert.NotNull(importer.GetMeterPointIDByName("Srv Link detached", 0));
            }
        }

        [Fact]
        public void StoredDataIsDeletedByRangeMergedAndDeletedWithItsMeterPoint()
        {
            var first = NewConfiguredPoint("SRV-DEL-1", "Srv Delete A");
            var second = NewConfiguredPoint("SRV-DEL-2", "Srv Delete B");
            var from = new DateTime(2023, 11, 1, 0, 0, 0, DateTimeKind.Utc);
            // Only the first point gets rows: six of them, at 0 to 50 minutes.
            AddTenMinuteRows(first, from, 6);
            Run((service, tasks) =>
            {
                // Deleting 0 to 25 minutes removes the rows at 0, 10 and 20 and leaves the three
                // at 30, 40 and 50.
                service.DeleteDataForSingleMeterPointForDateRange(DataSource.Osprey, first, from, from.AddMinutes(25));
                Assert.Equal(TaskStatus.Completed, tasks.Ended("Deleting Osprey data Srv Delete A"));
                Assert.Equal(3, service.ListTenMinuteTrendData(first, from, from.AddHours(1), "V_RMS_1").Count);

                // The merge runs as a task; once it is done, the second point, which had no rows,
                // lists three.
                service.MergeMeterPointData(first, second);
                Assert.Equal(TaskStatus.Completed, tasks.Ended("Merging Meter Point Data"));
                Assert.Equal(3, service.ListTenMinuteTrendData(second, from, from.AddHours(1), "V_RMS_1").Count);

                service.DeleteEverythingForSingleMeterPoint(DataSource.Osprey, first);
                // This description has an opening parenthesis after "Deleting Osprey data", which
                // the range delete's description above lacks, so Ended waits for this task and not
                // the earlier one.
                Assert.Equal(TaskStatus.Completed, tasks.Ended("Deleting Osprey data ("));
                // Deleting everything removes the point itself, not only its data.
                Assert.DoesNotContain(service.GetMeterPoints(), p => p.Id == first);
            });
        }

        [Fact]
        public void VectoGraphConfigurationsAreReadAndAnOfflineMeterHasNoClockLag()
        {
            // The point has a meter but no metering configuration, so the Vecto configuration is
            // the only one it has.
            var meterPointId = NewPoint("SRV-VEC-1", "Srv Vecto");
            // A Vecto configuration stored directly, with its second argument null.
            Configs().InsertMeteringConfig(new VectoConfiguration { InstrumentConfigKey = "SRV-VKEY", MeterPointId = meterPointId, IsVecto = true, DeclaredVoltage = 230, VTRatio = 1 }, null);
            Run((service, _) =>
            {
                var config = service.GetVectoGraphConfiguration(meterPointId);
                Assert.Equal("SRV-VKEY", config.InstrumentConfigKey);
                // The graph configuration also reports the serial number of the point's meter.
                Assert.Equal("SRV-VEC-1", config.MeterSerialNumber);
                // Read again by its MeteringConfigId, it carries the same key.
                Assert.Equal("SRV-VKEY", service.GetVectoGraphConfigurationFromMeteringConfigId(config.MeteringConfigId).InstrumentConfigKey);

                // The point's meter was written by the DAL and never signed in, so asking for its
                // clock lag throws.
                Assert.ThrowsAny<Exception>(() => service.GetLegacyInstrumentTimeLag(service.GetMeterPointMeter(meterPointId)));
            });
        }

        /// <summary>A stand-in modern meter known to the server and signed in on its meter ports.</summary>
        private static OspreyMeter.StandInOspreyMeter OnlineMeter(IElveTecService service, string serial, out Meter meter)
        {
            // The caller owns the returned meter and disposes it.
            var standIn = new OspreyMeter.StandInOspreyMeter(serial, System.Text.Encoding.UTF8.GetBytes("pass key of meter " + serial + " .."));
            // The meter is registered from its meter file before it signs in.
            service.AddMeterFromMeterFile(standIn.CreateMeterFile(), 1);
            standIn.Connect(ServerHostFixture.Host, 27033, 27034);
            // Sign-in completes on the server's side, so the serial number is polled in the online
            // list for up to 10 s.
            Assert.True(SpinWait.SpinUntil(() => service.GetAllOnlineMeterClientSerialNumbers().Contains(serial), 10000));
            // The Meter is read again after sign-in, and the caller receives it through the out
            // parameter.
            meter = service.GetMeterWithSerialNumber(serial);
            return standIn;
        }

        [Fact]
        public void MeterPointsAreCreatedOnTheMeterConfiguredAndRenamed()
        {
            Run((service, _) =>
            {
                using (var standIn = OnlineMeter(service, "Nod000000081", out var meter))
                {
                    var point = new MeterPoint { Name = "Srv Feeder 1", Description = "feeder", TopologyId = 1, VoltageLevel = 400, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 };
                    var config = new MeteringConfigExt { InstrumentConfigKey = "SRV-MP-KEY", DeclaredVoltage = 230, VtRatios = new[] { 1f, 1f, 1f, 1f }, CtRatios = new[] { 1f, 1f, 1f, 1f },
                                                         CurrentSensorTypes = Enumerable.Repeat(CurrentSensorTypes.CurrentTransducer, 4).ToArray() };

                    // The last argument is 0 for the first point, the same value
                    // GetMeterPointIndex reports for it below.
                    var id = service.CreateMeterPoint(meter, point, config, 0);
                    // Creating the same point again returns -1 instead of a second id.
                    Assert.Equal(-1, service.CreateMeterPoint(meter, point, config, 0));
                    point = service.GetMeterPoint(id);
                    Assert.Equal(meter.Id, point.MeterId);
                    Assert.True(service.MeterPointWithNameExists("Srv Feeder 1", 1));
                    Assert.Equal(0, service.GetMeterPointIndex(meter, point));
                    // GetConnectedMeterMeterPoints maps the meter's point names to flags, and the
                    // flag for this point is true.
                    Assert.True(service.GetConnectedMeterMeterPoints(meter.Id)["Srv Feeder 1"]);

                    point.Description = "feeder 1, north";
                    // The update is sent with no monitors.
                    service.UpdateMeterPointConfig(meter, point, config, new MeterMonitor[0]);
                    Assert.Equal("feeder 1, north", service.GetMeterPoint(id).Description);
                    // The update reached the signed-in meter: its first configuration carries the
                    // new description.
                    Assert.Equal("feeder 1, north", standIn.MeterConfigs[0].Description);

                    service.RenameMeterpoint(meter, "Srv Feeder 1", "Srv Feeder 1N");
                    // After the rename the meter lists only the new name.
                    Assert.Equal(new[] { "Srv Feeder 1N" }, service.GetConnectedMeterMeterPoints(meter.Id).Keys);

                    // The second point needs another key; it is created at index 1.
                    config.InstrumentConfigKey = "SRV-MP-KEY2";
                    service.CreateMeterPoint(meter, new MeterPoint { Name = "Srv Feeder 2", Description = "feeder", TopologyId = 1, VoltageLevel = 400, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 }, config, 1);
                    // Merging by name keeps the first point, so the meter then lists only that
                    // one.
                    service.MergeMeterPoints(meter, "Srv Feeder 1N", "Srv Feeder 2");
                    Assert.Equal(new[] { "Srv Feeder 1N" }, service.GetConnectedMeterMeterPoints(meter.Id).Keys);
                    // The meter is taken offline before it is disposed.
                    service.Disconnect(meter);
                }
            });
        }

        [Fact]
        public void MeterTelemetryIsDownloadedAndReadByTheTelemetryViewer()
        {
            Run((service, tasks) =>
            {
                using (var standIn = OnlineMeter(service, "Nod000000083", out var meter))
                {
                    // The telemetry download is awaited on its task description, which names the
                    // serial number.
                    service.DownloadMeterTelemetryData("ui", meter.Id);
                    Assert.Equal(TaskStatus.Completed, tasks.Ended("Telemetry download for Nod000000083"));
                    var node = new GraphNode { DataSource = MonitorDataStructureType.Telemetry, ChannelNumber = (int)TelemetryChannelIds.DigitalTempCPU };
                    // Telemetry is read back as graph data of the CPU temperature channel over the
                    // past hour. The point id passed is 0, as telemetry belongs to the meter.
                    var read = service.GetGraphData(meter.Id, 0, node, new DateRange(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow), TrendPeriod.Ten_Minute, 0, 0);
                    // The stored timestamp and value pairs equal the meter's own telemetry, in
                    // order.
                    Assert.Equal(standIn.Telemetry.Select(t => Tuple.Create(t.Timestamp, t.Value)), read.Content.Select(p => Tuple.Create(p.TimestampUTC, p.Value)));
                    // The telemetry high-water mark equals the number of samples the meter held.
                    Assert.Equal(standIn.Telemetry.Count, service.GetMeter(meter.Id).HighwaterMarks.TelemetryHighwater);
                    service.Disconnect(meter);
                }
            });
        }

        [Fact]
        public void AMeterConnectsOnTheServersBroadcastAndAcceptsItsAvailabilityConnection()
        {
            Run((service, _) =>
            {
                using (var standIn = new OspreyMeter.StandInOspreyMeter("Nod000000084", System.Text.Encoding.UTF8.GetBytes("pass key of meter Nod000000084 ..")))
                using (standIn.ListenForServers("127.255.255.255"))
                {
                    // Here the meter is registered but does not connect by itself.
                    var meter = service.AddMeterFromMeterFile(standIn.CreateMeterFile(), 1);
                    // The meter accepts server connections on port 27035.
                    standIn.AcceptServers(ServerHostFixture.Host, 27035);
                    // Discovery broadcasts on the same address the meter listens on.
                    service.SetEnvironmentVariable("Osprey.MeterDiscoveryBroadcastAddress", "127.255.255.255");
                    service.DiscoverMeters(Osprey.Common.DataContracts.Constants.ServerGatewayTypes.MainServer);
                    // The meter answers the broadcast and comes online.
                    Assert.True(SpinWait.SpinUntil(() => service.GetAllOnlineMeterClientSerialNumbers().Contains("Nod000000084"), 10000));

                    service.Disconnect(meter);
                    // Disconnect takes the meter offline before the second route is tried.
                    Assert.True(SpinWait.SpinUntil(() => !service.GetAllOnlineMeterClientSerialNumbers().Contains("Nod000000084"), 10000));
                    // SendAvailability reaches the port the meter accepts on, and brings it online
                    // again.
                    service.SendAvailability(ServerHostFixture.Host, true, Osprey.Common.DataContracts.Constants.ServerGatewayTypes.MainServer, 27035);
                    Assert.True(SpinWait.SpinUntil(() => service.GetAllOnlineMeterClientSerialNumbers().Contains("Nod000000084"), 10000));
                    service.Disconnect(meter);
                }
            });
        }

        [Fact]
        public void ARunningTaskIsListedAndCancelled()
        {
            Run((service, tasks) =>
            {
                using (var standIn = OnlineMeter(service, "Nod000000082", out var meter))
                {
                    // The firmware command runs as a task on the signed-in meter.
                    service.PerformOpkgCommand("ui", meter.Id, "/tmp/firmware.upd", "upgrade", "storer", "secret");
                    TaskInfo task = null;
                    // The wait needs both: the task listed for this serial number, and a status
                    // reported by the meter.
                    Assert.True(SpinWait.SpinUntil(() => (task = service.ListTasks().FirstOrDefault(t => t.MeterSerialNumber == "Nod000000082")) != null && standIn.OpkgStatus != null, 10000));
                    // The listed task's type is FirmwareUpdate.
                    Assert.Equal(TaskType.FirmwareUpdate, task.TaskType);

                    // The first cancel answers true and ends the task as Cancelled. The task then
                    // leaves the list and the meter's status is cleared.
                    Assert.True(service.CancelTask(task.Id));
                    Assert.Equal(TaskStatus.Cancelled, tasks.Ended("Firmware update for Nod000000082"));
                    Assert.DoesNotContain(service.ListTasks(), t => t.Id == task.Id);
                    Assert.Null(standIn.OpkgStatus);
                    // The task is gone, so a second cancel answers false.
                    Assert.False(service.CancelTask(task.Id));
                    service.Disconnect(meter);
                }
            });
        }
    }
}
