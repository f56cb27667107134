/*
 * Extension-method shortcuts, so callers can write e.EnsureExecuteOK(), ex.ShowErrorDialog() or
 * aggregator.Publish(message), each forwarding to ErrorHelper or Caliburn.Micro. Also provides an
 * eager Foreach over any sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reactive.Linq;

using Caliburn.Micro;

namespace Osprey.Light.Client.Framework
{
    internal static class ExtensionMethods
    {
        /// <summary>
        /// Every message sent through this Publish is delivered to handlers on the UI thread.
        /// </summary>
        public static void Publish(this IEventAggregator x, object message) { x.PublishOnUIThread(message); }

        /// <summary>
        /// ErrorHelper.EnsureExecuteOK as an extension of the completion arguments.
        /// </summary>
        public static bool EnsureExecuteOK(this AsyncCompletedEventArgs e) { return ErrorHelper.EnsureExecuteOK(e); }

        public static bool EnsureExecuteOK(this AsyncCompletedEventArgs e, string customErrorText) { return ErrorHelper.EnsureExecuteOK(e, customErrorText); }

        public static void ShowErrorDialog(this Exception ex) { ErrorHelper.ShowErrorDialog(ex); }

        /// <summary>
        /// Runs the action on each item immediately and in enumeration order, unlike a deferred
        /// LINQ operator.
        /// </summary>
        public static void Foreach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }
    }
}
