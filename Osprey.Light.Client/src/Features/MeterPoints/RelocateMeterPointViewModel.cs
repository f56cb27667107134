/*
 * A dialog for choosing which connected meter, and which side of it, a meter point should move to.
 * The constructor reads the connected meters from the registry and selects the first one.
 * Assigning Meter runs RefreshMeterSides, which fetches the side-to-meter-point names for that
 * meter, drops the point being moved, builds display labels and selects the first side.
 * CanRelocate follows Meter, so the action is available only while a meter is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Telerik.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// NonShared gives each request its own instance, holding its own meter point to move.
    /// </summary>
    [Export(typeof(RelocateMeterPointViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RelocateMeterPointViewModel : NotifyDataErrorInfoModel
    {
        private Meter _meter;
        private IDictionary<string, Tuple<string, MeterPoint>> _meterSideToMeterPointMap;
        private KeyValuePair<string, Tuple<string, MeterPoint>> _meterSide;

        [ImportingConstructor]
        public RelocateMeterPointViewModel(
            MeterPoint meterPoint,
            MeterPointRegistry meterPointRegistry)
        {
            // A setup failure is shown in a dialog rather than thrown, so the dialog is still
            // created with whatever had been set before the failure.
            try
            {
                MeterPointToMove = meterPoint;

                MeterPointRegistry = meterPointRegistry;
                ConnectedMeters = MeterPointRegistry.FindConnectedMeters();

                // Going through the property starts loading the sides of the first meter; with no
                // connected meters it stays null and no side map is loaded.
                Meter = ConnectedMeters.FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        // Methods
        public void Relocate()
        {
        }
        public void Cancel()
        {
            TryClose();
        }

        protected override void OnActivate()
        {
            try
            {
                base.OnActivate();
                DisplayName = ApplicationStrings.RelocateMeterPoint_Title;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        private IEnumerable<IResult> RefreshMeterSides(int meterId)
        {
            // The callback fills these locals, and the coroutine reads them only after the service
            // step has finished.
            bool isOK = false;
            IDictionary<string, string> meterSideToMeterPointMap = null;
            yield return new WebServiceResult<Dictionary<string, string>>(
                s => s.MapMeterSideToMeterPoint(meterId),
                e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);
                    if (isOK)
                        meterSideToMeterPointMap = e.Result;
                });
            // On failure the coroutine stops and the previous map and selected side stay as they
            // were.
            if (!isOK) yield break;

            // Create a meter-side-to-meter-point map, excluding the meter point we're hoping to relocate
            // The map associates a meter side to a tuple
            // The tuple associates a constructed meter 'side : meterpoint' display name with the meterpoint that is
            // set as that meter side
            MeterSideToMeterPointMap = meterSideToMeterPointMap
                .Where(pair => pair.Value != MeterPointToMove.Name)
                .ToDictionary(pair => pair.Key,
                              pair =>
                              {
                                  // SingleOrDefault throws if two registry meter points share the
                                  // name; the result is null when no registry point has it.
                                  var assignedMeterPoint = MeterPointRegistry.MeterPoints.SingleOrDefault(mp => mp.Name == pair.Value);
                                  // Key "A" with point "P7" gives "A : P7"; with no matching point
                                  // it gives "A" followed by two spaces, and the tuple's point is
                                  // null.
                                  return Tuple.Create(string.Format("{0} {1} {2}", pair.Key, (assignedMeterPoint != null) ? ":" : string.Empty, (assignedMeterPoint != null) ? assignedMeterPoint.Name : string.Empty), assignedMeterPoint);
                              });
            // If every side was filtered out, this selects the default pair, whose key and value
            // are null.
            MeterSide = MeterSideToMeterPointMap.FirstOrDefault();
        }

        /// <summary>
        /// Only "A" and "B" are accepted, case-sensitive, mapping to 0 and 1; any other text throws
        /// ArgumentException.
        /// </summary>
        private static int SideDescriptionToIndex(string description)
        {
            if (description == "A") return 0;
            if (description == "B") return 1;
            throw new ArgumentException();
        }

        // Properties
        public IList<Meter> ConnectedMeters { get; private set; }
        public Meter Meter
        {
            get { return _meter; }
            set
            {
                // Each non-null assignment reloads the sides, even for the same meter; assigning
                // null keeps the old map and side.
                _meter = value;
                NotifyOfPropertyChange(() => Meter);
                // CanRelocate is computed from Meter, so the view has to be told to read it again
                // here.
                NotifyOfPropertyChange(() => CanRelocate);

                if (_meter != null)
                {
                    this.Run(RefreshMeterSides(_meter.Id));
                }
            }
        }
        public IDictionary<string, Tuple<string, MeterPoint>> MeterSideToMeterPointMap
        {
            get { return _meterSideToMeterPointMap; }
            set
            {
                _meterSideToMeterPointMap = value;
                NotifyOfPropertyChange(() => MeterSideToMeterPointMap);
            }
        }
        public KeyValuePair<string, Tuple<string, MeterPoint>> MeterSide
        {
            get { return _meterSide; }
            set
            {
                _meterSide = value;
                NotifyOfPropertyChange(() => MeterSide);
            }
        }
        /// <summary>
        /// By Caliburn.Micro's Can-prefix convention, this property guards the Relocate action.
        /// </summary>
        public bool CanRelocate
        {
            get
            {
                return Meter != null;
            }
        }
        private MeterPointRegistry MeterPointRegistry { get; set; }
        private MeterPoint MeterPointToMove { get; set; }
    }
}
