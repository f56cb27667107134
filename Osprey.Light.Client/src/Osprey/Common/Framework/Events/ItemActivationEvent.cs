using System;
using Osprey.Common.Interfaces.Framework.Events;

namespace Osprey.Common.Framework.Events
{
    /// <summary>
    /// Published through the event aggregator when an item (meter point, meter, block...) becomes the active one;
    /// a null item tells the handlers to clear.
    /// </summary>
    public class ItemActivationEvent<TItem> : IOspreyEvent<ItemActivationEventArgs<TItem>>
    {
        public ItemActivationEvent(object source, ItemActivationEventArgs<TItem> eventArgs)
        {
            Source = source;
            EventArgs = eventArgs;
            InitializeEventId();
        }

        public object Source { get; set; }

        public Guid EventId { get; private set; }

        public string Description { get; set; }

        public ItemActivationEventArgs<TItem> EventArgs { get; set; }

        public void InitializeEventId()
        {
            EventId = Guid.NewGuid();
        }
    }

    public class ItemActivationEventArgs<TItem> : EventArgs
    {
        public ItemActivationEventArgs(object source, TItem item, bool isActivated)
        {
            Source = source;
            Item = item;
            IsActivated = isActivated;
        }

        public object Source { get; }

        public TItem Item { get; }

        public bool IsActivated { get; }
    }
}
