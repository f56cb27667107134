using System;
using System.Collections.Generic;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the Logging class
    /// </summary>
    public interface ILogEntryDal
    {
        /// <summary>
        /// Returns a subset of the available log entries for the specified time period
        /// </summary>
        /// <param name="first">First result to return</param>
        /// <param name="skip">Number of results to skip when returning the 'first'</param>
        /// <param name="periodStartUtc">Start of period in Utc</param>
        /// <param name="periodEndUtc">End of period in Utc</param>
        /// <returns>A list of log entries</returns>
        List<LogEntry> GetLogEntries(int first, int skip, DateTime periodStartUtc, DateTime periodEndUtc);

        /// <summary>
        /// Returns the count of the available log entries for the specified time period
        /// </summary>
        /// <param name="periodStartUtc">Start of period in Utc</param>
        /// <param name="periodEndUtc">End of period in Utc</param>
        /// <returns>Count of log entries</returns>
        int GetCountLogEntries(DateTime periodStartUtc, DateTime periodEndUtc);

        /// <summary>
        /// Logs a message to the database
        /// </summary>
        /// <param name="timestamp">The time at which the event occurred</param>
        /// <param name="logLevelId">The id of the logging level - as defined by the database</param>
        /// <param name="logLevel">The string representation of the logging level - not stored in the database for performance</param>
        /// <param name="logMessage">The message to write to the log</param>
        /// <param name="threadName">The name of the request thread</param>
        /// <param name="exceptionMessage">The exception message</param>
        /// <param name="logNamespace">The application namespace from which the message was generated</param>
        /// <param name="logCode">The log code</param>
        /// <param name="logParameters">Any parameters required by the log message</param>
        /// <param name="exception">Exception string if generate by an exception</param>
        void LogMessage(DateTime timestamp, int logLevelId, string logLevel, string logMessage, string threadName, string exceptionMessage, int logNamespace, int logCode, string logParameters, string exception, string machineName, string username, string ospreyUser);
    }
}
