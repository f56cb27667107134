/*
 * Wraps a CancellationTokenSource behind ICancellation; callers cancel through TokenSource and
 * check either property.
 */
using System.Threading;

namespace Osprey.Common.Interfaces.Services
{
  public sealed class CancellationFactory : ICancellation
  {
    public CancellationTokenSource TokenSource { get; set; } = new CancellationTokenSource();

    public static ICancellation Create() => new CancellationFactory();

    /// <summary>
    /// The private constructor means instances come only from Create.
    /// </summary>
    private CancellationFactory() { }

    public bool IsCancellationRequested => TokenSource.IsCancellationRequested;

    public bool DoCancel => IsCancellationRequested;
  }
}
