/*
 * Carries a settable cancellation flag behind the shared cancellation interface.
 */
using Osprey.Common.Interfaces.Services;

namespace Osprey.Light.ServerGateway.Legacy
{
    public class CancellationToken : ICancellationToken
    {
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        public bool DoCancel { get; set; }
    }
}
