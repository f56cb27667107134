/*
 * Adapts a string callback into an IProgressIndicator.
 */
using System;

namespace Osprey.Common.Interfaces.Services
{
  public sealed class ProgressIndicatorFactory : IProgressIndicator
  {
    private Action<string> _update;

    public static IProgressIndicator Create(Action<string> update = null) => (new ProgressIndicatorFactory { _update = update });
    private ProgressIndicatorFactory() { }
    /// <summary>
    /// Forwards each update to the callback, and does nothing when Create was given no callback.
    /// </summary>
    public void Update(string value) => _update?.Invoke(value);
  }
}
