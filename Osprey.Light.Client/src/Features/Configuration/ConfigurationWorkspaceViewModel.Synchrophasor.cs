using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// The workspace members that only Osprey.Light.Client's copy of this class declares (the synchrophasor reporting rate,
    /// synchrophasor streaming, the mains signalling frequencies) and the PMU names its Other tab binds;
    /// ReadFromConfiguration and WriteToConfiguration load and store them.
    /// </summary>
    public partial class ConfigurationWorkspaceViewModel
    {
        private bool _isSynchroPhasorStreamingEnabled;
        private string _mainsSignallingFreqs;
        private string _pmuName;
        private string _pmuStationName;

        /// <summary>
        /// Converts a cycle interval to a reporting rate as nominal frequency divided by interval,
        /// rounded to 3 places. For example, 60 Hz with an interval of 4 gives 15.0, and 16 2/3 Hz
        /// with an interval of 3 gives 5.556. An interval of zero or below returns 0 rather than
        /// dividing by zero.
        /// </summary>
        public decimal ConvertCycleIntervalToSynchroPhasorTrendReportingRate(decimal cycleInterval)
        {
            // Any supply frequency not matched below falls back to 50 Hz.
            var spInputFrequency = 50.0m;

            switch (SupplyFrequency)
            {
                case SupplyFrequenciesEnum.Hertz16_6:
                    // Nominal 16 2/3 Hz
                    spInputFrequency = 50.0m / 3.0m;
                break;

                case SupplyFrequenciesEnum.Hertz50:
                spInputFrequency = 50.0m;
                break;

                case SupplyFrequenciesEnum.Hertz60:
                spInputFrequency = 60.0m;
                break;

                case SupplyFrequenciesEnum.Hertz400:
                spInputFrequency = 400.0m;
                break;
            }

            return cycleInterval > 0.0M ? Math.Round(spInputFrequency / cycleInterval, 3) : 0.0M;
        }

        /// <summary>
        /// Inverse of the rate conversion, but snapped to the nearest entry in the cycle interval
        /// options, so the rate shown after a set can differ from the rate that was typed in. A
        /// reporting rate of 0 throws on the division, and an empty option list returns 0.
        /// </summary>
        public decimal ConvertReportingRateToSynchroPhasorTrendCycleInterval(decimal reportingRate)
        {
            var spInputFrequency = 50.0m;

            switch (SupplyFrequency)
            {
                case SupplyFrequenciesEnum.Hertz16_6:
                    // Nominal 16 2/3 Hz
                    spInputFrequency = 50.0m / 3.0m;
                    break;

                case SupplyFrequenciesEnum.Hertz50:
                    spInputFrequency = 50.0m;
                    break;

                case SupplyFrequenciesEnum.Hertz60:
                    spInputFrequency = 60.0m;
                    break;

                case SupplyFrequenciesEnum.Hertz400:
                    spInputFrequency = 400.0m;
                    break;
            }
            
            // On a tie in distance, OrderBy is stable, so the earlier entry in the options list
            // wins.
            var retCycleInterval = _synchroPhasorTrendCycleIntervalOptions.OrderBy(x => Math.Abs(x - (spInputFrequency / reportingRate)))
            .FirstOrDefault();
          
            return  retCycleInterval;
        }

        /// <summary>
        /// Only the cycle interval is stored. The rate is always derived from it, so a supply
        /// frequency change alters the reported rate without the interval changing.
        /// </summary>
        public decimal SynchroPhasorTrendReportingRate
        {
            get
            {
                return ConvertCycleIntervalToSynchroPhasorTrendReportingRate(this._synchroPhasorTrendCycleInterval);
            }
            set
            {
                // Both properties are notified because setting the rate also changes the stored
                // interval.
                this._synchroPhasorTrendCycleInterval = (int)ConvertReportingRateToSynchroPhasorTrendCycleInterval(value);
                NotifyOfPropertyChange(() => SynchroPhasorTrendCycleInterval);
                NotifyOfPropertyChange(() => SynchroPhasorTrendReportingRate);
            }
        }

        /// <summary>
        /// Lists the reporting rates in the same order as the cycle interval options, using the
        /// same rounding as the single conversion, so a selected value matches an entry here. It is
        /// null when there are no interval options.
        /// </summary>
        public IList<decimal> SynchroPhasorTrendReportingRateOptions
        {
            get
            {
                var spInputFrequency = 50.0m;

                switch (SupplyFrequency)
                {
                    case SupplyFrequenciesEnum.Hertz16_6:
                        // Nominal 16 2/3 Hz
                        spInputFrequency = 50.0m / 3.0m;
                        break;

                    case SupplyFrequenciesEnum.Hertz50:
                        spInputFrequency = 50.0m;
                        break;

                    case SupplyFrequenciesEnum.Hertz60:
                        spInputFrequency = 60.0m;
                        break;

                    case SupplyFrequenciesEnum.Hertz400:
                        spInputFrequency = 400.0m;
                        break;
                }

                // Each rate is computed from the option entry, so an option of 0 would throw on
                // division.
                return _synchroPhasorTrendCycleIntervalOptions?.Select(ci => Math.Round(spInputFrequency / ci, 3))?.ToList();
            }
        }

        public string MainsSignallingFreqs
        {
            get { return _mainsSignallingFreqs; }
            set
            {
                _mainsSignallingFreqs = value;
                NotifyOfPropertyChange(() => MainsSignallingFreqs);
            }
        }

        public bool IsSynchroPhasorStreamingEnabled
        {
            get { return _isSynchroPhasorStreamingEnabled; }
            set
            {
                _isSynchroPhasorStreamingEnabled = value;
                NotifyOfPropertyChange(() => IsSynchroPhasorStreamingEnabled);
            }
        }

        public string PmuName
        {
            get { return _pmuName; }
            set
            {
                _pmuName = value;
                NotifyOfPropertyChange(() => PmuName);
            }
        }

        public string PmuStationName
        {
            get { return _pmuStationName; }
            set
            {
                _pmuStationName = value;
                NotifyOfPropertyChange(() => PmuStationName);
            }
        }
    }
}
