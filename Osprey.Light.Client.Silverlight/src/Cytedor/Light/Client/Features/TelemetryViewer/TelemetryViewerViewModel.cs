/*
 * Screen that hosts one graph detail child in telemetry mode. The child is built and activated
 * when the screen first initializes. Each activation afterwards makes sure the child's meter
 * registry has an active meter, choosing the first registered meter if none is set.
 */
using Caliburn.Micro;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Graphs;
using Osprey.Light.Client.Features.Graphs.Enums;
using System.ComponentModel.Composition;
using System.Linq;

namespace Osprey.Light.Client.Features.TelemetryViewer
{
    [Export("TelemetryViewer.Detail", typeof(TelemetryViewerViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TelemetryViewerViewModel : Conductor<IScreen>
    {
        private GraphDetailViewModel _graphDetailViewModel;


        [ImportingConstructor]
        public TelemetryViewerViewModel()
        {
            DisplayName = ApplicationStrings.TelemetryViewer_Title;
            // Fills this instance's property imports through Caliburn's IoC container.
            IoC.BuildUp(this);
        }

        public GraphDetailViewModel GraphDetailViewModel
        {
            get { return _graphDetailViewModel; }
            set
            {
                _graphDetailViewModel = value;
                // Raising the change lets a view already bound to the old child rebind to the new
                // one.
                NotifyOfPropertyChange(() => GraphDetailViewModel);
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            GraphDetailViewModel = new GraphDetailViewModel(GraphMode.Telemetry);
            ActivateItem(GraphDetailViewModel);
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // The nested checks skip the default whenever the child or its meter points are not
            // there yet.
            if (GraphDetailViewModel != null)
            {
                if (GraphDetailViewModel.MeterPointsVM != null)
                {
                    if (GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.ActiveMeter == null)
                    {
                        // An existing choice is never overwritten, and FirstOrDefault leaves
                        // ActiveMeter null when the registry has no meters.
                        GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.ActiveMeter = GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.Meters.FirstOrDefault();
                    }
                }
            }
        }
    }
}
