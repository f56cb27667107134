/*
 * Drives a Caliburn.Micro screen for importing meter data from an exported file, a copied database
 * folder (a `.fexp` file) or a remote host. Setting DataFileName decides from the extension
 * whether the source is a database copy. It then reads a serial number from the path and fills
 * HarmonicMasks with one row per meter point of the matching registered meter. The data-type
 * checkboxes are kept in step with an "all types" flag through SetAllDataTypeSelection and the
 * IsAllDataTypesSelected setter. Import picks a web service call by source and extension. Most of
 * those calls complete in ImportCompleted, which removes a busy watch and shows a success alert.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Reports;
using Osprey.Light.Client.Framework;
using DataContracts = Osprey.Common.DataContracts;
using Osprey.Common.Framework;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// Exported to MEF under the contract name "ImportData.Detail"; the NonShared policy gives
    /// every import of this contract its own instance, so selections never leak between dialogs.
    /// </summary>
    [Export("ImportData.Detail", typeof(MeterImportDataViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterImportDataViewModel : Screen
    {
        private string _dataFileName;
        private readonly MeterPointRegistry _meterPointRegistry;
        private bool _isFromFile;
        private bool _isFromDbCopy;
        private string _hostName;
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        private bool _isTargetedImport;
        private bool _isAllDataTypesSelected;
        private bool _isEventsSelected;
        private bool _isTrendsSelected;
        private bool _isSynchroPhasorsSelected;
        private bool _isContWavesSelected;
        private bool _isFrequencySelected;
        private bool _isBillingSelected;
        private bool _isLogsSelected;
        private bool _isImportTenMinuteTrendsOnly;
        private bool _isImportAll;
        private bool _isImportOnlyRMS;
        private bool _isImportOnlyHarmonics;
        /// <summary>
        /// Both dates are local time and only reach the service, converted to UTC, for a targeted
        /// database-copy import.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        /// <summary>
        /// A bindable copy of IsAllDataTypesSelected, written only by that property's setter.
        /// </summary>
        private bool _allDataTypes;
        /// <summary>
        /// Filled in place by LookupMeter and PopulateHarmonics; ShowHarmonics is derived from
        /// whether it has any rows.
        /// </summary>
        private BindableCollection<MeterPointSelectedHarmonicsViewModel> _harmonicMasks;

        [ImportingConstructor]
        public MeterImportDataViewModel(IEventAggregator eventAggregator,
                                        MeterPointRegistry meterPointRegistry,
                                        IBusyWatcher busyWatcher)
        {
            // The defaults are file mode, all data types, and a range covering the current day.
            _isFromFile = true;
            _isAllDataTypesSelected = true;
            _isImportAll = true;
            _startDate = DateTime.Today;
            // Next midnight minus one minute is 23:59 today, so the default range ends inside the
            // current day rather than at the next one.
            _endDate = DateTime.Today.AddDays(1).AddMinutes(-1);
            _harmonicMasks = new BindableCollection<MeterPointSelectedHarmonicsViewModel>();

            _meterPointRegistry = meterPointRegistry;
            // Re-runs the meter lookup when the registry's connection or active meter changes, so
            // the harmonic rows match what is registered.
            _meterPointRegistry.PropertyChanged += MeterPointRegistry_PropertyChanged;

            DisplayName = ApplicationStrings.Meter_ImportData_Title;

            NotifyOfPropertyChange(() => CanImport);

            BusyWatcher = busyWatcher;

            PropertyChanged += MeterImportDataViewModel_PropertyChanged;
        }

        private void MeterPointRegistry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these four property names trigger a lookup. "Connected" is compared as a
            // literal string, while the others take their names from property expressions.
            if (e.PropertyName == "Connected" || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ActiveMeter) || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.ActiveMeterPoint) || e.PropertyName == PropertyHelper.GetPropertyName(() => _meterPointRegistry.HasOnlineMeterPoints))
            {
                LookupMeter();
            }
        }

        private void MeterImportDataViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Caliburn.Micro binds this as the guard for Import. File and database-copy sources need a
        /// non-blank file name, and host mode needs a non-blank host name.
        /// </summary>
        public bool CanImport
        {
            get
            {
                if (IsFromFile || IsFromDbCopy)
                    return !string.IsNullOrWhiteSpace(DataFileName);
                return !string.IsNullOrWhiteSpace(HostName);
            }
        }

        /// <summary>
        /// Importing meter points is offered only for a database copy, meaning a file name ending
        /// in `.fexp`.
        /// </summary>
        public bool CanImportMeterPoints
        {
            get
            {
                return IsFromDbCopy && !string.IsNullOrWhiteSpace(DataFileName);
            }
        }

        public string DataFileName
        {
            get
            {
                return _dataFileName;
            }

            set
            {
                _dataFileName = value;

                // EndsWith here is case-sensitive, so only a lower-case `.fexp` extension switches
                // to database-copy mode.
                if (_dataFileName.EndsWith(".fexp"))
                    IsFromDbCopy = true;
                else
                    IsFromDbCopy = false;

                // This must follow the IsFromDbCopy update, because GetSerialNumber parses the
                // path differently in database-copy mode.
                LookupMeter();

                NotifyOfPropertyChange(() => CanImport);
                NotifyOfPropertyChange(() => CanImportMeterPoints);
                NotifyOfPropertyChange(() => DataFileName);
            }
        }

        /// <summary>
        /// Clears the harmonic rows first, so a missing serial number, an unknown meter or any
        /// exception leaves the list empty. Every exception is swallowed, then ShowHarmonics is
        /// re-notified.
        /// </summary>
        private void LookupMeter()
        {
            var sn = string.Empty;
            HarmonicMasks.Clear();

            try
            {
                sn = GetSerialNumber();

                if (!string.IsNullOrEmpty(sn))
                    PopulateHarmonics(_meterPointRegistry.FindMeterBySerialNumber(sn));
            }
            catch { }

            NotifyOfPropertyChange(() => ShowHarmonics);
        }

        public bool ShowHarmonics
        {
            get
            {
                // True when at least one meter point row was found for the current file's meter.
                return HarmonicMasks.Any();
            }
        }

        public string HostName
        {
            get
            {
                return _hostName;
            }

            set
            {
                _hostName = value;

                NotifyOfPropertyChange(() => CanImport);
                NotifyOfPropertyChange(() => CanImportMeterPoints);
                NotifyOfPropertyChange(() => HostName);
            }
        }

        public bool IsFromDbCopy
        {
            get
            {
                return _isFromDbCopy;
            }

            set
            {
                if (_isFromDbCopy == value)
                    return;

                _isFromDbCopy = value;

                // A targeted date range is only used for database-copy imports, so leaving that
                // mode turns it off.
                if (!_isFromDbCopy)
                    IsTargetedImport = false;

                // While a file-based mode is still active the host name is cleared. When neither
                // file mode is active, the host is the source, so the file name is cleared
                // instead.
                if (_isFromDbCopy || _isFromFile)
                    HostName = string.Empty;
                else
                    DataFileName = string.Empty;

                NotifyOfPropertyChange(() => IsFromDbCopy);
                NotifyOfPropertyChange(() => CanImport);
                NotifyOfPropertyChange(() => CanImportMeterPoints);
            }
        }

        public bool IsFromFile
        {
            get
            {
                return _isFromFile;
            }

            set
            {
                if (_isFromFile == value)
                    return;

                _isFromFile = value;

                // Leaving file mode also leaves database-copy mode, because a database copy is
                // picked through the file chooser.
                if (!_isFromFile)
                    IsFromDbCopy = false;

                // Switching mode in either direction clears both inputs. Clearing the file name
                // also runs its setter, which empties the harmonic rows.
                HostName = string.Empty;
                DataFileName = string.Empty;

                NotifyOfPropertyChange(() => IsFromFile);
                NotifyOfPropertyChange(() => CanImport);
                NotifyOfPropertyChange(() => CanImportMeterPoints);
            }
        }

        public IBusyWatcher BusyWatcher
        {
            get
            {
                return _busyWatcher;
            }

            set
            {
                _busyWatcher = value;
                NotifyOfPropertyChange(() => BusyWatcher);
            }
        }

        public string BusyMessage
        {
            get
            {
                return _busyMessage;
            }

            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        /// <summary>
        /// When true, ImportFromFile sends StartDate and EndDate as a UTC range; otherwise it sends
        /// null for both.
        /// </summary>
        public bool IsTargetedImport
        {
            get
            {
                return _isTargetedImport;
            }

            set
            {
                _isTargetedImport = value;
                NotifyOfPropertyChange(() => IsTargetedImport);
            }
        }

        /// <summary>
        /// Keeps "all types" and the individual type flags mutually exclusive, together with
        /// SetAllDataTypeSelection.
        /// </summary>
        public bool IsAllDataTypesSelected
        {
            get
            {
                return _isAllDataTypesSelected;
            }

            set
            {
                // The equality guard is what stops the recursion, because each type setter calls
                // back into this property through SetAllDataTypeSelection.
                if (_isAllDataTypesSelected == value)
                    return;

                // The field is assigned before the cascade, so callbacks that pass the same value
                // return at the guard.
                _isAllDataTypesSelected = value;

                if (!_isAllDataTypesSelected)
                {
                    // Turning "all" off with no type chosen would select nothing, so every
                    // individual type is switched on instead.
                    if (!IsTrendsSelected && !IsEventsSelected && !IsSynchroPhasorsSelected
                        && !IsBillingSelected && !IsFrequencySelected && !IsLogsSelected && !IsContWavesSelected)
                    {
                        // The first type switched on calls back with false, which already matches
                        // the field, so the guard returns at once.
                        IsContWavesSelected = true;
                        IsTrendsSelected = true;
                        IsEventsSelected = true;
                        IsLogsSelected = true;
                        IsSynchroPhasorsSelected = true;
                        IsFrequencySelected = true;
                        IsBillingSelected = true;
                    }

                    AllDataTypes = false;
                }
                else
                {
                    // Clearing the types one by one may call back with false while others remain
                    // set. The last clear calls back with true, which runs this branch again, so
                    // the final state is every type cleared and "all" true.
                    IsContWavesSelected = false;
                    IsTrendsSelected = false;
                    IsEventsSelected = false;
                    IsLogsSelected = false;
                    IsSynchroPhasorsSelected = false;
                    IsFrequencySelected = false;
                    IsBillingSelected = false;

                    AllDataTypes = true;
                }

                // The ten-minute-trends-only option depends on trends, so it is reset when trends
                // are neither chosen directly nor covered by "all".
                if (!IsTrendsSelected && !IsAllDataTypesSelected)
                    IsImportTenMinuteTrendsOnly = false;

                NotifyOfPropertyChange(() => IsAllDataTypesSelected);
            }
        }

        public bool AllDataTypes
        {
            get
            {
                return _allDataTypes;
            }

            set
            {
                _allDataTypes = value;
                NotifyOfPropertyChange(() => AllDataTypes);
            }
        }

        public bool IsEventsSelected
        {
            get
            {
                return _isEventsSelected;
            }

            set
            {
                if (_isEventsSelected == value)
                    return;

                _isEventsSelected = value;

                // Each type setter follows the same pattern: ignore an unchanged value, store it,
                // then recompute the "all" flag.
                SetAllDataTypeSelection();

                NotifyOfPropertyChange(() => IsEventsSelected);
            }
        }

        public bool IsTrendsSelected
        {
            get
            {
                return _isTrendsSelected;
            }

            set
            {
                if (_isTrendsSelected == value)
                    return;

                _isTrendsSelected = value;

                SetAllDataTypeSelection();

                // Runs after SetAllDataTypeSelection, so clearing the last chosen type (which
                // turns "all" back on) keeps the ten-minute option.
                if (!_isTrendsSelected && !IsAllDataTypesSelected)
                    IsImportTenMinuteTrendsOnly = false;

                NotifyOfPropertyChange(() => IsTrendsSelected);
            }
        }

        public bool IsSynchroPhasorsSelected
        {
            get
            {
                return _isSynchroPhasorsSelected;
            }

            set
            {
                if (_isSynchroPhasorsSelected == value)
                    return;

                _isSynchroPhasorsSelected = value;

                SetAllDataTypeSelection();

                NotifyOfPropertyChange(() => IsSynchroPhasorsSelected);
            }
        }

        public bool IsContWavesSelected
        {
            get
            {
                return _isContWavesSelected;
            }

            set
            {
                if (_isContWavesSelected == value)
                    return;

                _isContWavesSelected = value;

                SetAllDataTypeSelection();

                NotifyOfPropertyChange(() => IsContWavesSelected);
            }
        }

        public bool IsFrequencySelected
        {
            get
            {
                return _isFrequencySelected;
            }

            set
            {
                if (_isFrequencySelected == value)
                    return;

                _isFrequencySelected = value;

                SetAllDataTypeSelection();

                NotifyOfPropertyChange(() => IsFrequencySelected);
            }
        }

        public bool IsBillingSelected
        {
            get
            {
                return _isBillingSelected;
            }

            set
            {
                if (_isBillingSelected == value)
                    return;

                _isBillingSelected = value;

                SetAllDataTypeSelection();

                NotifyOfPropertyChange(() => IsBillingSelected);
            }
        }

        public bool IsLogsSelected
        {
            get
            {
                return _isLogsSelected;
            }

            set
            {
                if (_isLogsSelected == value)
                    return;

                _isLogsSelected = value;

                SetAllDataTypeSelection();

                NotifyOfPropertyChange(() => IsLogsSelected);
            }
        }

        /// <summary>
        /// Reads the backing fields directly. "All" becomes true exactly when no individual type is
        /// chosen; for example, clearing Events while only Events was set turns "all" on.
        /// </summary>
        private void SetAllDataTypeSelection()
        {
            if (!_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected && !_isSynchroPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
            {
                IsAllDataTypesSelected = true;
                return;
            }

            IsAllDataTypesSelected = false;
        }

        public bool IsImportTenMinuteTrendsOnly
        {
            get
            {
                return _isImportTenMinuteTrendsOnly;
            }

            set
            {
                _isImportTenMinuteTrendsOnly = value;
                NotifyOfPropertyChange(() => IsImportTenMinuteTrendsOnly);
            }
        }

        public bool IsImportAll
        {
            get
            {
                return _isImportAll;
            }

            set
            {
                _isImportAll = value;
                NotifyOfPropertyChange(() => IsImportAll);
            }
        }

        /// <summary>
        /// Feeds DisableHarmonics and suppresses frequency bands in a database-copy import.
        /// </summary>
        public bool IsImportOnlyRMS
        {
            get
            {
                return _isImportOnlyRMS;
            }

            set
            {
                _isImportOnlyRMS = value;
                NotifyOfPropertyChange(() => IsImportOnlyRMS);
            }
        }

        public bool IsImportOnlyHarmonics
        {
            get
            {
                return _isImportOnlyHarmonics;
            }

            set
            {
                _isImportOnlyHarmonics = value;
                NotifyOfPropertyChange(() => IsImportOnlyHarmonics);
            }
        }

        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }

            set
            {
                _startDate = value;
                NotifyOfPropertyChange(() => StartDate);
            }
        }

        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }

            set
            {
                _endDate = value;
                NotifyOfPropertyChange(() => EndDate);
            }
        }

        public BindableCollection<MeterPointSelectedHarmonicsViewModel> HarmonicMasks
        {
            get
            {
                return _harmonicMasks;
            }

            set
            {
                _harmonicMasks = value;
                NotifyOfPropertyChange(() => HarmonicMasks);
            }
        }

        /// <summary>
        /// Opens the Silverlight file dialog. Any exception, including one from reading the chosen
        /// path, is shown in an error dialog instead of propagating.
        /// </summary>
        public void Browse()
        {
            try
            {
                var dlg = new System.Windows.Controls.OpenFileDialog();
                // Offers compressed and plain `.exp` and `.bin` exports, plus `.fexp` database
                // copies. These match the extension checks in DataFileName and ImportFromFile.
                dlg.Filter = "Exported Files (.exp.gz;.bin.gz;.exp;.bin;.fexp)|*.exp.gz;*.bin.gz;*.exp;*.bin;*.fexp";
                dlg.FilterIndex = 1;

                var result = dlg.ShowDialog();

                // ShowDialog returns a nullable bool; only an explicit true (OK) stores the file
                // name, so cancelling leaves the current selection.
                if (result.HasValue && result.Value)
                {
                    DataFileName = dlg.File.FullName;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void Import()
        {
            // Both file modes go through ImportFromFile. Otherwise the host name is passed to the
            // remote host service, and completion goes to ImportCompleted.
            if (IsFromFile || IsFromDbCopy)
            {
                ImportFromFile();
            }
            else
            {
                BusyWatcher.AddWatch(false, 20000);
                BusyMessage = ApplicationStrings.Meter_ImportData_BusyMessage;

                new WebServiceResult<RemoteHostServiceClient, AsyncCompletedEventArgs>(s => s.ImportFromDBLinkAsync(HostName), ImportCompleted)
                    .BeginExecute((ActionExecutionContext)null);
            }
        }

        public void ImportMeterPoints()
        {
            // Get serial number from data file name.
            var serialNumber = GetSerialNumber();
            if (!string.IsNullOrEmpty(serialNumber))
            {
                var meter = _meterPointRegistry.FindMeterBySerialNumber(serialNumber);
                if (meter != null)
                {
                    // The service receives the folder containing the chosen file, not the file
                    // itself.
                    var path = new FileInfo(DataFileName).DirectoryName;

                    BusyWatcher.AddWatch(false, 20000);
                    BusyMessage = string.Format(ApplicationStrings.Meter_ImportData_ImportMeterPointsBusy_Message, serialNumber);

                    // A new GUID string is generated for every call. The callback removes the busy
                    // watch and shows a success alert only when EnsureExecuteOK accepts the
                    // result.
                    new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.ImportMeterPointsAsync(Guid.NewGuid().ToString(), meter, path), r =>
                        {
                            BusyWatcher.RemoveWatch();

                            if (ErrorHelper.EnsureExecuteOK(r))
                            {
                                TelerikWindowManager.Alert(ApplicationStrings.Information, string.Format(ApplicationStrings.Meter_ImportData_ImportMeterPointsSuccess_Message, serialNumber), ApplicationStrings.OkButton);
                            }
                        })
                        .BeginExecute((ActionExecutionContext)null);
                }
                else
                {
                    // A serial number that is parsed but not registered gets its own error,
                    // separate from a path with no readable serial number.
                    TelerikWindowManager.Alert(ApplicationStrings.Error, string.Format(ApplicationStrings.Meter_ImportData_Import_InstrumentNotRegistered_Message, serialNumber), ApplicationStrings.OkButton);
                }
            }
            else
            {
                TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.Meter_ImportData_Import_SerialNumberNotFound_Message, ApplicationStrings.OkButton);
            }
        }

        /// <summary>
        /// Builds one harmonic row per meter point of the meter. A null meter, a null point list or
        /// an empty point list all leave the collection empty.
        /// </summary>
        private void PopulateHarmonics(Meter meter)
        {
            if (meter != null)
            {
                var mtrPts = _meterPointRegistry.FindMeterPointsForMeter(meter);
                if (mtrPts != null && mtrPts.Any())
                {
                    HarmonicMasks.Clear();
                    foreach (var mtrPt in mtrPts)
                    {
                        var rm = new MeterPointSelectedHarmonicsViewModel();
                        rm.MeterPoint = mtrPt;

                        HarmonicMasks.Add(rm);
                    }
                }
                else
                    HarmonicMasks.Clear();
            }
            else
                HarmonicMasks.Clear();
        }

        private void ImportFromFile()
        {
            // `.bin` and `.bin.gz` files go to the meter point service as a database transfer,
            // using the full file name. No meter lookup is needed on this branch.
            if (DataFileName.EndsWith(".bin.gz") || DataFileName.EndsWith(".bin"))
            {
                BusyWatcher.AddWatch(false, 20000);
                BusyMessage = ApplicationStrings.Meter_ImportData_BusyMessage;

                new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(a => a.ImportMeterPointDataFromDbTransferAsync(DataFileName, Guid.NewGuid().ToString()), ImportCompleted)
                    .BeginExecute((ActionExecutionContext)null);
            }
            else if (DataFileName.EndsWith(".exp.gz") || DataFileName.EndsWith(".exp") || IsFromDbCopy)
            {
                var serialNumber = GetSerialNumber();
                Meter meter = null;

                if (!string.IsNullOrEmpty(serialNumber))
                {
                    meter = _meterPointRegistry.FindMeterBySerialNumber(serialNumber);
                    if (meter != null)
                    {
                        DataDownloadSettings importSettings = null;
                        var path = string.Empty;
                        DateTime? dateFrom = null;
                        DateTime? dateTo = null;

                        // Only a database copy builds download settings and a folder path. A plain
                        // `.exp` import sends null settings, no dates and the full file name.
                        if (IsFromDbCopy)
                        {
                            if (IsAllDataTypesSelected)
                            {
                                importSettings = new DataDownloadSettings();
                            }
                            else
                            {
                                // With specific types chosen, a settings object is created with
                                // the false constructor argument and then given explicit flags
                                // from the checkboxes.
                                importSettings = new DataDownloadSettings(false);
                                // The Events choice drives both power-quality events and blocks.
                                importSettings.GetPQEvents = importSettings.GetBlocks = IsEventsSelected;
                                importSettings.GetTrends = IsTrendsSelected;
                                // Frequency bands need trends and are skipped when only RMS values
                                // are wanted.
                                importSettings.GetFreqBands = IsTrendsSelected && !IsImportOnlyRMS;
                                importSettings.GetSysLogEvents = IsLogsSelected;
                                importSettings.GetSynchroPhasors = IsSynchroPhasorsSelected;
                                importSettings.GetContWaves = IsContWavesSelected;
                                importSettings.GetFrequencies = IsFrequencySelected;
                                importSettings.GetBilling = IsBillingSelected;
                            }

                            // These options apply whether or not all data types are selected.
                            importSettings.DisableHFTrends = IsImportTenMinuteTrendsOnly;
                            importSettings.DisableHarmonics = IsImportOnlyRMS;
                            importSettings.GetHarmonicsOnly = IsImportOnlyHarmonics;
                            importSettings.IsBruteForceDownload = false;

                            if (IsTargetedImport)
                            {
                                // Local dates are converted to UTC for the service; without a
                                // targeted import both stay null.
                                dateFrom = StartDate.ToUniversalTime();
                                dateTo = EndDate.ToUniversalTime();
                            }

                            path = new FileInfo(DataFileName).DirectoryName;
                        }
                        else
                        {
                            path = DataFileName;
                        }

                        new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(a => a.ImportMeterDataAsync(Guid.NewGuid().ToString(), meter, path, importSettings, dateFrom, dateTo), ImportCompleted)
                            .BeginExecute((ActionExecutionContext)null);
                    }
                    else
                    {
                        TelerikWindowManager.Alert(ApplicationStrings.Error, string.Format(ApplicationStrings.Meter_ImportData_Import_InstrumentNotRegistered_Message, serialNumber), ApplicationStrings.OkButton);
                    }
                }
                else
                {
                    TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.Meter_ImportData_Import_SerialNumberNotFound_Message, ApplicationStrings.OkButton);
                }
            }
        }

        /// <summary>
        /// Returns an empty string when there is no file name or parsing fails, since every
        /// exception is swallowed.
        /// </summary>
        private string GetSerialNumber()
        {
            var serialNumber = string.Empty;

            try
            {
                if (!string.IsNullOrEmpty(DataFileName))
                {
                    if (IsFromDbCopy)
                    {
                        // In database-copy mode the serial number is the third-from-last backslash
                        // segment. For `C:\data\X\sub\a.fexp`, the segments are `C:`, `data`, `X`,
                        // `sub`, `a.fexp`, so index 2 gives `X`.
                        var items = DataFileName.Split('\\');
                        serialNumber = items[items.Length - 3];
                    }
                    else
                    {
                        // Otherwise the serial number is the first 12 characters of the file name.
                        // A shorter name makes Substring throw, which yields an empty string.
                        serialNumber = System.IO.Path.GetFileName(DataFileName).Substring(0, 12);
                    }
                }
            }
            catch { }

            return serialNumber;
        }

        /// <summary>
        /// The completion handler shared by the host import and most file imports. The success text
        /// depends on IsFromFile at completion time, not on the mode when the import started.
        /// </summary>
        private void ImportCompleted(AsyncCompletedEventArgs e)
        {
            BusyWatcher.RemoveWatch();

            if (ErrorHelper.EnsureExecuteOK(e))
            {
                TelerikWindowManager.Alert(ApplicationStrings.Information,
                    IsFromFile
                    ? ApplicationStrings.Meter_ImportData_File_SuccessMessage
                    : ApplicationStrings.Meter_ImportData_Host_SuccessMessage,
                    ApplicationStrings.OkButton);
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Repeats the lookup on every activation, so the harmonic rows reflect registry
            // changes made while the screen was inactive.
            LookupMeter();
        }
    }
}
