/*
 * Pairs a Thread with a CancellationTokenSource and keeps two static registries keyed by Thread,
 * one for token sources and one for wrappers, so code that holds only the Thread can look up, test
 * or cancel its token. Constructors register the thread in both registries. The delegate
 * constructors also build the thread, and its body runs through ThreadRunner, which drops the
 * token entry when the body ends. CancelThread signals the token once and then calls the cancel
 * notification. A Thread can be wrapped again only after Remove clears its wrapper entry, and the
 * extension methods add lookups and stream calls bounded by a timeout and a token.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Osprey.Common.DataContracts.Extensions;

namespace Osprey.Common.DataContracts
{
    public class CancelableThread
    {
        private static IOspreyLogger<OspreyCommonLogs> _logger;
        private static IOspreyLogger<OspreyCommonLogs> Logger => _logger = _logger ?? OspreyLogManager.GetLogger<OspreyCommonLogs>(true);

        /// <summary>
        /// Token source per registered thread. ThreadRunner, CancelThread and Remove take entries
        /// out, so a missing entry means the thread was never registered, has ended its body, was
        /// cancelled or was removed.
        /// </summary>
        private static ConcurrentDictionary<Thread, CancellationTokenSource> _cancellationTokens = new ConcurrentDictionary<Thread, CancellationTokenSource>();
        /// <summary>
        /// Wrapper per registered thread. Only Remove takes entries out, so a second wrapper for
        /// the same Thread is rejected even after the thread has finished.
        /// </summary>
        private static ConcurrentDictionary<Thread, CancelableThread> _cancelableThreads = new ConcurrentDictionary<Thread, CancelableThread>();
        CancellationTokenSource _tokenSource;
        System.Action<Thread, object> _cancelledNotification;
        /// <summary>
        /// Set by the delegate constructors, whose thread bodies take no Start argument; Start uses
        /// it to reject a non-null state.
        /// </summary>
        private bool _startWithoutState;
        /// <summary>
        /// Set only by Start with a non-null state, and handed to the cancel notification.
        /// </summary>
        private object _state;

        /// <summary>
        /// With a null tokenSource it makes its own. The duplicate check runs before both registry
        /// writes, so an existing registration is left in place when it throws.
        /// </summary>
        public CancelableThread(Thread thread, CancellationTokenSource tokenSource = null, System.Action<Thread, object> cancelledNotification = null)
        {

            Thread = thread;
            _tokenSource = tokenSource != null ? tokenSource : new CancellationTokenSource();
            CancellationToken = _tokenSource.Token;
            var existingCancelableThread = GetCancelableThread(thread);
            if (existingCancelableThread != null)
                throw new Exception($"Cannot create two CancelableThread objects for the same thread. Existing thread: {existingCancelableThread.Name}, new thread {thread.Name})");
            _cancellationTokens[thread] = _tokenSource;
            _cancelableThreads[thread] = this;
            _cancelledNotification = cancelledNotification;
        }

        /// <summary>
        /// Runs threadStart through ThreadRunner and adapts stoppedNotification to drop the state
        /// argument. No cancel notification is passed on, so CancelThread calls none for wrappers
        /// made here.
        /// </summary>
        public CancelableThread(System.Action<CancellationTokenSource> threadStart, string threadName, CancellationTokenSource tokenSource, System.Action<Thread> stoppedNotification = null) :
            this(new Thread(() => ThreadRunner((t, o) => { threadStart?.Invoke(t); }, tokenSource, (t, o) => { stoppedNotification?.Invoke(t); }, null)) { Name = threadName }, tokenSource)
        {
            // The thread body reads this parameter when it runs, so it gets the token source that
            // Cancel signals, also when null was passed and the constructor called above made one.
            tokenSource = _tokenSource;
            _startWithoutState = true;
        }

        /// <summary>
        /// The state given here is captured in the thread body and passed to threadStart and
        /// stoppedNotification, so Start must be called without state.
        /// </summary>
        public CancelableThread(System.Action<CancellationTokenSource, object> threadStart, string threadName, CancellationTokenSource tokenSource, System.Action<Thread, object> stoppedNotification = null, object state = null) :
            this(new Thread(() => ThreadRunner(threadStart, tokenSource, stoppedNotification, state)) { Name = threadName}, tokenSource)
        {
            // As above: the thread body gets the token source that Cancel signals.
            tokenSource = _tokenSource;
            _startWithoutState = true;
        }

        /// <summary>
        /// Runs as the thread body. An exception from threadStart or stoppedNotification is logged
        /// at debug level and swallowed, so stoppedNotification runs only after the body returns
        /// normally.
        /// </summary>
        private static void ThreadRunner(System.Action<CancellationTokenSource, object> statefullThreadStart, CancellationTokenSource tokenSource, Action<Thread, object> stoppedNotification, object state)
        {
            try
            {
                Logger.Debug(OspreyCommonLogs.ThreadStarted, "Thread {0} started", Thread.CurrentThread.Name ?? "Unnamed");
                statefullThreadStart?.Invoke(tokenSource, state);
                Logger.Debug(OspreyCommonLogs.ThreadStopped, "Thread {0} stopped", Thread.CurrentThread.Name ?? "Unnamed");
                stoppedNotification?.Invoke(Thread.CurrentThread, state);
            }
            catch (Exception e)
            {
                Logger.Debug(OspreyCommonLogs.ThreadStopped, "Thread {0} faulted with exception {1}", Thread.CurrentThread.Name ?? "Unnamed", e);
            }
            // Reached after both the normal and the faulted path. Once the token entry is gone,
            // IsCancelled reports true and CancelThread finds nothing, while the wrapper entry
            // stays until Remove.
            CancellationTokenSource tokens;
            _cancellationTokens.TryRemove(Thread.CurrentThread, out tokens);
        }

        public Thread Thread { get; set; }

        public void Sleep(TimeSpan timeSpan)
        {
            CancellationToken.Sleep(timeSpan);
        }
        public void Sleep(int milliseconds)
        {
            CancellationToken.Sleep(milliseconds);
        }

        public string Name => Thread.Name;

        public CancellationTokenSource CancellationTokenSource => _tokenSource;

        public CancellationToken CancellationToken { get; private set; }

        /// <summary>
        /// TryRemove makes this one-shot per registration: a second call, or one after the body has
        /// ended, finds no entry and does nothing. The token is cancelled before the notification
        /// runs, and the notification gets the state stored by Start.
        /// </summary>
        public static void CancelThread(Thread thread)
        {
            CancellationTokenSource tokens;
            if (_cancellationTokens.TryRemove(thread, out tokens))
            {
                tokens.Cancel();
                CancelableThread cancelableThread;
                if (_cancelableThreads.TryGetValue(thread, out cancelableThread) && cancelableThread != null)
                    cancelableThread._cancelledNotification?.Invoke(thread, cancelableThread._state);
            }
        }

        public static void CancelAll()
        {
            // Keys returns a snapshot, so the removals CancelThread makes do not disturb the loop.
            foreach (var thread in _cancellationTokens.Keys)
                CancelThread(thread);
        }

        public static CancellationTokenSource GetTokenSource(Thread thread)
        {
            CancellationTokenSource tokens;
            if (_cancellationTokens.TryGetValue(thread, out tokens))
                return tokens;
            return null;
        }

        /// <summary>
        /// Throws before touching the thread when a delegate-built wrapper is given a state, since
        /// its body takes no Start argument. Otherwise a non-null state is stored for the cancel
        /// notification and passed to Thread.Start.
        /// </summary>
        public void Start(object state = null)
        {
            if (_startWithoutState && state != null)
                throw new Exception("Cannot start thread with state parameter created without thread constructor");
            if (state != null)
            {
                _state = state;
                Thread.Start(state);
            }
            else
                Thread.Start();
        }

        public static CancelableThread GetCancelableThread(Thread thread)
        {
            CancelableThread cancelableThread;
            if (_cancelableThreads.TryGetValue(thread, out cancelableThread))
                return cancelableThread;
            return null;
        }

        /// <summary>
        /// Drops both entries, which must happen before the same Thread can be wrapped again; a
        /// Thread with no entries is a no-op.
        /// </summary>
        public static void Remove(Thread thread)
        {
            CancelableThread cancelableThread;
            _cancelableThreads.TryRemove(thread, out cancelableThread);
            CancellationTokenSource tokens;
            _cancellationTokens.TryRemove(thread, out tokens);
        }

        public void Cancel()
        {
            CancelThread(Thread);
        }

        public bool Join(TimeSpan timeSpan)
        {
            return Thread.Join(timeSpan);
        }

        public bool Join(int milliseconds)
        {
            return Thread.Join(milliseconds);
        }

        public bool IsAlive => Thread.IsAlive;

        /// <summary>
        /// Reads the token captured at construction, so it still answers after the registry entries
        /// are removed.
        /// </summary>
        public bool IsCancellationRequested => CancellationToken.IsCancellationRequested;
    }

    public static partial class ThreadExtensions
        {
            public static CancellationTokenSource GetCancellationTokenSource(this Thread thread)
            {
                return CancelableThread.GetTokenSource(thread);
            }

            /// <summary>
            /// Returns true when no token source is registered, for example for a thread never
            /// wrapped or one whose body has ended.
            /// </summary>
            public static bool IsCancelled(this Thread thread)
            {
                var cts = CancelableThread.GetTokenSource(thread);
                return cts != null ? cts.IsCancellationRequested : true;
            }
            /// <summary>
            /// Blocks for at most timeout, e.g. TimeSpan.FromSeconds(2) waits 2000 ms. Cancellation
            /// during the wait makes Wait throw OperationCanceledException, and a timed-out wait
            /// leaves the task incomplete, reported as TimeoutException. Returns the byte count the
            /// read produced.
            /// </summary>
            public static int Read(this Stream stream, byte[] buffer, int offset, int count, TimeSpan timeout, CancellationTokenSource token)
            {
                var readResult = stream.ReadAsync(buffer, offset, count, token.Token);

                readResult.Wait((int)timeout.TotalMilliseconds, token.Token);

                if (token.IsCancellationRequested || readResult.IsCanceled)
                    throw new OperationCanceledException();
                if (readResult.IsFaulted || !readResult.IsCompleted)
                    throw new TimeoutException();
                
                return readResult.Result;
            }

            /// <summary>
            /// Asks ReadAtLeastAsync for buffer.Length bytes; past the early return it handles
            /// cancellation and timeout as Read does.
            /// </summary>
            public static void ReadAtLeast(this Stream stream, byte[] buffer, TimeSpan timeout, CancellationTokenSource token)
            {
                var readResult = ReadAtLeastAsync(stream, buffer, buffer.Length, token.Token);

                // the read often completes synchronously, so only wait when it has not; a read that
                // ended faulted or canceled goes on to the wait, which throws its error
                if (readResult.IsCompletedSuccessfully)
                    return;

                readResult.AsTask().Wait((int)timeout.TotalMilliseconds, token.Token);

                if (token.IsCancellationRequested || readResult.IsCanceled)
                    throw new OperationCanceledException();

                if (readResult.IsFaulted || !readResult.IsCompleted)
                    throw new TimeoutException();
            }

            /// <summary>
            /// Same timeout and cancellation handling as Read, applied to an asynchronous write.
            /// </summary>
            public static void Write(this Stream stream, byte[] buffer, int offset, int count, TimeSpan timeout, CancellationTokenSource token)
            {
                var writeResult = stream.WriteAsync(buffer, offset, count, token.Token);

                writeResult.Wait((int)timeout.TotalMilliseconds, token.Token);

                if (token.IsCancellationRequested || writeResult.IsCanceled)
                    throw new OperationCanceledException();
                if (writeResult.IsFaulted || !writeResult.IsCompleted)
                    throw new TimeoutException();
            }
        }
}
