/*
 * Declares a Transport-namespace exception type whose constructors hand an optional message and
 * inner exception straight to the Exception base.
 */
using System;

namespace ElreLin.Transport
{
	public class VectoProvoTransportTimeoutException : Exception
	{
		public VectoProvoTransportTimeoutException()
		{
		}

		public VectoProvoTransportTimeoutException(string message)
			: base(message)
		{
		}

		public VectoProvoTransportTimeoutException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
