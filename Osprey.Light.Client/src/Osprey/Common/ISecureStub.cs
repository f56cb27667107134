using Osprey.Common.Interfaces.Services;
using System;

namespace Osprey.Common
{
    /// <summary>
    /// A stub/client service layer that supports encryption and decryption using a Security provider
    /// </summary>
    public interface ISecureStub : ISecureChannelServiceContract, IDisposable
    {
        SecurityProvider SecurityProvider { set; }
        /// <summary>
        /// Set-only, so the flag can be configured on the stub but not read back.
        /// </summary>
        bool AutoAuthenticate { set; }
    }
}
