/*
 * Tracks busy state as a counter of open watches and raises IsBusy change notifications only when
 * the count moves between zero and one. A ticket adds a watch when it is created and removes it
 * when it is disposed, so a using block marks a busy span. A watch with a positive timeout also
 * expires on a one-shot timer, and the completion handler runs when the count returns to zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using Caliburn.Micro;
using Osprey.Light.Client.Interfaces.Framework;

namespace Osprey.Light.Client.Framework
{
    public class BusyWatcherTicket : IDisposable
    {
        IBusyWatcher _parent;

        public BusyWatcherTicket(IBusyWatcher parent)
        {
            _parent = parent;
            _parent.AddWatch();
        }

        public void Dispose()
        {
            _parent.RemoveWatch();
        }
    }

    [Export(typeof(IBusyWatcher))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class BusyWatcher : PropertyChangedBase, IBusyWatcher
    {
        int _counter;
        object _lockObject = new object();

        public bool IsBusy { get { return _counter > 0; } }

        public List<Timer> _timers = new List<Timer>();

        private Action _completionHandler = () => { };

        public void AddWatch(bool reset = false, int timeoutMs = 20000)
        {
            // The same value bounds both the lock wait and the expiry timer. With -1
            // (Timeout.Infinite) it waits forever and sets no timer, and with 0 it tries the lock
            // once. If the lock is not obtained, the count stays unchanged and the completion
            // handler runs.
            bool gotLock = Monitor.TryEnter(_lockObject, timeoutMs);
            
            if (gotLock)
            {
                try
                {
                    if (reset)
                        _counter = 0;
                    if (Interlocked.Increment(ref _counter) == 1)
                        NotifyOfPropertyChange(() => IsBusy);

                    if (timeoutMs > 0)
                    {
                        // Timer callbacks run on a thread-pool thread, so the resulting
                        // RemoveWatch and IsBusy notification may arrive off the UI thread.
                        _timers.Add(new Timer(x => { RemoveWatch(); }, null, timeoutMs, Timeout.Infinite));
                    }
                }
                finally
                {
                    Monitor.Exit(_lockObject);
                }
            }
            else
            {
                _completionHandler();
            }
        }

        public void SetCompletionHandler(Action handler)
        {
            _completionHandler = handler;
        }

        public void RemoveWatch()
        {
            lock (_lockObject)
            {
                if (_counter > 0)
                {
                    if (Interlocked.Decrement(ref _counter) == 0)
                    {
                        NotifyOfPropertyChange(() => IsBusy);
                        _completionHandler();
                        foreach(var timer in _timers)
                        {
                            timer.Dispose();
                        }
                    }
                }
            }
        }

        public BusyWatcherTicket GetTicket()
        {
            return new BusyWatcherTicket(this);
        }
    }
}
