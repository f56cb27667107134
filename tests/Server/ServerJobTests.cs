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
    /// One test per server job (JOBS.md S2-S22), each through 028's RPC proxy against the in-process host.
    /// Meter points and stored data the jobs read are put in place through the DALs first.
    /// </summary>
    [Collection("Server")]
    public class ServerJobTests
    {
        private static readonly FbOspreySqlProvider Sql = new FbOspreySqlProvider();
        private readonly ServerHostFixture _fixture;

        public ServerJobTests(ServerHostFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>A client that keeps the task states the server reports.</summary>
        private sealed class TaskWatcher : IOspreyClientCallback
        {
            private readonly List<TaskInfo> _ended = new List<TaskInfo>();

            public void StatusChanged(ServerGatewayEvent @event) { }
            public void TaskProgressChanged(TaskInfo taskInfo) { }

            public void TaskStatusChanged(TaskInfo taskInfo)
            {
                if (taskInfo.Status == TaskStatus.Completed || taskInfo.Status == TaskStatus.Cancelled)
                    lock (_ended) _ended.Add(taskInfo);
            }

            /// <summary>The end state of the task whose description names text.</summary>
            public TaskStatus Ended(string text)
            {
                TaskInfo task = null;
                Assert.True(SpinWait.SpinUntil(() => { lock (_ended) return (task = _ended.FirstOrDefault(t => t.Description.Contains(text))) != null; }, 30000), text);
                return task.Status;
            }
        }

        private void Run(Action<IElveTecService, TaskWatcher> calls)
        {
            var watcher = new TaskWatcher();
            using (var session = _fixture.Connect(watcher))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                Assert.True(service.Subscribe(Guid.NewGuid().ToString()));
                calls(service, watcher);
            }
        }

        private static string TempFile(string extension) => Path.Combine(Path.GetTempPath(), "osprey-server-" + Guid.NewGuid().ToString("N") + extension);

        private static int NewPoint(string serial, string name)
        {
            var meterId = new MetersDal { SqlProvider = Sql }.AddIfNotExistMeterDirect(new Meter { SerialNumber = serial, Password = "pw", ServiceProviderId = 0 });
            return new MeterPointsDal { SqlProvider = Sql }.CreateMeterPoint(new MeterPoint
            {
                Name = name, Description = "d", TopologyId = 1, VoltageLevel = 400, MeterId = meterId, SupplyFrequency = SupplyFrequenciesEnum.Hertz50
            });
        }

        private void AddTenMinuteRows(int meterPointId, DateTime from, int count)
        {
            for (var i = 0; i < count; i++)
            {
                var at = from.AddMinutes(10 * i);
                _fixture.Database.Execute("INSERT INTO MDATA_10M (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID, IEC_CONF_FLAG, FREQ, V_RMS_1, V_RMS_PCT_1, V_RMS_PCT_2, V_RMS_PCT_3, S_TOTAL, P_TOTAL) " +
                                          $"VALUES ({DuoData.ConvertTimestamp(at)}, '{at:yyyy-MM-dd HH:mm:ss}', {meterPointId}, 'F', 50.01, {230 + i}, {100 + i}, 100, 100, {i}, 6)");
            }
        }

        [Fact]
        public void S2_DomainUsersSignInAndAdministratorsAreKnown()
        {
            var directory = TempFile(".txt");
            File.WriteAllLines(directory, new[] { "user alice s3cret", "user bob hunter2", "group PQUsers alice,bob", "group PQAdmins alice" });
            Environment.SetEnvironmentVariable("OSPREY_AD_USERS", directory);
            try
            {
                Run((service, _) =>
                {
                    service.SetEnvironmentVariable("Osprey.LDAPGroupName", "PQUsers");
                    service.SetEnvironmentVariable("Osprey.LDAPAdministratorGroupName", "PQAdmins");
                    UserAuthentication User(string name, string password) => new UserAuthentication
                    {
                        Domain = "northwind", DomainUserName = name, EncryptedDomainPassword = StringEncryption.EncryptString(password)
                    };

                    service.AuthenticateOspreyUser(User("bob", "hunter2"));
                    Assert.Equal("bob", service.GetUserAuthentication().DomainUserName);
                    Assert.ThrowsAny<Exception>(() => service.AuthenticateOspreyUser(User("bob", "wrong")));
                    Assert.True(service.IsOspreyUserAdministrator(User("alice", "s3cret")));
                    Assert.False(service.IsOspreyUserAdministrator(User("bob", "hunter2")));

                    service.LogoutOspreyAndMeterUsers();
                    Assert.Null(service.GetUserAuthentication().DomainUserName);
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("OSPREY_AD_USERS", null);
                File.Delete(directory);
            }
        }

        [Fact]
        public void S3_SettingsAreKeptAndTheAboutBoxNamesTheDatabaseVersion()
        {
            Run((service, _) =>
            {
                service.SetGraphDataWindow(21);
                service.SetSyncLegacyInstrumentClockOnDownload(true);
                service.SetEnvironmentVariable("Osprey.CsvSeparator", ";");
                Assert.Equal(21, service.GetGraphDataWindow());
                Assert.True(service.GetSyncLegacyInstrumentClockOnDownload());
                Assert.Equal(";", service.GetEnvironmentVariable("Osprey.CsvSeparator", ","));
                Assert.NotEmpty(service.ListCultures());
                Assert.NotNull(service.GetOspreyParameterTree());
                Assert.Equal("005.012.001", service.GetHelpDetails().DatabaseVersion);
            });
        }

        [Fact]
        public void S10_TemplatesAreSavedListedRenamedExportedDeletedAndImported()
        {
            Run((service, _) =>
            {
                var template = new MeteringTemplates { TemplateName = "Srv-T1", TemplateDescription = "feeder", TemplateType = MeteringTemplateTypeEnum.ImpedoDuoVectoII };
                service.InsertMeteringTemplate(new MeteringConfigExt { InstrumentConfigKey = "SRV-TKEY", VtRatios = new[] { 1f, 1f, 1f, 1f } }, new List<MeterMonitor> { new MeterMonitor { MonitorId = 31 } }, template);
                var saved = service.GetAllMeteringTemplates().Single(t => t.TemplateName == "Srv-T1");
                service.SaveToTemplate(new MeteringTemplates { MeteringConfigID = saved.MeteringConfigID, TemplateName = "Srv-T1 copy", TemplateDescription = "copy", TemplateType = MeteringTemplateTypeEnum.ImpedoDuoVectoII });
                Assert.Contains(service.GetAllMeteringTemplates(), t => t.TemplateName == "Srv-T1 copy");

                saved.TemplateName = "Srv-T2";
                service.UpdateTemplateName(saved);
                var file = TempFile(".tpl");
                service.ExportMeteringTemplate("Srv-T2", file, MeteringTemplateTypeEnum.ImpedoDuoVectoII);
                service.DeleteMeteringTemplate(saved.MeteringConfigID);
                Assert.DoesNotContain(service.GetAllMeteringTemplates(), t => t.TemplateName.StartsWith("Srv-T"));

                Assert.Equal("Srv-T3", service.ImportMeteringTemplate(file, "Srv-T3"));
                File.Delete(file);
                var imported = service.GetAllMeteringTemplates().Single(t => t.TemplateName == "Srv-T3");
                Assert.Equal("SRV-TKEY", service.GetMeteringConfig(imported.MeteringConfigID).InstrumentConfigKey);
                Assert.Equal(31, service.GetMeterMonitors(imported.MeteringConfigID).Single().MonitorId);
            });
        }

        [Fact]
        public void S12_GraphTemplatesAreAddedListedAndRemoved()
        {
            Run((service, _) =>
            {
                var chart = new GraphTemplateChart { Params = new List<GraphTemplateChartParameter> { new GraphTemplateChartParameter { ParamName = "V_RMS_1", TrendPeriod = 10, TableId = 1 } } };
                var id = service.AddTemplate(new GraphTemplate { TemplateName = "Voltages", TemplateType = GraphTemplateType.Trends, Charts = new List<GraphTemplateChart> { chart } });

                var stored = service.GetTemplates(GraphTemplateType.Trends).Single(t => t.TemplateId == id);
                Assert.Equal("V_RMS_1", stored.Charts.Single().Params.Single().ParamName);
                Assert.DoesNotContain(service.GetTemplates(GraphTemplateType.Events), t => t.TemplateId == id);

                service.RemoveTemplate(id);
                Assert.DoesNotContain(service.GetTemplates(GraphTemplateType.Trends), t => t.TemplateId == id);
            });
        }

        [Fact]
        public void S18_TransducersAreAddedAndMergedByName()
        {
            Run((service, _) =>
            {
                service.AddOrUpdateTransducer("{\"TransducerTypeId\":901,\"Name\":\"CT 100/5\",\"Method\":0,\"MagPoly\":[1,0,0,0,0],\"AnglePoly\":[0,0,0,0],\"CurrentWaveOffsetMicroSecs\":3}", null);
                Assert.Equal("CT 100/5", service.GetTransducerTypes().Single(t => t.TransducerTypeId == 901).Name);

                // The same name keeps its id; a new name gets the next one.
                service.LoadTransducers("[{\"Name\":\"CT 100/5\",\"MagPoly\":[2,0,0,0,0],\"AnglePoly\":[0,0,0,0]},{\"Name\":\"CT 200/5\",\"MagPoly\":[4,0,0,0,0],\"AnglePoly\":[1,0,0,0]}]");
                var types = service.GetTransducerTypes();
                Assert.Equal(2f, types.Single(t => t.TransducerTypeId == 901).MagPoly[0]);
                Assert.Equal(902, types.Single(t => t.Name == "CT 200/5").TransducerTypeId);
            });
        }

        [Fact]
        public void S20_ElvolioSettingsAreKeptAndAnExportRequestWritesTheFiles()
        {
            var meterPointId = NewPoint("SRV-ELV-1", "Srv Elvolio");
            AddTenMinuteRows(meterPointId, new DateTime(2023, 6, 1, 10, 0, 0, DateTimeKind.Utc), 3);
            var folder = Path.Combine(Path.GetTempPath(), "osprey-server-elvolio-" + Guid.NewGuid().ToString("N"));
            Run((service, _) =>
            {
                service.SetElvolioExportPath(folder);
                service.SetElvolioExportMinutes(30);
                service.SetElvolioExportEventDelayMinutes(5);
                service.SetElvolioExportSecondary(true);
                Assert.Equal(folder, service.GetElvolioExportPath());
                Assert.Equal(30, service.GetElvolioExportMinutes());
                Assert.Equal(5, service.GetElvolioExportEventDelayMinutes());
                Assert.True(service.GetElvolioExportSecondary());
                Assert.True(service.GetElvolioExportEnabled());

                service.UpdateMeterPointElvolioExportEnabled(meterPointId, true);
                Assert.True(service.GetMeterPoint(meterPointId).ElvolioExportEnabled);
                service.ElvolioExportNew(service.GetMeterPoint(meterPointId), "ui");

                Assert.True(SpinWait.SpinUntil(() => Directory.Exists(folder) && Directory.GetFiles(folder, "Srv Elvolio_10M_*").Any(), 20000));
                service.SetElvolioExportSecondary(false);
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void S21_ReportTypesAreListedAndAReportIsRendered()
        {
            var meterPointId = NewPoint("SRV-RPT-1", "Srv Report");
            var from = new DateTime(2023, 8, 1, 0, 0, 0, DateTimeKind.Utc);
            AddTenMinuteRows(meterPointId, from, 20);
            Run((service, _) =>
            {
                var types = service.GetReportTypes();
                Assert.Contains(types, t => t.Id == 2 && t.Name == "Voltage Magnitude");

                var criteria = new ReportCriteria { MeterPoint = service.GetMeterPoint(meterPointId), ReportType = types.Single(t => t.Id == 2), DateFrom = from, DateTo = from.AddDays(7) };
                var report = service.RunReport(criteria);
                Assert.False(report.NoData);
                Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(report.PDF, 0, 4));

                criteria.DateFrom = from.AddYears(-1);
                criteria.DateTo = from.AddYears(-1).AddDays(7);
                Assert.True(service.RunReport(criteria).NoData);
            });
        }
    }
}
