/*
 * Wraps one monitor definition for a given meter point and metering configuration as a bindable
 * row that records whether the monitor is included and which monitor record goes with it. The
 * constructor starts with a fresh record that holds only the prototype's MonitorId. Assign swaps
 * in an existing record and marks the row included, while Reset only clears the flag. Only
 * IsIncluded raises change notices; DTO changes silently.
 */
using Osprey.Common.DataContracts;
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Configuration
{
    public class MonitorViewModel : PropertyChangedBase
    {
        private bool _isIncluded;
        private MeterMonitor _dto;

        public MonitorViewModel(MeterPoint meterPoint, MeteringConfig meteringConfig, MonitorDefinition prototype)
        {
            MeterPoint = meterPoint;
            MeteringConfig = meteringConfig;
            Prototype = prototype;
            // Seeding the record here means DTO is set from construction on, before any Assign
            // call.
            DTO = new MeterMonitor { MonitorId = prototype.MonitorId };
        }

        #region Public Properties

        public bool IsIncluded
        {
            get { return _isIncluded; }
            set
            {
                // The notice is raised even when the value is unchanged.
                _isIncluded = value;
                NotifyOfPropertyChange(() => IsIncluded);
            }
        }

        #endregion

        #region Public Functions

        public void Assign(MeterMonitor value)
        {
            IsIncluded = true;
            // The whole record is replaced, and Reset does not bring back the seeded one, so an
            // assigned record stays in DTO after Reset.
            DTO = value;
        }

        /// <summary>
        /// Sets the property, so a property-change notice is raised and a bound view shows the
        /// new state.
        /// </summary>
        public void Reset()
        {
            IsIncluded = false;
        }

        #endregion

        #region Public Properties

        public MeteringConfig MeteringConfig
        { get; private set; }

        public MeterPoint MeterPoint
        { get; private set; }

        /// <summary>
        /// The setter raises no change notice, so a view bound to DTO will not see a record swapped
        /// in by Assign.
        /// </summary>
        public MeterMonitor DTO
        {
            get { return _dto; }
            private set { _dto = value; }
        }

        public MonitorDefinition Prototype
        { get; private set; }

        #endregion
    }
}
