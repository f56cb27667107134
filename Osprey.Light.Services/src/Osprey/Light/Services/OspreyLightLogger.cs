using System;
using Osprey.Common;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Logging;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Services;
using Osprey.Light.Providers;
using System.ComponentModel.Composition;
using System.Threading;


namespace Osprey.Light.Services
{
    /// <summary>
    /// This class performs logging specific to the ElveTec infrastructure. This has to be a derivative of the
    /// OspreyLoggerBase rather than implementing IOspreyLogger because the minimum severity is kept in one static place.
    /// </summary>
    /// <typeparam name="T">Enumeration holding the list of exception codes that are possible.</typeparam>
    public class OspreyLightLogger<T> : OspreyLoggerBase<T> where T : struct
    {
        /// <summary>
        /// Data access layer.
        /// </summary>
        protected ILogEntryDal _logEntryDal;

        /// <summary>
        /// Constructor that initializes the configurable aspects of the logger.
        /// </summary>
        /// <param name="logNamespace">Component or subsystem being logged.</param>
        public OspreyLightLogger(OspreyLogNamespaces logNamespace)
            : base(logNamespace)
        {
        }

        /// <summary>
        /// Property that gets the LogEntry DAL.
        /// </summary>
        protected ILogEntryDal LogEntryDal
        {
            // The first call creates the DAL, composes its imports and reads the configured
            // minimum severity, so that value only takes effect once something has been logged.
            get
            {
                // The lock makes two threads logging at once build a single DAL.
                lock (this)
                {
                    if (_logEntryDal == null)
                    {
                        _logEntryDal = new LogEntryDal();
                        // satisfy imports
                        AttributedModelServices.SatisfyImportsOnce(MefComposer.Instance.Container, _logEntryDal);

                        // Set min. severity.
                        OspreyLoggerBase.MinDBSeverityLevel = MefComposer.Instance.Container.GetExport<IOspreyConfigDal>().Value.GetEnvironmentValue("Osprey.ElveTecLogLevel", OspreyLoggerBase.MinDBSeverityLevel);
                    }
                }

                // Every later call returns the cached instance without locking again.
                return _logEntryDal;
            }
        }

        /// <summary>
        /// This method writes a log for the given event.
        /// </summary>
        /// <param name="code">Exception code for this log.</param>
        /// <param name="severity">Severity of log message. Messages below the minimum severity are not logged.</param>
        /// <param name="formatString">This parameter contains the formatting for the log message. Can be null or empty.</param>
        /// <param name="ex">This parameter contains an exception corresponding to the log.</param>
        /// <param name="parameters">Parameters corresponding to the format string. Can be null or empty.</param>
        protected override void Log(T? code, LogLevelEnum severity, string formatString, Exception ex, params object[] parameters)
        {
            DateTime utcNow;

            // A failure while logging is written to the console and never passes to the caller.
            try
            {
                var xmlForParams = OspreyLogManager.GetXmlStringForParameters(parameters);

                string exception = null;

                // One timestamp serves both the database row and the console line, so they always
                // agree.
                utcNow = DateTime.UtcNow;

                // log the message if the severity is on or above the one specified in the configuration. 
                if (severity >= MinDBSeverityLevel)
                {
                    // we use UTC so that we don't run into problems with time shifts. 
                    LogEntryDal.LogMessage(utcNow, (int) severity, severity.ToString(), (parameters != null && parameters.Length > 0) ? string.Format(formatString, parameters) : formatString, Thread.CurrentThread.Name, ex != null ? ex.ToString() : null, (int)_logNamespace, (code.HasValue) ? Convert.ToInt32(code) : -1, xmlForParams, exception, Environment.MachineName, Username, OspreyUser);
                    // The format string is only formatted when parameters are given, so braces in
                    // a message without parameters are left as written.
                    Console.WriteLine(utcNow.ToString("yyyy-MM-dd HH:mm:ss") + " [" + severity + "|" + Thread.CurrentThread.Name + "] " + ((parameters != null && parameters.Length > 0) ? string.Format(formatString, parameters) : formatString) + " " + ex);
                }
            }
            catch (Exception e)
            {
                // Only the raw format string is printed here, because formatting it may be what
                // failed.
                Console.WriteLine("Unable to log format string: {0}, Exception: {1}", formatString, e);
            }
        }

        /// <summary>
        /// This sets the shared static level, so it changes the threshold for every logger
        /// instance.
        /// </summary>
        public void SetMinDBSeverity(LogLevelEnum level)
        {
            OspreyLoggerBase.MinDBSeverityLevel = level;
        }
    }
}
