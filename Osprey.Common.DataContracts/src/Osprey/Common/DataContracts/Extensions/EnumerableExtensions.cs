namespace Osprey.Common.DataContracts.Extensions;

using System;
using System.Collections.Generic;
using System.Threading;

public static class EnumerableExtensions
{
    /// <summary>
    /// Runs action on each item in order.
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (var item in items)
        {
            action(item);
        }
    }
}

public static class CancellationTokenExtensions
{
    /// <summary>
    /// Waits for the time given unless the token is cancelled first, which throws OperationCanceledException.
    /// </summary>
    public static void Sleep(this CancellationToken token, TimeSpan timeSpan)
    {
        token.WaitHandle.WaitOne(timeSpan);
        token.ThrowIfCancellationRequested();
    }

    public static void Sleep(this CancellationToken token, int milliseconds)
    {
        Sleep(token, TimeSpan.FromMilliseconds(milliseconds));
    }
}
