using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;


// Here's what this service does
//
// 1. Starts the dead watchdog thread using Start.  Optional parameters
//    allow you to pass in a heartbeat thread, heartbeat thread start/stop
//    notifications, and an external watchdog lambda method
// 2. Before starting any work, have the thread call AddWatch
// 3.  After doing work, have the thread call RemoveWatch
// 4. If RemoveWatch is not called before the delay, the
//    watchdog logic will run.
//
// a.  If the watched thread does not request shutdown on expiry, it will be cancelled.
//
// b. Otherwise, or if the thread is already aborted, the root application
//    is terminated.
//

namespace Osprey.Common.Services
{
    public class WatchdogService
    {
        // Thread that checks the watched threads
        private CancelableThread _watchdogThread;
        private ExternalWatchdog _externalWatchdog;
        private Shutdown _shutdown;

        // Thread used to call heartbeat from host dependent code
        private CancelableThread _heartbeatThread;
        private HeartbeatStarted _heartbeatStarted;
        private Heartbeat _heartbeat;
        private HeartbeatStopped _heartbeatStopped;

        public delegate void LogError(string message, Exception ex, DateTime? lastLog = null, bool useGlobalThread = false);
        public delegate void LogInfo(string message, DateTime? lastLog = null, bool useGlobalThread = false);
        public delegate void ExternalWatchdog();
        public delegate void HeartbeatStarted();
        public delegate void Heartbeat();
        public delegate void HeartbeatStopped();
        public delegate void Shutdown();

        private class WatchdogItem
        {
            public CancelableThread Thread;
            public TimeSpan Timeout;
            public DateTime Deadline;
            public bool Paused;
            public bool ShutdownOnExpiry;
        }

        // Thread, WatchdogItem
        private ConcurrentDictionary<Thread, WatchdogItem> _watchdogItems = new ConcurrentDictionary<Thread, WatchdogItem>();

        private IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();
        public WatchdogService()
        {
        }

        public static WatchdogService DefaultService => _instance;

        private DateTime _watchdogTime;

        public void Start(ExternalWatchdog externalWatchdog, Shutdown shutdown,
            HeartbeatStarted heartbeatStarted = null, Heartbeat heartbeat = null, HeartbeatStopped heartbeatStopped = null)
        {
            if (_watchdogThread == null)
            {
                _externalWatchdog = externalWatchdog;
                _shutdown = shutdown;

                _watchdogThread = new CancelableThread(WatchdogThread, "Watchdog", new CancellationTokenSource());
                _watchdogThread.Start();

                // If any notification passed in create a thread
                if ((heartbeatStarted != null) || (heartbeat != null) || (heartbeatStopped != null))
                {
                    _heartbeatStarted = heartbeatStarted;
                    _heartbeat = heartbeat;
                    _heartbeatStopped = heartbeatStopped;

                    _heartbeatThread = new CancelableThread(
                        HeartbeatThread,
                       "Watchdog Heartbeat",
                        _watchdogThread.CancellationTokenSource);
                    _heartbeatThread.Start();
                }
            }
        }

        public void Stop()
        {
            _watchdogThread?.Cancel();
            _watchdogThread?.Join(5000);
            _watchdogThread = null;
        }

        // Add thread to watchdog
        public void AddWatch(CancelableThread thread, bool shutdownOnExpiry)
        {
            AddWatch(thread, TimeSpan.FromSeconds(60), shutdownOnExpiry);
        }

        // Add thread to watch
        public void AddWatch(CancelableThread thread, TimeSpan timeout, bool shutdownOnExpiry)
        {
            _watchdogItems[thread.Thread] = new WatchdogItem
            {
                Thread = thread,
                Timeout = timeout,
                Deadline = _watchdogTime.Add(timeout),
                ShutdownOnExpiry = shutdownOnExpiry
            };
        }

        // Remove watch from current thread
        public void RemoveWatch()
        {
            RemoveWatch(Thread.CurrentThread);
        }

        // Remove thread from watch
        public void RemoveWatch(Thread thread)
        {
            try
            {
                _watchdogItems.TryRemove(thread, out var watchdogItem);
            }
            catch (Exception ex)
            {
                _logger.Error(OspreyCommonLogs.ErrorRemovingWatch, "Error while removing watch", ex);
            }
        }

        public void Pat()
        {
            if (!_watchdogItems.TryGetValue(Thread.CurrentThread, out var watchdogItem))
            {
                _logger.Error(OspreyCommonLogs.WatchdogNotFound1, "Watchdog thread not found {0}", null, Thread.CurrentThread.Name);
                return;
            }

            watchdogItem.Deadline = _watchdogTime.Add(watchdogItem.Timeout);
        }

        // Event fired while doomsday thread is running
        public static event Action KillNow;

        // Dead Watchdog thread logic
        // Created by Start, cancelled by Stop
        public void WatchdogThread(CancellationTokenSource tokenSource)
        {
            // Log that the watchdog thread started
            // This thread is not watched itself
            try
            {
                _logger.Info(OspreyCommonLogs.WatchdogStarted, "Watchdog started");

                while (!tokenSource.IsCancellationRequested)
                {
                    // Alert as to not forget to pat
                    PatExternalWatchdog();

                    // Sleep up to 10 cycles of 6sec in case cancel
                    for (int count = 0; count < 10 && !tokenSource.IsCancellationRequested; count++)
                    {
                        tokenSource.Token.Sleep(6000);
                        _watchdogTime = _watchdogTime.AddSeconds(6);

                        // Alert as to not forget to pat
                        PatExternalWatchdog();
                    }

                    // Walk through all
                    foreach (var item in _watchdogItems.Values)
                    {
                        // Check if thread didn't meet dead line
                        if ((item.Deadline < _watchdogTime) && !item.Paused)
                        {
                            if (item.ShutdownOnExpiry || (item.Thread.Thread.ThreadState == System.Threading.ThreadState.Aborted) || (item.Thread.Thread.ThreadState == System.Threading.ThreadState.AbortRequested))
                            {
                                // Thread is stuck an shutdown is requested or thread already awkward state so shutdown
                                _logger.Error(OspreyCommonLogs.ThreadDeadlineNotMet, "Thread {0} did not meet deadline, terminating application", null, item.Thread.Thread.Name);

                                // First start doomsday timer
                                StartDoomsdayTimer();

                                // Invoke shut down
                                InvokeShutdown();

                                // Terminate watchdog thread!
                                tokenSource.Cancel();
                                break;
                            }
                            else
                            {
                                // Thread is stuck so cancel it and stop watching it
                                _logger.Warn(OspreyCommonLogs.ThreadDeadlineNotMetNoShutdown, "Thread {0} did not meet deadline, terminating thread", null, item.Thread.Thread.Name);
                                item.Thread.Cancel();
                                RemoveWatch(item.Thread.Thread);
                                // this should tell the thread to terminate after a given timeout
                                break;
                            }
                        }
                    }
                }

                // Start countdown if this is the default service
                if (this == _instance)
                {
                    StartDoomsdayTimer();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(OspreyCommonLogs.WatchdogError, "An error occured in watchdog", ex);
                Console.WriteLine(ex);
            }

            _logger.Info(OspreyCommonLogs.WatchdogTerminated, "Watchdog terminated");
        }

        // Called to fire shutdown event
        public void InvokeShutdown()
        {
            if (_shutdown != null)
            {
                // Start a thread to ensure shutdown excutes in separate thread
                Thread thread = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        _shutdown();
                    }
                    catch
                    {
                    }
                }));
                thread.Start();
            }
        }

        public static void StartDoomsdayTimer()
        {
            lock (_syncLock)
            {
                // Only start one time!
                if (!_doomsdayStarted && (_instance != null))
                {
                    _doomsdayStarted = true;

                    Thread thread = new Thread(_instance.Doomsday);
                    thread.Name = "Doomsday";
                    thread.Start();
                }
            }
        }

        private void Doomsday()
        {
            // Wait up to 60 sec before exiting process
            _logger.Info(OspreyCommonLogs.DoosdayTimerStarted, "Doomsday timer started");

            // Track total sleep time for timeout in 60 seconds
            var endTime = new DateTime(0, DateTimeKind.Utc);
            var totalSleep = endTime.AddSeconds(60);
            try
            {
                // Loop for one minute or until all threads are terminated
                for (; endTime < totalSleep; endTime = endTime.AddSeconds(1))
                {
                    // Check all threads
                    var allTerminated = true;
                    foreach (var item in _watchdogItems.Values)
                    {
                        if (item.Thread.IsAlive)
                        {
                            allTerminated = false;
                            break;
                        }
                    }

                    if (allTerminated)
                    {
                        Process process = Process.GetCurrentProcess();
                        _logger.Info(OspreyCommonLogs.ProcessExitedKillingRoot, "Process exited cleanly. Killing root process [{0}]...", process.ProcessName);
                        process.Kill();
                    }

                    Thread.Sleep(1000);
                }

                // this means the process did not exit nicely so we are terminating root
                // list all threads that didn't exit and were asked to cancel
                foreach (var item in _instance._watchdogItems.Values)
                {
                    if (item.Thread.IsAlive)
                    {
                        _logger.Info(OspreyCommonLogs.ThreadAliveBeyondDeadline, "Thread {0} still alive beyond doomsday deadline", item.Thread.Thread.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            _logger.Info(OspreyCommonLogs.DoosdayTimerKilledProcess, "Doomsday timer killed process");

            // Give the event a chance to fire
            KillNow?.Invoke();

            var delay = 100;
            // Just sleep a little to give event chance to run
            Thread.Sleep(delay);

            // Ensure that is seppuku
            Process.GetCurrentProcess().Kill();
        }


        // Watchdog heartbeat thread
        // Created by Start, cancellation token wired various watchdog threads
        private void HeartbeatThread(CancellationTokenSource tokenSource)
        {
            // Register thread with watchdog logic
            DefaultService.AddWatch(_heartbeatThread, true);

            // Log that the watchdog thread started
            try
            {
                _logger.Info(OspreyCommonLogs.HeartbeatStarted, "Heartbeat started");

                // Invoke start event
                if (_heartbeatStarted != null)
                {
                    _heartbeatStarted();
                }

                while (!tokenSource.IsCancellationRequested)
                {
                    // Wait 1 second between heartbeat
                    tokenSource.Token.Sleep(1000);

                    // Pat us
                    DefaultService.Pat();

                    // Call our heartbeat
                    if (_heartbeat != null)
                    {
                        _heartbeat();
                    }
                }

                // If we are here an exit we so call stop
                if (_heartbeatStopped != null)
                {
                    _heartbeatStopped();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(OspreyCommonLogs.HeartbeatError, "An error occured in heartbeat", ex);
                Console.WriteLine(ex);
            }

            _logger.Info(OspreyCommonLogs.HeartbeatTerminated, "Heartbeat terminated");

            // Stop the watch
            DefaultService.RemoveWatch();
        }

        public void PauseWatch()
        {
            if (!_watchdogItems.TryGetValue(Thread.CurrentThread, out var watchdogItem))
            {
                _logger.Error(OspreyCommonLogs.WatchdogNotFound2, "Watchdog thread not found {0}", null, Thread.CurrentThread.Name);
                return;
            }
            watchdogItem.Paused = true;
        }

        public void ResumeWatch()
        {
            Pat();
            if (!_watchdogItems.TryGetValue(Thread.CurrentThread, out var watchdogItem))
            {
                _logger.Error(OspreyCommonLogs.WatchdogNotFound3, "Watchdog thread not found {0}", null, Thread.CurrentThread.Name);
                return;
            }
            watchdogItem.Paused = false;
        }

        public void SetWatchTimeout(TimeSpan timeout)
        {
            SetWatchTimeout(Thread.CurrentThread, timeout);
        }


        public void SetWatchTimeout(Thread thread, TimeSpan timeout)
        {
            var target = thread ?? Thread.CurrentThread;
            if (!_watchdogItems.TryGetValue(target, out var watchdogItem))
            {
                _logger.Error(OspreyCommonLogs.WatchdogNotFound4, "Watchdog thread not found {0}", null, target.Name);
                return;
            }
            watchdogItem.Timeout = timeout;

            // Update the deadline with the new timeout
            watchdogItem.Deadline = _watchdogTime.Add(timeout);
        }

        private void PatExternalWatchdog()
        {
            _externalWatchdog?.Invoke();
        }

        private static WatchdogService _instance = new WatchdogService();
        static object _syncLock = new object();
        static bool _doomsdayStarted;
    }
}
