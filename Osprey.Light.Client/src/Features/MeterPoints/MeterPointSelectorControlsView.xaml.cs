/*
 * Provides the meter-point command bar: a plain view and a single shared view model that MEF
 * exports under the "Config.Controls" contract. Create and Attach both open an instrument picker
 * and hand it a callback. The picker later calls CreateMeterPoint or AttachMeterPoint with the
 * chosen meter and index. Detach and attach run asynchronous registry operations. While they run,
 * Enabled is false, and it becomes true again in each operation's completion handler. Once the
 * view model is activated it subscribes to the event aggregator, so meter-point activation events
 * refresh the CanCreate and CanAttach guards.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Common.Framework;
using Osprey.Light.Client.Features.Configuration;
using Osprey.Light.Client.Features.Meters;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using System;

namespace Osprey.Light.Client.Features.MeterPoints {
    /// <summary>
    /// Interaction logic for MeterPointSelectorControlsView.xaml
    /// </summary>
    public partial class MeterPointSelectorControlsView : UserControl, IMeterPointSelectorControlsView {
        public MeterPointSelectorControlsView() {
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// Shared creation policy means every importer receives the same instance, so Enabled and the
    /// event subscription are common to them all.
    /// </summary>
    [Export("Config.Controls", typeof(MeterPointSelectorControlsViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MeterPointSelectorControlsViewModel :
        Screen
        , IMeterPointSelectorControlsView
        , IHandle<ItemActivationEvent<MeterPoint>>
    {
        private TelerikWindowManager _telerikWindowManager;

        [ImportingConstructor]
        public MeterPointSelectorControlsViewModel(MeterPointRegistry meterPointRegistry, IOspreyShell shell, IEventAggregator eventAggregator, IBusyWatcher busyWatcher, TelerikWindowManager telerikWindowManager) {
            this.MeterPointRegistry = meterPointRegistry;
            Shell = shell;
            BusyWatcher = busyWatcher;
            _telerikWindowManager = telerikWindowManager;
            EventAggregator = eventAggregator;
        }

        /// <summary>
        /// Starts true; it is cleared only for the duration of an attach or detach operation.
        /// </summary>
        private bool _enabled = true;

        #region Register/Attach Controls

        /// <summary>
        /// The picker's callback opens the create dialog rather than creating anything directly;
        /// any exception from building or showing the picker goes to the error dialog.
        /// </summary>
        public void Create() {
            try {
                var instrumentPickerViewModel = new SelectInstrumentViewModel(MeterPointRegistry, (meter, meterIndex) => this.CreateMeterPoint(meter, meterIndex), false, true);
                _telerikWindowManager.ShowDialog(instrumentPickerViewModel);
            }
            catch (Exception e) {
                ErrorHelper.ShowErrorDialog(e);
            }
        }

        public void Attach() {
            try {
                var instrumentPickerViewModel = new SelectInstrumentViewModel(MeterPointRegistry, (meter, meterIndex) => this.AttachMeterPoint(meter, meterIndex), false, false);
                _telerikWindowManager.ShowDialog(instrumentPickerViewModel);
            }
            catch (Exception e) {
                ErrorHelper.ShowErrorDialog(e);
            }
        }

        /// <summary>
        /// Acts on whatever meter point the registry currently holds as active; there is no
        /// try/catch here, unlike Create and Attach.
        /// </summary>
        public void Detach() {
            this.Enabled = false;

            this.MeterPointRegistry.DetachMeterPoint(this.MeterPointRegistry.ActiveMeterPoint)
                .Run(completedHandler: (s, e) => this.Enabled = true);
        }

        #endregion Register/Attach Controls

        #region Activation and Deactivation

        /// <summary>
        /// Subscribing on activation is what routes ItemActivationEvent messages to the Handle
        /// method below.
        /// </summary>
        protected override void OnActivate() {
            base.OnActivate();
            EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// A different active meter point can change both guard results, so bound controls are told
        /// to re-read them.
        /// </summary>
        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message) {
            NotifyOfPropertyChange(() => CanCreate);
            NotifyOfPropertyChange(() => CanAttach);
        }

        #endregion

        #region Create Meter Point

        /// <summary>
        /// The create dialog is shown through UIThreadMarshal, which keeps it on the UI thread
        /// regardless of the thread the picker callback runs on.
        /// </summary>
        void CreateMeterPoint(Meter instrument, MeterIndex meterIndex) {
            var screen = new CreateMeterPointViewModel(MeterPointRegistry, BusyWatcher, instrument, meterIndex);
            UIThreadMarshal.BeginInvoke(() => {
                _telerikWindowManager.ShowDialog(screen);
            });
        }

        #endregion

        /// <summary>
        /// The meter index enum is cast to int for the registry call; Enabled stays false until
        /// Run's completion handler fires.
        /// </summary>
        void AttachMeterPoint(Meter instrument, MeterIndex meterIndex) {
            this.Enabled = false;

            this.MeterPointRegistry.AttachMeterPoint(
                 this.MeterPointRegistry.ActiveMeterPoint
                 , instrument
                 , (int)meterIndex)
                .Run(completedHandler: (s, e) => this.Enabled = true);
        }

        public bool CanCreate {
            get { return this.MeterPointRegistry.HasOnlineNextGenMeters; }
        }

        /// <summary>
        /// Attach needs an active meter point that is not connected, plus at least one online
        /// next-gen meter; a null active point yields false.
        /// </summary>
        public bool CanAttach {
            get {
                return
                    this.MeterPointRegistry.ActiveMeterPoint != null
                    && this.MeterPointRegistry.ActiveMeterPoint.NotConnected
                    && this.MeterPointRegistry.HasOnlineNextGenMeters;
            }
        }

        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool Enabled {
            get { return _enabled; }
            set {
                _enabled = value;
                NotifyOfPropertyChange(() => Enabled);
            }
        }

        public MeterPointRegistry MeterPointRegistry { get; set; }

        IDialogManager DialogManager {
            get { return Shell.Dialogs; }
        }

        IEventAggregator EventAggregator { get; set; }

        IBusyWatcher BusyWatcher { get; set; }

        IOspreyShell Shell { get; set; }
    }
}
