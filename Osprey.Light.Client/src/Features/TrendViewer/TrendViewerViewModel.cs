/*
 * Hosts the trend viewer as one shared conductor whose single child is a GraphDetailViewModel in
 * trends mode. Caliburn runs OnInitialize on the first activation, before OnActivate. The child is
 * created and activated there, so it already exists by the time OnActivate uses it to pick a
 * default meter point.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Light.Client.Features.Graphs;
using Osprey.Light.Client.Features.Graphs.Enums;
using System.ComponentModel;
using System.Linq;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.TrendViewer
{
    [Export("TrendViewer.Detail", typeof(TrendViewerViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TrendViewerViewModel : Conductor<IScreen>
    {
        #region fields
        GraphDetailViewModel _graphDetailViewModel;
        #endregion

        #region Constructor
        [ImportingConstructor]
        public TrendViewerViewModel()
        {
            DisplayName = ApplicationStrings.TrendViewer_Title;
            // The constructor takes no imports, so IoC injects property dependencies into the
            // instance after the title is set.
            IoC.BuildUp(this);
        }
        #endregion

        #region ViewModels
        public GraphDetailViewModel GraphDetailViewModel 
        {
            get => _graphDetailViewModel;
            set
            {
                _graphDetailViewModel = value;
                // Raises change notification so the bound view picks up a replaced child.
                NotifyOfPropertyChange(() => GraphDetailViewModel);
            }
        }
        #endregion

        #region Methods
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // create child view models
            GraphDetailViewModel = new GraphDetailViewModel(GraphMode.Trends);

            // activate the active view model
            ActivateItem(GraphDetailViewModel);
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // set an initial active meter point
            if (GraphDetailViewModel != null
                && GraphDetailViewModel.MeterPointsVM != null)
            {
                // Picks the registry's first meter point only when none is active, so an earlier
                // selection survives reactivation. An empty registry leaves it null.
                if(GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint == null)
                    GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint =
                    GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.MeterPoints.FirstOrDefault();
            }
        }
        #endregion
    }
}
