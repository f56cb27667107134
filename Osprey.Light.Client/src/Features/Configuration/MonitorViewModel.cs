/*
 * Presents one monitor definition for a meter point as a bindable item that records whether a
 * monitor is included and holds its monitor record. The constructor seeds a new record with the
 * prototype's monitor id; Assign swaps in a given record and marks it included, while Reset only
 * clears the flag.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration
{
    public class MonitorViewModel : PropertyChangedBase
    {
        public MonitorViewModel
            ( MeterPoint meterPoint
            , MeteringConfigExt meteringConfig 
            , MonitorDefinition prototype
            )
        {
            MeterPoint = meterPoint;
            MeteringConfig = meteringConfig;
            Prototype = prototype;
            // Gives DTO a non-null record before any Assign, copying only MonitorId from the
            // prototype.
            DTO = new MeterMonitor { MonitorId = prototype.MonitorId, };
        }

        public void Assign( MeterMonitor value ) { IsIncluded = true; DTO = value; }
        /// <summary>
        /// Sets the property, so the IsIncluded change is notified; DTO keeps whatever record was
        /// last assigned.
        /// </summary>
        public void Reset() { IsIncluded = false; }

        public bool IsIncluded
        {
            get { return _isIncluded; }
            set
            {
                _isIncluded = value;
                // Notifies on every set, even when the value is unchanged.
                NotifyOfPropertyChange( () => IsIncluded );
            }
        }
            private bool _isIncluded = false;

        public MeteringConfigExt MeteringConfig { get; private set; }
        public MeterPoint MeterPoint { get; private set; }
        public MeterMonitor DTO
        {
            get { return _dto; }
            // Raises no change notification, so bound views are not told when Assign replaces the
            // record.
            private set
            {
                _dto = value;
            }
        }
            private MeterMonitor _dto;
        public MonitorDefinition Prototype { get; private set; }
    }     
}
