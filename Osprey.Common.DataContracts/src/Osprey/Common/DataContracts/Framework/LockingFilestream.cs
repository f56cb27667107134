namespace Osprey.Common.DataContracts.Framework;

using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

using Monitor = System.Threading.Monitor;

/// <summary>
/// Implements a lock per filename, to avoid thread clashes whilst accessing same file
/// </summary>
public class LockingFilestream : IDisposable
{
    /// <summary>
    /// One lock object per filename string, shared by every instance in the process; paths that
    /// differ only in spelling get separate locks.
    /// </summary>
    private static ConcurrentDictionary<string, object> _locks = new ConcurrentDictionary<string, object>();

    private object _lock;

    /// <summary>
    /// Gets a file handle/stream with which to access the file
    /// </summary>
    public FileStream FileStream { get; private set; }

    /// <summary>
    /// Creates a lock for the specified file
    /// </summary>
    /// <param name="filename">The file to lock</param>
    /// <param name="write">If true, opens the file for writing</param>
    /// <param name="timeoutSeconds">Amount of time to wait before reporting a lock timeout</param>
    public LockingFilestream(string filename, bool write = false, int timeoutSeconds = 10)
    {
        // Retry until this filename has a lock object, whether another thread added it first or
        // this one did.
        while (_lock == null)
        {
            if (_locks.TryGetValue(filename, out _lock))
            {
                continue;
            }

            var newLock = new object();
            if (_locks.TryAdd(filename, newLock))
            {
                _lock = newLock;
            }
        }

        // Each try waits up to a second for the lock, so timeoutSeconds is about the longest wait;
        // open failures add another second of sleep.
        for (var retrycount = 0; retrycount < timeoutSeconds; retrycount++)
        {
            if (!Monitor.TryEnter(_lock, 1000))
            {
                continue;
            }

            try
            {
                FileStream = write
                                 ? File.OpenWrite(filename)
                                 : File.OpenRead(filename);
            }
            catch (Exception ex)
            {
                // The lock is released before sleeping so other threads can use the file in the
                // meantime.
                Monitor.Exit(_lock);
                if (retrycount == timeoutSeconds - 1)
                {
                    throw new Exception("Cannot open EEPROM", ex);
                }

                Thread.Sleep(1000);
                continue;
            }

            return;
        }

        throw new Exception("EEPROM lock not obtained");
    }

    /// <summary>
    /// The lock is held from construction until Dispose, so an instance has to be disposed on the
    /// thread that built it.
    /// </summary>
    public void Dispose()
    {
        this.FileStream?.Dispose();
        Monitor.Exit(_lock);
    }
}
