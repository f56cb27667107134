using Osprey.Common;
using Osprey.Common.DataContracts.DataTables;
using System;

namespace JalteNia.Meter.Logging
{
    /// <summary>
    /// This class provides a means to reference methods from other projects. This is a hack!
    /// </summary>
    public static class DbAccessWrapper
    {
        /// <summary>
        /// Handler that raises a network alert for a system event; receives the already formatted
        /// message rather than the format string and arguments.
        /// </summary>
        public delegate void DispatchSnmpTrapDelegate(string username, SysLogEventTable.LogSeverity severity, string message);
        /// <summary>
        /// Handler signature for writing a system event to the log; the format string and
        /// parameters are passed through unformatted.
        /// </summary>
        public delegate void LogSysEventDelegate(DateTime dateTime, SysLogEventTable.LogSeverity severity, SysLogEventTable.LogType logType, string formatString, Exception ex, OspreyLogNamespaces logNamespace, int logCode, string username, string ospreyUser, params object[] parameters);
        /// <summary>
        /// Stays null until another component assigns it; while null, log events are silently
        /// dropped.
        /// </summary>
        public static LogSysEventDelegate LogSysEventMethod;
        public static DispatchSnmpTrapDelegate DispatchSnmpTrapMethod;

        #region Public Methods

        /// <summary>Logs the system event.</summary>
        /// <param name="dateTime">The date time.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="logType">Type of the log.</param>
        /// <param name="formatString">The format string.</param>
        /// <param name="ex">The ex.</param>
        /// <param name="logNamespace">The log namespace.</param>
        /// <param name="logCode">The log code.</param>
        /// <param name="username">The username.</param>
        /// <param name="ospreyUser">The osprey user.</param>
        /// <param name="parameters">The parameters.</param>
        public static void LogSysEvent(DateTime dateTime, SysLogEventTable.LogSeverity severity, 
            SysLogEventTable.LogType logType, string formatString, Exception ex, 
            OspreyLogNamespaces logNamespace, int logCode, 
            string username, string ospreyUser, params Object[] parameters)
        {
            // The log handler runs before the alert handler, so a failure in logging prevents the
            // alert.
            LogSysEventMethod?.Invoke(dateTime, severity, logType, formatString, 
                ex, logNamespace, logCode, username, ospreyUser, parameters);
            // The message is formatted here even when no alert handler is set; a format string
            // whose placeholders exceed the parameters throws a FormatException after the log
            // handler has already run.
            DispatchSnmpTrapMethod?.Invoke(username, severity, string.Format(formatString, parameters));
        }

        #endregion

    }
}
