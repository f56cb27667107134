using System.Threading;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>A task's cancellation; the meter libraries (ProvoGraphLib/GaldeRio over ElreLin) poll it as their ICancellationToken.</summary>
    public interface ICancellation : ICancellationToken
    {
        bool IsCancellationRequested { get; }

        /// <summary>
        /// The setter lets the source be swapped, so a token taken before a swap does not see
        /// cancellation of the new source.
        /// </summary>
        CancellationTokenSource TokenSource { get; set; }
    }
}
