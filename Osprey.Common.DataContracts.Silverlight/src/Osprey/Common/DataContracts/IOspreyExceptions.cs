/*
 * Contract for building an exception from a code of type T, an optional format string with
 * parameters, and optionally an inner exception.
 */
using System;

namespace Osprey.Common.DataContracts
{
    public interface IOspreyExceptions<T>
    {
        /// <summary>
        /// The generic overloads let the caller choose the exception type, which must have a
        /// parameterless constructor.
        /// </summary>
        Exception CreateException<TException>(T code, string formatString = null, params object[] parameters) where TException: Exception, new();
        Exception CreateException<TException>(T code, string formatString, Exception innerException, params object[] parameters) where TException: Exception, new();
        Exception CreateException(T code, string formatString = null, params object[] parameters);
        Exception CreateException(T code, string formatString, Exception innerException, params object[] parameters);
    }
}
