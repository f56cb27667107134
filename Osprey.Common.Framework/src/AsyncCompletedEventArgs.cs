/*
 * Carries the outcome of an asynchronous call as a typed result, an error or a cancellation, built
 * through the constructors or the Succeed, Fail and Cancel factories and handed on to a callback
 * by Return.
 */
using System;
using System.ComponentModel;

namespace Osprey.Common.Framework
{
    public class AsyncCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Copies error, cancellation and user state from an untyped instance, but the result stays
        /// default(T), so this suits passing on failures or cancellations.
        /// </summary>
        public AsyncCompletedEventArgs(AsyncCompletedEventArgs src)
            : base(src.Error, src.Cancelled, src.UserState)
        {   
        }

        public AsyncCompletedEventArgs(T result, object userState = null)
            : base(null, false, userState)
        {
            Result = result;
        }
        
        public AsyncCompletedEventArgs(Exception error, object userState = null)
            : base(error, false, userState)
        {
        }
        
        /// <summary>
        /// Passing false gives a plain success whose Result is default(T).
        /// </summary>
        public AsyncCompletedEventArgs(bool cancelled, object userState = null)
            : base(null, cancelled, userState)
        {
        }

        public static AsyncCompletedEventArgs<T> Succeed(T result, object userState = null)
        {
            return new AsyncCompletedEventArgs<T>(result, userState);
        }

        public static AsyncCompletedEventArgs<T> Fail(Exception error, object userState = null)
        {
            return new AsyncCompletedEventArgs<T>(error, userState);
        }

        public static AsyncCompletedEventArgs<T> Cancel(object userState = null)
        {
            return new AsyncCompletedEventArgs<T>(true, userState);
        }

        public void Return(object sender, AsyncCompletedEventHandler<T> callback)
        {
            callback(sender, this);
        }

        /// <summary>
        /// Hides the base Result; reading it first calls the base RaiseExceptionIfNecessary, which
        /// throws when Error is set or Cancelled is true, so check those before reading.
        /// </summary>
        public new T Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
            private set { _result = value; }
        }

        private T _result;
    }
}
