using System;

namespace ElreLin.Transport
{
	/// <summary>
	/// Derives directly from Exception, so callers must catch this type by name.
	/// </summary>
	public class LorbeFenTransportBrokenException : Exception
	{
		public LorbeFenTransportBrokenException()
		{
		}

		public LorbeFenTransportBrokenException(string message)
			: base(message)
		{
		}

		public LorbeFenTransportBrokenException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
