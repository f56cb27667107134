using System.Threading;

namespace Osprey.Common.Interfaces.Services
{
    public interface ICancellation
    {
        bool IsCancellationRequested { get; }

        /// <summary>
        /// The setter lets the source be swapped, so a token taken before a swap does not see
        /// cancellation of the new source.
        /// </summary>
        CancellationTokenSource TokenSource { get; set; }
    }
}
