/*
 * Adapts IOspreyLogger<T> onto the static Silverlight logger. Each method forwards its format
 * string and parameters at a fixed level, with Critical mapped to Fatal. The Critical, Error and
 * Warn families also pass the exception. Of the methods taking a code of type T, only Trace(T,
 * ...) hands it to the logger. Each R-suffixed overload writes the same entry as its plain
 * counterpart.
 */
using System;
using Osprey.Common;
using Log = Osprey.Common.Log;

namespace Osprey.Light.Client
{
   
    internal class OspreyLogger<T> : IOspreyLogger<T> where T : struct
    {
        public OspreyLogger(OspreyLogNamespaces logNamespace)
        {
            LogNamespace = logNamespace;
        }
        public OspreyLogNamespaces LogNamespace { get; set; }

        public string Username { get; set; }
        public string OspreyUser { get; set; }

        public void Critical(T code, string formatString, Exception ex, params object[] parameters)
        {
            // Fatal is used here, so Critical entries rank above Error entries in the log.
            Log.Silverlight.Logger.Log(ex, Log.Silverlight.LogLevel.Fatal, formatString, parameters);
        }

        public void Debug(T code, string formatString, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(Log.Silverlight.LogLevel.Debug, formatString, parameters);
        }

        public void Trace(string formatString, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(Log.Silverlight.LogLevel.Trace, formatString, parameters);
        }

        public void Trace(T code, string formatString, params object[] parameters)
        {
            // This is the only overload that passes the code as a leading argument, alongside the
            // level and message.
            Log.Silverlight.Logger.Log(code, Log.Silverlight.LogLevel.Trace, formatString, parameters);
        }

        public void DebugEnglish(string formatString, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(Log.Silverlight.LogLevel.Debug, formatString, parameters);
        }

        /// <summary>
        /// The optional useGlobalThread comes before params. A caller that passes format arguments
        /// positionally has its first extra argument bound to useGlobalThread, so it must pass that
        /// flag explicitly or use named arguments.
        /// </summary>
        public void DebugEnglishR(string formatString, DateTime logTime, bool useGlobalThread = false, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(Log.Silverlight.LogLevel.Debug, formatString, parameters);
        }

        public void DebugR(T code, string formatString, DateTime logTime, bool useGlobalThread = false, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(Log.Silverlight.LogLevel.Debug, formatString, parameters);
        }

        public void Error(T code, string formatString, Exception ex, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(ex, Log.Silverlight.LogLevel.Error, formatString, parameters);
        }

        public void ErrorR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = false, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(ex, Log.Silverlight.LogLevel.Error, formatString, parameters);
        }

        public void Info(T code, string formatString, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(Log.Silverlight.LogLevel.Info, formatString, parameters);
        }

        public void InfoR(T code, string formatString, DateTime logTime, bool useGlobalThread = false, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(Log.Silverlight.LogLevel.Info, formatString, parameters);
        }

        public void Warn(T code, string formatString, Exception ex, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(ex, Log.Silverlight.LogLevel.Warn, formatString, parameters);
        }

        public void WarnR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = false, params object[] parameters)
        {
            Log.Silverlight.Logger.Log(ex, Log.Silverlight.LogLevel.Warn, formatString, parameters);
        }
    }

   
}
