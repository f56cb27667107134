using System;

namespace ElreLin.Sender
{
	public class LorbeFenCommsFailureException : Exception
	{
		public LorbeFenCommsFailureException()
		{
		}

		public LorbeFenCommsFailureException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Passing the underlying error as innerException keeps its stack trace.
		/// </summary>
		public LorbeFenCommsFailureException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
