/*
 * Declares a Sender-namespace exception type whose constructors hand an optional message and inner
 * exception straight to Exception.
 */
using System;

namespace ElreLin.Sender
{
	public class VectoProvoInvalidPacketException : Exception
	{
		public VectoProvoInvalidPacketException()
		{
		}

		public VectoProvoInvalidPacketException(string message)
			: base(message)
		{
		}

		public VectoProvoInvalidPacketException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
