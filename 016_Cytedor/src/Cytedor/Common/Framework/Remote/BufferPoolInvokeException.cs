using System;
using Cytedor.Common.Framework;

namespace Cytedor.Common.Framework.Remote
{
	[Serializable]
	public class BufferPoolInvokeException : Exception
	{
		public BufferPoolInvokeException(string message) : base(message)
		{
		}
	}
}
