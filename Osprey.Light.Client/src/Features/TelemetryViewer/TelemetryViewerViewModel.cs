/*
 * Hosts a single graph detail screen in telemetry mode and makes sure a meter is active whenever
 * the viewer is shown. One shared instance is exported under the "TelemetryViewer.Detail"
 * contract. The graph screen is created and activated once, in OnInitialize. OnActivate then runs
 * on each activation and picks the registry's first meter if none is active.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Graphs;
using Caliburn.Micro;
using Osprey.Light.Client.Features.Graphs.Enums;

namespace Osprey.Light.Client.Features.TelemetryViewer
{
    [Export("TelemetryViewer.Detail", typeof(TelemetryViewerViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TelemetryViewerViewModel : Conductor<IScreen>
    {
        #region Private Fields

        private GraphDetailViewModel _graphDetailViewModel;

        #endregion Private Fields

        #region Public Constructors

        [ImportingConstructor]
        public TelemetryViewerViewModel()
        {
            DisplayName = ApplicationStrings.TelemetryViewer_Title;
            // BuildUp fills in this instance's imported properties from the container after
            // construction.
            IoC.BuildUp(this);
        }

        #endregion Public Constructors

        #region Public Properties

        public GraphDetailViewModel GraphDetailViewModel
        {
            get
            {
                return _graphDetailViewModel;
            }
            set
            {
                _graphDetailViewModel = value;
                NotifyOfPropertyChange(() => GraphDetailViewModel);
            }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Caliburn calls OnInitialize once, before the first OnActivate, so the graph screen
            // already exists when the active-meter check runs.
            GraphDetailViewModel = new GraphDetailViewModel(GraphMode.Telemetry);
            ActivateItem(GraphDetailViewModel);
        }

        /// <summary>
        /// called when an activatable item is activated.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            if (GraphDetailViewModel != null && GraphDetailViewModel.MeterPointsVM != null)
            {
                if (GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.ActiveMeter == null)
                {
                    // FirstOrDefault leaves ActiveMeter null when the registry holds no meters.
                    GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.ActiveMeter = GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.Meters.FirstOrDefault();
                }
            }
        }
        #endregion Protected Methods
    }
}
