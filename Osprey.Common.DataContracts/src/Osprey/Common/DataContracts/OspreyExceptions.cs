/*
 * Creates exceptions tagged with a code of enum T and this factory's namespace. Every overload
 * ends in the four-argument generic CreateException. That method formats the message and picks a
 * constructor of TException by reflection according to which arguments were given. It then writes
 * Code, NS, the parameters and NumPar into Exception.Data, the layout OspreyExceptionManager reads
 * back.
 */
using System;

namespace Osprey.Common.DataContracts
{
	public class OspreyExceptions<T> : IOspreyExceptions<T> where T : struct
	{
		private static Type[] _typesMessageInner = new [] { typeof(string), typeof(Exception) };
		private static Type[] _typesMessage = new [] { typeof(string) };
		private static Type [] _typesEmpty = new  Type[0];

		private OspreyExceptionNamespaces _namespace;

		public OspreyExceptions(OspreyExceptionNamespaces exNamespace)
		{
			_namespace = exNamespace;
		}

		public Exception CreateException(T code, string formatString = null, params object[] p)
		{
			return CreateException<Exception>(code, formatString, null, p);
		}

		public Exception CreateException(T code, string formatString, Exception innerException, params object[] p)
		{
			return CreateException<Exception>(code, formatString, innerException, p);
		}

		public Exception CreateException<TException>(T code, string formatString = null, params object[] p) where TException : Exception, new()
		{
			return CreateException<TException>(code, formatString, null, p);
		}

		public Exception CreateException<TException>(T code, string formatString, Exception innerException, params object[] p) where TException : Exception, new()
		{
			Exception newException = null;

			string str = null;
			try
			{
				// A format string that does not fit the parameters, e.g. "{1}" with one parameter,
				// makes String.Format throw, and the unformatted text is used instead.
				str = formatString == null ? null : String.Format(formatString, p);
			}
			catch
			{
				str = formatString;
			}

			// An inner exception takes priority, a message-only constructor is used when a format
			// string exists, and the parameterless constructor is used otherwise.
			if (innerException != null)
			{
				var constructor = typeof(TException).GetConstructor(_typesMessageInner);
				if (constructor != null)
				{
					newException = (Exception)constructor.Invoke(new object[] { str, innerException });
				}
			}
			else if (formatString != null)
			{
				var constructor = typeof(TException).GetConstructor(_typesMessage);
				if (constructor != null)
				{
					newException = (Exception)constructor.Invoke(new object[] { str });
				}
			}
			else
			{
				var constructor = typeof(TException).GetConstructor(_typesEmpty);
				if (constructor != null)
				{
					newException = (Exception)constructor.Invoke(null);
				}
			}
			if (newException == null)
			{
				// Reached when TException lacks the chosen constructor; here the message is the
				// raw format string.
				newException = new Exception(formatString, innerException);
			}
			
			// Convert.ToInt32 stores the enum's number, e.g. a member with value 3 is stored as 3;
			// parameters follow as strings under keys 0..n-1.
			newException.Data["Code"] = Convert.ToInt32(code);
			newException.Data["NS"] = (int) _namespace;
			for (var i = 0; i < p.Length; i++)
			{
				newException.Data[i] = p[i]?.ToString();
			}
			newException.Data["NumPar"] = p.Length;
			return newException;
		}
	}
}
