/*
 * Wraps an event-based asynchronous service call as a Caliburn.Micro IResult so that a coroutine
 * can wait for its reply. Execute takes the method name from the call expression and turns its
 * "Async" into "Completed" to find the matching event. It subscribes OnEvent to that event by
 * reflection and then invokes the call. When the event fires, OnEvent stores the args, restores
 * the action's guard, runs any callback and raises Completed. While a call is pending, an action
 * context supplied through BeginExecute has its guard forced to false, so the triggering action
 * stays disabled until the reply arrives.
 */
using System;
using Caliburn.Micro;
using System.Reflection;
using System.Linq.Expressions;

namespace Osprey.Common.Framework
{
    /// <summary>
    /// TServiceClient needs a parameterless constructor so that Execute can create a client when
    /// none was passed in.
    /// </summary>
    public class WebServiceResult<TServiceClient, TEventCompletedArgs> : IResult where TServiceClient : class, new ()
        where TEventCompletedArgs : EventArgs
    {
        private readonly Action<TEventCompletedArgs> callback;
        private readonly TServiceClient serviceClient;
        private readonly Expression<Action<TServiceClient>> serviceCall;

        private ActionExecutionContext currentActionContext;
        private CoroutineExecutionContext currentCoroutineContext;
        /// <summary>
        /// Holds the guard replaced in ChangeAvailability(false) so that it can be put back once
        /// the reply arrives.
        /// </summary>
        private Func<bool> originalGuard;
        private TServiceClient service;
        /// <summary>
        /// The same static instance is installed every time, so ChangeAvailability can tell by
        /// reference whether the guard is still the one it set.
        /// </summary>
        private static readonly Func<bool> alwaysFalseGaurd = () => false;
        private static readonly Func<bool> alwaysTrueGuard = () => true;
        private EventHandler<TEventCompletedArgs> eventHandler;
        private string eventName;
        private EventInfo eventInfo;
        public TEventCompletedArgs EventCompletedArgs { get; set; }
        public event EventHandler<ResultCompletionEventArgs> Completed = delegate { };

        public WebServiceResult(Expression<Action<TServiceClient>> serviceCall)
        {
            this.serviceCall = serviceCall;
        }

        public WebServiceResult(TServiceClient serviceClient, Expression<Action<TServiceClient>> serviceCall)
        {
            this.serviceClient = serviceClient;
            this.serviceCall = serviceCall;
        }

        /// <summary>
        /// Action to perform upon completion of call
        /// </summary>
        /// <param name="serviceCall">Service call</param>
        /// <param name="callback">Method to fire in the ViewModel</param>
        public WebServiceResult(Expression<Action<TServiceClient>> serviceCall, Action<TEventCompletedArgs> callback)
        {
            this.serviceCall = serviceCall;
            this.callback = callback;
        }


        /// <summary>
        /// Action to perform upon completion of call
        /// </summary>
        /// <param name="serviceCall">Service call</param>
        /// <param name="callback">Method to fire in View</param>
        public WebServiceResult(TServiceClient serviceClient, Expression<Action<TServiceClient>> serviceCall, Action<TEventCompletedArgs> callback)
        {
            this.serviceClient = serviceClient;
            this.serviceCall = serviceCall;
            this.callback = callback;
        }

        public void Execute(CoroutineExecutionContext context)
        {
            currentCoroutineContext = context;
            ChangeAvailability(false);

            // The expression body must be a method call, as in c => c.GetDataAsync(id), or this
            // cast throws; that call gives the event name GetDataCompleted.
            var lambdaExpression = (MethodCallExpression) serviceCall.Body;
            eventName = lambdaExpression.Method.Name.Replace("Async", "Completed");

            service = serviceClient ?? new TServiceClient();
            var type = service.GetType();
            // The client type must expose a public event with the derived name, because the next
            // lines use the result of this lookup.
            eventInfo = type.GetEvent(eventName);
            eventHandler = OnEvent;
            eventInfo.AddEventHandler(service, eventHandler);
            // The handler is attached before the call is invoked, so a completion event raised
            // during the call is still caught.
            serviceCall.Compile().Invoke(service);
        }

        public void OnEvent(object sender, TEventCompletedArgs args)
        {
            EventCompletedArgs = args;
            // The guard is restored before the callback runs, so the action is already enabled
            // again when view-model code runs.
            ChangeAvailability(true);
            try
            {
                if (callback != null) {
                    callback(args);
                    eventInfo.RemoveEventHandler(service, eventHandler);
                }

                if (Completed != null) {
                    Completed(this, new ResultCompletionEventArgs
                                    {
                                        Error = null,
                                        WasCancelled = false
                                    });
                }  
            }
            catch (Exception ex)
            {
                Completed(this, new ResultCompletionEventArgs
                                {
                                    Error = ex,
                                    WasCancelled = false
                                });
            }
        }

        /// <summary>
        /// No coroutine or action context is given here, so the guard is never touched and the
        /// callback is the only consumer of the reply.
        /// </summary>
        public static void BeginExecute(Expression<Action<TServiceClient>> serviceCall, Action<TEventCompletedArgs> callback)
        {
            new WebServiceResult<TServiceClient, TEventCompletedArgs>(serviceCall, callback).BeginExecute();
        }

        /// <summary>
        /// Returns this so that the caller can read EventCompletedArgs after the reply arrives.
        /// </summary>
        public WebServiceResult<TServiceClient, TEventCompletedArgs> BeginExecute(CoroutineExecutionContext coroutineContext = null, ActionExecutionContext actionContext = null)
        {
            currentActionContext = actionContext;
            Execute(coroutineContext);

            return this;
        }

        private void ChangeAvailability(bool isAvailable)
        {
            // Without an action context or its message there is no guard to change, so both
            // disabling and restoring do nothing.
            if (currentActionContext == null || currentActionContext.Message == null)
                return;

            if (!isAvailable)
            {
                originalGuard = currentActionContext.CanExecute;
                currentActionContext.CanExecute = alwaysFalseGaurd;
            }
            else if (currentActionContext.CanExecute == alwaysFalseGaurd)
            {
                currentActionContext.CanExecute = originalGuard ?? alwaysTrueGuard;
            }

            // Makes the message evaluate its guard again, so the bound control's enabled state
            // follows the change.
            currentActionContext.Message.UpdateAvailability();
        }
    }
}
