using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Handles the Osprey exception handling and hides away the fact that
    /// exceptions are attributed with data containing addition information.
    /// </summary>
    public static class OspreyExceptionManager
    {
        /// <summary>
        /// Keyed by the code enum type; values are OspreyExceptions&lt;T&gt; stored as object so
        /// one dictionary serves every T. Guarded by its own lock.
        /// </summary>
        static Dictionary<Type, object> _factories = new Dictionary<Type, object>();
        static XmlSerializer _exWrapperSerializer;
        static XmlSerializerNamespaces _emptyXmlNamespaces = new XmlSerializerNamespaces();

        static OspreyExceptionManager()
        {
            // Construction failure is swallowed; Encode and Decode retry CreateWrapper and return
            // null if it still fails.
            CreateWrapper();
        }

        private static bool CreateWrapper()
        {
            try
            {
                _exWrapperSerializer = XmlSerializer.FromTypes(new Type[] { typeof(OspreyExceptionMan.Ex), typeof(string) })[0];
                // An empty prefix mapped to an empty namespace.
                _emptyXmlNamespaces.Add("", "");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }




        /// <summary>
        /// Creates the exception factory.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        /// <remarks>
        /// It is called the name of the specific exception enum & is 
        /// remembered against the enum type.
        /// 
        /// Example:
        /// Calling CreateExceptionFactory<MAExceptions>() 
        /// Where MAExceptions = enum {Error1,Error2...};
        /// 
        /// The exceptions can be generated later by calling
        /// CreateException( MiddlewareExceptions.Error1 );
        /// 
        /// This would generate a standard exception, but the addition
        /// information would be attributed to the exception.
        /// </remarks>
        public static IOspreyExceptions<T> CreateExceptionFactory<T>() where T : struct
        {
            // Lock makes the check-then-add atomic, so each enum type gets a single cached factory
            // even under concurrent first calls.
            lock (_factories)
            {
                object o;
                if (!_factories.TryGetValue(typeof(T), out o))
                {
                    // Throws if the enum name, minus any "Exceptions" suffix, is not a
                    // OspreyExceptionNamespaces member. In that case nothing is cached.
                    o = new OspreyExceptions<T>(GetNamespace<T>());
                    _factories[typeof(T)] = o;
                }
                return (IOspreyExceptions<T>)o;
            }
        }

        /// <summary>
        /// Helper method that creates a factory and calls CreateException.
        /// This is slow because the lookup is done for the factory every time.
        /// </summary>
        /// <typeparam name="TException">The type of the exception.</typeparam>
        /// <typeparam name="TCode">The code.</typeparam>
        /// <param name="code">The code.</param>
        /// <param name="formatString">The format string.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public static Exception CreateException<TException, TCode>(TCode code, string formatString = null, params object[] parameters)
            where TException : Exception, new()
            where TCode : struct
        {
            return CreateExceptionFactory<TCode>().CreateException<TException>(code, formatString, parameters);
        }

        /// <summary>
        /// Helper method that creates a factory and calls CreateException.
        /// This is slow because the lookup is done for the factory every time.
        /// </summary>
        /// <typeparam name="TException">The type of the exception.</typeparam>
        /// <typeparam name="TCode">The code.</typeparam>
        /// <param name="code">The code.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="formatString">The format string.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public static Exception CreateException<TException, TCode>(TCode code, string formatString, Exception innerException, params object[] parameters)
            where TException : Exception, new()
            where TCode : struct
        {
            return CreateExceptionFactory<TCode>().CreateException<TException>(code, formatString, innerException, parameters);
        }

        /// <summary>
        /// Helper method that creates a factory and calls CreateException.
        /// This is slow because the lookup is done for the factory every time.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="formatString">The format string.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public static Exception CreateException<TCode>(TCode code, string formatString = null, params object[] parameters) where TCode : struct
        {
            return CreateExceptionFactory<TCode>().CreateException(code, formatString, parameters);
        }

        /// <summary>
        /// Helper method that creates a factory and calls CreateException.
        /// This is slow because the lookup is done for the factory every time.
        /// </summary>
        /// <typeparam name="TCode">The code.</typeparam>
        /// <param name="code">The code.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="formatString">The format string.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public static Exception CreateException<TCode>(TCode code, string formatString, Exception innerException, params object[] parameters) where TCode : struct
        {
            return CreateExceptionFactory<TCode>().CreateException(code, formatString, innerException, parameters);
        }

        /// <summary>
        /// Returns -1 when the exception is null or carries no namespace tag. The stored value must
        /// be a boxed int, or the cast throws.
        /// </summary>
        public static int GetNamespace(Exception exception)
        {
            if (exception != null && exception.Data.Contains("NS"))
                return (int)exception.Data["NS"];
            return -1;
        }

        public static OspreyExceptionNamespaces GetNamespaceEnum(Exception exception)
        {
            return (OspreyExceptionNamespaces)GetNamespace(exception);
        }

        /// <summary>
        /// Stores the code as T itself, not as int, and GetCode's int cast needs it unboxed as int.
        /// Replace removes "Exceptions" anywhere in the name, and Enum.Parse throws for an unknown
        /// name.
        /// </summary>
        public static void SetExceptionCode<T>(Exception ex, T code)
        {
            ex.Data["Code"] = code;
            ex.Data["NS"] = (OspreyExceptionNamespaces)Enum.Parse(typeof(OspreyExceptionNamespaces), typeof(T).Name.Replace("Exceptions", ""), false);
        }

        public static int GetCode(Exception ex)
        {
            if (ex != null && ex.Data.Contains("Code"))
                return (int)ex.Data["Code"];
            return -1;
        }

        /// <summary>
        /// Reads parameters stored under integer keys 0..NumPar-1; returns null when NumPar is
        /// absent.
        /// </summary>
        public static string[] GetParameters(Exception ex)
        {
            if (ex != null && ex.Data.Contains("NumPar"))
            {
                
                int num = (int)ex.Data["NumPar"];
                string[] par = new string[num];
                for(int c=0; c<num; c++)
                {
                    par[c] = (string)ex.Data[c];
                }
                return par;
            }
            return null;
        }

        /// <summary>
        /// Encode exception to storable executable xml.
        /// Returns null on error.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string EncodeException(Exception ex)
        {
            // Lazily retries creating the serializer in case the static constructor failed.
            if (_exWrapperSerializer == null && !CreateWrapper())
                return null;

            if (ex == null)
                return null;

            // Deconstruct the exception.
            OspreyExceptionMan.Ex current = new OspreyExceptionMan.Ex();
            OspreyExceptionMan.Ex ret = current;
            // Flattens the InnerException chain into a linked list of Ex nodes, outermost first.
            while (ex != null)
            {
                current.Mes = ex.Message;
                // Strips characters XML 1.0 cannot hold (control characters other than tab, LF and
                // CR, plus U+FFFE and U+FFFF) so the serializer does not throw.
                var regexPattern = @"[^\x09\x0A\x0D\x20-\uD7FF\uE000-\uFFFD]";
                current.Mes = Regex.Replace(current.Mes, regexPattern, "");
                
                current.StackTrace = ex.StackTrace;
                if (ex.StackTrace != null)
                    current.StackTrace = Regex.Replace(ex.StackTrace, regexPattern, "");

                current.NS = GetNamespace(ex);
                current.Code = GetCode(ex);
                current.Par = GetParameters(ex);
                current.Type = ex.GetType().FullName;
                ex = ex.InnerException;
                if (ex != null)
                {
                    current.Inner = new OspreyExceptionMan.Ex();
                    current = current.Inner;
                }
            }
            using (var stringwriter = new System.IO.StringWriter())
            {
                _exWrapperSerializer.Serialize(stringwriter, ret);
                stringwriter.Flush();
                string xml = stringwriter.ToString();
                // Drops the first two lines of the serializer output, which hold the declaration
                // and the namespaced root, and replaces them with a bare <Ex> root. This depends
                // on the serializer's line layout.
                xml = xml.Substring(xml.IndexOf('\n') + 1); //<Ex xmlns:xsi=... removal
                xml = "<Ex>\n" + xml.Substring(xml.IndexOf('\n') + 1); //<Ex xmlns:xsd... removal
                return xml;
            }
        }

        /// <summary>
        /// Decode encode exception from xml.
        /// Returns null in error case.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static Exception DecodeException(string xml)
        {
            if (_exWrapperSerializer == null && !CreateWrapper())
                return null;

            if (xml == null)
                return null;
            // Any parse failure is returned as an Exception carrying the raw xml, not thrown.
            try
            {
                //remove silly xml error codes
                xml = xml.Replace(" xsi:nil=\"true\" ", "");
                using (var reader = new System.IO.StringReader(xml))
                {
                    var exWrapper = (OspreyExceptionMan.Ex)_exWrapperSerializer.Deserialize(reader);
                    return UnwrapException(exWrapper);
                }
            }
            catch(Exception xe)
            {
                try
                {
                    return new Exception("Unable to decode excepton from XML:" + xml, xe);
                }
                catch { };
                return null;
            }
        }


        private static Exception UnwrapException(OspreyExceptionMan.Ex wrapper)
        {
            Exception inner = null;
            if (wrapper.Inner != null)
            {
                // Inner exceptions are rebuilt first, so each outer one can be constructed with
                // its inner already in place.
                inner = UnwrapException(wrapper.Inner);
            }


            Exception ex = null;
            //try create of type specified, pass inner exception if existing
            //works only if inner already decoded to expose construcor.
            if (wrapper.Type != null)
            {
                try
                {
                    // Type.GetType with only a full name resolves types from the calling assembly
                    // and mscorlib. For other types ex stays null and the generic fallback is
                    // used.
                    Type tExnType = Type.GetType(wrapper.Type);
                    if (tExnType != null)
                    {
                        var ctr = tExnType.GetConstructor(new Type[] { typeof(string), typeof(Exception) });
                        if (ctr != null)
                        {
                            // Only a (string, Exception) constructor is tried; types without one
                            // fall back to a plain Exception.
                            ex = (Exception)ctr.Invoke(new object[] { wrapper.Mes, inner });
                        }
                    }
                }
                catch
                {}
            }
            // default fallback exception
            if (ex == null)
            {
                //if mesage is empty, this means that the type is not present in default XML Exception Resource file
                //in that case display the type name in the exception to help developers
                ex = new Exception(string.IsNullOrWhiteSpace(wrapper.Mes) ? wrapper.Type : wrapper.Mes, inner);
            }

            // load attributes
            ex.Data["NS"] = wrapper.NS;
            ex.Data["Code"] = wrapper.Code;
            // The original stack trace cannot be restored onto the new exception, so it is kept in
            // Data under "ST".
            ex.Data["ST"] = wrapper.StackTrace;
            if (wrapper.Par != null)
            {
                // Mirrors the layout written by CreateException: NumPar plus integer keys, so
                // GetParameters works on decoded exceptions.
                ex.Data["NumPar"] = wrapper.Par.Length;
                for (int c = 0; c < wrapper.Par.Length; c++)
                {
                    ex.Data[c] = wrapper.Par[c];
                }
            }
            else
            {
                ex.Data["NumPar"] = 0;
            }
            return ex;
        }

        /// <summary>
        /// Gets the exception namespace from the name of the exception enum,
        /// without its "Exceptions" suffix.
        /// </summary>
        private static OspreyExceptionNamespaces GetNamespace<T>()
        {
            string name = typeof(T).Name;
            if (name.EndsWith("Exceptions"))
                name = name.Substring(0, name.Length - "Exceptions".Length);

            OspreyExceptionNamespaces exNamespace;
            if (!Enum.TryParse(name, out exNamespace))
                throw new Exception(string.Format("Exception namespace {0} not found", name));
            return exNamespace;
        }
    }

    /// <summary>
    /// An individual exception holder.
    /// </summary>
    public class OspreyExceptions<T> : IOspreyExceptions<T> where T : struct 
    {
        /// <summary>
        /// Fixed per enum type at creation by the manager.
        /// </summary>
        OspreyExceptionNamespaces _namespace;

        /// <summary>
        /// Initializes a new instance of the <see cref="OspreyExceptions"/> class.
        /// </summary>
        public OspreyExceptions(OspreyExceptionNamespaces exNamespace)
        {
            _namespace = exNamespace;
        }

        /// <summary>
        /// Creates an exception.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="formatString">The format string.</param>
        /// <param name="p">The p.</param>
        /// <returns></returns>
        public Exception CreateException(T code, string formatString = null, params object[] p)
        {
            return CreateException<Exception>(code, formatString, null, p);
        }

        /// <summary>
        /// Creates the exception.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="formatString">The format string to use. Use {0}..{n} for substitutions.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="p">The parameters to substitute in the formatString.</param>
        /// <returns></returns>
        public Exception CreateException(T code, string formatString, Exception innerException, params object[] p)
        {
            return CreateException<Exception>(code, formatString, innerException, p);
        }

        /// <summary>
        /// Creates an exception of a specific type.
        /// </summary>
        /// <typeparam name="TException">The type of the exception.</typeparam>
        /// <param name="code">The code.</param>
        /// <param name="formatString">The format string.</param>
        /// <param name="p">The p.</param>
        /// <returns></returns>
        public Exception CreateException<TException>(T code, string formatString = null, params object[] p) where TException : Exception, new()
        {
            return CreateException<TException>(code, formatString, null, p);
        }

        /// <summary>
        /// Cached constructor signatures to avoid allocating new arrays on every call.
        /// </summary>
        static Type[] _typesMessageInner = new Type[] { typeof(string), typeof(Exception) };
        static Type[] _typesMessage = new Type[] { typeof(string) };
        static Type[] _typesEmpty = new Type[] { };

        /// <summary>
        /// Creates the exception of a specified type.
        /// </summary>
        /// <typeparam name="TException">The type of the exception.</typeparam>
        /// <param name="code">The code.</param>
        /// <param name="formatString">The format string to use. Use {0}..{n} for substitutions.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="p">The parameters to substitute in the formatString.</param>
        /// <returns></returns>
        public Exception CreateException<TException>(T code, string formatString, Exception innerException, params object[] p) where TException : Exception, new()
        {

            Exception ex = null;

            string message = null;
            try
            {
                // On a bad format string or arguments, the raw format string becomes the message
                // instead of throwing.
                message = formatString == null ? null : String.Format(formatString, p);
            }
            catch
            {
                message = formatString;
            }

            // Constructor choice: (message, inner) when an inner exception is given, (message)
            // when a format string is given, otherwise the parameterless one. If the chosen one is
            // missing, a plain Exception is created.
            if (innerException != null)
            {
                ConstructorInfo constructor = typeof(TException).GetConstructor(_typesMessageInner);
                if (constructor != null)
                {
                    ex = (Exception)constructor.Invoke(new object[] { message, innerException });
                }
            }
            else if (formatString != null)
            {
                ConstructorInfo constructor = typeof(TException).GetConstructor(_typesMessage);
                if (constructor != null)
                {
                    ex = (Exception)constructor.Invoke(new object[] { message });
                }

            }
            else
            {
                ConstructorInfo constructor = typeof(TException).GetConstructor(_typesEmpty);
                if (constructor != null)
                {
                    ex = (Exception)constructor.Invoke(null);
                }
            }
            // if we don't have an exception, use a standard one
            if (ex == null)
                ex = new Exception(formatString, innerException);

            // Convert.ToInt32 throws if the code's underlying value does not fit in an int.
            ex.Data["Code"] = Convert.ToInt32(code);
            ex.Data["NS"] = (int)_namespace;
            // Parameters are stored as strings, and nulls stay null, so they serialize as text; p
            // must not be null.
            for (int c = 0; c < p.Length; c++)
            {
                if (p[c] == null)
                    ex.Data[c] = null;
                else
                    ex.Data[c] = p[c].ToString();
            }
            ex.Data["NumPar"] = p.Length;
            return ex;
        }


    }
}
