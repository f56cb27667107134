/*
 * Declares a logger bound to one OspreyLogNamespaces value, with settable user names and level
 * methods taking a code of type T. T must be a value type, so enum codes such as ElveTecLogs fit
 * it. Warn, Error and Critical also take an Exception. Trace and DebugEnglish have overloads
 * without a code. The R variants take an explicit logTime and a useGlobalThread flag defaulting to
 * true. Because that optional flag comes before params, a caller passing format arguments
 * positionally must supply useGlobalThread too.
 */
using System.Runtime.CompilerServices;

namespace Osprey.Common;

public interface IOspreyLogger<T> where T : struct
{
    OspreyLogNamespaces LogNamespace { get; }
    string Username { get; set; }
    string OspreyUser { get; set; }
    void Trace(string formatString, params object[] parameters);
    void Trace(T code, string formatString, params object[] parameters);
    void DebugEnglish(string formatString, params object[] parameters);
    void DebugEnglishR(string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters);
    void Debug(T code, string formatString, params object[] parameters);
    void DebugR(T code, string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters);
    void Info(T code, string formatString, params object[] parameters);
    void InfoR(T code, string formatString, DateTime logTime, bool useGlobalThread = true, params object[] parameters);
    void Warn(T code, string formatString, Exception ex, params object[] parameters);
    void WarnR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = true, params object[] parameters);
    void Error(T code, string formatString, Exception ex, params object[] parameters);
    void ErrorR(T code, string formatString, Exception ex, DateTime logTime, bool useGlobalThread = true, params object[] parameters);
    void Critical(T code, string formatString, Exception ex, params object[] parameters);
}
