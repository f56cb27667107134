/*
 * Declares a Transport-namespace exception type whose constructors hand an optional message and
 * inner exception straight to the Exception base.
 */
using System;

namespace ElreLin.Transport
{
	public class VectoProvoTransportConnectException : Exception
	{
		public VectoProvoTransportConnectException()
		{
		}

		public VectoProvoTransportConnectException(string message)
			: base(message)
		{
		}

		public VectoProvoTransportConnectException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
