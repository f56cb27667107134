/*
 * An IResult whose Execute runs a delegate given through Init, passing the wrapper itself so the
 * delegate can set Result and finish the step through DoCompleted.
 */
using System;
using Caliburn.Micro;

namespace Osprey.Common.Framework
{
    public class CoroutineWrapper : IResult
    {
        public event EventHandler<ResultCompletionEventArgs> Completed;

        public CoroutineExecutionContext Context { get; set; }
        public object Result { get; set; }

        /// <summary>
        /// With the default no-op work, the step never completes unless DoCompleted is called
        /// elsewhere.
        /// </summary>
        Action<CoroutineWrapper> work = (x) => { };
        public CoroutineWrapper Init(Action<CoroutineWrapper> work)
        {
            this.work = work;
            return this;
        }

        public void Execute(CoroutineExecutionContext context)
        {
            Context = context;
            work(this);
        }

        public void DoCompleted(ResultCompletionEventArgs args)
        {
            // Raises Completed with no null check, so call it only once a handler is subscribed.
            Completed(this, args);
        }
    }
}
