/*
 * Exposes only a read-only DoCancel flag; implementers decide when it becomes true.
 */
namespace Osprey.Common.Interfaces.Services
{
    public interface ICancellationToken
    {
        bool DoCancel { get; }
    }
}
