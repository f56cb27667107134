/*
 * Declares a Sender-namespace exception type whose constructors hand an optional message and inner
 * exception straight to Exception.
 */
using System;

namespace ElreLin.Sender
{
	public class VectoProvoCommsFailureException : Exception
	{
		public VectoProvoCommsFailureException()
		{
		}

		public VectoProvoCommsFailureException(string message)
			: base(message)
		{
		}

		public VectoProvoCommsFailureException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
