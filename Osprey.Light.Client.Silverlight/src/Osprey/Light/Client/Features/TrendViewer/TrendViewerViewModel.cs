/*
 * A shared, exported conductor that hosts a single GraphDetailViewModel in trends mode as its
 * active child. The child is created during initialization. On each activation, if no meter point
 * is active yet, the first meter point in the child's registry is made active.
 */
using System.ComponentModel.Composition ;
using System.Linq ;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.Graphs ;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Framework;
using Caliburn.Micro ;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.TrendViewer
{
    [Export("TrendViewer.Detail", typeof(TrendViewerViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TrendViewerViewModel : Conductor<IScreen>
    {
        private GraphDetailViewModel _graphDetailViewModel;

        [ImportingConstructor]
        public TrendViewerViewModel()
        {
            DisplayName = ApplicationStrings.TrendViewer_Title;

            // BuildUp fills in any imports on this already-created instance.
            IoC.BuildUp(this);
        }

        #region public properties

        public GraphDetailViewModel GraphDetailViewModel
        {
            get { return _graphDetailViewModel; }
            set
            {
                _graphDetailViewModel = value;
                NotifyOfPropertyChange(() => GraphDetailViewModel);
            }
        }

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Caliburn.Micro runs OnInitialize once, before the first OnActivate, so the child
            // exists when OnActivate checks it.
            GraphDetailViewModel = new GraphDetailViewModel(GraphMode.Trends);

            ActivateItem(GraphDetailViewModel);
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // The null checks cover a child that is missing or has no MeterPointsVM yet. When
            // there are no meter points, FirstOrDefault leaves ActiveMeterPoint null.
            if (GraphDetailViewModel != null && GraphDetailViewModel.MeterPointsVM != null
            && GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint == null)
            {
                GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint =
                    GraphDetailViewModel.MeterPointsVM.MeterPointRegistry.MeterPoints.FirstOrDefault();
            }
        }

    }
}
