using System.ComponentModel.Composition;
using System.Windows;
using Caliburn.Micro;
using ResourceStrings = Osprey.Light.Client.Assets.Resources.ApplicationStrings;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Meters;

namespace Osprey.Light.Client.Features.Other
{
    /// <summary>
    /// Represents the presentation logic for the <see cref="AddressableSelectorView"/> view type.
    /// </summary>
    /// <remarks>Project: Osprey.Light.Client, 
    /// Assembly: Osprey.Light.Client, 
    /// File path: Features/Other/AddressableSelectorViewModel.cs
    /// </remarks>
    [Export("AddressBook.Selector,Download.Selector,DeleteInstrumentData.Selector,ManageInstrument.Selector", typeof(AddressableSelectorViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AddressableSelectorViewModel : Screen
    {
        #region Fields

        private AddressableType _addressable;
        private bool _isEnabled = true;
        #endregion

        #region Construction and Destruction
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AddressableSelectorViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The <see cref="IEventAggregator"/> for the application.</param>
        /// <param name="meterPointRegistry">The <see cref="MeterPointRegistry"/> for the application.</param>
        [ImportingConstructor]
        public AddressableSelectorViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry)
        {
            EventAggregator = eventAggregator;
            MeterPointRegistry = meterPointRegistry;
            
            // Sets the title shown for this selector in the shell.
            DisplayName = ResourceStrings.AddressableSelectorView_Title;

            // Child selectors are resolved from the container instead of being imported, so each
            // comes from the container's own creation policy.
            MeterPointSelectorViewModel = IoC.Get<MeterPointSelectorViewModel>();
            MeterSelectorViewModel = IoC.Get<MeterSelectorViewModel>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="AddressableSelectorViewModel"/> is editable.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                NotifyOfPropertyChange(() => IsEnabled);
            }
        }

        /// <summary>
        /// Gets or sets the currently selected addressable.
        /// </summary>
        public int SelectedTabIndex
        {
            // Tab order must match the AddressableType values, because the index is cast directly
            // in both directions without a range check.
            get { return (int)Addressable; }
            // Every assignment publishes AddressableChangedEvent, even when the same tab is
            // selected again.
            set { Addressable = (AddressableType)value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="MeterPointSelectorViewModel"/> for the <see cref="AddressableSelectorViewModel"/>.
        /// </summary>
        public MeterPointSelectorViewModel MeterPointSelectorViewModel
        {
            get { return _meterPointSelectorViewModel; }
            set
            {
                if (_meterPointSelectorViewModel != value)
                {
                    _meterPointSelectorViewModel = value;
                    NotifyOfPropertyChange(() => MeterPointSelectorViewModel);
                }
            }
        }
        private MeterPointSelectorViewModel _meterPointSelectorViewModel;

        /// <summary>
        /// Gets or sets the <see cref="MeterSelectorViewModel"/> for the <see cref="AddressableSelectorViewModel"/>.
        /// </summary>
        public MeterSelectorViewModel MeterSelectorViewModel
        {
            get { return _meterSelectorViewModel; }
            set
            {
                if (_meterSelectorViewModel != value)
                {
                    _meterSelectorViewModel = value;
                    NotifyOfPropertyChange(() => MeterSelectorViewModel);
                }
            }
        }
        private MeterSelectorViewModel _meterSelectorViewModel;

        /// <summary>
        /// Gets or sets the <see cref="MeterPointRegistry"/> for the application.
        /// </summary>
        public MeterPointRegistry MeterPointRegistry { get; set; }

        private IEventAggregator EventAggregator { get; set; }

        private AddressableType Addressable
        {
            get { return _addressable; }
            // Stores the value first, then publishes it, so subscribers that read the selector see
            // the new value.
            set { EventAggregator.Publish(new AddressableChangedEvent(_addressable = value)); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Called when activating.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            EventAggregator.Subscribe(this);

            ((DependencyObject)Deployment.Current).Dispatcher.BeginInvoke(
            () =>
                {
                    MeterPointRegistry.ProcessMeterPointActivation();
                    MeterPointRegistry.ProcessMeterActivation();
                }
            );

            // Publishes the current tab at once so a controls panel activated alongside it learns
            // the addressable type even if no tab is clicked.
            EventAggregator.Publish(new AddressableChangedEvent(Addressable));
        }

        /// <summary>
        /// Called when deactivating.
        /// </summary>
        /// <param name="close">Inidicates whether this instance will be closed.</param>
        protected override void OnDeactivate(bool close)
        {
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        #endregion
    }
}
