/*
 * Adds a watch to the given busy watcher when constructed and removes it on Dispose, bracketing
 * one busy period.
 */
namespace Osprey.Light.Client.Framework
{
    using System;

    public class BusyWatcherTicket : IDisposable
    {
        private IBusyWatcher _parent = null;

        public BusyWatcherTicket(IBusyWatcher parent)
        {
            _parent = parent;
            _parent.AddWatch(false, 20000);
        }

        public void Dispose()
        {
            _parent.RemoveWatch();
        }
    }
}
