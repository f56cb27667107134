/*
 * Queues notifications for one client and delivers them in order on a background thread. The three
 * On methods each wrap a notification in an action and add it to a shared concurrent queue, but
 * only while IsConnected is true. Otherwise the notification is logged and dropped. Setting
 * IsConnected from false to true starts ProcessQueue on the thread pool, and ProcessQueue drains
 * the queue until IsConnected becomes false. Actions still queued at a disconnect stay in the
 * queue for the next connection's worker.
 */
namespace Osprey.Common.ServerGateway
{
	using System;
	using System.Collections.Concurrent;
	using System.Linq;
	using System.Threading;

	using Interfaces;
	using Common.Interfaces.Services;
	using DataContracts;
	using NLog;

	public class OspreyServiceClient: IServiceClient
    {
        /// <summary>
        /// Changed only through IsConnected, whose setter starts the consumer when the value goes
        /// from false to true.
        /// </summary>
        private bool isConnected = false;
        private string _id;

		private readonly Logger logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// The consumer holds this lock for its whole run, so only one ProcessQueue loop drains the
		/// queue at a time.
		/// </summary>
		private object locker = new object();
        /// <summary>
        /// The three On methods fill this queue, and only ProcessQueue removes items from it. It is
        /// never cleared, so actions left at a disconnect are delivered after the next connect.
        /// </summary>
        private ConcurrentQueue<Action> eventsQueue = new ConcurrentQueue<Action>();
        
        private IOspreyClientCallback _callback;

		public OspreyServiceClient(string id, IOspreyClientCallback callback)
		{
			SetId(id);
            Callback = callback;
		}

        private void Initialize()
        {
            // Starts the single consumer when the client connects; it ends when the client is
            // disconnected, and connecting again starts it again.
            ThreadPool.QueueUserWorkItem(ProcessQueue);
        }

		public void OnStatusChanged(ServerGatewayEvent @event)
		{
			if (IsConnected)
			{
                // The action reads Callback when it runs, not when it is queued, so a callback
                // assigned in between receives this event.
                Action action = () =>
                {
                    logger.Trace("OnStatusChanged for service: {0} has started...", Id, @event);
                    Callback.StatusChanged(@event);
                    logger.Trace("OnStatusChanged for service: {0} has finished", Id, @event);
                };
                eventsQueue.Enqueue(action);
			}
			else
			{
				logger.Trace("OnStatusChanged for service: {0}. Callback is not connected", Id, @event);
			}
		}

		public void OnTaskProgressChanged(TaskInfo task)
		{
			if (IsConnected)
			{
                Action action = () =>
                {
                    logger.Trace("OnTaskProgressChanged for service: {0} has started...", Id, task.Description);
                    Callback.TaskProgressChanged(task);
                    logger.Trace("OnTaskProgressChanged for service: {0} has finished", Id, task.Description);
                };
                eventsQueue.Enqueue(action);
			}
			else
			{
				logger.Trace("OnTaskProgressChanged for service: {0} - {1}. Callback is not connected", Id, task.Description);
			}
		}

		public void OnTaskStatusChanged(TaskInfo task)
		{
			if (IsConnected)
			{
				Action action = () =>
                {
                    logger.Trace("OnTaskStatusChanged for service: {0} has started...", Id, task.Description);
                    Callback.TaskStatusChanged(task);
                    logger.Trace("OnTaskStatusChanged for service: {0} has finished", Id, task.Description);
                };
                eventsQueue.Enqueue(action);
            }
			else
			{
				logger.Trace("OnTaskStatusChanged for service: {0} - {1}. Callback is not connected", Id, task.Description);
			}
        }

        /// <summary>
        /// Set once, from the constructor through SetId, and read by every log line that names the
        /// service.
        /// </summary>
        public string Id
        {
            get
            {
                return _id;
            }
        }
        
        private void SetId(string value)
        {
            _id = value;
        }

        /// <summary>
        /// For example, setting true while false starts one worker, and setting true again while
        /// already true starts none. Setting false stops the loop at its next check.
        /// </summary>
        public bool IsConnected
		{
            get { return isConnected; }
            set
            {
                var connecting = value && !isConnected;
                isConnected = value;
                if (connecting)
                    Initialize();
            }
		}

		public IOspreyClientCallback Callback
		{
            get
            {
                return _callback;
            }
            set
            {
                _callback = value;
            }
		}


		/// <summary>
		/// Runs on a thread-pool thread while the client is connected. An exception from a callback
		/// is logged and delivery continues. It delivers queued actions one at a time, in enqueue order;
		/// a worker started by a quick reconnect waits on the lock until the one before it has ended.
		/// </summary>
		private void ProcessQueue(Object stateInfo)
		{
            try
            {
                lock (locker)
                while (IsConnected)
                {
                    // Checking IsConnected again here stops delivery right after a disconnect,
                    // even while items remain queued.
                    if (eventsQueue.Any() && IsConnected == true)
                    {
                        Action action = null;
                        if(eventsQueue.TryDequeue(out action))
                        {
                            if(action != null)
                            {
                                logger.Trace($"Invoke event action for service {Id} to queue. Count of events: {eventsQueue.Count}");
                                try
                                {
                                    action();
                                }
                                catch(Exception actionEx)
                                {
                                    logger.ErrorException($"Error in event action. Gateway Id: {Id}, {actionEx.Message}", actionEx);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Polls once a second while the queue is empty, so a new event or a
                        // disconnect can take up to about a second to be noticed.
                        Thread.Sleep(1000);
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception outside a callback ends the loop, so events queued after it are never
                // delivered.
                logger.ErrorException($"Error in method ProcessQueue. Gateway Id: {Id}, {ex.Message}", ex);
            }
        }
    }
}
