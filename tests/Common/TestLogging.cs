using System;
using Osprey.Common;

namespace Osprey.Tests.Common
{
    /// <summary>The product logger needs a factory before any logger is taken; the tests log nowhere.</summary>
    public static class TestLogging
    {
        public static void Ensure()
        {
            // A factory is set only when none gives a logger yet, so a factory installed earlier
            // is kept. This also makes repeated calls harmless.
            if (OspreyLogManager.GetLogger<OspreyCommonLogs>(false) == null)
                OspreyLogManager.SetLogFactory(new QuietLogFactory());
        }

        private class QuietLogFactory : IOspreyLogFactory
        {
            /// <summary>
            /// Each logger keeps its namespace and discards every message.
            /// </summary>
            public IOspreyLogger<T> CreateLogger<T>(OspreyLogNamespaces logNamespace, object state) where T : struct => new QuietLogger<T> { LogNamespace = logNamespace };
        }

        /// <summary>
        /// Every logging method does nothing, so no test output depends on log settings.
        /// </summary>
        private class QuietLogger<T> : IOspreyLogger<T> where T : struct
        {
            public OspreyLogNamespaces LogNamespace { get; set; }
            public string Username { get; set; }
            public string OspreyUser { get; set; }
            public void Trace(string formatString, params object[] parameters) { }
            public void Trace(T code, string formatString, params object[] parameters) { }
            public void DebugEnglish(string formatString, params object[] parameters) { }
            public void DebugEnglishR(string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Debug(T code, string formatString, params object[] parameters) { }
            public void DebugR(T code, string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Info(T code, string formatString, params object[] parameters) { }
            public void InfoR(T code, string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Warn(T code, string formatString, Exception ex, params object[] parameters) { }
            public void WarnR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Error(T code, string formatString, Exception ex, params object[] parameters) { }
            public void ErrorR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = true, params object[] parameters) { }
            public void Critical(T code, string formatString, Exception ex, params object[] parameters) { }
        }
    }
}
