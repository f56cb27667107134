using System;

namespace Osprey.Common
{
    /// <summary>
    /// Secure transport channel that encrypts and serializes (to binary) method parameters and results.
    /// </summary>
    public interface ISecureProxy
    {
        /// <summary>
        /// Gives the proxy the provider used to encrypt parameters and decrypt results.
        /// </summary>
        void SetSecurityProvider(SecurityProvider securityProvider);
        object GetTransparentProxy();
        event Action<double> TransferSpeedAvailable;
        event Action<TransferStat> TransferStatAvailable;
        bool DecryptResult { get; set; }
        void Terminate();
    }
}
