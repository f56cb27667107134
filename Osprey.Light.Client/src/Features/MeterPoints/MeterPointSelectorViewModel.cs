using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Common.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// Exported under each feature's selector contract name so every feature can import its own
    /// selector.
    /// </summary>
    [Export("ChangeHarmonicDownloadMask.Selector," +
            "Config.Selector," +
            "DeleteOspreyData.Selector," +
            "MergeData.Selector," +
            "Export.Selector," +
            "ElvolioExport.Selector," +
            "TimedRecording.Selector," +
            "Trends.Selector.TrendMeterPointsVM," +
            "TrendViewer.Selector", typeof(MeterPointSelectorViewModel))]
    [Export(typeof (MeterPointSelectorViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointSelectorViewModel : Screen, IMeterPointSelectorView
    {
        
        private MeterPointRegistry _meterPointRegistry;
        private bool _isEnabled = true;

        [ImportingConstructor]
         public MeterPointSelectorViewModel(MeterPointRegistry meterPointRegistry)
        {
            MeterPointRegistry = meterPointRegistry;

            DisplayName = Assets.Resources.ApplicationStrings.MeterPointSelectorView_Title;
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Queued on the UI thread instead of being called directly, so activation processing
            // runs after OnActivate has returned.
            UIThreadMarshal.BeginInvoke(MeterPointRegistry.ProcessMeterPointActivation);
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                NotifyOfPropertyChange(()=>IsEnabled);
            }
        }

        public MeterPointRegistry MeterPointRegistry
        {
            get { return _meterPointRegistry; }
            set
            {
                _meterPointRegistry = value;
                // The wrappers read from the registry, so replacing the registry raises both
                // wrappers for their bindings to refresh.
                NotifyOfPropertyChange(() => ShowHMILinks);
                NotifyOfPropertyChange(() => ShowOnline);
            }
        }

        

        /// <summary>
        /// Pass-through to the registry with no change notification of its own; it refreshes only
        /// when the registry is replaced.
        /// </summary>
        public bool ShowHMILinks
        {
            get { return _meterPointRegistry.ShowHMILinks; }
        }

        public bool ShowOnline
        {
            get { return _meterPointRegistry.ShowOnline; }
        }

     
    }
}
