using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// The server's system log in LOG_ENTRIES: pages of entries in a UTC period, newest first,
    /// their count, and writing one entry.
    /// </summary>
    [Export(typeof(ILogEntryDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LogEntryDal : DalBase<IOspreySqlProvider>, ILogEntryDal
    {
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        /// <summary>
        /// first and skip go into the SQL text through the provider; the period bounds go in as
        /// parameters.
        /// </summary>
        public List<LogEntry> GetLogEntries(int first, int skip, DateTime periodStartUtc, DateTime periodEndUtc)
        {
            return ExecuteReader(SqlProvider.GetLogEntries(first, skip), Tuple.Create(periodStartUtc, periodEndUtc), ToPeriodParams, ToLogEntry);
        }

        public int GetCountLogEntries(DateTime periodStartUtc, DateTime periodEndUtc)
        {
            // Uses the same period parameters as GetLogEntries, so the count matches the pages for
            // the same period.
            return ExecuteScalar<Tuple<DateTime, DateTime>, int>(SqlProvider.GetCountLogEntries(), Tuple.Create(periodStartUtc, periodEndUtc), ToPeriodParams);
        }

        public void LogMessage(DateTime timestamp, int logLevelId, string logLevel, string logMessage, string threadName, string exceptionMessage,
            int logNamespace, int logCode, string logParameters, string exception, string machineName, string username, string ospreyUser)
        {
            // The mapping ignores its argument x and binds the method parameters directly. LOGGER,
            // LOG_TYPE_ID and HASH are always written as NULL. Every parameter name must match the
            // provider's insert statement.
            ExecuteInsert(SqlProvider.InsertElveTecLogEntry(), timestamp, x => new[]
            {
                DbParameterMapping.Create("DATE_LOGGED", DbType.DateTime, timestamp),
                DbParameterMapping.Create("LOG_MESSAGE", DbType.String, logMessage),
                DbParameterMapping.Create("LOG_LEVEL", DbType.String, logLevel),
                DbParameterMapping.Create("LOGGER", DbType.String, null),
                DbParameterMapping.Create("EXCEPTION_MSG", DbType.String, exceptionMessage),
                DbParameterMapping.Create("THREAD_NAME", DbType.String, threadName),
                DbParameterMapping.Create("MACHINE_NAME", DbType.String, machineName),
                DbParameterMapping.Create("LOG_LEVEL_ID", DbType.Int32, logLevelId),
                DbParameterMapping.Create("LOG_TYPE_ID", DbType.Int32, null),
                DbParameterMapping.Create("LOG_NAMESPACE", DbType.Int32, logNamespace),
                DbParameterMapping.Create("LOG_CODE", DbType.Int32, logCode),
                DbParameterMapping.Create("LOG_PARAMETERS", DbType.String, logParameters),
                DbParameterMapping.Create("EXCEPTION", DbType.String, exception),
                DbParameterMapping.Create("HASH", DbType.Int32, null),
                DbParameterMapping.Create("USERNAME", DbType.String, username),
                DbParameterMapping.Create("OSPREY_USER", DbType.String, ospreyUser)
            });
        }

        /// <summary>
        /// Parameter names must match the PERIOD_START and PERIOD_END placeholders in both provider
        /// queries.
        /// </summary>
        private static IEnumerable<DbParameterMapping> ToPeriodParams(Tuple<DateTime, DateTime> period)
        {
            return new[]
            {
                DbParameterMapping.Create("PERIOD_START", DbType.DateTime, period.Item1),
                DbParameterMapping.Create("PERIOD_END", DbType.DateTime, period.Item2)
            };
        }

        private static LogEntry ToLogEntry(IDataReader reader)
        {
            // DATE_LOGGED is relabelled as UTC without shifting. StackTrace is read from
            // EXCEPTION, which LogMessage fills from its exception argument. The numeric columns
            // are nullable because entries can hold NULL there.
            return new LogEntry
            {
                DateLoggedUtc = DateTime.SpecifyKind(reader.GetField<DateTime>("DATE_LOGGED"), DateTimeKind.Utc),
                LogMessage = reader.GetField<string>("LOG_MESSAGE"),
                LogLevel = reader.GetField<string>("LOG_LEVEL"),
                Logger = reader.GetField<string>("LOGGER"),
                ExceptionMsg = reader.GetField<string>("EXCEPTION_MSG"),
                StackTrace = reader.GetField<string>("EXCEPTION"),
                ThreadName = reader.GetField<string>("THREAD_NAME"),
                MachineName = reader.GetField<string>("MACHINE_NAME"),
                Username = reader.GetField<string>("USERNAME"),
                OspreyUser = reader.GetField<string>("OSPREY_USER"),
                LogLevelId = reader.GetField<int?>("LOG_LEVEL_ID"),
                LogTypeId = reader.GetField<int?>("LOG_TYPE_ID"),
                LogNamespace = reader.GetField<int?>("LOG_NAMESPACE"),
                LogCode = reader.GetField<int?>("LOG_CODE")
            };
        }
    }
}
