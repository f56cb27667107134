/*
 * Hands out loggers built by a factory that must first be registered with SetLogFactory. Until
 * then GetNLogger and CreateLogger throw, and GetLogger throws or returns null. GetLogger caches
 * one logger per log-enum type, creating it under a lock on the factory. The log namespace is the
 * enum's type name with a trailing "Logs" removed. OspreyNLogger wraps the cached OspreyCommonLogs
 * logger behind a format-string interface. GetXmlStringForParameters turns a parameter array into
 * an XML string-array fragment.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Osprey.Common
{
    public static class OspreyLogManager
    {
        /// <summary>
        /// Shared by all logger types; GetNLogger and GetLogger read and write it only while
        /// holding the factory lock.
        /// </summary>
        private static Dictionary<Type, object> _loggers = new Dictionary<Type, object>();
        private static IOspreyLogFactory _factory;

        private static XmlSerializer _stringArraySerializer;
        private static XmlSerializerNamespaces _emptyXmlNamespaces;

        static OspreyLogManager()
        {
            _emptyXmlNamespaces = new XmlSerializerNamespaces();
            // The serializer and an empty namespace mapping are built once; the mapping keeps the
            // default xsi and xsd namespace declarations off the serialized root element.
            _stringArraySerializer = XmlSerializer.FromTypes(new[] { typeof(string[]) })[0];
            _emptyXmlNamespaces.Add("", "");
        }

        /// <summary>
        /// Replacing the factory does not clear loggers already cached from the previous one, and
        /// later calls lock on the new instance.
        /// </summary>
        public static void SetLogFactory(IOspreyLogFactory factory)
        {
            _factory = factory;
        }

        public static IOspreyNLogger GetNLogger()
        {
            if (_factory == null)
            {
                throw new Exception("Factory method not created yet");
            }
            lock (_factory)
            {
                object log;
                if (!_loggers.TryGetValue(typeof(OspreyNLogger), out log))
                {
                    // Calls GetLogger while already holding the factory lock; Monitor locks are
                    // re-entrant on the same thread, so this does not deadlock.
                    log = new OspreyNLogger(GetLogger<OspreyCommonLogs>());
                    _loggers[typeof(OspreyNLogger)] = log;
                }
                return (IOspreyNLogger)log;
            }
        }

        public static IOspreyLogger<T> GetLogger<T>(bool throwOnFactoryNotCreated = true) where T : struct
        {
            if (_factory == null)
            {
                if (throwOnFactoryNotCreated)
                    throw new Exception("Factory method not created yet");
                else
                    return null;
            }
            lock(_factory)
            { 
                object log;
                // Keyed by the enum type, while the NLogger wrapper is stored under
                // typeof(OspreyNLogger), so the two entries never collide.
                if (!_loggers.TryGetValue(typeof(T), out log))
                {
                    var ospreyLogNamespace = GetNamespace<T>();
                    log = _factory.CreateLogger<T>(ospreyLogNamespace, null);
                    _loggers[typeof(T)] = log;
                }
                return (IOspreyLogger<T>)log;
            }
        }

        /// <summary>
        /// For example, a type named OspreyCommonLogs becomes "OspreyCommon", which must be an
        /// OspreyLogNamespaces member or this throws. A name without the suffix is parsed
        /// unchanged.
        /// </summary>
        private static OspreyLogNamespaces GetNamespace<T>() where T : struct
        {
            var namespaceString = typeof(T).Name;
            if (namespaceString.EndsWith("Logs"))
            {
                namespaceString = namespaceString.Substring(0, namespaceString.Length - 4);
            }
            OspreyLogNamespaces ospreyLogNamespace;
            if (Enum.TryParse<OspreyLogNamespaces>(namespaceString, out ospreyLogNamespace))
            {
                return ospreyLogNamespace;
            }
            else
            {
                throw new Exception($"Log namespace {namespaceString} not found");
            }
        }

        /// <summary>
        /// Not cached: each call asks the factory for a new logger that carries the given state.
        /// </summary>
        public static IOspreyLogger<T> CreateLogger<T>(object state) where T : struct
        {
            if (_factory == null)
            {
                throw new Exception("Factory method not created yet");
            }
            return _factory.CreateLogger<T>(GetNamespace<T>(), state);
        }

        /// <summary>
        /// Each parameter becomes its ToString text, with null turned into an empty string, and the
        /// array is serialized as XML. Everything up to the first newline, which is the XML
        /// declaration, is dropped. Returns null for a null or empty array.
        /// </summary>
        public static string GetXmlStringForParameters(object[] parameters)
        {
            if (parameters != null && parameters.Length > 0)
            {
                using (var ms = new StringWriter())
                {
                    var stringParameters = parameters.Select((x) => { return x == null ? "" : x.ToString(); }).ToArray();
                    _stringArraySerializer.Serialize(ms, stringParameters, _emptyXmlNamespaces);
                    var xmlString = ms.ToString();
                    var index = xmlString.IndexOf('\n');
                    return xmlString.Substring(index + 1); // strip header
                }
            }
            else
            {
                return null;
            }
        }
    }


    /// <summary>
    /// Adapts the common logger to printf-style calls. Debug and Info pass the parameters straight
    /// through. Error and Warn put null in the exception slot ahead of the parameters.
    /// DebugException folds the exception text into the message instead of passing the exception
    /// separately.
    /// </summary>
    internal class OspreyNLogger : IOspreyNLogger
    {
        private IOspreyLogger<OspreyCommonLogs> _logger;

        public OspreyNLogger(IOspreyLogger<OspreyCommonLogs> commonLogger)
        {
            _logger = commonLogger;
        }

        public void Debug(string formatString, params object[] parameters)
        {
            _logger.Debug(OspreyCommonLogs._, formatString, parameters);
        }

        public void DebugException(string errorMessage, Exception ex)
        {
            _logger.Debug(OspreyCommonLogs._, $"{errorMessage} : {ex}");
        }

        public void Error(string formatString, params object[] parameters)
        {
            _logger.Error(OspreyCommonLogs._, formatString, null, parameters);
        }

        public void ErrorException(string errorMessage, Exception ex)
        {
            _logger.Error(OspreyCommonLogs._, errorMessage, ex);
        }

        public void Info(string formatString, params object[] parameters)
        {
            _logger.Info(OspreyCommonLogs._, formatString, parameters);
        }

        public void Trace(string formatString, params object[] parameters)
        {
            // Trace is the only method here that passes no OspreyCommonLogs entry.
            _logger.Trace(formatString, parameters);
        }

        public void Warn(string formatString, params object[] parameters)
        {
            _logger.Warn(OspreyCommonLogs._, formatString, null, parameters);
        }

        public void WarnException(string errorMessage, Exception ex)
        {
            _logger.Warn(OspreyCommonLogs._, errorMessage, ex);
        }
    }
}
