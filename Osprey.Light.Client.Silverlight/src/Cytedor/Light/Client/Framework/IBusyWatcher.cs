/*
 * Contract for a busy state that is tracked through added and removed watches, with a completion
 * handler and tickets.
 */
using System;
namespace Osprey.Light.Client.Framework
{
    public interface IBusyWatcher
    {
        bool IsBusy { get; }
        /// <summary>
        /// timeoutMs defaults to 20000, which is 20 seconds.
        /// </summary>
        void AddWatch(bool reset = false, int timeoutMs = 20000);
        void SetCompletionHandler(Action completionHandler);
        void RemoveWatch();

        BusyWatcherTicket GetTicket();
    }
}
