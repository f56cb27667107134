/*
 * Declares a Sender-namespace exception type that passes messages to Exception, or builds one from
 * two lengths.
 */
using System;

namespace ElreLin.Sender
{
	public class VectoProvoInvalidPayloadException : Exception
	{
		public VectoProvoInvalidPayloadException()
		{
		}

		public VectoProvoInvalidPayloadException(string message)
			: base(message)
		{
		}

		public VectoProvoInvalidPayloadException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// The message takes minLength as its first number and payloadLength as its second, so (3,
		/// 8) reads "at least 8 bytes long, but is 3 bytes long."
		/// </summary>
		public VectoProvoInvalidPayloadException(int payloadLength, int minLength) : base(
			string.Format("Payload should be at least {0} bytes long, but is {1} bytes long.", minLength, payloadLength)
		)
		{
			
		}
	}
}
