using System;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.Framework.Logging
{
    /// <summary>
    /// What all product loggers share: the minimum severity written to the database and the users
    /// the current session acts for (set at sign-in, written with every entry).
    /// </summary>
    public static class OspreyLoggerBase
    {
        /// <summary>
        /// Process-wide: changing it affects every logger at once. Entries below this severity are
        /// not written to the database. Defaults to Info until a level is set.
        /// </summary>
        public static LogLevelEnum MinDBSeverityLevel { get; set; } = LogLevelEnum.Info;
        /// <summary>
        /// Held statically, so the value is shared by every logger instance and every session in
        /// the process. The last sign-in or logout overwrites it for all of them.
        /// </summary>
        public static string Username { get; set; }
        public static string OspreyUser { get; set; }
    }

    /// <summary>
    /// A product logger for the log codes T: every IOspreyLogger call comes down to one Log call
    /// with the code (null for the code-less calls), the severity and the message.
    /// </summary>
    public abstract class OspreyLoggerBase<T> : IOspreyLogger<T> where T : struct
    {
        protected readonly OspreyLogNamespaces _logNamespace;

        protected OspreyLoggerBase(OspreyLogNamespaces logNamespace)
        {
            _logNamespace = logNamespace;
        }

        public OspreyLogNamespaces LogNamespace => _logNamespace;

        /// <summary>
        /// Reads and writes the process-wide value in the non-generic OspreyLoggerBase, so setting
        /// it through any one logger changes it for all loggers.
        /// </summary>
        public string Username
        {
            get => OspreyLoggerBase.Username;
            set => OspreyLoggerBase.Username = value;
        }

        public string OspreyUser
        {
            get => OspreyLoggerBase.OspreyUser;
            set => OspreyLoggerBase.OspreyUser = value;
        }

        protected static LogLevelEnum MinDBSeverityLevel => OspreyLoggerBase.MinDBSeverityLevel;

        /// <summary>
        /// The single point every public call funnels into. Implementations receive a null code
        /// from the code-less calls, and a null exception from every level below Warn.
        /// </summary>
        protected abstract void Log(T? code, LogLevelEnum severity, string formatString, Exception ex, params object[] parameters);

        /// <summary>
        /// Trace and DebugEnglish are the only calls without a code; they pass null as the code.
        /// </summary>
        public void Trace(string formatString, params object[] parameters) => Log(null, LogLevelEnum.Trace, formatString, null, parameters);
        public void Trace(T code, string formatString, params object[] parameters) => Log(code, LogLevelEnum.Trace, formatString, null, parameters);
        public void DebugEnglish(string formatString, params object[] parameters) => Log(null, LogLevelEnum.Debug, formatString, null, parameters);
        public void DebugEnglishR(string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) => Log(null, LogLevelEnum.Debug, formatString, null, parameters);
        public void Debug(T code, string formatString, params object[] parameters) => Log(code, LogLevelEnum.Debug, formatString, null, parameters);
        public void DebugR(T code, string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) => Log(code, LogLevelEnum.Debug, formatString, null, parameters);
        public void Info(T code, string formatString, params object[] parameters) => Log(code, LogLevelEnum.Info, formatString, null, parameters);
        public void InfoR(T code, string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) => Log(code, LogLevelEnum.Info, formatString, null, parameters);
        public void Warn(T code, string formatString, Exception ex, params object[] parameters) => Log(code, LogLevelEnum.Warn, formatString, ex, parameters);
        public void WarnR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = true, params object[] parameters) => Log(code, LogLevelEnum.Warn, formatString, ex, parameters);
        public void Error(T code, string formatString, Exception ex, params object[] parameters) => Log(code, LogLevelEnum.Error, formatString, ex, parameters);
        public void ErrorR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = true, params object[] parameters) => Log(code, LogLevelEnum.Error, formatString, ex, parameters);
        /// <summary>
        /// Critical is logged at LogLevelEnum.Fatal; there is no separate Critical level.
        /// </summary>
        public void Critical(T code, string formatString, Exception ex, params object[] parameters) => Log(code, LogLevelEnum.Fatal, formatString, ex, parameters);
    }
}
