/*
 * Watches registered threads against deadlines kept on a watchdog clock that only its own thread
 * advances, in 6-second steps. A watched thread registers through AddWatch and must call Pat from
 * itself before its deadline. About once a minute on that clock, the watchdog thread checks for an
 * expired item that is not paused. It either cancels that thread or, if the item shuts down on
 * expiry or the thread is aborted, starts the doomsday timer, runs the shutdown callback and stops
 * itself. The doomsday timer kills the process once no watched thread is alive, or after 60
 * seconds. An optional heartbeat thread shares the watchdog's token and pats itself every second.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.Services
{
    public class WatchdogService
    {
        /// <summary>
        /// Deadline is compared with _watchdogTime, not with the wall clock.
        /// </summary>
        private class WatchdogItem
        {
            public CancelableThread Thread;
            public TimeSpan Timeout;
            public DateTime Deadline;
            public bool Paused = false;
            public bool ShutdownOnExpiry;
        }

        public delegate void LogInfo(string message, DateTime? lastLog = null, bool useGlobalThread = false);

        public delegate void LogError(string message, Exception ex, DateTime? lastLog = null,
            bool useGlobalThread = false);

        /// <summary>
        /// Invoked from the watchdog thread before its sleeps and after each 6 s sleep.
        /// </summary>
        public delegate void ExternalWatchdog();

        /// <summary>
        /// Run on a new thread by InvokeShutdown, which discards any exception it throws.
        /// </summary>
        public delegate void Shutdown();

        /// <summary>
        /// Invoked about once per second on the heartbeat thread.
        /// </summary>
        public delegate void Heartbeat();

        public delegate void HeartbeatStarted();

        public delegate void HeartbeatStopped();

        /// <summary>
        /// The heartbeat thread registers with this instance, and only this instance ever runs
        /// Doomsday.
        /// </summary>
        public static WatchdogService DefaultService => _instance;

        /// <summary>
        /// Keyed by the underlying Thread, so Pat, PauseWatch and the other calls without a thread
        /// argument find the caller through Thread.CurrentThread.
        /// </summary>
        private ConcurrentDictionary<Thread, WatchdogItem> _watchdogItems = new ConcurrentDictionary<Thread, WatchdogItem>();
        private CancelableThread _watchdogThread;
        private ExternalWatchdog _externalWatchdog;
        private Shutdown _shutdown;
        private CancelableThread _heartbeatThread;
        private HeartbeatStarted _heartbeatStarted;
        private Heartbeat _heartbeat;
        private HeartbeatStopped _heartbeatStopped;
        /// <summary>
        /// Starts at default(DateTime) and advances only in the watchdog loop, so deadlines count
        /// watchdog steps. Time spent while the watchdog is stopped does not count.
        /// </summary>
        private DateTime _watchdogTime;
        /// <summary>
        /// Static and set under _syncLock, so at most one doomsday thread starts per process.
        /// </summary>
        private static bool _doomsdayStarted;

        /// <summary>
        /// Acts only while no watchdog thread exists; Stop clears the field so Start can run again.
        /// The heartbeat thread is created only if at least one heartbeat callback is given.
        /// </summary>
        public void Start(ExternalWatchdog externalWatchdog, Shutdown shutdown,
            HeartbeatStarted heartbeatStarted = null, Heartbeat heartbeat = null, HeartbeatStopped heartbeatStopped = null)
        {
            if (_watchdogThread == null)
            {
                _externalWatchdog = externalWatchdog;
                _shutdown = shutdown;
                _watchdogThread = new CancelableThread(WatchdogThread, "Watchdog",
                    new CancellationTokenSource());
                _watchdogThread.Start();
                if (heartbeatStarted != null || heartbeat != null || heartbeatStopped != null)
                {
                    _heartbeatStarted = heartbeatStarted;
                    _heartbeat = heartbeat;
                    _heartbeatStopped = heartbeatStopped;
                    _heartbeatThread = new CancelableThread(HeartbeatThread, "Watchdog Heartbeat",
                        _watchdogThread.CancellationTokenSource);
                    _heartbeatThread.Start();
                }
            }
        }

        /// <summary>
        /// Waits up to 5 s for the thread to end. The cancelled token also ends the heartbeat
        /// thread, and on the default instance the loop's exit starts the doomsday timer.
        /// </summary>
        public void Stop()
        {
            _watchdogThread?.Cancel();
            _watchdogThread?.Join(5000);
            _watchdogThread = null;
        }

        public void AddWatch(CancelableThread thread, bool shutdownOnExpiry)
        {
            AddWatch(thread, TimeSpan.FromSeconds(60), shutdownOnExpiry);
        }

        /// <summary>
        /// Replaces any existing entry for the same thread. The deadline is the current watchdog
        /// time plus the timeout, for example T plus 60 s.
        /// </summary>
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

        public void RemoveWatch()
        {
            RemoveWatch(Thread.CurrentThread);
        }

        public void RemoveWatch(Thread thread)
        {
            try
            {
                _watchdogItems.TryRemove(thread, out var _);
            }
            catch (Exception exc)
            {
                _logger.Error(OspreyCommonLogs.WDSCG0029, "Error while removing watch", exc);
            }
        }

        /// <summary>
        /// Must be called on the watched thread. It moves the deadline to the current watchdog time
        /// plus the item's timeout. An unknown thread is logged and not added.
        /// </summary>
        public void Pat()
        {
            if (!_watchdogItems.TryGetValue(Thread.CurrentThread, out var item))
            {
                _logger.Error(OspreyCommonLogs.WDSCG0174, "Watchdog thread not found {0}", null, Thread.CurrentThread.Name);
            }
            else
            {
                item.Deadline = _watchdogTime.Add(item.Timeout);
            }
        }

        public static event Action KillNow;

        public static void StartDoomsdayTimer()
        {
            lock (_syncLock)
            {
                // Does nothing once started or while no default instance exists.
                if (!_doomsdayStarted && _instance != null)
                {
                    _doomsdayStarted = true;
                    var thread = new Thread(_instance.Doomsday) { Name = "Doomsday" };
                    thread.Start();
                }
            }
        }

        /// <summary>
        /// Counts up to 60 one-second passes. On each pass it kills the process at once if no
        /// watched thread is alive. After the last pass it logs the threads still alive, raises
        /// KillNow, waits 100 ms and kills the process.
        /// </summary>
        private void Doomsday()
        {
            _logger.Info(OspreyCommonLogs.WDSCG0004, "Doomsday timer started");
            // The DateTime serves only as a counter from tick 0, so the loop runs 60 times.
            var doomsday = new DateTime(0, DateTimeKind.Utc);
            var death = doomsday.AddSeconds(60);

            try
            {
                while (doomsday < death)
                {
                    var clean = true;
                    // An empty dictionary counts as clean, which kills the process on the first
                    // pass.
                    foreach (var item in _watchdogItems.Values)
                    {
                        if (item.Thread.IsAlive)
                        {
                            clean = false;
                            break;
                        }
                    }

                    if (clean)
                    {
                        var currentProcess = Process.GetCurrentProcess();
                        _logger.Info(OspreyCommonLogs.WDSCG0005, "Process exited cleanly. Killing root process [{0}]...",
                            currentProcess.ProcessName);
                        currentProcess.Kill();
                    }

                    Thread.Sleep(1000);
                    doomsday = doomsday.AddSeconds(1);
                }

                // Doomsday runs only on _instance, so this is the same dictionary as above.
                foreach (var item in _instance._watchdogItems.Values)
                {
                    if (item.Thread.IsAlive)
                    {
                        _logger.Info(OspreyCommonLogs.WDSCG0006, "Thread {0} still alive beyond doomsday deadline",
                            item.Thread.Thread.Name);
                    }
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
            }

            _logger.Info(OspreyCommonLogs.WDSCG0007, "Doomsday timer killed process");

            // Subscribers get a last chance to act before the process is killed 100 ms later.
            KillNow?.Invoke();

            Thread.Sleep(100);

            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Each outer pass makes up to ten 6 s steps, so deadlines are checked about every 60 s of
        /// watchdog time. For example, a thread added at T=0 with a 60 s timeout and never patted
        /// is not expired at the check at T=60, because 60 &lt; 60 is false. It is caught at T=120.
        /// </summary>
        public void WatchdogThread(CancellationTokenSource tokenSource)
        {
            try
            {
                _logger.Info(OspreyCommonLogs.WDSCG0008, "Watchdog started");
                while (!tokenSource.IsCancellationRequested)
                {
                    PatExternalWatchdog();
                    for (var i = 0; i < 10 && !tokenSource.IsCancellationRequested; i++)
                    {
                        tokenSource.Token.Sleep(6000);
                        _watchdogTime = _watchdogTime.AddSeconds(6);
                        PatExternalWatchdog();
                    }

                    // The break means at most one expired item is handled per check, and the rest
                    // wait for the next check.
                    foreach (var item in _watchdogItems.Values)
                    {
                        if (item.Deadline < _watchdogTime && !item.Paused)
                        {
                            // An aborted thread is treated as fatal even without ShutdownOnExpiry.
                            if (item.ShutdownOnExpiry ||
                                item.Thread.Thread.ThreadState == System.Threading.ThreadState.Aborted ||
                                item.Thread.Thread.ThreadState == System.Threading.ThreadState.AbortRequested)
                            {
                                _logger.Error(OspreyCommonLogs.WDSCG0030,
                                    "Thread {0} did not meet deadline, terminating application", null, item.Thread.Thread.Name);
                                StartDoomsdayTimer();
                                InvokeShutdown();
                                // Ends this loop and, through the shared token, the heartbeat
                                // thread.
                                tokenSource.Cancel();
                            }
                            else
                            {
                                _logger.Warn(OspreyCommonLogs.WDSCG0059,
                                    "Thread {0} did not meet deadline, terminating thread", null, item.Thread.Thread.Name);
                                // Only this thread is cancelled and unwatched, and the process
                                // keeps running.
                                item.Thread.Cancel();
                                RemoveWatch(item.Thread.Thread);
                            }

                            break;
                        }
                    }
                }

                // Any exit of the loop on the default instance, including after Stop, leads to the
                // doomsday timer and a process kill.
                if (this == _instance)
                {
                    StartDoomsdayTimer();
                }
            }
            catch (Exception exc)
            {
                _logger.Error(OspreyCommonLogs.WDSCG0031, "An error occured in watchdog", exc);
                Console.WriteLine(exc);
            }

            _logger.Info(OspreyCommonLogs.WDSCG0009, "Watchdog terminated");
        }

        /// <summary>
        /// The callback runs on its own thread so the watchdog loop is not blocked by it.
        /// </summary>
        public void InvokeShutdown()
        {
            if (_shutdown != null)
            {
                new Thread(() =>
                {
                    try
                    {
                        _shutdown();
                    }
                    catch
                    {
                    }
                }).Start();
            }
        }

        /// <summary>
        /// Registers with DefaultService with the 60 s default timeout and shutdown on expiry. A
        /// heartbeat callback that stalls past its deadline therefore ends the application.
        /// </summary>
        private void HeartbeatThread(CancellationTokenSource tokenSource)
        {
            DefaultService.AddWatch(_heartbeatThread, true);
            try
            {
                _logger.Info(OspreyCommonLogs.WDSCG0050, "Heartbeat started");
                _heartbeatStarted?.Invoke();
                while (!tokenSource.IsCancellationRequested)
                {
                    tokenSource.Token.Sleep(1000);
                    DefaultService.Pat();
                    _heartbeat?.Invoke();
                }

                // Called only on a normal loop exit, not after an exception.
                _heartbeatStopped?.Invoke();
            }
            catch (Exception exc)
            {
                _logger.Error(OspreyCommonLogs.WDSCG0052, "An error occured in heartbeat", exc);
                Console.WriteLine(exc);
            }
            _logger.Info(OspreyCommonLogs.WDSCG0051, "Heartbeat terminated");
            DefaultService.RemoveWatch();
        }

        /// <summary>
        /// Paused items are skipped by the expiry check, but their deadline does not move.
        /// </summary>
        public void PauseWatch()
        {
            if (!_watchdogItems.TryGetValue(Thread.CurrentThread, out var item))
            {
                _logger.Error(OspreyCommonLogs.WDSCG0175, "Watchdog thread not found {0}", null, Thread.CurrentThread.Name);
            }
            else
            {
                item.Paused = true;
            }
        }

        public void ResumeWatch()
        {
            // Patting first gives the resumed thread a full timeout, so a deadline that passed
            // during the pause does not fire at the next check.
            Pat();
            if (!_watchdogItems.TryGetValue(Thread.CurrentThread, out var item))
            {
                _logger.Error(OspreyCommonLogs.WDSCG0176, "Watchdog thread not found {0}", null, Thread.CurrentThread.Name);
            }
            else
            {
                item.Paused = false;
            }
        }

        public void SetWatchTimeout(TimeSpan timeout)
        {
            SetWatchTimeout(Thread.CurrentThread, timeout);
        }

        /// <summary>
        /// Resets both the timeout and the deadline from the current watchdog time.
        /// </summary>
        public void SetWatchTimeout(Thread thread, TimeSpan timeout)
        {
            if (!_watchdogItems.TryGetValue(thread, out var item))
            {
                _logger.Error(OspreyCommonLogs.WDSCG0177, "Watchdog thread not found {0}", null, thread.Name);
            }
            else
            {
                item.Timeout = timeout;
                item.Deadline = _watchdogTime.Add(item.Timeout);
            }
        }

        private void PatExternalWatchdog()
        {
            _externalWatchdog?.Invoke();
        }

        private IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>(true);

        private static WatchdogService _instance = new WatchdogService();
        private static object _syncLock = new object();
    }
}
