/*
 * Base for realtime view parts that receive the selected measurement block through the event
 * aggregator while they are active. Handle assigns the published block as ActiveItem, which makes
 * the conductor raise ActivationProcessed. The constructor wires that event to the abstract
 * OnActivationProcessed that each subclass implements.
 */
using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework.Events;
using Osprey.Common.Log.Silverlight;

namespace Osprey.Light.Client.Features.MeterPoints
{
  public abstract class MeterPointRealtimeViewPart : Conductor<BlockInfo>, IHandle<ItemActivationEvent<BlockInfo>>
  {
    protected readonly IEventAggregator EventAggregator;

    [ImportingConstructor]
    protected MeterPointRealtimeViewPart(IEventAggregator eventAggregator)
    {
      EventAggregator = eventAggregator;
      ActivationProcessed += OnActivationProcessed;
    }

    protected abstract void OnActivationProcessed(object sender, ActivationProcessedEventArgs e);

    /// <summary>
    /// Exceptions from activating the block are logged, not rethrown.
    /// </summary>
    public void Handle(ItemActivationEvent<BlockInfo> message)
    {
      try
      {
        ActiveItem = message.EventArgs.Item;
        NotifyOfPropertyChange(() => ActiveItem);

      }
      catch (Exception ex)
      {
        Logger.Log(ex, LogLevel.Error, ex.Message);
      }
    }

    public abstract void ClearBindings();

    protected override void OnActivate()
    {
      base.OnActivate();
      // Subscribing on activate and unsubscribing on deactivate means inactive parts ignore
      // published blocks.
      EventAggregator.Subscribe(this);
    }

    protected override void OnDeactivate(bool close)
    {
      EventAggregator.Unsubscribe(this);
      base.OnDeactivate(close);
    }
  }
}
