/*
 * Copies the meter configuration held in Configuration into the bindable properties of this view
 * model and writes them back, keeping the two in the same shape. ReadFromConfiguration fills the
 * properties, replacing missing nullable values with defaults and choosing synchrophasor interval
 * options from MeterPoint's supply frequency. WriteToConfiguration does the reverse, storing null
 * or false for settings whose parent trend is off and parsing the free-text mains signalling list.
 * Each property setter raises a Caliburn.Micro change notification, and some setters also notify
 * derived properties, so bound views stay current. Factory methods return the fixed option lists
 * for the time interval trend and for synchrophasor cycle intervals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Common.Framework.Events;
using System.ComponentModel.Composition;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class ConfigurationWorkspaceViewModel : DataErrorInfo, IHandle<ItemActivationEvent<MeterPoint>>
    {
        /// <summary>
        /// With isFromTemplate set, the subsample rate and PMU identity fields are not loaded, so
        /// the values already on the view are kept.
        /// </summary>
        private void ReadFromConfiguration(bool isFromTemplate = false)
        {
            // These are raised before anything else, so bound option lists re-read even when
            // MeterPoint is null and the switch below assigns nothing.
            NotifyOfPropertyChange(() => SynchroPhasorTrendCycleIntervalOptions);
            NotifyOfPropertyChange(() => SynchroPhasorTrendReportingRateOptions);

            Is10MinuteTrendEnabled = Configuration.TenMinuteTrend;
            // A null stored harmonics flag reads as false; WriteToConfiguration stores null for
            // these whenever the parent trend is off.
            Is10MinuteTrendHarmonicsEnabled = Configuration.Is10MinuteTrendHarmonicsEnabled ?? false;
            // IsMinMaxEnabled must be set before IsMinMaxCycle, because the IsMinMaxCycle setter
            // forces itself back to false while MinMax is off and a stored true would be lost.
            IsMinMaxEnabled = Configuration.MinMax;
            IsMinMaxCycle = Configuration.MinMaxOnCycleData;

            ComputeEmmissionHarmonics = Configuration.ComputeEmmissionHarmonics;
            IsGridFlickerEnabled = Configuration.EnableGridFlicker;
            IsFreqBands10MEnabled = Configuration.EnableFreqBands10M;
            IsFreqBands3SEnabled = Configuration.EnableFreqBands3S;
            IsFreqBandsVarBlockEnabled = Configuration.EnableFreqBandsVarBlock;
            IsFreqBandsVarTimeEnabled = Configuration.EnableFreqBandsVarTime;
            Is3SecondTrendEnabled = Configuration.ThreeSecondTrend;
            // The 3-second harmonics flag lives in Is15BlockIntervalTrendHarmonicsEnabled;
            // WriteToConfiguration writes the same field, so the value round-trips.
            Is3SecondTrendHarmonicsEnabled = Configuration.Is15BlockIntervalTrendHarmonicsEnabled ?? false;

            IsBlockIntervalTrendEnabled = Configuration.VariableTrend;
            IsBlockIntervalTrendHarmonicsEnabled = Configuration.IsVariableBlockIntervalTrendHarmonicsEnabled ?? false;
            // A missing value defaults to 1, the same default used for TimeInterval below.
            BlockPerPeriod = Configuration.VarBlocksPerPeriod ?? 1;
            IsTimeIntervalTrendEnabled = Configuration.VariableTimeTrend;
            TimeInterval = Configuration.VarTimeTrendInterVal ?? 1;
            IsTimeIntervalTrendHarmonicsEnabled = Configuration.IsVariableTimeIntervalHarmonicsEnabled ?? false;
            // A stored value of null, 0 or less is shown as empty; the null is what
            // WriteToConfiguration then stores.
            MaxEventsPerHour = Configuration.MaxEventsPerHour > 0 ? Configuration.MaxEventsPerHour : null;

            // The stored frequency array becomes the editable text that WriteToConfiguration later
            // splits on commas.
            MainsSignallingFreqs = Configuration.MainsSignallingFreqs == null ? null : Configuration.MainsSignallingFreqs.Concat(", ");

            IsFrequencyTrendEnabled = Configuration.FrequencyTrend;
            IsBillingEnabled = Configuration.Billing;
            IsSynchroPhasorTrendEnabled = Configuration.IsSynchrophasorTrendEnabled;
            IsSynchroPhasorStreamingEnabled = Configuration.EnableSynchroPhasorTransmission ?? false;

            IsContCyclesEnabled = Configuration.EnableContinuousCycleRec;
            IsContWavesEnabled = Configuration.EnableContinuousWaveRec;
            // Continuous recording details are only read when either recording mode is on;
            // otherwise they reset to 3 channels and a resolution of 128 each.
            if (IsContCyclesEnabled || IsContWavesEnabled)
            {
                IsContWaveCurrentEnabled = Configuration.ContWaveEnableCurrent;

                ContWaveMaxChannel = Configuration.ContWaveMaxChan ?? 3;
                // Stored component counts are five times the resolution shown, so the default 640
                // gives 640 / 5 = 128, the same value as the reset branch.
                ContWaveVResolution = (Configuration.ContWaveNumComponentsV??640)/5;
                // The current resolution is only reloaded when current capture is on. Otherwise it
                // keeps whatever this view model already held.
                if (IsContWaveCurrentEnabled)
                {
                    ContWaveIResolution = (Configuration.ContWaveNumComponentsI ?? 640) / 5;
                }
            }
            else
            {
                ContWaveMaxChannel = 3;
                IsContWaveCurrentEnabled = false;
                ContWaveVResolution = 128;
                ContWaveIResolution = 128;
            }

            // Without a MeterPoint the cycle interval options and selection keep whatever they
            // held before.
            if (MeterPoint != null)
            {
                // The decimal field wins; the integer field is only a fallback, and null means
                // nothing stored. For example, a null decimal and an integer of 10 give 10.
                var storedCycleInterval = Configuration.SynchrophasorCycleIntervalDec ?? (Configuration.SynchrophasorCycleInterval != null ? Configuration.SynchrophasorCycleInterval.GetValueOrDefault() : (decimal?)null);
                // A supply frequency not listed here leaves both the options and the selected
                // interval unchanged.
                switch (MeterPoint.SupplyFrequency)
                {
                    case SupplyFrequenciesEnum._50Hz:
                        SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor50Hz;
                        // With nothing stored, the last entry of the list is selected. A stored
                        // value is used as is, even if it is not one of the options.
                        SynchroPhasorTrendCycleInterval = storedCycleInterval != null ? (decimal)storedCycleInterval : SynchrophasorTrendCycleIntervalsFor50Hz.Last();
                        break;
                    case SupplyFrequenciesEnum._60Hz:
                        SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor60Hz;
                        SynchroPhasorTrendCycleInterval = storedCycleInterval != null ? (decimal)storedCycleInterval : SynchrophasorTrendCycleIntervalsFor60Hz.Last();
                        break;
                    case SupplyFrequenciesEnum._400Hz:
                        SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor400Hz;
                        SynchroPhasorTrendCycleInterval = storedCycleInterval != null ? (decimal)storedCycleInterval : SynchrophasorTrendCycleIntervalsFor400Hz.Last();
                        break;
                    case SupplyFrequenciesEnum._16_6Hz:
                        SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor16_6Hz;
                        SynchroPhasorTrendCycleInterval = storedCycleInterval != null ? (decimal)storedCycleInterval : SynchrophasorTrendCycleIntervalsFor16_6Hz.Last();
                        break;
                }
            }

            // Template loads skip these fields, so applying a template does not overwrite the
            // device's own subsample rate and PMU identity.
            if (!isFromTemplate)
            {
                WaveformSubSampleRate = Configuration.SubsampleRate;
                PmuName = Configuration.PmuName;
                PmuStationName = Configuration.PmuStationName;
                // A null stored station ID does not clear the ID already on the view.
                if (Configuration.PmuStationID != null)
                PmuStationId = Configuration.PmuStationID;
            }

            // These derived flags are refreshed last, after every value they may depend on has
            // been set.
            NotifyOfPropertyChange(() => IsTenMinuteFiltered);
            NotifyOfPropertyChange(() => IsVariableFiltered);
            NotifyOfPropertyChange(() => IsThreeSecondFiltered);
            NotifyOfPropertyChange(() => IsBlockFiltered);
        }


        /// <summary>
        /// Mirrors ReadFromConfiguration. With isFromTemplate set, voltage, ratios, PMU identity
        /// and subsample rate are left alone in Configuration.
        /// </summary>
        private void WriteToConfiguration(bool isFromTemplate = false)
        {
            if (!isFromTemplate)
            {
                Configuration.DeclaredVoltage = DeclaredVoltage.Value;
                // VtRatio13 fills the first three slots and VtRatio4 the fourth; a missing ratio
                // is written as 1.
                Configuration.VtRatios = new[]
                                           {
                                               VtRatio13 ?? 1,
                                               VtRatio13 ?? 1,
                                               VtRatio13 ?? 1,
                                               VtRatio4 ?? 1
                                           };

                // CT ratios follow the VT pattern but are stored as null when current measurement
                // is off.
                Configuration.CtRatios = IsCurrentEnabled ? new[]
                                           {
                                               CtRatio13 ?? 1,
                                               CtRatio13 ?? 1,
                                               CtRatio13 ?? 1,
                                               CtRatio4 ?? 1
                                           } : null;
            }
            Configuration.TenMinuteTrend = Is10MinuteTrendEnabled;
            // When the trend is off, its harmonics flag is stored as null, not false.
            Configuration.Is10MinuteTrendHarmonicsEnabled = Is10MinuteTrendEnabled ? Is10MinuteTrendHarmonicsEnabled : (bool?)null;
            Configuration.MinMax = IsMinMaxEnabled;
            Configuration.MinMaxOnCycleData = IsMinMaxCycle;
            Configuration.ComputeEmmissionHarmonics = ComputeEmmissionHarmonics;
            Configuration.EnableGridFlicker = IsGridFlickerEnabled;
            Configuration.MaxEventsPerHour = MaxEventsPerHour;
            // A frequency band flag is only stored as true while its trend is also on, whatever
            // the checkbox holds.
            Configuration.EnableFreqBands10M = Is10MinuteTrendEnabled && IsFreqBands10MEnabled;
            Configuration.EnableFreqBands3S = Is3SecondTrendEnabled && IsFreqBands3SEnabled;
            Configuration.EnableFreqBandsVarBlock = IsBlockIntervalTrendEnabled && IsFreqBandsVarBlockEnabled;
            Configuration.EnableFreqBandsVarTime = IsTimeIntervalTrendEnabled && IsFreqBandsVarTimeEnabled;
            Configuration.ThreeSecondTrend = Is3SecondTrendEnabled;
            Configuration.Is15BlockIntervalTrendHarmonicsEnabled = Is3SecondTrendEnabled ? Is3SecondTrendHarmonicsEnabled : (bool?)null;
            Configuration.VariableTrend = IsBlockIntervalTrendEnabled;
            Configuration.IsVariableBlockIntervalTrendHarmonicsEnabled = IsBlockIntervalTrendEnabled ? IsBlockIntervalTrendHarmonicsEnabled : (bool?)null;
            // Blocks per period and the time interval are stored as null while their trend is off;
            // ReadFromConfiguration reads them back as 1.
            Configuration.VarBlocksPerPeriod = IsBlockIntervalTrendEnabled ? BlockPerPeriod : (int?)null;
            Configuration.VariableTimeTrend = IsTimeIntervalTrendEnabled;
            Configuration.VarTimeTrendInterVal = IsTimeIntervalTrendEnabled ? TimeInterval : (int?)null;
            Configuration.IsVariableTimeIntervalHarmonicsEnabled = IsTimeIntervalTrendEnabled ? IsTimeIntervalTrendHarmonicsEnabled : (bool?)null;
            
            // The text is split on commas and trimmed. Entries that fail to parse become 0 and are
            // dropped with non-positive ones, the rest sorted ascending and capped at eight. For
            // example, "50, abc, 30, -2" gives [30, 50].
            if (!string.IsNullOrWhiteSpace(MainsSignallingFreqs))
            {
                Configuration.MainsSignallingFreqs =
                            (MainsSignallingFreqs.Split(',')
                                                .Select(x => { int rc;  int.TryParse(x.Trim(), out rc); return rc; })
                                                .Where(x => x > 0)
                                                .OrderBy(x => x)
                                                .Take(8)
                                                .ToArray());
                // If no entry survives parsing, null is stored rather than an empty array.
                if (Configuration.MainsSignallingFreqs.Length == 0) Configuration.MainsSignallingFreqs = null;
            }
            else
            {
                Configuration.MainsSignallingFreqs = null;
            }

            Configuration.Billing = IsBillingEnabled;
            Configuration.FrequencyTrend = IsFrequencyTrendEnabled;
            Configuration.IsSynchrophasorTrendEnabled = IsSynchroPhasorTrendEnabled;
            Configuration.EnableSynchroPhasorTransmission = IsSynchroPhasorStreamingEnabled;

            // The integer field is only set while trend or streaming is on, and the cast truncates
            // the decimal, so 0.125 is stored as 0 and 2.5 as 2.
            Configuration.SynchrophasorCycleInterval = (IsSynchroPhasorTrendEnabled || IsSynchroPhasorStreamingEnabled) ? (int?)SynchroPhasorTrendCycleInterval : null;
            // The exact decimal interval is always stored, and ReadFromConfiguration prefers it
            // over the truncated integer.
            Configuration.SynchrophasorCycleIntervalDec = SynchroPhasorTrendCycleInterval;

            Configuration.EnableContinuousCycleRec = IsContCyclesEnabled;
            Configuration.EnableContinuousWaveRec = IsContWavesEnabled;
            // With both recording modes off, the stored current flag and channel count are left as
            // they were in Configuration.
            if (IsContCyclesEnabled || IsContWavesEnabled)
            {
                Configuration.ContWaveEnableCurrent = IsContWaveCurrentEnabled;
                Configuration.ContWaveMaxChan = ContWaveMaxChannel;
            }
            // Resolutions are only written when continuous wave recording is on, not for cycle
            // recording alone. They are scaled by 5, so 128 becomes 640, the inverse of the read.
            if (Configuration.EnableContinuousWaveRec)
            {
                Configuration.ContWaveNumComponentsV = ContWaveVResolution * 5;
                Configuration.ContWaveNumComponentsI = ContWaveIResolution * 5;
            }

            if (!isFromTemplate)
            {
                Configuration.PmuName = PmuName;
                Configuration.PmuStationName = PmuStationName;
                // The backing field is read directly; a null ID leaves the stored station ID
                // unchanged.
                if (_pmuStationId != null)
                {
                    Configuration.PmuStationID = _pmuStationId;
                }

                Configuration.SubsampleRate = WaveformSubSampleRate;
            }

            // When current is enabled, both selected sensors must be non-null, since InputType is
            // read from each. Each sensor goes to the CS or CT linearization slot for its input
            // type, and any other type is not stored.
            if (IsCurrentEnabled)
            {
                switch (SelectedCurrent13Sensor.InputType)
                {
                    case InputTypes.CS:
                        Configuration.CSLinearization = SelectedCurrent13Sensor;
                        break;
                    case InputTypes.CT:
                        Configuration.CTLinearization = SelectedCurrent13Sensor;
                        break;
                }

                switch (SelectedCurrent4Sensor.InputType)
                {
                    case InputTypes.CS:
                        Configuration.CSLinearization4 = SelectedCurrent4Sensor;
                        break;
                    case InputTypes.CT:
                        Configuration.CTLinearization4 = SelectedCurrent4Sensor;
                        break;
                }
            }
        }

        #region Time Interval Trend Options

        /// <summary>
        /// Each call returns a new fixed array of the allowed time interval values.
        /// </summary>
        private IList<int> CreateTimeIntervalTrendIntervalOptions()
        {
            return new[] { 1, 2, 3, 4, 5, 6, 12, 15, 20, 30 };
        }

        #endregion

        #region Synchrophasor Trend Reporting Intervals

        /// <summary>
        /// Each synchrophasor list ascends, so taking its last entry yields its largest interval.
        /// </summary>
        private IList<decimal> CreateSynchrophasorTrendCycleIntervalsFor50Hz()
        {
            return new[]
            {
                0.125M,
                0.25M,
                0.5M,
                1M,
                2M,
                5M,
                10M,
                25M,
                50M,
                100M,
                250M,
                500M,
                3000M,
            };
        }

        /// <summary>
        /// The 60 Hz options share the smallest steps with the 50 Hz list and differ above 2.
        /// </summary>
        private IList<decimal> CreateSynchrophasorTrendCycleIntervalsFor60Hz()
        {
            return new[] {
                0.125M,
                0.25M,
                0.5M,
                1M,
                2M,
                3M,
                5M,
                10M,
                15M, 
                20M,
                30M, 
                60M,
                120M,
                300M,
                600M,
                3600M,
            };
        }

        /// <summary>
        /// The 400 Hz options start at 8, with no fractional entries.
        /// </summary>
        private IList<decimal> CreateSynchrophasorTrendCycleIntervalsFor400Hz()
        {
            return new[] {
                8M, 
                16M,
                40M,
                80M,
                200M,
                400M,
                800M,
                2000M,
                4000M,
                24000M,
            };
        }

        /// <summary>
        /// The 16.6 Hz options start at 1, with no fractional entries.
        /// </summary>
        private IList<decimal> CreateSynchrophasorTrendCycleIntervalsFor16_6Hz()
        {
            return new[] {
                1M, 
                2M,
                5M,
                10M,
                50M,
                500M,
                1000M,
            };
        }

        #endregion


        #region Trends

        public bool Is10MinuteTrendEnabled
        {
            get { return _is10MinuteTrendEnabled; }
            set
            {
                _is10MinuteTrendEnabled = value;
                NotifyOfPropertyChange(() => Is10MinuteTrendEnabled);
            }
        }

        public bool Is10MinuteTrendHarmonicsEnabled
        {
            get { return _is10MinuteTrendHarmonicsEnabled; }
            set
            {
                _is10MinuteTrendHarmonicsEnabled = value;
                NotifyOfPropertyChange(() => Is10MinuteTrendHarmonicsEnabled);
            }
        }

        public bool IsMinMaxEnabled
        {
            get { return _isMinMaxEnabled; }
            set
            {
                _isMinMaxEnabled = value;
                NotifyOfPropertyChange(() => IsMinMaxEnabled);
                // Turning MinMax off also clears cycle-based MinMax, so the pair never ends up
                // with only the cycle flag set.
                if (_isMinMaxCycle && !_isMinMaxEnabled)
                {
                    IsMinMaxCycle = false;
                }
            }
        }

        public bool IsMinMaxCycle
        {
            get { return _isMinMaxCycle; }
            set
            {
                _isMinMaxCycle = value;
                NotifyOfPropertyChange(() => IsMinMaxCycle);
                // Setting this to true while MinMax is off notifies once with true, then reverts
                // to false through the setter, which notifies again and stops, as the condition no
                // longer holds.
                if (_isMinMaxCycle && !_isMinMaxEnabled)
                {
                    IsMinMaxCycle = false;
                }
            }
        }

        public bool ComputeEmmissionHarmonics
        {
            get { return _computeEmmissionHarmonics; }
            set
            {
                _computeEmmissionHarmonics = value;
                NotifyOfPropertyChange(() => ComputeEmmissionHarmonics);
            }
        }

        public bool IsGridFlickerEnabled
        {
            get { return _isGridFlickerEnabled; }
            set
            {
                _isGridFlickerEnabled = value;
                NotifyOfPropertyChange(() => IsGridFlickerEnabled);
            }
        }

        public bool IsFreqBands10MEnabled
        {
            get { return _isFreqBands10MEnabled; }
            set
            {
                _isFreqBands10MEnabled = value;
                NotifyOfPropertyChange(() => IsFreqBands10MEnabled);
            }
        }

        public bool IsFreqBands3SEnabled
        {
            get { return _isFreqBands3sEnabled; }
            set
            {
                _isFreqBands3sEnabled = value;
                NotifyOfPropertyChange(() => IsFreqBands3SEnabled);
            }
        }

        public bool IsFreqBandsVarBlockEnabled
        {
            get { return _isFreqBandsVarBlockEnabled; }
            set
            {
                _isFreqBandsVarBlockEnabled = value;
                NotifyOfPropertyChange(() => IsFreqBandsVarBlockEnabled);
            }
        }
        public bool IsFreqBandsVarTimeEnabled
        {
            get { return _isFreqBandsVarTimeEnabled; }
            set
            {
                _isFreqBandsVarTimeEnabled = value;
                NotifyOfPropertyChange(() => IsFreqBandsVarTimeEnabled);
            }
        }

        public bool Is3SecondTrendEnabled
        {
            get { return _is3SecondTrendEnabled; }
            set
            {
                _is3SecondTrendEnabled = value;
                NotifyOfPropertyChange(() => Is3SecondTrendEnabled);
            }
        }
        
        public bool IsBillingEnabled
        {
            get { return _isBillingEnabled; }
            set
            {
                _isBillingEnabled = value;
                NotifyOfPropertyChange(() => IsBillingEnabled);
            }
        }

        public bool Is3SecondTrendHarmonicsEnabled
        {
            get { return _is3SecondTrendHarmonicsEnabled; }
            set
            {
                _is3SecondTrendHarmonicsEnabled = value;
                NotifyOfPropertyChange(() => Is3SecondTrendHarmonicsEnabled);
            }
        }

        public bool IsBlockIntervalTrendEnabled
        {
            get { return _isBlockIntervalTrendEnabled; }
            set
            {
                _isBlockIntervalTrendEnabled = value;
                NotifyOfPropertyChange(() => IsBlockIntervalTrendEnabled);
            }
        }

        public bool IsBlockIntervalTrendHarmonicsEnabled
        {
            get { return _isBlockIntervalTrendHarmonicsEnabled; }
            set
            {
                _isBlockIntervalTrendHarmonicsEnabled = value;
                NotifyOfPropertyChange(() => IsBlockIntervalTrendHarmonicsEnabled);
            }
        }

        public int BlockPerPeriod
        {
            get { return _blockPerPeriod; }
            set
            {
                _blockPerPeriod = value;
                NotifyOfPropertyChange(() => BlockPerPeriod);
                // BlockIntervalTrendComment is computed from BlockPerPeriod, so it is notified
                // here to refresh with it.
                NotifyOfPropertyChange(() => BlockIntervalTrendComment);
            }
        }

        public string BlockIntervalTrendComment
        {
            // The figure passed to the format is BlockPerPeriod times 200, so 3 blocks give 600.
            get { return String.Format(ApplicationStrings.ConfigurationWorkspaceView_BlockIntervalTrendCommentFormat, BlockPerPeriod * 200); }
        }

        public bool IsTimeIntervalTrendEnabled
        {
            get { return _isTimeIntervalTrendEnabled; }
            set
            {
                _isTimeIntervalTrendEnabled = value;
                NotifyOfPropertyChange(() => IsTimeIntervalTrendEnabled);
            }
        }

        public int TimeInterval
        {
            get { return _timeInterval; }
            set
            {
                _timeInterval = value;
                NotifyOfPropertyChange(() => TimeInterval);
            }
        }

        public bool IsTimeIntervalTrendHarmonicsEnabled
        {
            get { return _isTimeIntervalTrendHarmonicsEnabled; }
            set
            {
                _isTimeIntervalTrendHarmonicsEnabled = value;
                NotifyOfPropertyChange(() => IsTimeIntervalTrendHarmonicsEnabled);
            }
        }


        public bool IsSynchroPhasorTrendEnabled
        {
            get { return _isSynchroPhasorTrendEnabled; }
            set
            {
                _isSynchroPhasorTrendEnabled = value;
                NotifyOfPropertyChange(() => IsSynchroPhasorTrendEnabled);
            }
        }

        public bool IsContCyclesEnabled
        {
            get { return _isContCyclesEnabled; }
            set
            {
                _isContCyclesEnabled = value;
                NotifyOfPropertyChange(() => IsContCyclesEnabled);
            }
        }

        public bool IsContWaveCurrentEnabled
        {
            get { return _isContWaveCurrentEnabled; }
            set
            {
                _isContWaveCurrentEnabled = value;
                NotifyOfPropertyChange(() => IsContWaveCurrentEnabled);
            }
        }

        public bool IsContWavesEnabled
        {
            get { return _isContWavesEnabled; }
            set
            {
                _isContWavesEnabled = value;
                NotifyOfPropertyChange(() => IsContWavesEnabled);
            }
        }

        public decimal SynchroPhasorTrendCycleInterval
        {
            get { return _synchroPhasorTrendCycleInterval; }
            set
            {
                _synchroPhasorTrendCycleInterval = value;
                NotifyOfPropertyChange(() => SynchroPhasorTrendCycleInterval);
                // SynchroPhasorTrendReportingRate is notified as well, since it changes whenever
                // the selected cycle interval changes.
                NotifyOfPropertyChange(() => SynchroPhasorTrendReportingRate);
            }
        }
        #endregion
    }
}
