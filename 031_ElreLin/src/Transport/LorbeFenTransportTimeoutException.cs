using System;

namespace ElreLin.Transport
{
	/// <summary>
	/// Derives directly from Exception, so a general Exception handler also catches it.
	/// </summary>
	public class LorbeFenTransportTimeoutException : Exception
	{
		public LorbeFenTransportTimeoutException()
		{
		}

		public LorbeFenTransportTimeoutException(string message)
			: base(message)
		{
		}

		public LorbeFenTransportTimeoutException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
