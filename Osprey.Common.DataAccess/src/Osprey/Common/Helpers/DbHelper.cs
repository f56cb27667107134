using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Osprey.Common.Data;
using Osprey.Common.DataContracts.Extensions;

namespace Osprey.Common.Helpers
{
    /// <summary>
    /// Runs the SQL of the DAL classes. A database is named (e.g. "OspreyLightDb"); the name is
    /// looked up in the program's connectionStrings section, and, when the config has no entry of
    /// that name, in the environment variable of the same name. The server database is Firebird.
    /// Methods that take a connection and a transaction run on them and leave both to the caller;
    /// the others open, use and dispose their own connection.
    /// </summary>
    public static class DbHelper
    {
        public static string GetConnectionString(string dbName)
        {
            var settings = ConfigurationManager.ConnectionStrings[dbName];
            // The environment variable is read only when the config has no entry of that name. An
            // entry that exists with an empty value throws instead of falling back.
            var connectionString = settings != null ? settings.ConnectionString : Environment.GetEnvironmentVariable(dbName);
            if (string.IsNullOrEmpty(connectionString))
                throw new ConfigurationErrorsException(string.Format("No connection string named '{0}' in the configuration or the environment.", dbName));
            return connectionString;
        }

        /// <summary>
        /// Returns a new connection that is not open yet; the caller opens and disposes it.
        /// </summary>
        public static DbConnection CreateDbConnection(string dbName)
        {
            return new FbConnection(GetConnectionString(dbName));
        }

        public static IDbCommand CreateDbCommand(this IDbConnection connection)
        {
            return connection.CreateCommand();
        }

        private static IDbCommand CreateCommand(IDbConnection connection, IDbTransaction transaction, string sql, IEnumerable<DbParameterMapping> parameters)
        {
            var command = connection.CreateDbCommand();
            command.CommandText = sql;
            // The transaction is set only when one is given. Otherwise the command runs without an
            // explicit transaction.
            if (transaction != null)
                command.Transaction = transaction;
            if (parameters != null)
            {
                foreach (var mapping in parameters)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = mapping.Name;
                    parameter.DbType = mapping.DbType;
                    // A null mapped value is sent as DBNull.
                    parameter.Value = mapping.Value ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }

        private static T Run<T>(string dbName, Func<IDbConnection, T> action)
        {
            // The connection is disposed when the action returns. Read materializes every row into
            // a list first, so nothing is read after the connection closes.
            using (var connection = CreateDbConnection(dbName))
            {
                connection.Open();
                return action(connection);
            }
        }

        private static List<TResult> Read<TResult>(IDbCommand command, Func<IDataReader, TResult> mapFunc)
        {
            var result = new List<TResult>();
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    result.Add(mapFunc(reader));
            }
            return result;
        }

        private static TResult ReadSingle<TResult>(IDbCommand command, Func<IDataReader, TResult> mapFunc)
        {
            using (var reader = command.ExecuteReader())
            {
                // Only the first row is mapped. With no row the result is default(TResult), e.g.
                // null or 0.
                return reader.Read() ? mapFunc(reader) : default(TResult);
            }
        }

        public static List<TResult> ExecuteReader<TResult>(string dbName, string sql, Func<IDataReader, TResult> mapFunc)
        {
            return Run(dbName, conn => { using (var cmd = CreateCommand(conn, null, sql, null)) return Read(cmd, mapFunc); });
        }

        public static List<TResult> ExecuteReader<TParams, TResult>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings, Func<IDataReader, TResult> mapFunc)
        {
            return Run(dbName, conn => { using (var cmd = CreateCommand(conn, null, sql, generateParameterMappings(parameters))) return Read(cmd, mapFunc); });
        }

        /// <summary>
        /// Reads the rows of a selectable stored procedure; the mapped parameters are its input
        /// arguments, in their order.
        /// </summary>
        public static List<TResult> ExecuteStoredProc<TParams, TResult>(string dbName, string name, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings, Func<IDataReader, TResult> mapper)
        {
            // The mappings are generated once, because the same list both builds the SQL text and
            // binds the parameters.
            var mappings = generateParameterMappings(parameters).ToList();
            // The procedure name goes into the SQL text as given, and the arguments follow the
            // order of the mappings. Example: name P with mappings A, B gives "SELECT * FROM P(@A,
            // @B)".
            var sql = string.Format("SELECT * FROM {0}({1})", name, string.Join(", ", mappings.Select(m => "@" + m.Name)));
            return Run(dbName, conn => { using (var cmd = CreateCommand(conn, null, sql, mappings)) return Read(cmd, mapper); });
        }

        public static TResult ExecuteReaderSingle<TResult>(string dbName, string sql, Func<IDataReader, TResult> mapFunc)
        {
            return Run(dbName, conn => { using (var cmd = CreateCommand(conn, null, sql, null)) return ReadSingle(cmd, mapFunc); });
        }

        public static TResult ExecuteReaderSingle<TResult>(string dbName, string sql, Func<IDataReader, TResult> mapFunc,
            IDbConnection conn, IDbTransaction transaction)
        {
            // Runs on the caller's connection and transaction and neither opens nor disposes them.
            using (var cmd = CreateCommand(conn, transaction, sql, null))
                return ReadSingle(cmd, mapFunc);
        }

        public static TResult ExecuteReaderSingle<TParams, TResult>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings, Func<IDataReader, TResult> mapFunc)
        {
            return Run(dbName, conn => { using (var cmd = CreateCommand(conn, null, sql, generateParameterMappings(parameters))) return ReadSingle(cmd, mapFunc); });
        }

        public static TResult ExecuteReaderSingle<TParams, TResult>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings, Func<IDataReader, TResult> mapFunc,
            IDbConnection conn, IDbTransaction transaction)
        {
            using (var cmd = CreateCommand(conn, transaction, sql, generateParameterMappings(parameters)))
                return ReadSingle(cmd, mapFunc);
        }

        private static int NonQuery<TParams>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            // Runs on its own connection with no transaction.
            return Run(dbName, conn => NonQuery(sql, parameters, generateParameterMappings, conn, null));
        }

        private static int NonQuery<TParams>(string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings, IDbConnection conn, IDbTransaction transaction)
        {
            using (var cmd = CreateCommand(conn, transaction, sql, generateParameterMappings(parameters)))
                return cmd.ExecuteNonQuery();
        }

        public static void ExecuteUpdate<TParams>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            NonQuery(dbName, sql, parameters, generateParameterMappings);
        }

        public static void ExecuteUpdate<TParams>(string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings, IDbConnection connection, IDbTransaction transaction)
        {
            NonQuery(sql, parameters, generateParameterMappings, connection, transaction);
        }

        /// <summary>
        /// Returns the number of rows inserted.
        /// </summary>
        public static int ExecuteInsert<TParams>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            return NonQuery(dbName, sql, parameters, generateParameterMappings);
        }

        public static int ExecuteInsert<TParams>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings, IDbConnection conn, IDbTransaction transaction)
        {
            return NonQuery(sql, parameters, generateParameterMappings, conn, transaction);
        }

        public static void ExecuteDelete<TParams>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            NonQuery(dbName, sql, parameters, generateParameterMappings);
        }

        public static void ExecuteMerge<TParams>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            NonQuery(dbName, sql, parameters, generateParameterMappings);
        }

        public static void ExecuteNonQuery(string dbName, string sql)
        {
            Run(dbName, conn => { using (var cmd = CreateCommand(conn, null, sql, null)) return cmd.ExecuteNonQuery(); });
        }

        public static TResult ExecuteScalar<TParams, TResult>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            return Run(dbName, conn => ExecuteScalar<TParams, TResult>(dbName, sql, parameters, generateParameterMappings, conn, null));
        }

        public static TResult ExecuteScalar<TParams, TResult>(string dbName, string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings, IDbConnection conn, IDbTransaction transaction)
        {
            using (var cmd = CreateCommand(conn, transaction, sql, generateParameterMappings(parameters)))
                return DataExtentionsClass.GetValueOfType<TResult>(cmd.ExecuteScalar());
        }

        public static TResult ExecuteScalar<TResult>(string sql, IDbConnection conn, IDbTransaction transaction)
        {
            using (var cmd = CreateCommand(conn, transaction, sql, null))
                return DataExtentionsClass.GetValueOfType<TResult>(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Scalar of a statement that carries its values in its text.
        /// </summary>
        public static TResult ExcuteScalar<TResult>(string dbName, string sql)
        {
            // The statement is run with no parameters, on a connection opened and disposed for
            // this call.
            return Run(dbName, conn => ExecuteScalar<TResult>(sql, conn, null));
        }
    }
}
