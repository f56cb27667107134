/*
 * Exception type with the standard three constructors, thrown when an operation needs a completed
 * connection.
 */
using System;

namespace ElreLin.Sender
{
	public class VectoGraphNotConnectedException : Exception
	{
		public VectoGraphNotConnectedException() : base() { }
		public VectoGraphNotConnectedException(string message) : base(message) { }
		public VectoGraphNotConnectedException(string message, Exception innerException) : base(message, innerException) { }
	}
}
