/*
 * Enables a connect action for the meter most recently activated elsewhere in the client. At
 * construction it subscribes to the event aggregator. Each meter activation event stores that
 * meter and re-evaluates CanConnect. Connect asks the meter point service to connect through the
 * web server gateway, and it sends the registry's ActiveMeter rather than the stored meter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.Constants;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Meters.Interfaces;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// View Model for the MeterDownloadAllView
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterDownloadAllViewModel : Screen, IMeterDownloadAllView, IHandle<ItemActivationEvent<Meter>>
    {
        #region Constructors
    
        [ImportingConstructor]
        public MeterDownloadAllViewModel(MeterPointRegistry meterPointRegistry, IEventAggregator eventAggregator)
        {
            MeterPointRegistry = meterPointRegistry;

            EventAggregator = eventAggregator;
            // Subscribing in the constructor means activation events arrive from creation on, even
            // before the screen is shown.
            EventAggregator.Subscribe(this);
        }
        #endregion
        #region Properties
 
        public MeterPointRegistry MeterPointRegistry { get; set; }

        Meter _selectedItem;

        public bool CanConnect
        {
            get
            {
                // CanConnect is false until the first activation event, and also for a meter that
                // has no TransportParameter.
                return _selectedItem != null && _selectedItem.TransportParameter != null;
            }
        }

        public IEventAggregator EventAggregator { get; set; }

        #endregion
        #region Methods
       public IResult Connect()
        {
            // Returned as an IResult, so Caliburn runs the call as an action. Service errors are
            // passed to EnsureExecuteOK.
            return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                s => s.ConnectAsync(MeterPointRegistry.ActiveMeter, ServerGatewayTypes.WebServer),
                    e => ErrorHelper.EnsureExecuteOK(e));
        }
        public void Handle(ItemActivationEvent<Meter> message)
        {
            // The notification makes the bound Connect control query CanConnect again for the new
            // meter.
            _selectedItem = message.EventArgs.Item;
            NotifyOfPropertyChange(() => CanConnect);
        }
        #endregion
    }

}
