namespace Osprey.Common.Framework
{
    using System;
    using System.Threading;
    using Caliburn.Micro;
    using Osprey.Common.Interfaces.Services;
    using Osprey.Light.Client.Services;

    /// <summary>
    /// Class to execute a web service from a Caliborn Micro action. This mimics the behavior of a Caliburn IResult.
    /// </summary>
    public class WebServiceResult : WebServiceResult<bool>
    {
        /// <summary>
        /// Execute a webservice within the context of a Caliburn Micro action.
        /// </summary>
        /// <param name="serviceCall">WebService call.</param>
        /// <param name="callback">Callback to call after it completes.</param>
        public WebServiceResult(Action<IElveTecService> serviceCall, Action<System.ComponentModel.AsyncCompletedEventArgs> callback = null) : base(x => { serviceCall(x); return false; }, callback)
        {
        }
    }

    /// <summary>
    /// Class to execute a web service from a Caliborn Micro action.  This mimics the behavior of a Caliburn IResult.
    /// </summary>
    public class WebServiceResult<T> : IResult
    {
        private readonly Func<IElveTecService, T> serviceCall;
        private readonly Action<AsyncCompletedEventArgs<T>> callback;

        /// <summary>
        /// These static guards are compared by reference when re-enabling, to tell whether
        /// CanExecute still holds the guard set here.
        /// </summary>
        private static readonly Func<bool> alwaysFalseGaurd = () => false;
        private static readonly Func<bool> alwaysTrueGuard = () => true;

        private ActionExecutionContext currentActionContext;
        /// <summary>
        /// This holds the action's guard from before the call, restored once it finishes.
        /// </summary>
        private Func<bool> originalGuard;

        /// <summary>
        /// Execute a webservice within the context of a Caliburn Micro action.
        /// </summary>
        /// <param name="serviceCall">WebService call.</param>
        /// <param name="callback">Callback to call after it completes.</param>
        public WebServiceResult(Func<IElveTecService, T> serviceCall, Action<AsyncCompletedEventArgs<T>> callback)
        {
            this.serviceCall = serviceCall;
            this.callback = callback;
        }

        public event EventHandler<ResultCompletionEventArgs> Completed;

        /// <summary>
        /// Execute the webservice.
        /// </summary>
        /// <param name="context">Coroutine context.</param>
        public virtual void Execute(CoroutineExecutionContext context)
        {
            // The invoking action is disabled while the call runs, so it cannot start again.
            // Without an action context this does nothing.
            this.ChangeAvailability(false);

            // do the webservice work in a background thread
            ThreadPool.QueueUserWorkItem(x =>
            {
                // Failures in creating the proxy, in the call or in Terminate all reach the outer
                // catch and are reported through the callback and Completed.
                try
                {
                    (var service, var proxy) = OspreyClientService.CreateLiteService();

                    T result;
                    try
                    {
                        result = this.serviceCall(service);
                    }
                    finally
                    {
                        // The proxy is terminated even when the call throws. If Terminate throws,
                        // a successful result is reported as an error.
                        proxy.Terminate();
                    }

                    // Delivery happens on the UI thread, and availability is restored before the
                    // callback runs.
                    Caliburn.Micro.Execute.OnUIThread(() =>
                    {
                        this.ChangeAvailability(true);

                        // The callback and Completed are guarded separately, so a throwing
                        // callback cannot stop Completed, which the coroutine waits for.
                        try
                        {
                            this.callback?.Invoke(new AsyncCompletedEventArgs<T>(result));
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine("Exception in callback: " + ex);
                        }

                        try
                        {
                            this.Completed?.Invoke(this, new ResultCompletionEventArgs());
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine("Exception in completed: " + ex);
                        }
                    });
                }
                catch (Exception ex)
                {
                    Caliburn.Micro.Execute.OnUIThread(() =>
                    {
                        this.ChangeAvailability(true);

                        try
                        {
                            this.callback?.Invoke(new AsyncCompletedEventArgs<T>(ex));
                        }
                        catch (Exception e)
                        {
                            System.Console.WriteLine("Exception in callback: " + e);
                        }

                        try
                        {
                            // Completed carries the exception, so the running coroutine sees a
                            // failure.
                            this.Completed?.Invoke(this, new ResultCompletionEventArgs { Error = ex });
                        }
                        catch (Exception e)
                        {
                            System.Console.WriteLine("Exception in completed: " + e);
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Execute the webservice asynchronously.
        /// </summary>
        /// <param name="serviceCall">WebService call.</param>
        /// <param name="callback">Callback method.</param>
        public static void BeginExecute<TResult>(Func<IElveTecService, TResult> serviceCall, Action<AsyncCompletedEventArgs<TResult>> callback)
        {
            var completer = new WebServiceResult<TResult>(serviceCall, callback);
            // No action context is given, so availability is never changed and only the callback
            // reports the outcome.
            completer.BeginExecute(null, null);
        }

        /// <summary>
        /// Execute the webservice asynchronously.
        /// </summary>
        /// <param name="coroutineContext">Coroutine context.</param>
        /// <param name="actionContext">Action context.</param>
        /// <returns>This <see cref="WebServiceResult{T}" />.</returns>
        /// <remarks>See: https://github.com/Caliburn-Micro/Caliburn.Micro/issues/1152#issuecomment-1138766693 for issues in .NET5.0CW.</remarks>
        public WebServiceResult<T> BeginExecute(CoroutineExecutionContext coroutineContext = null, ActionExecutionContext actionContext = null)
        {
            // This must be set before Execute, because ChangeAvailability reads it at the start of
            // Execute.
            this.currentActionContext = actionContext;
            this.Execute(coroutineContext);
            return this;
        }

        /// <summary>
        /// Changes actions availability.
        /// </summary>
        /// <param name="isAvailable">Is <see cref="ActionExecutionContext" /> availabe.</param>
        private void ChangeAvailability(bool isAvailable)
        {
            // Without an action or its message there is nothing to enable or disable.
            if (this.currentActionContext == null || this.currentActionContext.Message == null)
            {
                return;
            }

            if (!isAvailable)
            {
                this.originalGuard = this.currentActionContext.CanExecute;
                this.currentActionContext.CanExecute = alwaysFalseGaurd;
            }
            else if (this.currentActionContext.CanExecute == alwaysFalseGaurd)
            {
                // The guard is restored only while CanExecute is still the disabled guard, so a
                // guard replaced in the meantime is kept. An action without its own guard becomes
                // always available.
                this.currentActionContext.CanExecute = this.originalGuard ?? alwaysTrueGuard;
            }

            // This makes the bound control re-query CanExecute.
            this.currentActionContext.Message.UpdateAvailability();
        }
    }
}
