namespace Osprey.Common.DataContracts.Framework;

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

using Monitor = System.Threading.Monitor;

/// <summary>
/// Pools objects of a given type.
/// </summary>
public static class ObjectPool
{
    private static Dictionary<Type, Stack<object>> _typePoolStacks = new Dictionary<Type, Stack<object>>();

    private static Dictionary<string, Stack<object>> _tagPoolStacks = new Dictionary<string, Stack<object>>();

    private static readonly object _stacksLock = new object();

    /// <summary>
    /// Once a day every pool is dropped and a full collection is forced.
    /// </summary>
    private static Timer _clearStacksTimer = new Timer(ClearStacks, null, TimeSpan.FromDays(1), TimeSpan.FromDays(1));

    /// <summary>
    /// Returns a function which creates an array with a fixed size
    /// </summary>
    /// <typeparam name="T">Array type</typeparam>
    /// <param name="length">Array length</param>
    /// <returns>The array constructor</returns>
    public static Func<T[]> ArrayConstructor<T>(int length)
    {
        return () => new T[length];
    }

    /// <summary>
    /// Returns a function which clears an array.  Sets all the array values to the default value.
    /// </summary>
    /// <typeparam name="T">Array type</typeparam>
    /// <returns>The array destructor</returns>
    public static Action<T[]> ArrayDestrutor<T>()
    {
        return (T[] x) =>
        {
            for (int i = 0; i < x.Length; i++)
            {
                x[i] = default(T);
            }
        };
    }

    /// <summary>
    /// Locks the same object GetPoolItem locks, so lookups never see a partly swapped pair.
    /// </summary>
    static void ClearStacks(object state)
    {
        lock (_stacksLock)
        {
            // New dictionaries replace the old ones; items still out keep the old stacks and are
            // released back into those.
            _typePoolStacks = new Dictionary<Type, Stack<object>>();
            _tagPoolStacks = new Dictionary<string, Stack<object>>();
        }

        GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
    }

    public static void ReleaseAllMemory()
    {
        ClearStacks(null);
    }

    /// <summary>
    /// Returns a (possibly new) instance of a pool item of type T.
    /// <br /><br />
    /// The pool item returned Item property accesses the contents of the pool object..
    /// <br /><br />
    /// To either
    /// re-use either a memory location of a type T if one is available in the pool or create a brand new T if the pool
    /// item is empty. In the interests of using consistent resource pools, assume that the memory will
    /// contain anything from a fresh version out of the "new" operator up to and including the contents
    /// resulting from the use prior to the item being released back to the pool.
    /// <br /><br />
    /// To use, write something like:
    /// <br />
    /// using var pool = Pool.GetPoolItem&lt;SomeType&gt;(constructor, contentResetter); <br />
    /// var object = pool.Item;
    /// <br />
    /// object.Foo = 0;
    /// <br />
    /// object.<br />
    /// Bar = 1;
    /// <br />
    /// </summary>
    /// <typeparam name="T">
    /// The type of object in the pool
    /// </typeparam>
    /// <param name="objectResetter">
    /// An action to run to fixup the item to write in a known state before release
    /// </param>
    /// <returns>
    /// The PoolItem instance
    /// </returns>
    public static PoolItem<T> GetPoolItem<T>(Action<T> objectResetter = null) where T : new()
    {
        return GetPoolItem(() => new T(), objectResetter, null);
    }

    /// <summary>
    /// Returns a (possibly new) instance of a pool item of type T.
    /// <br /><br />
    /// To either
    /// re-use either a memory location of a type T if one is available in the pool or create a brand new T if the pool
    /// item is empty. In the interests of using consistent resource pools, assume that the memory will
    /// contain anything from a fresh version out of the "new" operator up to and including the contents
    /// resulting from the use prior to the item being released back to the pool.
    /// <br /><br />
    /// To use, write something like:
    /// <br />
    /// using var pool = Pool.GetPoolItem&lt;SomeType&gt;(out var object); <br />
    /// var object = pool.Item;
    /// <br />
    /// object.Foo = 0;
    /// <br />
    /// object.<br />
    /// Bar = 1;
    /// <br />
    /// </summary>
    /// <typeparam name="T">
    /// The type of object in the pool
    /// </typeparam>
    /// <param name="assign">
    /// Assigns to the item reference here directly (saves on syntax).
    /// </param>
    /// <returns>
    /// The PoolItem instance
    /// </returns>
    public static PoolItem<T> GetPoolItem<T>(out T assign, object tag) where T : new()
    {
        return GetPoolItem(() => new T(), null, out assign, tag);
    }

    public static PoolItem<T> GetPoolItem<T>(Func<T> constructor, Action<T> objectResetter, out T assign, object tag)
    {
        var item = GetPoolItem(constructor, objectResetter, tag);
        assign = item.Item;
        return item;
    }

    /// <summary>
    /// With a tag, the pool key is the type's full name followed by the tag's string, giving a
    /// separate stack per tag.
    /// </summary>
    public static PoolItem<T> GetPoolItem<T>(Func<T> constructor, Action<T> objectResetter, object tag)
    {
        Stack<object> stack;

        lock (_stacksLock)
        {
            if (tag != null)
            {
                var key = typeof(T).FullName + tag;
                if (!_tagPoolStacks.TryGetValue(key, out stack))
                {
                    stack = new Stack<object>();
                    _tagPoolStacks[key] = stack;
                }
            }
            else
            {
                var key = typeof(T);
                if (!_typePoolStacks.TryGetValue(key, out stack))
                {
                    stack = new Stack<object>();
                    _typePoolStacks[key] = stack;
                }
            }
        }

        // Each stack has its own lock, so pools of different types do not block each other.
        lock (stack)
        {
            if (stack.Count == 0)
            {
                // A newly built item is not reset; the resetter runs only on items taken back from
                // the pool.
                return new PoolItem<T>(stack, constructor());
            }

            // The cast assumes everything on this stack is a PoolItem of T, which holds because
            // the key includes typeof(T).
            var poolItem = (PoolItem<T>)stack.Pop();
            objectResetter?.Invoke(poolItem.Item);
            poolItem.CheckOut();

            return poolItem;
        }
    }
}

/// <summary>
/// Timer factory class to allow one shot timers to be run and automatically disposed of
/// </summary>
public static class OneShotTimerFactory
{
    private static ConcurrentDictionary<int, Timer> _timers = new ConcurrentDictionary<int, Timer>();
    private static int _key = 0;

    /// <summary>
    /// Creates a timer and tracks for tidy up.  Does NOT check whether the timer is already activated.
    /// </summary>
    /// <param name="action">The action to run when the timer elapses</param>
    /// <param name="state">The state passed to the action when the timer elapses</param>
    /// <param name="errorAction">An error handler in case the timer throws an exception</param>
    /// <param name="dueTime">An optional start delay on the timer</param>
    public static void CreateTimer(Action<object> action, object state, Action<Exception> errorAction, TimeSpan dueTime)
    {
        // Interlocked gives each timer a unique key under concurrent calls.
        int thisKey = Interlocked.Increment(ref _key);

        var timer = new Timer(x =>
                          {
                              try
                              {
                                  action(state);

                                  // The timer is disposed only after the action succeeds; if the
                                  // action throws, it stays in the dictionary.
                                  if (_timers.TryRemove(thisKey, out var foundTimer))
                                  {
                                      foundTimer.Dispose();
                                  }
                              }
                              catch (Exception ex)
                              {
                                  errorAction(ex);
                              }
                          }, null, Timeout.Infinite, Timeout.Infinite);

        _timers[thisKey] = timer;
        // A period of -1 ms fires the timer once.
        timer.Change(dueTime, TimeSpan.FromMilliseconds(-1));
    }
}

/// <summary>
/// Represents an item in a pool, used to free up an ObjectPool item back to the pool
/// </summary>
/// <typeparam name="T">The pool object type</typeparam>
public class PoolItem<T> : IDisposable
{
    public readonly T Item;

    private Stack<object> _stack;

    /// <summary>
    /// True while the item is out of the pool; release and check out each throw if the item is
    /// already in the state they set.
    /// </summary>
    private bool _inUse;

    public PoolItem(Stack<object> stack, T item)
    {
        this._stack = stack;
        this.Item = item;
        this._inUse = true;
    }

    /// <summary>
    /// Release the object back to the pool
    /// </summary>
    /// <param name="state">Ignored, but allows to be called from a timer</param>
    public void Release(object state)
    {
        lock (this._stack)
        {
            if (!this._inUse) { throw new Exception("Item released before used"); }

            // Pushed back onto the stack it came from, which may be one that ClearStacks has since
            // dropped.
            this._stack.Push(this);
            this._inUse = false;
        }
    }

    /// <summary>
    /// Releases the object back to the pool after a due time
    /// </summary>
    /// <param name="dueTime">The time in the future to release to pool</param>
    public void Release(TimeSpan dueTime)
    {
        // Errors from the delayed release are written to the console.
        OneShotTimerFactory.CreateTimer(this.Release, null, Console.WriteLine, dueTime);
    }

    public void CheckOut()
    {
        if (this._inUse) { throw new Exception("Buffer checked out before used"); }

        this._inUse = true;
    }

    /// <summary>
    /// Releases only when still out, so disposing after an explicit Release does nothing. The lock
    /// taken again inside Release is re-entrant.
    /// </summary>
    public void Dispose()
    {
        lock (this._stack)
        {
            if (_inUse) { Release(null); }
        }
    }
}
