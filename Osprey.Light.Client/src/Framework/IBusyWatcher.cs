/*
 * Tracks pending work: callers add watches, each with a timeout defaulting to 20000 ms, and later
 * remove them.
 */
using System;

namespace Osprey.Light.Client.Framework
{

    public interface IBusyWatcher
    {
        bool IsBusy { get; }

        void AddWatch(bool reset = false, int timeoutMs = 20000);
        void SetCompletionHandler(Action completionHandler);
        void RemoveWatch();
        BusyWatcherTicket GetTicket();
    }


}
