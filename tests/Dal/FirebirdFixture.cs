using System;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using Osprey.Common.DataAccess;
using Xunit;

namespace Osprey.Tests.Dal
{
    /// <summary>
    /// A fresh Firebird database built from the shipped schema (Osprey.Common.DataAccess/db/OspreyLightDb.sql).
    /// The server, user and password come from the environment variable OspreyLightDb (a Firebird
    /// connection string, set by .ci/run); the database file is a new one under the temp folder, and
    /// while the tests run the variable points DbHelper at it.
    /// </summary>
    public sealed class FirebirdFixture : IDisposable
    {
        private readonly string _original;

        public string ConnectionString { get; }

        public FirebirdFixture()
        {
            Osprey.Tests.Common.TestLogging.Ensure();
            _original = Environment.GetEnvironmentVariable(Constants.OspreyLightDbName);
            if (string.IsNullOrEmpty(_original))
                throw new InvalidOperationException("Set OspreyLightDb to a Firebird connection string (see README).");
            var builder = new FbConnectionStringBuilder(_original)
            {
                Database = Path.Combine(Path.GetTempPath(), "osprey-dal-" + Guid.NewGuid().ToString("N") + ".fdb"),
                Charset = "UTF8",
                Pooling = false
            };
            ConnectionString = builder.ToString();
            FbConnection.CreateDatabase(ConnectionString, 16384, true, false);
            var script = new FbScript(File.ReadAllText(FindSchema()));
            script.Parse();
            using (var connection = new FbConnection(ConnectionString))
            {
                connection.Open();
                var batch = new FbBatchExecution(connection);
                batch.AppendSqlStatements(script);
                batch.Execute();
            }
            Environment.SetEnvironmentVariable(Constants.OspreyLightDbName, ConnectionString);
        }

        // Looked for above the test binaries, then above this source file (binaries built with an
        // artifacts path lie outside the tree).
        private static string FindSchema([System.Runtime.CompilerServices.CallerFilePath] string sourceFile = "")
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(sourceFile) })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var path = Path.Combine(dir.FullName, "Osprey.Common.DataAccess", "db", "OspreyLightDb.sql");
                    if (File.Exists(path))
                        return path;
                }
            }
            throw new FileNotFoundException("Osprey.Common.DataAccess/db/OspreyLightDb.sql");
        }

        public void Execute(string sql)
        {
            using (var connection = new FbConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new FbCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(Constants.OspreyLightDbName, _original);
            FbConnection.DropDatabase(ConnectionString);
        }
    }

    [CollectionDefinition("Firebird")]
    public class FirebirdCollection : ICollectionFixture<FirebirdFixture>
    {
    }
}
