/*
 * Exposes the trend-recording settings of the configuration workspace as bindable properties. Each
 * setter stores its backing field and raises a change notification so bound controls refresh. Some
 * setters also notify a computed property that depends on them, such as the block-interval comment
 * or the synchrophasor reporting rate. Fixed option lists feed selection controls, and the filter
 * flags read the filter collections on Configuration. A completion callback for saving a
 * meter-point configuration unlocks the UI, reports success and reloads the template list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Services;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using ApplicationStrings = Osprey.Light.Client.Assets.Resources.ApplicationStrings;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class ConfigurationWorkspaceViewModel : DataErrorInfo, IHandle<ItemActivationEvent<MeterPoint>>
    {
        /// <summary>
        /// No setter here checks whether the value actually changed, so assigning the same value
        /// still raises a notification.
        /// </summary>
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

        /// <summary>
        /// No range check is made, so zero or negative counts are stored as given.
        /// </summary>
        public int BlockPerPeriod
        {
            get { return _blockPerPeriod; }
            set
            {
                _blockPerPeriod = value;
                NotifyOfPropertyChange(() => BlockPerPeriod);
                // BlockIntervalTrendComment has no backing field and is computed from this value,
                // so it must be notified here or its bound text would go stale.
                NotifyOfPropertyChange(() => BlockIntervalTrendComment);
            }
        }

        public string BlockIntervalTrendComment
        {
            // The count is multiplied by 200 before formatting. For example, a BlockPerPeriod of 3
            // inserts 600 into the resource format string.
            get { return string.Format(ApplicationStrings.ConfigurationWorkspaceView_BlockIntervalTrendCommentFormat, BlockPerPeriod*200); }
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

        /// <summary>
        /// The value is stored as given; nothing here checks it against
        /// TimeIntervalTrendIntervalOptions.
        /// </summary>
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

        public int SynchroPhasorTrendCycleInterval
        {
            get { return _synchroPhasorTrendCycleInterval; }
            set
            {
                _synchroPhasorTrendCycleInterval = value;
                NotifyOfPropertyChange(() => SynchroPhasorTrendCycleInterval);
                // The setter also raises a change for SynchroPhasorTrendReportingRate, so any
                // binding to that property re-reads it after the cycle interval changes.
                NotifyOfPropertyChange(() => SynchroPhasorTrendReportingRate);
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
            get { return _timeIntervalTrendIntervalOptions;}
            // Only assigning a new list raises a notification; adding or removing items in the
            // current list does not.
            private set 
            {
                _timeIntervalTrendIntervalOptions = value;
                NotifyOfPropertyChange(() => TimeIntervalTrendIntervalOptions);
            }
        }
            
        public IList<int> SynchroPhasorTrendCycleIntervalOptions
        {
            get { return _synchroPhasorTrendCycleIntervalOptions; }
            private set 
            {
                _synchroPhasorTrendCycleIntervalOptions = value;
                NotifyOfPropertyChange(() => SynchroPhasorTrendCycleIntervalOptions);
                // SynchroPhasorTrendReportingRateOptions is notified together with the
                // cycle-interval options, so a binding to it re-reads whenever this list is
                // replaced.
                NotifyOfPropertyChange(() => SynchroPhasorTrendReportingRateOptions);
            }
        }

        /// <summary>
        /// There is one list for each nominal frequency in the property names. Because these are
        /// auto-properties, setting them raises no change notification.
        /// </summary>
        private IList<int> SynchrophasorTrendCycleIntervalsFor50Hz { get; set; }

        private IList<int> SynchrophasorTrendCycleIntervalsFor60Hz { get; set; }

        private IList<int> SynchrophasorTrendCycleIntervalsFor400Hz { get; set; }

        private IList<int> SynchrophasorTrendCycleIntervalsFor16_6Hz { get; set; }

        public IList<int> ContWaveVResolutionOptions
        {
            // Each read builds a new list, so changes made to a returned list are never kept.
            get { return new List<int> { 128, 256, 512 }; }
        }

        public IList<int> ContWaveIResolutionOptions
        {
            get { return new List<int> { 128, 256 }; }
        }

        public IList<int> ContWaveChannelOptions
        {
            get { return new List<int> { 1, 2, 3, 4 }; }
        }

        /// <summary>
        /// Pairs a CurrentChannel value with its display text, so a selection control can show
        /// Description and bind to Id.
        /// </summary>
        public class CurrentChannelDescriptor
        {
            public CurrentChannelDescriptor(CurrentChannel channel, string description)
            {
                // The enum is cast to its underlying int, so Id holds the numeric channel value
                // rather than the enum.
                Id = (int)channel;
                Description = description;
            }

            public int Id { get; private set; }

            public string Description { get; private set; }
        }

        /// <summary>
        /// This is true only when the filter list exists and has at least one entry; a null list
        /// and an empty list both give false. Configuration itself must be non-null. The same
        /// pattern holds for the three flags below.
        /// </summary>
        public bool IsTenMinuteFiltered
        {
            get
            {
                return Configuration.TenMinuteTrendFilters != null && 
                    Configuration.TenMinuteTrendFilters.Count > 0;
            }
        }

        /// <summary>
        /// These flags are computed and have no notification of their own, so bindings see new
        /// filter state only when something else raises a change for them.
        /// </summary>
        public bool IsVariableFiltered
        {
            get
            {
                return Configuration.VariableTimeTrendFilters != null &&
                       Configuration.VariableTimeTrendFilters.Count > 0;
            }
        }

        public bool IsThreeSecondFiltered
        {
            get 
            { 
                return Configuration.ThreeSecondTrendFilters != null &&
                    Configuration.ThreeSecondTrendFilters.Count > 0;
            }
        }

        public bool IsBlockFiltered
        {
            get
            {
                return Configuration.VariableBlockTrendFilters != null &&
                    Configuration.VariableBlockTrendFilters.Count > 0;
            }
        }

        #region Action callbacks

        /// <summary>
        /// This copies the asynchronous result into ElvolioExportEnabled. No error check is made on
        /// args before Result is read.
        /// </summary>
        private void HandleGetElvolioExportEnabled(AsyncCompletedEventArgs<bool> args)
        {
            ElvolioExportEnabled = args.Result;
        }
        #endregion

        private static readonly object _locker = new object();

        /// <summary>
        /// The busy watch is removed and controls are re-enabled before the error check, so the UI
        /// unlocks whether the save succeeded or failed.
        /// </summary>
        private void HandleUpdatedMeterPointConfig(AsyncCompletedEventArgs e)
        {
            BusyWatcher.RemoveWatch();
            EnableControls();

            // The success alert appears only when EnsureExecuteOK returns true for the error.
            if (ErrorHelper.EnsureExecuteOK(e.Error))
            {

                TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.ConfigSaveTemplate_Success, ApplicationStrings.OkButton);
            }

            // The template list is reloaded after both success and failure, using the current
            // template's name, so _currentTemplate must be non-null when this callback runs.
            _templatesVM.GetTemplates(_currentTemplate.TemplateName);
        }
    }
}
