/*
 * Extension methods that sort an AsyncCompletedEventArgs into success, failure or cancellation,
 * turn it into the typed subclass, and route failures to a callback.
 */
using System.ComponentModel;
using System.Windows;
using Caliburn.Micro;

namespace Osprey.Common.Framework
{
    public static class AsyncCompletedEventArgsEx
    {
        /// <summary>
        /// Success means neither cancelled nor failed; with Error set and Cancelled true, both
        /// IsFailure and IsCancelled are true.
        /// </summary>
        public static bool IsSuccess(this AsyncCompletedEventArgs e)
        {
            return !e.IsCancelled() && !e.IsFailure();
        }

        public static bool IsFailure(this AsyncCompletedEventArgs e)
        {
            return e.Error != null;
        }

        public static bool IsCancelled(this AsyncCompletedEventArgs e)
        {
            return e.Cancelled;
        }

        /// <summary>
        /// A plain cast that throws InvalidCastException unless e is an
        /// AsyncCompletedEventArgs&lt;T&gt; with this exact T; Copy converts other instances
        /// instead.
        /// </summary>
        public static AsyncCompletedEventArgs<T> Cast<T>(this AsyncCompletedEventArgs e)
        {
            return (AsyncCompletedEventArgs<T>)e;
        }

        public static AsyncCompletedEventArgs<T> Copy<T>(this AsyncCompletedEventArgs e)
        {
            return new AsyncCompletedEventArgs<T>(e);
        }

        /// <summary>
        /// Throws as Cast does for a wrong type, and as Result does when e failed or was cancelled.
        /// </summary>
        public static T GetResult<T>(this AsyncCompletedEventArgs e)
        {
            return e.Cast<T>().Result;
        }

        public static void Return<T>(this AsyncCompletedEventArgs e, object sender, AsyncCompletedEventHandler<T> callback)
        {
            e.Cast<T>().Return(sender, callback);
        }

        /// <summary>
        /// Only a set Error counts as failure, so a cancelled result with no error returns true and
        /// callers must check cancellation separately.
        /// </summary>
        public static bool EnsureSuccess(this AsyncCompletedEventArgs e, object sender, AsyncCompletedEventHandler onFailure)
        {
            if (e.IsFailure())
            {
                onFailure(sender, e);
                return false;
            }

            return true;
        }

        public static bool EnsureSuccess<T>(this AsyncCompletedEventArgs e, object sender, AsyncCompletedEventHandler<T> onFailure)
        {
            // Passes e on as it is when already typed, otherwise a copy; reading Result on either
            // would throw, since Error is set.
            if (e.IsFailure())
            {
                (e is AsyncCompletedEventArgs<T> ? (AsyncCompletedEventArgs<T>)e : e.Copy<T>()).Return(sender, onFailure);
                return false;
            }

            return true;
        }
    }
}
