/*
 * Defines the view for relocating a meter point and its view model. The view model lists meters
 * from the registry and, for the chosen meter, fetches a map from meter side to meter point name
 * through a web service. The constructor sets Meter to the first connected meter. Its setter
 * starts the RefreshMeterSides coroutine, which fills MeterSideToMeterPointMap with labelled
 * entries and selects the first one as MeterSide. CanRelocate follows Meter and is re-notified
 * whenever Meter changes.
 */
#region Namespace Imports

using System.ComponentModel.Composition;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Common.DataContracts;
using Osprey.Common.Silverlight;
using Osprey.Light.Client.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using Osprey.Light.Client.Assets.Resources;

#endregion

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// Interaction logic for RelocateMeterPointView.xaml
    /// </summary>
    public partial class RelocateMeterPointView : UserControl
    {
        public RelocateMeterPointView()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }

    /// <summary>
    /// NonShared creation gives every import its own view model, so state is never shared between
    /// dialogs.
    /// </summary>
    [Export(typeof(RelocateMeterPointViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RelocateMeterPointViewModel : NotifyDataErrorInfoModel
    {
        private Meter _meter;
        private IDictionary<string, Tuple<string, MeterPoint>> _meterSideToMeterPointMap;
        private KeyValuePair<string, Tuple<string, MeterPoint>> _meterSide;

        [ImportingConstructor]
        public RelocateMeterPointViewModel(MeterPoint meterPoint, MeterPointRegistry meterPointRegistry)
        {
            // Failures are shown in a dialog instead of thrown, so the object can exist with
            // ConnectedMeters or Meter still unset.
            try
            {
                MeterPointToMove = meterPoint;
                MeterPointRegistry = meterPointRegistry;

                ConnectedMeters = MeterPointRegistry.FindConnectedMeters();
                // Assigning through the property triggers the side lookup. An empty list yields
                // null, which skips the lookup and leaves CanRelocate false.
                Meter = ConnectedMeters.FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void Relocate()
        {
        }

        public void Cancel()
        {
            this.TryClose();
        }

        protected override void OnActivate()
        {
            try
            {
                base.OnActivate();

                // The title is set on each activation, after the base activation logic.
                DisplayName = ApplicationStrings.RelocateMeterPoint_Title;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Runs as a coroutine: the first yield issues the web service call. Execution continues
        /// only after the callback has set isOK and the raw map.
        /// </summary>
        private IEnumerable<IResult> RefreshMeterSides(int meterId)
        {
            bool isOK = false;
            IDictionary<string, string> meterSideToMeterPointMap = null;
            yield return new WebServiceResult<MeterServiceClient, MapMeterSideToMeterPointCompletedEventArgs>(s => s.MapMeterSideToMeterPointAsync(meterId), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);
                    if (isOK)
                        meterSideToMeterPointMap = e.Result;
                });
            // On failure the previous map and selected side are left as they were.
            if (!isOK)
            {
                yield break;
            }

            // Sides already mapped to the point being moved are dropped. Each remaining label
            // reads "key : name" when the registry knows the name; otherwise the key is followed
            // by spaces. Example: ("A", "MP2") with MP2 registered gives "A : MP2", while an
            // unknown name gives "A" plus two spaces. SingleOrDefault throws if the registry holds
            // two points with the same name.
            MeterSideToMeterPointMap = meterSideToMeterPointMap.Where(pair => pair.Value != MeterPointToMove.Name)
                                                               .ToDictionary(pair => pair.Key,
                                                                             pair => {
                                                                               MeterPoint meterPoint = MeterPointRegistry.MeterPoints.SingleOrDefault(mp => mp.Name == pair.Value);
                                                                               return new Tuple<string, MeterPoint>(string.Format("{0} {1} {2}", pair.Key, meterPoint != null ? ":" : string.Empty, meterPoint != null ? meterPoint.Name : string.Empty), meterPoint);
                                            });
            // An empty map yields a default pair whose key and value are null.
            MeterSide = MeterSideToMeterPointMap.FirstOrDefault();
        }

        public IList<Meter> ConnectedMeters { get; private set; }

        public Meter Meter
        {
            get
            {
                return _meter;
            }
            set
            {
                _meter = value;
                this.NotifyOfPropertyChange(() => this.Meter);
                // CanRelocate is derived from Meter, so bindings must be told it changed too.
                this.NotifyOfPropertyChange(() => this.CanRelocate);

                if (_meter != null)
                {
                    // Every non-null assignment, including the one in the constructor, starts a
                    // fresh lookup. The map and selected side are set later from inside the
                    // coroutine.
                    RefreshMeterSides(_meter.Id).Run(null, null);
                }
            }
        }

        public IDictionary<string, Tuple<string, MeterPoint>> MeterSideToMeterPointMap
        {
            get
            {
                return _meterSideToMeterPointMap;
            }
            set
            {
                _meterSideToMeterPointMap = value;
                this.NotifyOfPropertyChange(() => this.MeterSideToMeterPointMap);
            }
        }

        public KeyValuePair<string, Tuple<string, MeterPoint>> MeterSide
        {
            get
            {
                return _meterSide;
            }
            set
            {
                _meterSide = value;
                this.NotifyOfPropertyChange(() => this.MeterSide);
            }
        }

        public bool CanRelocate
        {
            get
            {
                // Only a meter is required; no side needs to be selected.
                return Meter != null;
            }
        }

        private MeterPointRegistry MeterPointRegistry { get; set; }
        private MeterPoint MeterPointToMove { get; set; }

        #region Utilities
        /// <summary>
        /// converts a letter 'A' or 'B' into it's corresponding integer index
        /// </summary>
        /// <param name="description">a string that is either 'A' or 'B'</param>
        /// <returns>integer index of side (0 for A; 1 for B)</returns>
        private static int SideDescriptionToIndex(string description)
        {
            // Matching is exact and case-sensitive; any other value, including null, throws
            // ArgumentException.
            if (description == "A")
                return 0;
            else if (description == "B")
                return 1;

            throw new ArgumentException();
        }
        #endregion
    }
}
