/*
 * Screen model for the meter selector. MEF exports it under one contract string naming three
 * selectors and also under its own type, with a new instance for each import. The registry is
 * injected through the constructor, and the title comes from resources. On activation, the
 * registry's ProcessMeterActivation is queued on the dispatcher, so it runs after the current
 * activation work rather than inside it.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Caliburn.Micro;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Meters.Interfaces;

namespace Osprey.Light.Client.Features.Meters
{
    [Export("Meters.Selector,UpdateFirmware.Selector,TelemetryViewer.Selector", typeof(MeterSelectorViewModel))]
    [Export(typeof(MeterSelectorViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterSelectorViewModel : Screen, IMeterSelectorView
    {
        [ImportingConstructor]
        public MeterSelectorViewModel(MeterPointRegistry meterPointRegistry)
        {
            MeterPointRegistry = meterPointRegistry;

            DisplayName = ApplicationStrings.MeterSelectorView_Title;
        }

        public Osprey.Light.Client.Features.MeterPoints.MeterPointRegistry MeterPointRegistry { get; set; }

        protected override void OnActivate()
        {
            base.OnActivate();

            // Defer updating it, so rest of the system gets it's time to initialize
            Deployment.Current.Dispatcher.BeginInvoke(MeterPointRegistry.ProcessMeterActivation);
        }
    }
}
