/*
 * Declares a Transport-namespace exception type whose constructors hand an optional message and
 * inner exception straight to the Exception base.
 */
using System;

namespace ElreLin.Transport
{
	public class VectoProvoTransportBrokenException : Exception
	{
		public VectoProvoTransportBrokenException()
		{
		}

		public VectoProvoTransportBrokenException(string message)
			: base(message)
		{
		}

		public VectoProvoTransportBrokenException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
