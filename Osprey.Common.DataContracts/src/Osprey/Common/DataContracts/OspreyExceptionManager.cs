/*
 * Central helper for coded exceptions. It caches one OspreyExceptions<T> factory per code enum and
 * reads back what those factories store in Exception.Data: "Code", "NS", "NumPar", and parameters
 * under the keys 0..n-1. EncodeException flattens an exception and its InnerException chain into
 * linked Ex nodes written as XML, and DecodeException parses that XML while UnwrapException
 * rebuilds the chain. The static constructor runs CreateWrapper first; if that fails, encoding and
 * decoding retry it and return null when it fails again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Osprey.Common.DataContracts.OspreyExceptionMan;

namespace Osprey.Common.DataContracts
{
	public static class OspreyExceptionManager
    {
		/// <summary>
		/// Keyed by code enum type; values are OspreyExceptions&lt;T&gt; stored as object, so
		/// CreateExceptionFactory casts them back.
		/// </summary>
		private static Dictionary<Type, object> _factories;
		private static XmlSerializer _exWrapperSerializer;
		private static XmlSerializerNamespaces _emptyXmlNamespaces;
		private static IOspreyLogger<OspreyCommonLogs> _logger;

	    /// <summary>
	    /// A serializer failure is logged rather than thrown, so the type still loads and later
	    /// calls can retry.
	    /// </summary>
	    static OspreyExceptionManager()
	    {
			_factories = new Dictionary<Type, object> { };
		    _emptyXmlNamespaces = new XmlSerializerNamespaces();
			_logger = OspreyLogManager.GetLogger<OspreyCommonLogs>(true);
		    CreateWrapper();
	    }
		
		private static bool CreateWrapper()
		{
			try
			{
				// FromTypes returns one serializer per listed type, in the same order, so index 0
				// serializes Ex.
				_exWrapperSerializer = XmlSerializer.FromTypes(new[] { typeof(Ex), typeof(string) })[0];
				_emptyXmlNamespaces.Add("", "");
				return true;
			}
			catch (Exception ex)
			{
				_logger.WarnR(OspreyCommonLogs.English, "Unable to create OspreyExceptionManager", ex, DateTime.UtcNow, true);
				return false;
			}
		}

		public static IOspreyExceptions<T> CreateExceptionFactory<T>() where T : struct
		{
			// Holding the lock across lookup and insert ensures that concurrent callers for the
			// same T get the same factory.
			lock (_factories)
			{
				object factory;
				if (!_factories.TryGetValue(typeof(T), out factory))
				{
					// GetNamespace<T> throws when the enum name matches no namespace, and nothing
					// is cached in that case.
					factory = new OspreyExceptions<T>(GetNamespace<T>());
					_factories[typeof(T)] = factory;
				}

				return (IOspreyExceptions<T>)factory;
			}
		}

		/// <summary>
		/// Each overload fetches the cached factory for TCode and forwards the call; the overloads
		/// taking innerException pass it after formatString, matching the factory's parameter
		/// order.
		/// </summary>
		public static Exception CreateException<TException, TCode>(TCode code, string formatString = null, params object[] parameters)
			where TException : Exception, new()
			where TCode : struct
		{
			return CreateExceptionFactory<TCode>().CreateException<TException>(code, formatString, parameters);
		}

		public static Exception CreateException<TException, TCode>(TCode code, Exception innerException, string formatString, params object[] parameters)
			where TException : Exception, new()
			where TCode : struct
		{
			return CreateExceptionFactory<TCode>().CreateException<TException>(code, formatString, innerException, parameters);
		}

		public static Exception CreateException<TCode>(TCode code, string formatString = null, params object[] parameters) where TCode : struct
		{
			return CreateExceptionFactory<TCode>().CreateException(code, formatString, parameters);
		}

		public static Exception CreateException<TCode>(TCode code, Exception innerException, string formatString, params object[] parameters) where TCode : struct
		{
			return CreateExceptionFactory<TCode>().CreateException(code, formatString, innerException, parameters);
		}

		public static int GetNamespace(Exception exception)
		{
			// -1 marks an exception that carries no namespace, such as one not made by a factory.
			if (exception != null && exception.Data.Contains("NS"))
				return (int)exception.Data["NS"];
			return -1;
		}

		public static OspreyExceptionNamespaces GetNamespaceEnum(Exception exception)
		{
			return (OspreyExceptionNamespaces) GetNamespace(exception);
		}

		public static void SetExceptionCode<T>(Exception ex, T code)
		{
			ex.Data["Code"] = code;
			// The namespace comes from the enum's type name: FooExceptions becomes Foo, which
			// Enum.Parse must find in OspreyExceptionNamespaces or it throws.
			ex.Data["NS"] = (OspreyExceptionNamespaces) Enum.Parse(typeof (OspreyExceptionNamespaces), typeof (T).Name.Replace("Exceptions", ""), false);
		}

		public static int GetCode(Exception ex)
		{
			if (ex != null && ex.Data.Contains("Code"))
				return (int)ex.Data["Code"];
			return -1;
		}

		public static bool IsCode<T>(Exception ex, T code) where T : struct
		{
			// Any failure in GetCode<T> yields default(T), so a mismatch is compared against the
			// enum's zero value.
			return GetCode<T>(ex).Equals(code);
		}

		public static T GetCode<T>(Exception ex) where T : struct
		{
			try
			{
				// Negative codes stop here, which covers the -1 returned when no code is stored.
				var nonQCode = GetCode(ex);
				if (nonQCode < 0)
					return default(T);

				// Codes from different namespaces can share a number, so the stored namespace must
				// match T's before the number is read as a T.
				if (GetNamespaceEnum(ex) != (OspreyExceptionNamespaces) Enum.Parse(typeof (OspreyExceptionNamespaces), typeof (T).Name.Replace("Exceptions", "")))
					return default(T);
				
				// GetEnumName returns null for a number with no member; Enum.Parse then throws and
				// the catch returns default(T).
				var name = typeof (T).GetEnumName(nonQCode);
				return (T) Enum.Parse(typeof (T), name);
			}
			catch
			{
				return default(T);
			}
		}

		public static string[] GetParameters(Exception ex)
		{
			if (ex != null && ex.Data.Contains("NumPar"))
			{
				// Parameters sit under the integer keys 0..NumPar-1, as OspreyExceptions and
				// UnwrapException write them; null means no count is stored.
				var num = (int)ex.Data["NumPar"];
				var par = new string[num];
				for (int i = 0; i < num; i++)
				{
					par[i] = (string)ex.Data[i];
				}
				return par;
			}
			return null;
		}

		public static string EncodeException(Exception ex)
		{
			if (_exWrapperSerializer == null && !CreateWrapper())
				return null;
			
			if (ex == null)
				return null;

			// One Ex node is filled per exception in the chain, and a new linked node is added
			// only when another inner exception follows.
			var exFirst = new Ex();
			var exPrev = exFirst;
			while (ex != null)
			{
				exPrev.Mes = ex.Message;
				// Strips characters outside the listed ranges, and lone surrogate halves, from the
				// message and stack trace so the serializer can write them.
				const string regexSearch = "[^\\x09\\x0A\\x0D\\x20-\\uD7FF\\uE000-\\uFFFD\\uD800-\\uDFFF]|[\\uD800-\\uDBFF](?![\\uDC00-\\uDFFF])|(?<![\\uD800-\\uDBFF])[\\uDC00-\\uDFFF]";
				exPrev.Mes = Regex.Replace(exPrev.Mes, regexSearch, "");
				exPrev.StackTrace = ex.StackTrace;
				if (ex.StackTrace != null)
				{
					exPrev.StackTrace = Regex.Replace(ex.StackTrace, regexSearch, "");
				}

				exPrev.NS = GetNamespace(ex);
				exPrev.Code = GetCode(ex);
				exPrev.Par = GetParameters(ex);
				exPrev.Type = ex.GetType().FullName;
				ex = ex.InnerException;
				if (ex != null)
				{
					exPrev.Inner = new Ex();
					exPrev = exPrev.Inner;
				}
			}
			using (var sw = new System.IO.StringWriter())
			{
				_exWrapperSerializer.Serialize(sw, exFirst);
				sw.Flush();
				var exml = sw.ToString();
				// Drops the text ahead of the first <NS> element, such as the XML declaration and
				// the root's opening tag, and puts a bare <Ex> tag in front.
				exml = exml.Substring(exml.IndexOf("<NS>"));
				exml = "<Ex>\n" + exml;
				return exml;
			}
		}

		public static Exception DecodeException(string xml)
		{
			if (_exWrapperSerializer == null && !CreateWrapper())
				return null;

			if (xml == null)
				return null;
			
			try
			{
				// Removes the xsi:nil markers, matched only with a space on both sides, before
				// parsing.
				xml = xml.Replace(" xsi:nil=\"true\" ", "");
				using (var sr = new System.IO.StringReader(xml))
				{
					var wrapper = (Ex)_exWrapperSerializer.Deserialize(sr);
					return UnwrapException(wrapper);
				}
			}
			catch (Exception e)
			{
				// Logging is wrapped so a logger failure cannot escape; an unparsable string just
				// yields null.
				try
				{
					OspreyLogManager.GetLogger<OspreyCommonLogs>(true).ErrorR(OspreyCommonLogs.UnableToDecodeException, "Unable to decode exception from XML: {0}", e, DateTime.UtcNow, true, xml);
				}
				catch { }
				return null;
			}
		}

		private static Exception UnwrapException(Ex wrapper)
		{
			Exception inner = null;
			// Inner exceptions are rebuilt first, so each outer exception can be constructed
			// around its inner one.
			if (wrapper.Inner != null)
			{
				inner = UnwrapException(wrapper.Inner);
			}
			Exception ex = null;
			if (wrapper.Type != null)
			{
				try
				{
					// When the type name cannot be resolved, or the type has no (string,
					// Exception) constructor, ex stays null and a plain Exception is used below.
					var t = Type.GetType(wrapper.Type);
					if (t != null)
					{
						var constructor = t.GetConstructor(new[] { typeof(string), typeof(Exception) });
						if (constructor != null)
						{
							ex = (Exception)constructor.Invoke(new object[] { wrapper.Mes, inner });
						}
					}
				}
				catch { }
			}
			if (ex == null)
			{
				// With a blank message, the type name becomes the message.
				ex = new Exception(string.IsNullOrWhiteSpace(wrapper.Mes) ? wrapper.Type : wrapper.Mes, inner);
			}

			// Restores the Data keys that GetNamespace, GetCode and GetParameters read, plus the
			// stored stack trace under "ST", since the rebuilt, never-thrown exception has none of
			// its own.
			ex.Data["NS"] = wrapper.NS;
			ex.Data["Code"] = wrapper.Code;
			ex.Data["ST"] = wrapper.StackTrace;
			if (wrapper.Par != null)
			{
				ex.Data["NumPar"] = wrapper.Par.Length;
				for (int i = 0; i < wrapper.Par.Length; i++)
				{
					ex.Data[i] = wrapper.Par[i];
				}
			}
			else
			{
				ex.Data["NumPar"] = 0;
			}
			return ex;
		}

		private static OspreyExceptionNamespaces GetNamespace<T>()
		{
			// Uses the same naming rule as SetExceptionCode, but only a trailing "Exceptions" is
			// cut, and a failed match throws with the name.
			var name = typeof(T).Name;
			if (name.EndsWith("Exceptions"))
				name = name.Substring(0, name.Length - "Exceptions".Length);

			OspreyExceptionNamespaces exceptionNamespaces;
			if (!Enum.TryParse(name, out exceptionNamespaces))
				throw new Exception($"Exception namespace {name} not found");

			return exceptionNamespaces;
		}
    }
}
