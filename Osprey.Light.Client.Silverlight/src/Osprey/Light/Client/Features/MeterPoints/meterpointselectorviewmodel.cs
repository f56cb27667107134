/*
 * Exposes the shared MeterPointRegistry to the meter point selector view and asks the registry to
 * process meter point activation each time the screen activates. A new instance is created for
 * every import, under its own type and under the contract name given in the second Export
 * attribute.
 */
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Framework;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;

namespace Osprey.Light.Client.Features.MeterPoints
{
    [Export(typeof(MeterPointSelectorViewModel))]
    [Export("ChangeHarmonicDownloadMask.Selector,Config.Selector,DeleteOspreyData.Selector,MergeData.Selector,Export.Selector,ElvolioExport.Selector,TimedRecording.Selector,Trends.Selector.TrendMeterPointsVM,TrendViewer.Selector",typeof(MeterPointSelectorViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointSelectorViewModel : Screen, IMeterPointSelectorView
    {
        #region Fields

        private bool _isEnabled = true;

        #endregion

        #region Constructor

        [ImportingConstructor]
        public MeterPointSelectorViewModel(MeterPointRegistry meterPointRegistry)
        {
            MeterPointRegistry = meterPointRegistry;

            DisplayName = ApplicationStrings.MeterPointSelectorView_Title;
        }

        #endregion

        #region Overrides

        protected override void OnActivate()
        {
            base.OnActivate();
            // ProcessMeterPointActivation is queued on the UI dispatcher, so it runs only after
            // OnActivate and the current dispatcher work have returned.
            Deployment.Current.Dispatcher.BeginInvoke(MeterPointRegistry.ProcessMeterPointActivation);
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
        }

        #endregion

        #region Properties

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // Change notification fires on every set, even for an unchanged value.
                _isEnabled = value;
                NotifyOfPropertyChange(() => IsEnabled);
            }
        }

        public MeterPointRegistry MeterPointRegistry { get; set; }

        #endregion
    }
}
