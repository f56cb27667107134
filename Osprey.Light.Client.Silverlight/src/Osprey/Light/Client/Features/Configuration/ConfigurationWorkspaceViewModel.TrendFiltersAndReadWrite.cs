/*
 * Moves meter trend and recording settings between the shared Configuration object and the
 * bindable properties of this view model, and drives the trend filter UI. FilterTrends either
 * opens the filter dialog or shows an Edit/Clear context menu, whose clicks route back through
 * MenuItem_Click to ShowFilterDialog or to clearing the list. The dialog writes the selected graph
 * nodes into the matching filter list on Configuration and refreshes the matching Is…Filtered
 * property. ReadFromConfiguration fills the properties from Configuration and WriteToConfiguration
 * copies them back, with the template flag leaving per-meter values such as ratios, subsample rate
 * and PMU names untouched. The Create… methods supply fixed option lists, and the properties at
 * the end raise change notification on every set.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using static Osprey.Common.DataContracts.HarmonicLinearization;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Services;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class ConfigurationWorkspaceViewModel : DataErrorInfo, IHandle<ItemActivationEvent<MeterPoint>>
    {
        /// <summary>
        /// Picks the filter action for one of four trend keys ("tenMinute", "variable",
        /// "threeSecond", "block"); any other key does nothing.
        /// </summary>
        public void FilterTrends(RadButton button, string trendType)
        {
            switch (trendType)
            {
                case "tenMinute":
                    // A null list and an empty list both count as unfiltered, so the dialog opens
                    // directly; only a non-empty list offers the Edit/Clear menu.
                    if (Configuration.TenMinuteTrendFilters != null && Configuration.TenMinuteTrendFilters.Any())
                    {
                        ShowContextMenu(button, trendType);
                    }
                    else
                    {
                        ShowFilterDialog(trendType);
                    }

                    return;
                case "variable":
                    if (Configuration.VariableTimeTrendFilters != null && Configuration.VariableTimeTrendFilters.Any())
                    {
                        ShowContextMenu(button, trendType);
                    }
                    else
                    {
                        ShowFilterDialog(trendType);
                    }

                    return;
                case "threeSecond":
                    if (Configuration.ThreeSecondTrendFilters != null && Configuration.ThreeSecondTrendFilters.Any())
                    {
                        ShowContextMenu(button, trendType);
                    }
                    else
                    {
                        ShowFilterDialog(trendType);
                    }
                    
                    return;
                case "block":
                    if (Configuration.VariableBlockTrendFilters != null && Configuration.VariableBlockTrendFilters.Any())
                    {
                        ShowContextMenu(button, trendType);
                    }
                    else
                    {
                        ShowFilterDialog(trendType);
                    }
                    
                    return;
            }
        }

        /// <summary>
        /// Builds a new menu on each call, anchored to the right of the clicked button.
        /// </summary>
        private void ShowContextMenu(RadButton button, string trendType)
        {
            var contextMenu = new RadContextMenu
                {
                    Placement = Telerik.Windows.Controls.PlacementMode.Right
                };

            // Both items share one handler; Tag carries the trend key and Name carries the action,
            // and MenuItem_Click compares against the literal names "Edit" and "Clear", so these
            // strings must stay in step.
            var editItem = new RadMenuItem
                {
                    Header = ApplicationStrings.ConfigurationWorkspaceView_Trends_EditFilter_Header
                };

            editItem.Click += MenuItem_Click;
            editItem.Tag = trendType;
            editItem.Name = "Edit";
            contextMenu.Items.Add(editItem);

            var clearItem = new RadMenuItem
            {
                Header = ApplicationStrings.ConfigurationWorkspaceView_Trends_ClearFilter_Header
            };

            clearItem.Click += MenuItem_Click;
            clearItem.Tag = trendType;
            clearItem.Name = "Clear";
            contextMenu.Items.Add(clearItem);

            // The placement target must be set before IsOpen so the menu opens beside the button
            // that was clicked.
            contextMenu.PlacementTarget = button;

            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Resolves a TrendFilterViewModel from the IoC container and hands it the live
        /// Configuration and trend key. The result is applied in the Deactivated handler rather
        /// than after ShowDialog returns.
        /// </summary>
        private void ShowFilterDialog(string trendType)
        {
            var viewModel = IoC.Get<TrendFilterViewModel>();
            viewModel.MeteringConfig = Configuration;
            viewModel.TrendType = trendType;
            TelerikWindowManager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                // A cancelled or failed dialog leaves the existing filter list as it was.
                if (!viewModel.IsSuccess)
                {
                    return;
                }

                // With nothing selected this list stays empty rather than null, and FilterTrends
                // then treats the trend as unfiltered.
                var selectedNodes = new List<GraphNode>();
                
                // Walks each root's descendants as returned by GraphNode.GetDescendants and keeps
                // only the selected ones. The list replaces the stored filter outright rather than
                // merging with it.
                viewModel.RootNode.Foreach(n =>
                    GraphNode.GetDescendants(n).ForEach(d =>
                        {
                            if (d.IsSelected)
                            {
                                selectedNodes.Add(d);
                            }
                        }));
                

                // The same key strings as in FilterTrends choose which Configuration list is
                // replaced; an unknown key discards the selection.
                switch (trendType)
                {
                    case "tenMinute":
                        Configuration.TenMinuteTrendFilters = selectedNodes;
                        // The getter of IsTenMinuteFiltered is not in this file. The notification
                        // makes bindings re-read it now that the list has changed.
                        this.NotifyOfPropertyChange(() => IsTenMinuteFiltered);
                        return;
                    case "variable":
                        Configuration.VariableTimeTrendFilters = selectedNodes;
                        this.NotifyOfPropertyChange(() => IsVariableFiltered);
                        return;
                    case "threeSecond":
                        Configuration.ThreeSecondTrendFilters = selectedNodes;
                        this.NotifyOfPropertyChange(() => IsThreeSecondFiltered);
                        return;
                    case "block":
                        Configuration.VariableBlockTrendFilters = selectedNodes;
                        this.NotifyOfPropertyChange(() => IsBlockFiltered);
                        return;
                }
                
                
            };
        }

        /// <summary>
        /// Handles both menu items for every trend. OriginalSource is cast to RadMenuItem, and its
        /// Tag chooses the trend while its Name chooses Edit or Clear.
        /// </summary>
        void MenuItem_Click(object sender, RadRoutedEventArgs e)
        {
            var item = e.OriginalSource as RadMenuItem;

            switch (item.Tag.ToString())
            {
                case "tenMinute":
                    if (item.Name == "Edit")
                    {
                        // Edit reopens the dialog for the same trend, and the dialog's result
                        // replaces the current list.
                        ShowFilterDialog("tenMinute");
                        return;
                    }

                    if (item.Name == "Clear")
                    {
                        // Clear stores null rather than an empty list. FilterTrends treats the two
                        // the same way.
                        Configuration.TenMinuteTrendFilters = null;
                        NotifyOfPropertyChange(() => IsTenMinuteFiltered);
                        return;
                    }

                    break;
                case "variable":
                    if (item.Name == "Edit")
                    {
                        ShowFilterDialog("variable");
                        return;
                    }

                    if (item.Name == "Clear")
                    {
                        Configuration.VariableTimeTrendFilters = null;
                        NotifyOfPropertyChange(() => IsVariableFiltered);
                        return;
                    }

                    break;
                case "threeSecond":
                    if (item.Name == "Edit")
                    {
                        ShowFilterDialog("threeSecond");
                        return;
                    }

                    if (item.Name == "Clear")
                    {
                        Configuration.ThreeSecondTrendFilters = null;
                        NotifyOfPropertyChange(() => IsThreeSecondFiltered);
                        return;
                    }

                    break;
                case "block":
                    if (item.Name == "Edit")
                    {
                        ShowFilterDialog("block");
                        return;
                    }

                    if (item.Name == "Clear")
                    {
                        Configuration.VariableBlockTrendFilters = null;
                        NotifyOfPropertyChange(() => IsBlockFiltered);
                        return;
                    }

                    break;
            }
        }

        /// <summary>
        /// Copies stored settings into the bindable properties. With isFromTemplate true, the
        /// subsample rate and PMU names are not read, so the current meter's values survive loading
        /// a template.
        /// </summary>
        private void ReadFromConfiguration(bool isFromTemplate = false)
        {
            NotifyOfPropertyChange(() => SynchroPhasorTrendCycleIntervalOptions);

            Is10MinuteTrendEnabled = Configuration.TenMinuteTrend;
            // Nullable harmonics flags map a missing value to false. WriteToConfiguration stores
            // null for disabled trends, so those read back as off.
            Is10MinuteTrendHarmonicsEnabled = Configuration.Is10MinuteTrendHarmonicsEnabled ?? false;
            IsMinMaxEnabled = Configuration.MinMax;
            IsMinMaxCycle = Configuration.MinMaxOnCycleData;
            ComputeEmmissionHarmonics = Configuration.ComputeEmmissionHarmonics;
            IsGridFlickerEnabled = Configuration.EnableGridFlicker;
            IsFreqBands10MEnabled = Configuration.EnableFreqBands10M;
            IsFreqBands3SEnabled = Configuration.EnableFreqBands3S;
            IsFreqBandsVarBlockEnabled = Configuration.EnableFreqBandsVarBlock;
            IsFreqBandsVarTimeEnabled = Configuration.EnableFreqBandsVarTime;
            Is3SecondTrendEnabled = Configuration.ThreeSecondTrend;
            // The 3-second harmonics flag is kept in Is15BlockIntervalTrendHarmonicsEnabled, and
            // WriteToConfiguration writes it back to the same field.
            Is3SecondTrendHarmonicsEnabled = Configuration.Is15BlockIntervalTrendHarmonicsEnabled ?? false;
            IsBlockIntervalTrendEnabled = Configuration.VariableTrend;
            IsBlockIntervalTrendHarmonicsEnabled = Configuration.IsVariableBlockIntervalTrendHarmonicsEnabled ?? false;
            // A missing blocks-per-period or time interval falls back to 1. WriteToConfiguration
            // stores null for these when the trend is disabled.
            BlockPerPeriod = Configuration.VarBlocksPerPeriod ?? 1;
            IsTimeIntervalTrendEnabled = Configuration.VariableTimeTrend;
            TimeInterval = Configuration.VarTimeTrendInterVal ?? 1;
            IsTimeIntervalTrendHarmonicsEnabled = Configuration.IsVariableTimeIntervalHarmonicsEnabled ?? false;
            // The stored frequency array becomes one comma-and-space separated string for editing.
            // WriteToConfiguration splits it on commas to parse it back.
            MainsSignallingFreqs = Configuration.MainsSignallingFreqs == null ? null : Configuration.MainsSignallingFreqs.Concat(", ");
            IsFrequencyTrendEnabled = Configuration.FrequencyTrend;
            IsBillingEnabled = Configuration.Billing;
            IsSynchroPhasorTrendEnabled = Configuration.IsSynchrophasorTrendEnabled;
            IsSynchroPhasorStreamingEnabled = Configuration.EnableSynchroPhasorTransmission ?? false;

            IsContCyclesEnabled = Configuration.EnableContinuousCycleRec;
            IsContWavesEnabled = Configuration.EnableContinuousWaveRec;
            // Continuous recording details are read only when cycle or wave recording is on;
            // otherwise the defaults below are used.
            if (IsContCyclesEnabled || IsContWavesEnabled)
            {
                IsContWaveCurrentEnabled = Configuration.ContWaveEnableCurrent;
                // Falls back to 3 channels when none is stored.
                ContWaveMaxChannel = Configuration.ContWaveMaxChan ?? 3;
                // Devide by 5 - 640 -> 128 , 3200->640
                ContWaveVResolution = (Configuration.ContWaveNumComponentsV ?? 640) / 5;
                // With current disabled, ContWaveIResolution is not read and keeps whatever value
                // it already had.
                if (IsContWaveCurrentEnabled)
                {
                    ContWaveIResolution = (Configuration.ContWaveNumComponentsI ?? 640) / 5;
                }
            }
            else
            {
                // 640 / 5 = 128 for both resolutions, matching the fallback used when a stored
                // component count is missing.
                ContWaveMaxChannel = 3;
                IsContWaveCurrentEnabled = false;
                ContWaveVResolution = 640 / 5;
                ContWaveIResolution = 640 / 5;
            }

            // Without a MeterPoint, the interval options and the selected interval are left as
            // they were.
            if (MeterPoint != null)
            {
                // Each supply frequency picks its own option list. A stored interval is used as
                // is, even if it is not in that list; without one, the last entry is chosen (3000
                // for 50 Hz, 3600 for 60 Hz). Frequencies not listed here change nothing.
                switch (MeterPoint.SupplyFrequency)
                {
                    case SupplyFrequenciesEnum.Hertz50:
                        SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor50Hz;

                        if (Configuration.SynchrophasorCycleInterval.HasValue)
                        {
                            SynchroPhasorTrendCycleInterval = Configuration.SynchrophasorCycleInterval.Value;
                        }
                        else
                        {
                            SynchroPhasorTrendCycleInterval = SynchrophasorTrendCycleIntervalsFor50Hz.Last();
                        }
                        break;
                    case SupplyFrequenciesEnum.Hertz60:
                        SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor60Hz;

                        if (Configuration.SynchrophasorCycleInterval.HasValue)
                        {
                            SynchroPhasorTrendCycleInterval = Configuration.SynchrophasorCycleInterval.Value;
                        }
                        else
                        {
                            SynchroPhasorTrendCycleInterval = SynchrophasorTrendCycleIntervalsFor60Hz.Last();
                        }
                        break;
                    case SupplyFrequenciesEnum.Hertz400:
                        SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor400Hz;

                        if (Configuration.SynchrophasorCycleInterval.HasValue)
                        {
                            SynchroPhasorTrendCycleInterval = Configuration.SynchrophasorCycleInterval.Value;
                        }
                        else
                        {
                            SynchroPhasorTrendCycleInterval = SynchrophasorTrendCycleIntervalsFor400Hz.Last();
                        }
                        break;
                    case SupplyFrequenciesEnum.Hertz16_6:
                        SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor16_6Hz;

                        if (Configuration.SynchrophasorCycleInterval.HasValue)
                        {
                            SynchroPhasorTrendCycleInterval = Configuration.SynchrophasorCycleInterval.Value;
                        }
                        else
                        {
                            SynchroPhasorTrendCycleInterval = SynchrophasorTrendCycleIntervalsFor16_6Hz.Last();
                        }
                        break;
                }
            }


            // Per-meter values are skipped when applying a template.
            if (!isFromTemplate)
            {
                WaveformSubSampleRate = Configuration.SubsampleRate;
                PmuName = Configuration.PmuName;
                PmuStationName = Configuration.PmuStationName;
            }
            
            // The filter lists may differ on a newly loaded Configuration, so all four filtered
            // flags are refreshed.
            NotifyOfPropertyChange(() => IsTenMinuteFiltered);
            NotifyOfPropertyChange(() => IsVariableFiltered);
            NotifyOfPropertyChange(() => IsThreeSecondFiltered);
            NotifyOfPropertyChange(() => IsBlockFiltered);
        }

        /// <summary>
        /// Writes the properties back into Configuration. Values that belong to a disabled trend
        /// are stored as null, and the Read method maps them back to defaults. The template flag
        /// skips voltage, ratios, subsample rate and PMU names.
        /// </summary>
        private void WriteToConfiguration(bool isFromTemplate = false)
        {
            if (!isFromTemplate)
            {
                Configuration.DeclaredVoltage = DeclaredVoltage.Value;
                // The shared ratio for channels 1–3 is repeated three times and the channel 4
                // ratio comes last. CT ratios are cleared to null when current measurement is off.
                Configuration.VtRatios = new[] { VtRatio13.Value, VtRatio13.Value, VtRatio13.Value, VtRatio4.Value };
                Configuration.CtRatios = IsCurrentEnabled ? new[] { CtRatio13.Value, CtRatio13.Value, CtRatio13.Value, CtRatio4.Value } : null;
            }

            Configuration.TenMinuteTrend = Is10MinuteTrendEnabled;
            // A harmonics flag is stored only when its trend is on; otherwise null is stored.
            Configuration.Is10MinuteTrendHarmonicsEnabled = Is10MinuteTrendEnabled ? Is10MinuteTrendHarmonicsEnabled : (bool?)null;
            Configuration.MinMax = IsMinMaxEnabled;
            Configuration.MinMaxOnCycleData = IsMinMaxCycle;
            
            Configuration.ComputeEmmissionHarmonics = ComputeEmmissionHarmonics;
            Configuration.EnableGridFlicker = IsGridFlickerEnabled;
            // Each frequency band flag is ANDed with its trend's enable, so a band left ticked on
            // a disabled trend is saved as false.
            Configuration.EnableFreqBands10M = Is10MinuteTrendEnabled && IsFreqBands10MEnabled;
            Configuration.EnableFreqBands3S = Is3SecondTrendEnabled && IsFreqBands3SEnabled;
            Configuration.EnableFreqBandsVarBlock = IsBlockIntervalTrendEnabled && IsFreqBandsVarBlockEnabled;
            Configuration.EnableFreqBandsVarTime = IsTimeIntervalTrendEnabled && IsFreqBandsVarTimeEnabled;
            Configuration.ThreeSecondTrend = Is3SecondTrendEnabled;
            Configuration.Is15BlockIntervalTrendHarmonicsEnabled = Is3SecondTrendEnabled ? Is3SecondTrendHarmonicsEnabled : (bool?)null;
            Configuration.VariableTrend = IsBlockIntervalTrendEnabled;
            Configuration.IsVariableBlockIntervalTrendHarmonicsEnabled = IsBlockIntervalTrendEnabled ? IsBlockIntervalTrendHarmonicsEnabled : (bool?)null;
            // Blocks per period and the time interval follow the same rule, with null stored when
            // the trend is off.
            Configuration.VarBlocksPerPeriod = IsBlockIntervalTrendEnabled ? BlockPerPeriod : (int?)null;
            Configuration.VariableTimeTrend = IsTimeIntervalTrendEnabled;
            Configuration.VarTimeTrendInterVal = IsTimeIntervalTrendEnabled ? TimeInterval : (int?)null;
            Configuration.IsVariableTimeIntervalHarmonicsEnabled = IsTimeIntervalTrendEnabled ? IsTimeIntervalTrendHarmonicsEnabled : (bool?)null;
            // A blank or whitespace-only entry clears the stored frequencies.
            if (!string.IsNullOrWhiteSpace(MainsSignallingFreqs))
            {
                // Parses comma-separated integers. Entries that fail TryParse become 0 and are
                // dropped with non-positive values, and the rest are sorted ascending with only
                // the lowest 8 kept. For example, "50, abc, 25, -3" gives [25, 50]. Duplicates are
                // kept.
                Configuration.MainsSignallingFreqs =
                            (MainsSignallingFreqs.Split(',')
                                                .Select(x => { int rc;  int.TryParse(x.Trim(), out rc); return rc; })
                                                .Where(x => x > 0)
                                                .OrderBy(x => x)
                                                .Take(8)
                                                .ToArray());
                // If every entry was invalid, null is stored instead of an empty array.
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
            // The cycle interval is stored only when trending or streaming is enabled.
            // SynchrophasorCycleIntervalDec below is written unconditionally.
            Configuration.SynchrophasorCycleInterval = (IsSynchroPhasorTrendEnabled || IsSynchroPhasorStreamingEnabled)
                                                              ? SynchroPhasorTrendCycleInterval
                                                              : (int?)null;
            Configuration.SynchrophasorCycleIntervalDec = SynchroPhasorTrendCycleInterval;

            Configuration.EnableContinuousCycleRec = IsContCyclesEnabled;
            Configuration.EnableContinuousWaveRec = IsContWavesEnabled;
            // When both continuous modes are off, the current flag and channel count are not
            // written, so their stored values stay as they were.
            if (IsContCyclesEnabled || IsContWavesEnabled)
            {
                Configuration.ContWaveEnableCurrent = IsContWaveCurrentEnabled;
                Configuration.ContWaveMaxChan = ContWaveMaxChannel;
            }

            // Component counts are written only for wave recording, not cycle recording alone,
            // scaled by 5 to undo the division in ReadFromConfiguration (128 becomes 640). The
            // current count is written even when current is disabled.
            if (Configuration.EnableContinuousWaveRec)
            {
                Configuration.ContWaveNumComponentsV = ContWaveVResolution * 5;
                Configuration.ContWaveNumComponentsI = ContWaveIResolution * 5;
            }
            if (!isFromTemplate)
            {
                Configuration.SubsampleRate = WaveformSubSampleRate;
                Configuration.PmuName = PmuName;
                Configuration.PmuStationName = PmuStationName;
            }

            // The linearization slot is chosen by the selected sensor's input type. Voltage inputs
            // set neither slot, and the slot that is not chosen keeps its previous value.
            if (IsCurrentEnabled)
            {
                switch (SelectedCurrent13Sensor.InputType)
                {
                    case InputTypes.CurrentSensor:
                        Configuration.CSLinearization = SelectedCurrent13Sensor;
                        break;
                    case InputTypes.Voltage:
                        break;
                    case InputTypes.CurrentTransducer:
                        Configuration.CTLinearization = SelectedCurrent13Sensor;
                        break;
                }

                switch (SelectedCurrent4Sensor.InputType)
                {
                    case InputTypes.Voltage:
                        break;
                    case InputTypes.CurrentSensor:
                        Configuration.CSLinearization4 = SelectedCurrent4Sensor;
                        break;
                    case InputTypes.CurrentTransducer:
                        Configuration.CTLinearization4 = SelectedCurrent4Sensor;
                        break;
                }
            }
        }

        /// <summary>
        /// These option lists are returned as fixed-size arrays, so calling Add or Remove through
        /// IList throws.
        /// </summary>
        IList<int> CreateTimeIntervalTrendIntervalOptions()
        {
            return new[] { 1, 2, 3, 4, 5, 6, 12, 15, 20, 30 };
        }

        /// <summary>
        /// Values are in ascending order, so Last() in ReadFromConfiguration yields the largest
        /// interval, 3000.
        /// </summary>
        IList<int> CreateSynchrophasorTrendCycleIntervalsFor50Hz()
        {
            return new[] { 1, 2, 5, 10, 25, 50, 100, 250, 500, 3000 };
        }

        /// <summary>
        /// Ascending as well; the default taken by Last() is 3600.
        /// </summary>
        IList<int> CreateSynchrophasorTrendCycleIntervalsFor60Hz()
        {
            return new[] { 1, 2, 3, 5, 10, 15, 20, 30, 60, 120, 300, 600, 3600 };
        }

        /// <summary>
        /// Ascending; the default taken by Last() is 24000.
        /// </summary>
        IList<int> CreateSynchrophasorTrendCycleIntervalsFor400Hz()
        {
            return new[] { 8, 16, 40, 80, 200, 400, 800, 2000, 4000, 24000 };
        }

        /// <summary>
        /// Ascending; the default taken by Last() is 1000.
        /// </summary>
        IList<int> CreateSynchrophasorTrendCycleIntervalsFor16_6Hz()
        {
            return new[] { 1, 2, 5, 10, 50, 500, 1000 };
        }

        /// <summary>
        /// There is no equality check, so every assignment raises a notification, including the
        /// bulk assignments in ReadFromConfiguration.
        /// </summary>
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

        /// <summary>
        /// Turning min/max off also clears IsMinMaxCycle. ReadFromConfiguration sets this property
        /// before IsMinMaxCycle, so a stored cycle flag survives only when min/max is on.
        /// </summary>
        public bool IsMinMaxEnabled
        {
            get { return _isMinMaxEnabled; }
            set
            {
                _isMinMaxEnabled = value;
                NotifyOfPropertyChange(() => IsMinMaxEnabled);

                // The backing fields are compared directly. IsMinMaxCycle is assigned through its
                // setter so its own notification fires.
                if (_isMinMaxCycle && !_isMinMaxEnabled)
                    IsMinMaxCycle = false;
            }
        }

        /// <summary>
        /// Setting true while min/max is off first notifies the true value, then the nested set
        /// reverts it to false and notifies again. The nested call stops because its condition is
        /// then false.
        /// </summary>
        public bool IsMinMaxCycle
        {
            get { return _isMinMaxCycle; }
            set
            {
                _isMinMaxCycle = value;
                NotifyOfPropertyChange(() => IsMinMaxCycle);

                if (_isMinMaxCycle && !_isMinMaxEnabled)
                    IsMinMaxCycle = false;
            }
        }

        public bool ComputeEmmissionHarmonics
        {
            get
            {
                return _computeEmmissionHarmonics;
            }
            set
            {
                _computeEmmissionHarmonics = value;
                NotifyOfPropertyChange(() => ComputeEmmissionHarmonics);
            }
        }

        public bool IsGridFlickerEnabled
        {
            get
            {
                return _isGridFlickerEnabled;
            }
            set
            {
                _isGridFlickerEnabled = value;
                NotifyOfPropertyChange(() => IsGridFlickerEnabled);
            }
        }

        /// <summary>
        /// The frequency band flags are kept independently of their trends here;
        /// WriteToConfiguration combines them with the trend enables when saving.
        /// </summary>
        public bool IsFreqBands10MEnabled
        {
            get
            {
                return _isFreqBands10MEnabled;
            }
            set
            {
                _isFreqBands10MEnabled = value;
                NotifyOfPropertyChange(() => IsFreqBands10MEnabled);
            }
        }

        public bool IsFreqBands3SEnabled
        {
            get
            {
                return _isFreqBands3sEnabled;
            }
            set
            {
                _isFreqBands3sEnabled = value;
                NotifyOfPropertyChange(() => IsFreqBands3SEnabled);
            }
        }

        public bool IsFreqBandsVarBlockEnabled
        {
            get
            {
                return _isFreqBandsVarBlockEnabled;
            }
            set
            {
                _isFreqBandsVarBlockEnabled = value;
                NotifyOfPropertyChange(() => IsFreqBandsVarBlockEnabled);
            }
        }

        public bool IsFreqBandsVarTimeEnabled
        {
            get
            {
                return _isFreqBandsVarTimeEnabled;
            }
            set
            {
                _isFreqBandsVarTimeEnabled = value;
                NotifyOfPropertyChange(() => IsFreqBandsVarTimeEnabled);
            }
        }

        /// <summary>
        /// Has no harmonics side effect; WriteToConfiguration uses this flag to decide whether the
        /// 3-second harmonics and band flags are saved.
        /// </summary>
        public bool Is3SecondTrendEnabled
        {
            get { return _is3SecondTrendEnabled; }
            set
            {
                _is3SecondTrendEnabled = value;
                NotifyOfPropertyChange(() => Is3SecondTrendEnabled);
            }
        }

        /// <summary>
        /// Copied straight to Configuration.Billing, with no dependent settings.
        /// </summary>
        public bool IsBillingEnabled
        {
            get { return _isBillingEnabled; }
            set
            {
                _isBillingEnabled = value;
                NotifyOfPropertyChange(() => IsBillingEnabled);
            }
        }
    }
}
