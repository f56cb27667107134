/*
 * Partial view model that holds the trend settings the configuration workspace binds to. The
 * settings cover the continuous-waveform voltage and current resolutions and channel count, the
 * frequency-trend switch, and the lists of trend interval choices. Each settable property stores
 * its value and then raises a change notification. Read-only flags report whether each export
 * trend type has filters, based on the current Configuration. Private synchrophasor cycle-interval
 * lists are kept per nominal frequency, and a small descriptor pairs a current channel with
 * display text.
 */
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

        /// <summary>
        /// Static, so one lock object is shared by every instance of the view model, not one per
        /// workspace.
        /// </summary>
        private static readonly object _locker = new object();
        #endregion Fields

        #region Properties

        public int ContWaveVResolution
        {
            get { return _contWaveVResolution; }
            // The setter does not compare old and new values, so every assignment raises a
            // notification, even when the value is unchanged.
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
            // A private setter means only this view model can replace the list; callers can only
            // read it.
            private set
            {
                _timeIntervalTrendIntervalOptions = value;
                NotifyOfPropertyChange(() => TimeIntervalTrendIntervalOptions);
            }
        }

        public IList<decimal> SynchroPhasorTrendCycleIntervalOptions
        {
            get => _synchroPhasorTrendCycleIntervalOptions;
            private set
            {
                _synchroPhasorTrendCycleIntervalOptions = value;
                NotifyOfPropertyChange(() => SynchroPhasorTrendCycleIntervalOptions);
                // Setting the cycle intervals also notifies for
                // SynchroPhasorTrendReportingRateOptions, so bindings to the reporting-rate
                // options refresh together with the intervals.
                NotifyOfPropertyChange(() => SynchroPhasorTrendReportingRateOptions);
            }
        }
        
        /// <summary>
        /// Each read builds a new list, so adding to or editing the returned list never changes
        /// later reads.
        /// </summary>
        public IList<int> ContWaveVResolutionOptions => new List<int>() { 128, 256, 512 };

        public IList<int> ContWaveIResolutionOptions => new List<int>() { 128, 256 };

        public IList<int> ContWaveChannelOptions => new List<int>() { 1, 2, 3, 4 };

        #region ExportTrends Logic properties

        /// <summary>
        /// This and the three flags below are false when Configuration is null, when its filter
        /// list is null, or when that list is empty; they are true only when at least one filter
        /// exists.
        /// </summary>
        public bool IsTenMinuteFiltered => Configuration != null && Configuration.TenMinuteTrendFilters != null && Configuration.TenMinuteTrendFilters.Count > 0;
        public bool IsVariableFiltered => Configuration != null && Configuration.VariableTimeTrendFilters != null && Configuration.VariableTimeTrendFilters.Count > 0;
        public bool IsThreeSecondFiltered => Configuration != null && Configuration.ThreeSecondTrendFilters != null && Configuration.ThreeSecondTrendFilters.Count > 0;
        public bool IsBlockFiltered => Configuration != null && Configuration.VariableBlockTrendFilters != null && Configuration.VariableBlockTrendFilters.Count > 0;

        #endregion ExportTrends Logic properties

        #endregion Properties

        #region Synchrophasor Intervals

        /// <summary>
        /// Cycle-interval lists are kept separately for the 50, 60, 400 and 16.6 Hz systems.
        /// </summary>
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

        public class CurrentChannelDescriptor
        {
            public CurrentChannelDescriptor(CurrentChannel channel, string description)
            {
                // Id stores the enum's underlying integer, so a channel whose enum value is 2 gets
                // Id 2.
                Id = (int)channel;
                Description = description;
            }

            public int Id { get; private set; }

            public string Description { get; private set; }
        }
    }
}
