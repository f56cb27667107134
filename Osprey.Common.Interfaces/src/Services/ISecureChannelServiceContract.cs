/*
 * Disposable contract that passes pooled buffers through a secure channel, with an encrypt flag on
 * each call.
 */
using System;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.Interfaces.Services
{
    public interface ISecureChannelServiceContract : IDisposable
    {
        [Obsolete]
        BufferPoolItem Invoke( byte[] data, int length, bool encrypt );
		
        BufferPoolMemoryStream Invoke( BufferPoolMemoryStream stream, bool encrypt );
    }
}
