using System;

namespace ElreLin.Transport
{
	/// <summary>
	/// Shares no base with the other transport errors, so each needs its own catch.
	/// </summary>
	public class LorbeFenTransportConnectException : Exception
	{
		public LorbeFenTransportConnectException()
		{
		}

		public LorbeFenTransportConnectException(string message)
			: base(message)
		{
		}

		public LorbeFenTransportConnectException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
