/*
 * Log messages from any thread are queued by the Log overloads and sent by one background dispatch
 * thread that StartLogger creates and StopLogger cancels. The dispatch thread reads the service's
 * log level once the service exists and uses Info until then. It drops items below that level,
 * then writes each remaining item to the console or sends it to the remote log service over a new
 * lite service connection. Items queued before StartLogger wait in the queue until the thread
 * runs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Services;

namespace Osprey.Common.Log.Silverlight
{
    public static class Logger
    {
        /// <summary>
        /// One queued entry. Code is set only by the code overload of Log, and Ex only by the
        /// exception overload.
        /// </summary>
        private class LogMsg
        {
            public string Message { get; set; }
            public LogLevelEnum Level { get; set; }
            public List<object> Args { get; set; }
            public Exception Ex { get; set; }
            public object Code { get; set; }
        }

        /// <summary>
        /// Shared by every calling thread and the dispatch thread, so it must stay a concurrent
        /// queue.
        /// </summary>
        private static ConcurrentQueue<LogMsg> _logs = new ConcurrentQueue<LogMsg>();
        private static CancelableThread _loggerThread;

        /// <summary>
        /// The created thread stays in the field and StopLogger does not clear it, so calls after
        /// the first, including calls after StopLogger, start nothing new.
        /// </summary>
        public static void StartLogger()
        {
            if (_loggerThread == null)
            {
                _loggerThread = new CancelableThread(LoggerThread, "Log Dispatch",
                    new CancellationTokenSource());
                _loggerThread.Start();
            }
        }

        static private void LoggerThread(CancellationTokenSource tokenSource)
        {
            try
            {
                // Stays null until the service exists and answers, so the fetch is retried on each
                // pass. Once read, the level is kept for the life of the thread.
                LogLevelEnum? logLevel = null;
                while (!tokenSource.IsCancellationRequested)
                {
                    if (logLevel == null && OspreyClientService.Service != null)
                    {
                        try
                        {
                            logLevel = OspreyClientService.Service.GetCurrentLogLevel();
                        }
                        catch (Exception exc)
                        {
                            // A failed fetch leaves logLevel null, and the next pass tries again.
                            Console.WriteLine(exc);
                        }
                    }

                    var dequeue = _logs.TryDequeue(out var logItem);
                    // An empty queue leaves logItem null, which leads to the 100 ms idle sleep
                    // below.
                    if (logItem != null)
                    {
                        // With the default threshold Info (2), a Debug (1) item is dropped. The
                        // continue skips the 50 ms pause, so dropped items are drained without
                        // delay.
                        if (logItem.Level < (logLevel ?? LogLevelEnum.Info))
                        {
                            continue;
                        }

                        // Items go to the console, not the remote service, when no service exists
                        // or when the item carries the ClosingConnection code.
                        if (OspreyClientService.Service == null ||
                            logItem.Code is OspreyCommonLogs code && code == OspreyCommonLogs.ClosingConnection)
                        {
                            Console.Write(logItem.Message);
                            if (logItem.Ex != null) Console.Write($" {logItem.Ex}");
                            Console.WriteLine();
                        }
                        else if (logItem.Ex == null)
                        {
                            // Each item opens its own service pair, and the finally block
                            // terminates it even when the send throws.
                            var (logService, secure) = OspreyClientService.CreateLiteService();

                            try
                            {
                                // Arguments are sent as strings, and null arguments stay null
                                // entries in the list.
                                logService.Log(logItem.Level, logItem.Message,
                                    logItem.Args.Select(x => x?.ToString()).ToList());
                            }
                            catch (Exception exc)
                            {
                                Console.WriteLine(exc);
                            }
                            finally
                            {
                                secure.Terminate();
                            }
                        }
                        else
                        {
                            // When the text is only the exception's own message, it is cut to end
                            // two characters before the first newline. A newline at index 0 leaves
                            // it whole, and Math.Max stops a negative length for a newline at
                            // index 1.
                            if (logItem.Message == logItem.Ex.Message)
                            {
                                var i = logItem.Message.IndexOf('\n');
                                if (i > 0)
                                {
                                    logItem.Message = logItem.Message.Substring(0, Math.Max(0, i - 2));
                                }
                            }

                            var (logService, secure) = OspreyClientService.CreateLiteService();

                            try
                            {
                                logService.LogExceptionAndMessage(logItem.Level,
                                    OspreyExceptionManager.EncodeException(logItem.Ex),
                                    logItem.Message, logItem.Args.Select(x => x?.ToString()).ToList());
                            }
                            catch (Exception exc)
                            {
                                Console.WriteLine(exc);
                            }
                            finally
                            {
                                secure.Terminate();
                            }
                        }

                        // The pause after each handled item caps dispatch at roughly twenty items
                        // per second.
                        tokenSource.Token.Sleep(50);
                    }
                    else
                    {
                        tokenSource.Token.Sleep(100);
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception that gets here ends the thread, and later items stay in the queue.
                Console.WriteLine(exc);
            }
        }

        /// <summary>
        /// Trace messages are dropped before they are queued. A null args array would make ToList
        /// throw.
        /// </summary>
        public static void Log(LogLevel level, string message, params object[] args)
        {
            var trace = level == LogLevel.Trace;
            if (trace)
            {
                return;
            }

            _logs.Enqueue(new LogMsg { Level = (LogLevelEnum)level, Message = message, Args = args.ToList() });
        }

        /// <summary>
        /// Same as the overload above, but it tags the item with a code that the dispatcher checks
        /// against ClosingConnection.
        /// </summary>
        public static void Log(object code, LogLevel level, string message, params object[] args)
        {
            var trace = level == LogLevel.Trace;
            if (trace)
            {
                return;
            }

            _logs.Enqueue(new LogMsg { Level = (LogLevelEnum)level, Message = message, Args = args.ToList(), Code = code });
        }

        /// <summary>
        /// Unlike the other overloads, this one does not drop Trace here, so such items are only
        /// filtered by the dispatch threshold.
        /// </summary>
        public static void Log(Exception e, LogLevel level, string message, params object[] args)
        {
            _logs.Enqueue(new LogMsg { Level = (LogLevelEnum)level, Message = message, Args = args.ToList(), Ex = e});
        }

        /// <summary>
        /// Only requests a stop, and items still queued are not sent.
        /// </summary>
        internal static void StopLogger()
        {
            _loggerThread?.Cancel();
        }
    }

    /// <summary>
    /// The client's log levels; the values match LogLevelEnum, to which they are cast when sent.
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
