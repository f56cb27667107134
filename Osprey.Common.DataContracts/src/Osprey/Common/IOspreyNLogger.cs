/*
 * Declares logging without codes: one format-string method per level, plus Error, Debug and Warn
 * variants that take a message and an Exception rather than format arguments.
 */
using System.Runtime.CompilerServices;

namespace Osprey.Common;

/// <summary>
/// A simplified abstraction for NLog
/// </summary>
public interface IOspreyNLogger
{
    void Debug(string formatString, params object[] parameters);
    void Info(string formatString, params object[] parameters);
    void Warn(string formatString, params object[] parameters);
    void Error(string formatString, params object[] parameters);
    void ErrorException(string errorMessage, Exception ex);
    void DebugException(string errorMessage, Exception ex);
    void WarnException(string errorMessage, Exception ex);
    void Trace(string formatString, params object[] parameters);
}
