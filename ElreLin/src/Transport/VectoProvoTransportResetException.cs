using System;

namespace ElreLin.Transport
{
	/// <summary>
	/// Thrown by a transport whose link was broken but has recovered; the command must be sent again.
	/// </summary>
	public class VectoProvoTransportResetException : Exception
	{
		public VectoProvoTransportResetException()
		{
		}

		public VectoProvoTransportResetException(string message)
			: base(message)
		{
		}

		public VectoProvoTransportResetException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
