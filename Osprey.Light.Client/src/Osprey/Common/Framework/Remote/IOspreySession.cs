/*
 * Contract for a remote session on a versioned secure channel: keyed by a Guid, it takes a
 * security provider, can start a listener session for a callback target, raises Disposing with
 * itself, and exposes cancellation, timeout, retry count and an invocation lock.
 */
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using System;
using System.Threading;

namespace Osprey.Common.Framework.Remote
{
    public interface IOspreySession : IDisposable, IVersionedSecureChannelServiceContract, ISecureChannelServiceContract
    {
        event Action<IOspreySession> Disposing;

        void SetSecurityProvider(SecurityProvider securityProvider);

        Guid SessionKey { get; }
        bool IsDisposed { get; }
        CancellationTokenSource TokenSource { get; }
        
        void InitiateListenerSession(ICallbackTargetInfo callbackTarget, SecurityProvider securityProvider,
            bool autoAuthenticate = false);

        bool Terminating { get; set; }
        TimeSpan Timeout { get; }
        ICallbackTargetInfo CallbackTarget { get; }
        int RetryCount { get; set; }
        object SessionInvokeLock { get; }
    }
}
