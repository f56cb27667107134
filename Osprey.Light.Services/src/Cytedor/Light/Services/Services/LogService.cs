/*
 * Writes log entries to the database through the log entry DAL. Public callers pass the exception
 * as a string, which is decoded back into an Exception. The private overload formats the message
 * with its arguments and also stores the arguments as XML. It stamps each entry with UTC time and
 * the current user names.
 */
namespace Osprey.Light.Services.Services
{
    using System;
    using System.ComponentModel.Composition;
    using Osprey.Common;
    using Osprey.Common.DataAccess;
    using Osprey.Common.DataContracts;
    using Osprey.Common.DataContracts.Framework;
    using Osprey.Common.Framework.Logging;
    using Osprey.Common.Interfaces.DataAccess;
    using Osprey.Common.ServerGateway;

    [Export(typeof(LogService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class LogService
    {
        [Import]
        public ILogEntryDal LogEntryDal { get; set; }

        /// <summary>
        /// Goes through the string-exception overload with null, so DecodeException receives null.
        /// </summary>
        public void Log(LogLevelEnum level, string message, params string[] args)
        {
            Log(level, null, message, args);
        }

        public void Log(LogLevelEnum level, string exception, string message, params string[] args)
        {
            var e = OspreyExceptionManager.DecodeException(exception);
            Log(level, message, e, args);
        }

        public string Username => OspreyLoggerBase.Username;

        public string OspreyUser => OspreyLoggerBase.OspreyUser;

        private void Log(LogLevelEnum level, string message, Exception e = null, params object[] args)
        {
            var value = OspreyLogManager.GetXmlStringForParameters(args);

            if (e != null)
            {
                // The stack trace comes from the exception's Data under the "ST" key; a missing or
                // null entry logs no stack trace.
                var stackTrace = e.Data.Contains("ST") && e.Data["ST"] != null ? e.Data["ST"].ToString() : null;
                LogEntryDal.LogMessage(DateTime.UtcNow, (int)level, level.ToString(), string.Format(message, args), null, e.Message, 0, 0, value, stackTrace, null, Username, OspreyUser);   
            }
            else
            {
                LogEntryDal.LogMessage(DateTime.UtcNow, (int)level, level.ToString(), string.Format(message, args), null, null, 0, 0, value, null, null, Username, OspreyUser);
            }
        }
    }
}
