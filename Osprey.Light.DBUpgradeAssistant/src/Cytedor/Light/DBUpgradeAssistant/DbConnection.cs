using System;
using System.Configuration;
using FirebirdSql.Data.FirebirdClient;
using Osprey.Light.DBUpgradeAssistant.Resources;

namespace Osprey.Light.DBUpgradeAssistant
{
    /// <summary>
    /// The connection to the server database "OspreyLightDb" (Firebird): its connection string comes
    /// from the program's connectionStrings section or, when that has no entry, from the environment
    /// variable of the same name, as the server reads it.
    /// </summary>
    static class DbConnection
    {
        public const string DbName = "OspreyLightDb";

        internal static string ConnectionString { get; set; }

        public static void Init()
        {
            var settings = ConfigurationManager.ConnectionStrings[DbName];
            var connectionString = settings != null ? settings.ConnectionString : Environment.GetEnvironmentVariable(DbName);
            if (string.IsNullOrEmpty(connectionString))
                throw new Exception(ApplicationStrings.DbConnection_NoConnSpecified);
            ConnectionString = connectionString;
        }

        /// <summary>
        /// A new connection, not yet open; the caller opens and disposes it.
        /// </summary>
        public static FbConnection GetConnectionFromConfiguration()
        {
            if (ConnectionString == null)
                throw new InvalidOperationException(ApplicationStrings.DbConnection_ClassNotInitialized);
            return new FbConnection(ConnectionString);
        }

        public static void TestConnection()
        {
            try
            {
                using (var connection = GetConnectionFromConfiguration())
                    connection.Open();
            }
            catch (Exception ex)
            {
                throw new Exception(ApplicationStrings.DbConnection_ErrorConnecting + ex.Message, ex);
            }
        }

        /// <summary>
        /// The highest version recorded in DATABASE_VERSION (null when none is), read as the server does.
        /// </summary>
        public static string GetDbVersion()
        {
            using (var connection = GetConnectionFromConfiguration())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT FIRST 1 VERSION_NUMBER FROM DATABASE_VERSION ORDER BY VERSION_NUMBER DESC";
                    return command.ExecuteScalar() as string;
                }
            }
        }

        /// <summary>
        /// Points the connection at another database file (the main window's Browse).
        /// </summary>
        public static void SetDatabase(string databaseFile)
        {
            var builder = new FbConnectionStringBuilder(ConnectionString) { Database = databaseFile };
            ConnectionString = builder.ConnectionString;
        }

        public static string GetDatabase()
        {
            return new FbConnectionStringBuilder(ConnectionString).Database;
        }
    }
}
