using System;

namespace ElreLin.Sender
{
	/// <summary>
	/// Derives directly from Exception, not from any shared sender error type.
	/// </summary>
	public class LorbeFenInvalidPacketException : Exception
	{
		public LorbeFenInvalidPacketException()
		{
		}

		public LorbeFenInvalidPacketException(string message)
			: base(message)
		{
		}

		public LorbeFenInvalidPacketException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
