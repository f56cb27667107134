/*
 * Sends log entries from the client to a remote log service. Each Log call wraps its arguments in
 * a one-step coroutine whose only result calls a LogServiceClient operation, and starts it with
 * Caliburn's Coroutine.BeginExecute. The exception overload shortens a message copied from the
 * exception and sends the encoded exception along with it.
 */
namespace Osprey.Common.Log.Silverlight
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Caliburn.Micro;
    using DataContracts = Osprey.Common.DataContracts;
    using DataContractsFramework = Osprey.Common.DataContracts.Framework;
    using Osprey.Common.Framework;
    using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
    using System;
    using System.ServiceModel;

    public class Logger
    {
        static readonly object syncRoot = new object();

        /// <summary>
        /// The lock covers only starting the coroutine; Log neither waits for nor reports the
        /// outcome of the service call.
        /// </summary>
        public static void Log(LogLevel level, string message, params object[] args)
        {
            lock (syncRoot)
            {
                Coroutine.BeginExecute(LogMessage((DataContractsFramework.LogLevelEnum)level, message, new List<object>(args)).GetEnumerator());
            }
        }

        public static void Log(Exception e, LogLevel level, string message, params object[] args)
        {
            lock (syncRoot)
            {
                if (message == e.Message)
                {
                    var ex = e as FaultException<ExceptionDetail>;
                    if (ex != null) message = ex.Message;

                    var endMessage = message.IndexOf('\n');
                    // Cuts at the first newline and drops the two characters before it. For
                    // example, "Failed. \nDetail" has its newline at 8 and becomes "Failed"; a
                    // newline at 1 gives an empty string.
                    if (endMessage > 0)
                        // End period and space
                        message = message.Substring(0, Math.Max(0, endMessage - 2));
                }

                Coroutine.BeginExecute(LogMessage((DataContractsFramework.LogLevelEnum)level, DataContracts.OspreyExceptionManager.EncodeException(e), message, new List<object>(args)).GetEnumerator());
            }
        }

        private static IEnumerable<IResult> LogMessage(DataContractsFramework.LogLevelEnum level, string message, List<object> args)
        {
            yield return new WebServiceResult<LogServiceClient, AsyncCompletedEventArgs>(a => a.LogAsync(level, message, args));
        }

        private static IEnumerable<IResult> LogMessage(DataContractsFramework.LogLevelEnum level, string exception, string message, List<object> args)
        {
            yield return new WebServiceResult<LogServiceClient, AsyncCompletedEventArgs>(a => a.LogExceptionAndMessageAsync(level, exception, message, args));
        }
    }

    /// <summary>
    /// Log casts these values straight to LogLevelEnum, so each number must match that enum's
    /// member.
    /// </summary>
    public enum LogLevel
    {
        Trace = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Error = 4,
        Fatal = 5,
        Off = 6
    }
}
