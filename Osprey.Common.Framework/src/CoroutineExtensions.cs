/*
 * Starts Caliburn.Micro coroutines from sequences or enumerators of IResult, optionally with an
 * execution context and a completion handler, and wraps such a sequence as a single IResult.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Telerik.Windows.Controls;

namespace Osprey.Common.Framework
{
    public static class CoroutineExtensions
    {
        public static void Run(this IEnumerable<IResult> actions, CoroutineExecutionContext context = null, EventHandler<ResultCompletionEventArgs> completedHandler = null)
        {
            // A null sequence is ignored, not started.
            if (actions != null)
                actions.GetEnumerator().Run(context, completedHandler);
        }

        public static void Run(this IEnumerator<IResult> actions, CoroutineExecutionContext context = null, EventHandler<ResultCompletionEventArgs> callback = null)
        {
            if (actions == null)
                return;

            // Substitutes a handler that reads the error and drops it, so Coroutine.BeginExecute
            // always gets a callback.
            if (callback == null)
                callback = (s, e) => { var error = e.Error; };

            Coroutine.BeginExecute(actions, context, callback);
        }

        public static void Run(this IEnumerable<IResult> actions, EventHandler<ResultCompletionEventArgs> coroutine_Completed)
        {
            actions.Run(null, coroutine_Completed);
        }

        /// <summary>
        /// Runs the results on behalf of target, which they see as their context's target.
        /// </summary>
        public static void Run(this object target, IEnumerable<IResult> actions, CoroutineExecutionContext context = null, EventHandler<ResultCompletionEventArgs> callback = null)
        {
            // A supplied context wins and target is not written into it; only when context is null
            // is a new one made with target as its Target.
            actions.Run(context ?? new CoroutineExecutionContext { Target = target }, callback);
        }

        public static IResult Sequence(this IEnumerable<IResult> actions)
        {
            return actions.GetEnumerator().Sequence();
        }

        /// <summary>
        /// The SequentialResult runs the inner results one after another and reports completion as
        /// one step.
        /// </summary>
        public static IResult Sequence(this IEnumerator<IResult> actions)
        {
            return new SequentialResult(actions);
        }
    }
}
