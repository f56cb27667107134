// Stand-in for Caliburn.Micro 2.x's coroutines (not served as that API): IResult, the execution context, and
// Coroutine.BeginExecute running a sequence of results one after another.
using System;
using System.Collections.Generic;

namespace Caliburn.Micro
{
    public class CoroutineExecutionContext
    {
        public object Source { get; set; }
        public object View { get; set; }
        public object Target { get; set; }
    }

    public class ResultCompletionEventArgs : EventArgs
    {
        public Exception Error { get; set; }
        public bool WasCancelled { get; set; }
    }

    public interface IResult
    {
        void Execute(CoroutineExecutionContext context);
        event EventHandler<ResultCompletionEventArgs> Completed;
    }

    public interface IResult<out TResult> : IResult
    {
        TResult Result { get; }
    }

    public class SequentialResult : IResult
    {
        private readonly IEnumerator<IResult> _enumerator;
        private CoroutineExecutionContext _context;

        public SequentialResult(IEnumerator<IResult> enumerator)
        {
            _enumerator = enumerator;
        }

        public event EventHandler<ResultCompletionEventArgs> Completed = delegate { };

        public void Execute(CoroutineExecutionContext context)
        {
            _context = context;
            ChildCompleted(null, new ResultCompletionEventArgs());
        }

        private void ChildCompleted(object sender, ResultCompletionEventArgs args)
        {
            if (sender is IResult previous)
                previous.Completed -= ChildCompleted;
            if (args.Error != null || args.WasCancelled)
            {
                OnComplete(args.Error, args.WasCancelled);
                return;
            }
            var moveNext = false;
            try
            {
                moveNext = _enumerator.MoveNext();
            }
            catch (Exception ex)
            {
                OnComplete(ex, false);
                return;
            }
            if (!moveNext)
            {
                OnComplete(null, false);
                return;
            }
            // An exception from BuildUp or Execute goes uncaught in this stub; Caliburn.Micro
            // catches it and completes the sequence with that error.
            var next = _enumerator.Current;
            IoC.BuildUp(next);
            next.Completed += ChildCompleted;
            next.Execute(_context);
        }

        private void OnComplete(Exception error, bool wasCancelled)
        {
            _enumerator.Dispose();
            Completed(this, new ResultCompletionEventArgs { Error = error, WasCancelled = wasCancelled });
        }
    }

    public static class Coroutine
    {
        public static Func<IEnumerator<IResult>, IResult> CreateParentEnumerator = inner => new SequentialResult(inner);

        public static event EventHandler<ResultCompletionEventArgs> Completed = (s, e) =>
        {
            // Caliburn.Micro's default handler only logs errors; this stub rethrows them on the
            // completing thread.
            if (e.Error != null)
                throw new Exception("A coroutine failed.", e.Error);
        };

        public static void BeginExecute(IEnumerator<IResult> coroutine, CoroutineExecutionContext context = null, EventHandler<ResultCompletionEventArgs> callback = null)
        {
            var enumerator = CreateParentEnumerator(coroutine);
            IoC.BuildUp(enumerator);
            if (callback != null)
            {
                EventHandler<ResultCompletionEventArgs> wrapper = null;
                wrapper = (s, e) => { enumerator.Completed -= wrapper; callback(s, e); };
                enumerator.Completed += wrapper;
            }
            enumerator.Completed += Completed;
            enumerator.Execute(context ?? new CoroutineExecutionContext());
        }

        /// <summary>Runs what an action returned: results one after another, a single result; anything else is done.</summary>
        internal static void ExecuteReturned(object returned, CoroutineExecutionContext context)
        {
            if (returned is IEnumerable<IResult> coroutine)
                BeginExecute(coroutine.GetEnumerator(), context);
            else if (returned is IResult single)
                BeginExecute(new List<IResult> { single }.GetEnumerator(), context);
        }
    }
}
