using System;
using System.IO;
using System.Linq;
using MeterDbAccess;
using Osprey.Common.DataContracts;
using Xunit;
using Constants = Osprey.Common.Constants;

namespace Osprey.Tests.MeterDb
{
    /// <summary>
    /// The meter databases of one test: the shipped empty templates copied into a folder of its own.
    /// DbAccess is static, so these tests run one after the other.
    /// </summary>
    [Collection("MeterDb")]
    public class MeterDbTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "meterdb-" + Guid.NewGuid().ToString("N"));

        public MeterDbTests()
        {
            // DbAccess takes its logger when first used; the host sets the log factory before that.
            if (Osprey.Common.OspreyLogManager.GetLogger<Osprey.Common.OspreyCommonLogs>(false) == null)
                Osprey.Common.OspreyLogManager.SetLogFactory(new SilentLogFactory());
            Directory.CreateDirectory(_folder);
            DbAccess.MetaStoreDbFilename = Path.Combine(_folder, "metastore.db");
            DbAccess.DataStoreDbFilename = Path.Combine(_folder, "datastore.db");
            File.Copy(Constants.MetaStoreDbRestoreFilename, DbAccess.MetaStoreDbFilename);
            DbAccess.RestoreEmptyDatabase(MeterDatabases.Data);
        }

        public void Dispose()
        {
            DbAccess.MetaStoreDbFilename = null;
            DbAccess.DataStoreDbFilename = null;
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        private static int NewMeterPoint(string name)
        {
            return DbAccess.CreateMeterPoint(new MeterPoint { Name = name, Description = "test", TopologyId = 1, VoltageLevel = 230 });
        }

        private static void StoreSegments(int meterPointId, params long[] starts)
        {
            var n = starts.Length;
            DbAccess.Insert_Segments(n, new string[n], Enumerable.Repeat(true, n).ToArray(), Enumerable.Range(1, n).ToArray(),
                Enumerable.Repeat(meterPointId, n).ToArray(), new int[n], starts, new long?[n], new int[n],
                Enumerable.Repeat("cfg", n).ToArray(), Enumerable.Repeat("decoders", n).ToArray());
        }

        [Fact]
        public void MeterPointIsCreatedOnceAndFoundByName()
        {
            var id = NewMeterPoint("Substation A");

            Assert.Equal(id, DbAccess.GetMeterPointId("Substation A"));
            Assert.Equal("Substation A", DbAccess.GetMeterPointName(id));
            Assert.Throws<Exception>(() => NewMeterPoint("Substation A"));
        }

        [Fact]
        public void SegmentsAreReadBackAndALaterSegmentClosesTheOpenOne()
        {
            var id = NewMeterPoint("Feeder 1");
            StoreSegments(id, 1000, 2000);
            // A reload of stored rows adds nothing.
            StoreSegments(id, 1000, 2000);

            Assert.Equal(new[] { 1, 2 }, DbAccess.GetAllSegments().OrderBy(x => x).ToArray());
            var segments = DbAccess.LoadSegmentsData(new[] { 1 });
            Assert.Equal(1, segments.SegmentID[0]);
            Assert.Equal(DuoData.ConvertTimestamp(2000), segments.SegmentEndTimestamp[0]);
        }

        [Fact]
        public void TrendsAreKeptByDateRangeAndRestoreEmptiesTheDataStore()
        {
            var id = NewMeterPoint("Feeder 2");
            StoreSegments(id, 1000);
            var blob = new byte[0];
            var t0 = DuoData.ConvertTimestamp(new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            var stamps = new[] { t0, t0 + 600_000_000L, t0 + 1_200_000_000L };
            DbAccess.Insert_Trends(3, new string[3], new[] { true, true, true }, new[] { 1, 2, 3 }, new[] { id, id, id }, new[] { 1, 1, 1 }, new int[3],
                stamps, Enumerable.Repeat(DbAccess.TenMinTrendPeriod, 3).ToArray(), new int[3], new int[3],
                new[] { blob, blob, blob }, new[] { blob, blob, blob }, new[] { blob, blob, blob }, new[] { blob, blob, blob }, new[] { blob, blob, blob }, new[] { blob, blob, blob },
                DbAccess.GetConnection(MeterDatabases.Data).OpenAnd(), p => true, null);
            Assert.Equal(t0, DbAccess.GetOldestTrendPointDate());

            // Only the first trend lies before the range that is deleted.
            DbAccess.DeleteDataForSingleMeterPointForDateRange(id, stamps[1], stamps[2]);
            Assert.Equal(t0, DbAccess.GetOldestTrendPointDate());
            DbAccess.DeleteDataForSingleMeterPointForDateRange(id, t0, t0);
            Assert.Throws<DatabaseEmptyException>(() => DbAccess.GetOldestTrendPointDate());

            DbAccess.RestoreEmptyDatabase(MeterDatabases.Data);
            Assert.Empty(DbAccess.GetAllSegments());
        }
    }

    internal class SilentLogFactory : Osprey.Common.IOspreyLogFactory
    {
        public Osprey.Common.IOspreyLogger<T> CreateLogger<T>(Osprey.Common.OspreyLogNamespaces logNamespace, object state) where T : struct => new Logger<T>();

        private class Logger<T> : Osprey.Common.IOspreyLogger<T> where T : struct
        {
            public Osprey.Common.OspreyLogNamespaces LogNamespace => default;
            public string Username { get; set; }
            public string OspreyUser { get; set; }
            public void Trace(string formatString, params object[] parameters) { }
            public void Trace(T code, string formatString, params object[] parameters) { }
            public void DebugEnglish(string formatString, params object[] parameters) { }
            public void DebugEnglishR(string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Debug(T code, string formatString, params object[] parameters) { }
            public void DebugR(T code, string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Info(T code, string formatString, params object[] parameters) { }
            public void InfoR(T code, string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Warn(T code, string formatString, Exception ex, params object[] parameters) { }
            public void WarnR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Error(T code, string formatString, Exception ex, params object[] parameters) { }
            public void ErrorR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Critical(T code, string formatString, Exception ex, params object[] parameters) { }
        }
    }

    internal static class ConnectionExtensions
    {
        public static System.Data.IDbConnection OpenAnd(this System.Data.IDbConnection connection)
        {
            connection.Open();
            return connection;
        }
    }
}
