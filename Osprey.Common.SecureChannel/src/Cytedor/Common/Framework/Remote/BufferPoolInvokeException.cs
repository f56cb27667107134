/*
 * Exception that the remote session's invoke paths throw for disposed connections, short reads and
 * invalid response lengths.
 */
using System;
using Osprey.Common.Framework;

namespace Osprey.Common.Framework.Remote
{
	[Serializable]
	public class BufferPoolInvokeException : Exception
	{
		public BufferPoolInvokeException(string message) : base(message)
		{
		}
	}
}
