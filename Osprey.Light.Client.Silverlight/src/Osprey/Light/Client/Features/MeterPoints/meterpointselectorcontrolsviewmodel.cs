/*
 * Provides the create, attach and detach actions for meter points, acting on the shared
 * MeterPointRegistry. Create and Attach open an instrument selection dialog that hands the chosen
 * meter and index back to a private callback; that callback either opens a creation dialog or asks
 * the registry to attach the active meter point. Detach goes straight to the registry. Enabled is
 * switched off while an attach or detach runs and back on from its completion callback. The
 * CanCreate and CanAttach guards are re-announced whenever a meter point activation event arrives,
 * which needs the subscription made in OnActivate.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Osprey.Light.Client.Features.Meters;
using Osprey.Light.Client.Features.Configuration;
using Osprey.Common.Interfaces.Framework;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// One shared instance is exported under the "Config.Controls" contract, so every importer gets
    /// the same view model and the same Enabled state.
    /// </summary>
    [Export("Config.Controls", typeof(MeterPointSelectorControlsViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MeterPointSelectorControlsViewModel : Screen, IMeterPointSelectorControlsView, IHandle<ItemActivationEvent<MeterPoint>>
    {
        private TelerikWindowManager _telerikWindowManager;
        private bool _enabled = true;

        #region Constructor

        [ImportingConstructor]
        public MeterPointSelectorControlsViewModel(MeterPointRegistry meterPointRegistry, IOspreyShell shell, IEventAggregator eventAggregator, IBusyWatcher busyWatcher, TelerikWindowManager telerikWindowManager)
        {
            MeterPointRegistry = meterPointRegistry;
            Shell = shell;
            BusyWatcher = busyWatcher;
            _telerikWindowManager = telerikWindowManager;
            EventAggregator = eventAggregator;
        }

        #endregion

        #region Public Methods

        public void Create()
        {
            try
            {
                MeterPointRegistry meterPointRegistry = MeterPointRegistry;
                Action<Meter, MeterIndex> createMeterPoint = CreateMeterPoint;

                // The chosen meter and index come back through CreateMeterPoint; the flags differ
                // from the ones Attach passes only in the last argument.
                SelectInstrumentViewModel screen = new SelectInstrumentViewModel(meterPointRegistry, createMeterPoint, false, true);
                _telerikWindowManager.ShowDialog(screen);
            }
            catch (Exception x)
            {
                ErrorHelper.ShowErrorDialog(x);
            }
        }

        public void Attach()
        {
            try
            {
                MeterPointRegistry meterPointRegistry = MeterPointRegistry;
                Action<Meter, MeterIndex> attachMeterPoint = AttachMeterPoint;

                SelectInstrumentViewModel screen = new SelectInstrumentViewModel(meterPointRegistry, attachMeterPoint, false, false);
                _telerikWindowManager.ShowDialog(screen);
            }
            catch (Exception x)
            {
                ErrorHelper.ShowErrorDialog(x);
            }
        }

        public void Detach()
        {
            Enabled = false;
            // Disables the controls until the registry's detach completes; the lambda passed to
            // Run restores Enabled.
            MeterPointRegistry.DetachMeterPoint(MeterPointRegistry.ActiveMeterPoint).Run(null, (s, e) => Enabled = true);
        }

        #endregion

        #region Event Handlers

        protected override void OnActivate()
        {
            base.OnActivate();
            // Subscribing here rather than in the constructor means activation events are only
            // handled once this screen has been activated.
            EventAggregator.Subscribe(this);
        }

        #endregion

        #region IHandle implementation
        
        /// <summary>
        /// Caliburn binds CanCreate and CanAttach as guards for the Create and Attach actions, so
        /// raising their change makes the bound buttons re-read the registry.
        /// </summary>
        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message)
        {
            NotifyOfPropertyChange(() => CanCreate);
            NotifyOfPropertyChange(() => CanAttach);
        }

        #endregion

        #region Private Methods

        private void CreateMeterPoint(Meter instrument, MeterIndex meterIndex)
        {
            CreateMeterPointViewModel screen = new CreateMeterPointViewModel(MeterPointRegistry, BusyWatcher, instrument, meterIndex);

            // Showing the creation dialog is queued on the UI dispatcher instead of happening
            // inside the selection dialog's callback.
            Deployment.Current.Dispatcher.BeginInvoke(delegate
            {
                _telerikWindowManager.ShowDialog(screen);
            });
        }

        private void AttachMeterPoint(Meter instrument, MeterIndex meterIndex)
        {
            Enabled = false;
            MeterPointRegistry.AttachMeterPoint(MeterPointRegistry.ActiveMeterPoint, instrument, (int)meterIndex).Run(null, (s,e) => Enabled = true);
        }

        #endregion


        #region Properties

        public bool CanCreate
        {
            get { return MeterPointRegistry.HasOnlineNextGenMeters; }
        }

        public bool CanAttach
        {
            // Attach is offered only when a meter point is active, it reports NotConnected, and
            // the registry has online next-gen meters. A null active meter point short-circuits
            // before NotConnected is read.
            get { return (MeterPointRegistry.ActiveMeterPoint != null) && MeterPointRegistry.ActiveMeterPoint.NotConnected && MeterPointRegistry.HasOnlineNextGenMeters; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                // The notification is raised on every set, including when the value does not
                // change.
                _enabled = value;
                NotifyOfPropertyChange(() => Enabled);
            }
        }

        public MeterPointRegistry MeterPointRegistry { get; set; }

        private IDialogManager DialogManager
        {
            get { return Shell.Dialogs; }
        }

        private IEventAggregator EventAggregator { get; set; }

        private IBusyWatcher BusyWatcher { get; set; }

        private IOspreyShell Shell { get; set; }

        #endregion
    }
}
