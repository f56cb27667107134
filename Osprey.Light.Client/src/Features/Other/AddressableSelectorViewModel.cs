/*
 * Hosts the meter point and meter selectors as two tabs and announces which kind of addressable
 * item is in use. The selected tab index maps straight onto AddressableType, and every assignment
 * publishes an AddressableChangedEvent, so listeners can resolve the active meter from it. On
 * activation the view model subscribes, queues the registry to reprocess the current meter point
 * and meter activation on the UI thread, and publishes the current type again so that listeners
 * activated later also learn it.
 */
using System;
using System.Reactive.Disposables;
using Caliburn.Micro;
using Osprey.Common.Framework.Events;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Common.Framework;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Meters;
using System.ComponentModel.Composition;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Other
{
	[Export("AddressBook.Selector,Download.Selector,DeleteInstrumentData.Selector,ManageInstrument.Selector", typeof(AddressableSelectorViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class AddressableSelectorViewModel : Screen
	{
		#region Fields

		private AddressableType _addressable;
		private MeterPointSelectorViewModel _meterPointSelectorViewModel;
		private MeterSelectorViewModel _meterSelectorViewModel;
		private bool _isEnabled = true;

		#endregion

		#region Imports

		[ImportingConstructor]
		public AddressableSelectorViewModel(IEventAggregator eventAggregator,
											MeterPointRegistry meterPointRegistry)
		{
			EventAggregator = eventAggregator;
			MeterPointRegistry = meterPointRegistry;
			
			//Assign properties
			DisplayName = Assets.Resources.ApplicationStrings.AddressableSelectorView_Title;

		    // Both child selectors are resolved from the IoC container in the constructor rather
		    // than imported through it.
		    MeterPointSelectorViewModel = IoC.Get<MeterPointSelectorViewModel>();
            MeterSelectorViewModel = IoC.Get<MeterSelectorViewModel>();			
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			EventAggregator.Subscribe(this);
			
			//Refresh current active meter point
			UIThreadMarshal.BeginInvoke(() =>
			{
                MeterPointRegistry.ProcessMeterPointActivation();
                MeterPointRegistry.ProcessMeterActivation();
			});

			//Publish current addressable type
			EventAggregator.Publish(new AddressableChangedEvent(Addressable));
		}

		protected override void OnDeactivate(bool close)
		{
			EventAggregator.Unsubscribe(this);
			base.OnDeactivate(close);
		}

		#endregion

		#region Properties
        
		public MeterPointRegistry MeterPointRegistry { get; set; }

		private IEventAggregator EventAggregator { get; set; }
		
		public int SelectedTabIndex 
		{ 
            // The tab index and enum value are cast directly, so the tab order must match
            // AddressableType's numeric values.
            get => (int)this.Addressable; 
            set => this.Addressable = (AddressableType)value;
        }

	    public MeterPointSelectorViewModel MeterPointSelectorViewModel
	    {
	        get => this._meterPointSelectorViewModel;
	        set
	        {
	            // Reassigning the same instance raises no change notification.
	            if (this._meterPointSelectorViewModel != value)
	            {
	                this._meterPointSelectorViewModel = value;
	                this.NotifyOfPropertyChange(() => MeterPointSelectorViewModel);
	            }
            }
	    }

	    public MeterSelectorViewModel MeterSelectorViewModel
	    {
	        get => this._meterSelectorViewModel;
	        set
	        {
	            if (this._meterSelectorViewModel != value)
	            {
	                this._meterSelectorViewModel = value;
	                this.NotifyOfPropertyChange(() => MeterSelectorViewModel);
	            }
	    }
	    }

	    public bool IsEnabled
	    {
	        get => this._isEnabled;
	        set
	        {
	            this._isEnabled = value;
	            this.NotifyOfPropertyChange(() => IsEnabled);
	        }
	    }

	    private AddressableType Addressable
	    {
	        get => this._addressable;
	        // The field is stored and then published in one expression, so every set publishes,
	        // repeated values included.
	        set => EventAggregator.Publish(new AddressableChangedEvent(this._addressable = value));
	    }

        #endregion
	}
}
