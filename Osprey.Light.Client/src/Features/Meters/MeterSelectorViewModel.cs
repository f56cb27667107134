using Caliburn.Micro;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Meters.Interfaces;
using Osprey.Light.Client.Common.Framework;
using System.ComponentModel.Composition;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// Exported under a combined contract name as well as by type. NonShared gives each import its
    /// own instance.
    /// </summary>
    [Export("Meters.Selector,UpdateFirmware.Selector,TelemetryViewer.Selector", typeof(MeterSelectorViewModel))]
    [Export(typeof(MeterSelectorViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterSelectorViewModel : Screen, IMeterSelectorView
    {
        /// <summary>
        /// The ShowHMILinks and ShowOnline getters read this field directly, so it must be set
        /// before either one is read.
        /// </summary>
        private MeterPointRegistry _meterPointRegistry;

        [ImportingConstructor]
        public MeterSelectorViewModel(MeterPointRegistry meterPointRegistry)
        {
            MeterPointRegistry = meterPointRegistry;

            DisplayName = Assets.Resources.ApplicationStrings.MeterSelectorView_Title;

            // Raised once at construction. The setter above already raised these notifications, so
            // binding sources are refreshed twice.
            NotifyOfPropertyChange(() => ShowHMILinks);
            NotifyOfPropertyChange(() => ShowOnline);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Activation processing is queued on the UI thread rather than run inline, so it
            // happens after OnActivate returns.
            UIThreadMarshal.BeginInvoke(MeterPointRegistry.ProcessMeterActivation);
        }

        public MeterPointRegistry MeterPointRegistry
        {
            get
            {
                return _meterPointRegistry;
            }
            // Replacing the registry changes both derived flags, so their notifications are raised
            // here.
            set
            {
                _meterPointRegistry = value;
                NotifyOfPropertyChange(() => ShowHMILinks);
                NotifyOfPropertyChange(() => ShowOnline);
            }
        }

        public bool ShowHMILinks
        {
            get
            {
                return _meterPointRegistry.ShowHMILinks;
            }
        }

        public bool ShowOnline
        {
            get
            {
                return _meterPointRegistry.ShowOnline;
            }
        }
    }
}
