// Stand-in for Caliburn.Micro 2.x's event aggregator (not served as that API): weakly held subscribers,
// IHandle<T>.Handle called for every message assignable to T, with the publishing marshaller chosen by the caller.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    public interface IHandle { }

    public interface IHandle<TMessage> : IHandle
    {
        void Handle(TMessage message);
    }

    public interface IEventAggregator
    {
        bool HandlerExistsFor(Type messageType);
        void Subscribe(object subscriber);
        void Unsubscribe(object subscriber);
        void Publish(object message, Action<System.Action> marshal);
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly List<Handler> _handlers = new List<Handler>();

        public bool HandlerExistsFor(Type messageType)
        {
            lock (_handlers)
                return _handlers.Any(h => h.Handles(messageType) && !h.IsDead);
        }

        public virtual void Subscribe(object subscriber)
        {
            if (subscriber == null)
                throw new ArgumentNullException(nameof(subscriber));
            lock (_handlers)
            {
                if (_handlers.Any(h => h.Matches(subscriber)))
                    return;
                _handlers.Add(new Handler(subscriber));
            }
        }

        public virtual void Unsubscribe(object subscriber)
        {
            // A null subscriber is not rejected, unlike Caliburn.Micro, which throws
            // ArgumentNullException; here it matches and drops every handler whose target has been
            // collected.
            lock (_handlers)
                _handlers.RemoveAll(h => h.Matches(subscriber));
        }

        public virtual void Publish(object message, Action<System.Action> marshal)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            Handler[] toNotify;
            lock (_handlers)
                toNotify = _handlers.ToArray();
            marshal(() =>
            {
                var messageType = message.GetType();
                var dead = toNotify.Where(h => !h.Handle(messageType, message)).ToList();
                if (dead.Any())
                    lock (_handlers)
                        dead.ForEach(h => _handlers.Remove(h));
            });
        }

        private class Handler
        {
            private readonly WeakReference _reference;
            private readonly Dictionary<Type, MethodInfo> _supported = new Dictionary<Type, MethodInfo>();

            public Handler(object handler)
            {
                _reference = new WeakReference(handler);
                foreach (var type in handler.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IHandle<>)))
                    _supported[type.GetGenericArguments()[0]] = type.GetMethod("Handle");
            }

            public bool IsDead => _reference.Target == null;

            public bool Matches(object instance) => _reference.Target == instance;

            public bool Handles(Type messageType) => _supported.Keys.Any(t => t.IsAssignableFrom(messageType));

            public bool Handle(Type messageType, object message)
            {
                var target = _reference.Target;
                if (target == null)
                    return false;
                foreach (var pair in _supported.Where(p => p.Key.IsAssignableFrom(messageType)))
                    pair.Value.Invoke(target, new[] { message });
                return true;
            }
        }
    }

    public static class EventAggregatorExtensions
    {
        public static void PublishOnCurrentThread(this IEventAggregator eventAggregator, object message)
            => eventAggregator.Publish(message, action => action());

        public static void PublishOnBackgroundThread(this IEventAggregator eventAggregator, object message)
            => eventAggregator.Publish(message, action => Task.Factory.StartNew(action));

        public static void PublishOnUIThread(this IEventAggregator eventAggregator, object message)
            => eventAggregator.Publish(message, action => action.OnUIThread());

        public static void BeginPublishOnUIThread(this IEventAggregator eventAggregator, object message)
            => eventAggregator.Publish(message, action => action.BeginOnUIThread());

        public static Task PublishOnUIThreadAsync(this IEventAggregator eventAggregator, object message)
        {
            Task task = null;
            eventAggregator.Publish(message, action => task = action.OnUIThreadAsync());
            return task;
        }
    }
}
