namespace Osprey.Light.Client.Features.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Caliburn.Micro;
    using Osprey.Common.Framework.Events;
    using Osprey.Light.Client.Framework.UI;
    using Osprey.Common.DataContracts;

    public partial class ConfigurationWorkspaceViewModel : DataErrorInfo,
        IHandle<ItemActivationEvent<MeterPoint>>
    {
        #region Fields

        private static readonly object _locker = new object();
        #endregion Fields

        #region Properties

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
                case SupplyFrequenciesEnum.HzNominal17:
                    // Nominal 16 2/3 Hz
                    spInputFrequency = 50.0m / 3.0m;
                break;

                case SupplyFrequenciesEnum.Hz50:
                spInputFrequency = 50.0m;
                break;

                case SupplyFrequenciesEnum.Hz60:
                spInputFrequency = 60.0m;
                break;

                case SupplyFrequenciesEnum.Hz400:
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
                case SupplyFrequenciesEnum.HzNominal17:
                    // Nominal 16 2/3 Hz
                    spInputFrequency = 50.0m / 3.0m;
                    break;

                case SupplyFrequenciesEnum.Hz50:
                    spInputFrequency = 50.0m;
                    break;

                case SupplyFrequenciesEnum.Hz60:
                    spInputFrequency = 60.0m;
                    break;

                case SupplyFrequenciesEnum.Hz400:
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
                this._synchroPhasorTrendCycleInterval = ConvertReportingRateToSynchroPhasorTrendCycleInterval(value);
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
                    case SupplyFrequenciesEnum.HzNominal17:
                        // Nominal 16 2/3 Hz
                        spInputFrequency = 50.0m / 3.0m;
                        break;

                    case SupplyFrequenciesEnum.Hz50:
                        spInputFrequency = 50.0m;
                        break;

                    case SupplyFrequenciesEnum.Hz60:
                        spInputFrequency = 60.0m;
                        break;

                    case SupplyFrequenciesEnum.Hz400:
                        spInputFrequency = 400.0m;
                        break;
                }

                // Each rate is computed from the option entry, so an option of 0 would throw on
                // division.
                return _synchroPhasorTrendCycleIntervalOptions?.Select(ci => Math.Round(spInputFrequency / ci, 3))?.ToList();
            }
        }

        public int ContWaveVResolution
        {
            get { return _contWaveVResolution; }
            set
            {
                _contWaveVResolution = value;
                NotifyOfPropertyChange(() => ContWaveVResolution);
            }
        }

        public int ContWaveIResolution
        {
            get { return _contWaveIResolution; }
            set
            {
                _contWaveIResolution = value;
                NotifyOfPropertyChange(() => ContWaveIResolution);
            }
        }

        public int ContWaveMaxChannel
        {
            get { return _contWaveMaxChannel; }
            set
            {
                _contWaveMaxChannel = value;
                NotifyOfPropertyChange(() => ContWaveMaxChannel);
            }
        }

        public bool IsFrequencyTrendEnabled
        {
            get { return _isFrequencyTrendEnabled; }
            set
            {
                _isFrequencyTrendEnabled = value;
                NotifyOfPropertyChange(() => IsFrequencyTrendEnabled);
            }
        }

        public IList<int> TimeIntervalTrendIntervalOptions
        {
            get => _timeIntervalTrendIntervalOptions;
            private set
            {
                _timeIntervalTrendIntervalOptions = value;
                NotifyOfPropertyChange(() => TimeIntervalTrendIntervalOptions);
            }
        }

        /// <summary>
        /// The reporting rate options are derived from this list, so consumers bound to them are
        /// notified here as well.
        /// </summary>
        public IList<decimal> SynchroPhasorTrendCycleIntervalOptions
        {
            get => _synchroPhasorTrendCycleIntervalOptions;
            private set
            {
                _synchroPhasorTrendCycleIntervalOptions = value;
                NotifyOfPropertyChange(() => SynchroPhasorTrendCycleIntervalOptions);
                NotifyOfPropertyChange(() => SynchroPhasorTrendReportingRateOptions);
            }
        }
        
        /// <summary>
        /// The option lists are rebuilt on every read, so each binding gets its own list instance.
        /// </summary>
        public IList<int> ContWaveVResolutionOptions => new List<int>() { 128, 256, 512 };

        public IList<int> ContWaveIResolutionOptions => new List<int>() { 128, 256 };

        public IList<int> ContWaveChannelOptions => new List<int>() { 1, 2, 3, 4 };

        #region ExportTrends Logic properties

        /// <summary>
        /// The filter flags are false when the configuration or the filter collection is null, and
        /// also when that collection is empty.
        /// </summary>
        public bool IsTenMinuteFiltered => Configuration != null && Configuration.TenMinuteTrendFilters != null && Configuration.TenMinuteTrendFilters.Count > 0;
        public bool IsVariableFiltered => Configuration != null && Configuration.VariableTimeTrendFilters != null && Configuration.VariableTimeTrendFilters.Count > 0;
        public bool IsThreeSecondFiltered => Configuration != null && Configuration.ThreeSecondTrendFilters != null && Configuration.ThreeSecondTrendFilters.Count > 0;
        public bool IsBlockFiltered => Configuration != null && Configuration.VariableBlockTrendFilters != null && Configuration.VariableBlockTrendFilters.Count > 0;

        #endregion ExportTrends Logic properties

        #endregion Properties

        #region Synchrophasor Intervals

        private IList<decimal> SynchrophasorTrendCycleIntervalsFor50Hz
        {
            get;
            set;
        }

        private IList<decimal> SynchrophasorTrendCycleIntervalsFor60Hz
        {
            get;
            set;
        }

        private IList<decimal> SynchrophasorTrendCycleIntervalsFor400Hz
        {
            get;
            set;
        }

        private IList<decimal> SynchrophasorTrendCycleIntervalsFor16_6Hz
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Pairs a channel enum value, stored as its integer, with display text for option lists.
        /// </summary>
        public class CurrentChannelDescriptor
        {
            public CurrentChannelDescriptor(CurrentChannel channel, string description)
            {
                Id = (int)channel;
                Description = description;
            }

            public int Id { get; private set; }

            public string Description { get; private set; }
        }
    }
}
