/*
 * Base for realtime views showing one BlockInfo at a time: while active it is subscribed to the
 * event aggregator, each item activation event becomes the conductor's active item, and subclasses
 * react through the activation-processed hook.
 */
namespace Osprey.Light.Client.Features.MeterPoints
{
    using Caliburn.Micro;
    using Osprey.Common.DataContracts;
    using Osprey.Common.Framework.Events;
    using Osprey.Common.Log.Silverlight;
    using System;
    using System.ComponentModel.Composition;

    public abstract class MeterPointRealtimeViewPart : Conductor<BlockInfo>, IHandle<ItemActivationEvent<BlockInfo>>
    {
        protected readonly IEventAggregator _eventAggregator;

        [ImportingConstructor]
        protected MeterPointRealtimeViewPart(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            // Setting ActiveItem in Handle activates the item, so every item received this way
            // also reaches the subclass override.
            this.ActivationProcessed += OnActivationProcessed;
        }

        protected abstract void OnActivationProcessed(object sender, ActivationProcessedEventArgs e);
        public abstract void ClearBindings();

        public void Handle(ItemActivationEvent<BlockInfo> message)
        {
            try
            {
                ActiveItem = message.EventArgs.Item;
                NotifyOfPropertyChange(() => ActiveItem);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown.
                Logger.Log(ex, LogLevel.Error, ex.Message);
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Events are received only between activation and deactivation.
            _eventAggregator.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            _eventAggregator.Unsubscribe(this);

            base.OnDeactivate(close);
        }
    }
}
