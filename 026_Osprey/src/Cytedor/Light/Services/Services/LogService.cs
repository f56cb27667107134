namespace Cytedor.Light.Services.Services
{
    using System;
    using System.ComponentModel.Composition;
    using Cytedor.Common;
    using Cytedor.Common.DataAccess;
    using Cytedor.Common.DataContracts;
    using Cytedor.Common.DataContracts.Framework;
    using Cytedor.Common.Interfaces.DataAccess;
    using Cytedor.Common.ServerGateway;

    [Export(typeof(LogService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class LogService
    {
        [Import]
        public ILogEntryDal LogEntryDal { get; set; }

        public void Log(LogLevelEnum level, string message, params string[] args)
        {
            // No exception is attached, so the entry is stored without error text or stack trace.
            Log(level, null, message, args);
        }

        public void Log(LogLevelEnum level, string exception, string message, params string[] args)
        {
            // The exception arrives as an encoded string and is decoded before it is logged.
            var e = CytedorExceptionManager.DecodeException(exception);
            Log(level, message, e, args);
        }

        public string Username => CytedorLoggerBase.Username;

        public string CytedorUser => CytedorLoggerBase.CytedorUser;

        private void Log(LogLevelEnum level, string message, Exception e = null, params object[] args)
        {
            var value = CytedorLogManager.GetXmlStringForParameters(args);

            if (e != null)
            {
                // The stack trace is read from the "ST" data key instead of e.StackTrace.
                var stackTrace = e.Data.Contains("ST") && e.Data["ST"] != null ? e.Data["ST"].ToString() : null;
                // The message is formatted with args, so braces in the text that are not
                // placeholders make string.Format throw.
                LogEntryDal.LogMessage(DateTime.UtcNow, (int)level, level.ToString(), string.Format(message, args), null, e.Message, 0, 0, value, stackTrace, null, Username, CytedorUser);   
            }
            else
            {
                LogEntryDal.LogMessage(DateTime.UtcNow, (int)level, level.ToString(), string.Format(message, args), null, null, 0, 0, value, null, null, Username, CytedorUser);
            }
        }
    }
}
