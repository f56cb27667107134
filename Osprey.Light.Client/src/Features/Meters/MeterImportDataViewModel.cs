/*
 * Drives a screen that imports recorded meter data through a web service from one of three
 * sources: a local exported file, a database-copy folder chosen by its .fexp file, or another host
 * given by name. The chosen file name sets the mode and the binary format flags. The serial number
 * parsed from its path picks a registered meter, and that meter's points fill the harmonic mask
 * list on the screen. Setters that call into one another keep the data-type selections, the RMS,
 * harmonics and ten-minute options and an optional date window consistent; these become download
 * settings only for a database-copy import. Each import starts a busy watch and sends one service
 * request, and a completion callback clears the watch and reports success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using Microsoft.Win32;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// Exported under the contract name "ImportData.Detail" with a shared creation policy, so MEF
    /// hands out one instance. Its mode, file name and selections persist between uses of the
    /// screen, which is why OnActivate refreshes the harmonic list.
    /// </summary>
    [Export("ImportData.Detail", typeof(MeterImportDataViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MeterImportDataViewModel : Screen
    {
        /// <summary>
        /// Path of the chosen export file. Its extension decides IsFromDbCopy and the binary format
        /// flags, and its path yields the meter serial number.
        /// </summary>
        private string _dataFileName;
        private MeterPointRegistry _meterPointRegistry;
        /// <summary>
        /// Import mode: when either of these two flags is true the import reads DataFileName, and
        /// when both are false it uses HostName. The screen starts in file mode.
        /// </summary>
        private bool _isFromFile = true;
        private bool _isFromDbCopy = false;
        /// <summary>
        /// Only read by the host path of Import and by CanImport when both file flags are false.
        /// </summary>
        private string _hostName;
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        private bool _isTargetedImport;
        /// <summary>
        /// The all-types flag starts true while each of the eight per-type flags below starts
        /// false, which is the pairing SetAllDataTypeSelection maintains.
        /// </summary>
        private bool _isAllDataTypesSelected = true;
        private bool _isEventsSelected;
        private bool _isTrendsSelected;
        private bool _isSynchroPhasorsSelected;
        private bool _isOscillationPhasorsSelected;
        private bool _isContWavesSelected;
        private bool _isFrequencySelected;
        private bool _isBillingSelected;
        private bool _isLogsSelected;
        private bool _isImportTenMinuteTrendsOnly;
        private bool _isImportAll = true;
        private bool _isImportOnlyRMS;
        private bool _isImportOnlyHarmonics;
        /// <summary>
        /// The default window runs from midnight today to 23:59 today. AddDays(1.0) gives
        /// tomorrow's midnight and AddMinutes(-1.0) steps back one minute.
        /// </summary>
        private DateTime _startDate = DateTime.Today;
        private DateTime _endDate = DateTime.Today.AddDays(1.0).AddMinutes(-1.0);
        /// <summary>
        /// Mirror of IsAllDataTypesSelected, written by that setter in this class. Its field starts
        /// false although the all-types flag starts true.
        /// </summary>
        private bool _allDataTypes;
        private bool _customDBExportFormat = false;
        /// <summary>
        /// Binary format choice. DataFileName and ImportFromFile overwrite both flags from the file
        /// name, and each setter makes a true value exclude the other.
        /// </summary>
        private bool _useNrbf = false;
        private bool _useJalteNiaFormat = true;
        /// <summary>
        /// Holds one entry per meter point of the meter found from the file name, and is rebuilt by
        /// LookupMeter.
        /// </summary>
        private BindableCollection<MeterPointSelectedHarmonicsViewModel> _harmonicMasks;

        /// <summary>
        /// Constructor // () => 
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="meterPointRegistry"></param>
        /// <param name="busyWatcher"></param>
        [ImportingConstructor]
        public MeterImportDataViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry, IBusyWatcher busyWatcher)
        {
            // Created before subscribing to the registry, because any matching registry change
            // calls LookupMeter, which clears this collection first.
            this._harmonicMasks = new BindableCollection<MeterPointSelectedHarmonicsViewModel>();
            _meterPointRegistry = meterPointRegistry;
            // Keeps the harmonic list in step with registry changes for as long as this shared
            // instance lives.
            _meterPointRegistry.PropertyChanged += MeterPointRegistry_PropertyChanged;

            DisplayName = ApplicationStrings.Meter_ImportData_Title;

            // Caliburn.Micro uses a Can-prefixed property as the guard of the action with the same
            // name, so this lets a bound Import control read its initial state.
            NotifyOfPropertyChange(() => CanImport);
            BusyWatcher = busyWatcher;

            // The handler is empty, so this subscription has no effect on state.
            this.PropertyChanged += MeterImportDataViewModel_PropertyChanged;
        }

        #region Event Handlers

        /// <summary>
        /// MeterPointRegistry_PropertyChanged // (e) => 
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">The event data.</param>
        private void MeterPointRegistry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Rebuilds the harmonic list when the connection state, active meter, active meter
            // point or online-point availability changes. Three names come from PropertyHelper
            // expressions, and "Connected" is compared as a literal.
            if (e.PropertyName == "Connected" || 
                e.PropertyName == PropertyHelper.GetPropertyName<Meter>(() => _meterPointRegistry.ActiveMeter) ||
                e.PropertyName == PropertyHelper.GetPropertyName<MeterPoint>(() => _meterPointRegistry.ActiveMeterPoint) || 
                e.PropertyName == PropertyHelper.GetPropertyName<bool>(() => _meterPointRegistry.HasOnlineMeterPoints))
            {
                LookupMeter();
            }
        }

        /// <summary>
        /// MeterImportDataViewModel_PropertyChanged // (s, e) => 
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">The event data.</param>
        private void MeterImportDataViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets value of CanImport.
        /// </summary>
        /// <value>The value of CanImport.</value>
        public bool CanImport
        {
            get
            {
                // Guard for Import. Both file modes need a non-blank DataFileName and host mode
                // needs a non-blank HostName. For example, file mode with a name of "  " gives
                // false, and host mode with HostName "srv" gives true.
                return IsFromFile || IsFromDbCopy ? !string.IsNullOrWhiteSpace(DataFileName) : !string.IsNullOrWhiteSpace(HostName);
            }
        }

        /// <summary>
        /// Gets value of CanImportMeterPoints.
        /// </summary>
        /// <value>The value of CanImportMeterPoints.</value>
        public bool CanImportMeterPoints
        {
            get
            {
                // Meter points can only be imported from a database copy, so every other mode
                // returns false.
                if (IsFromDbCopy)
                {
                    return !string.IsNullOrWhiteSpace(DataFileName);
                }
                return false;
            }
        }

        /// <summary>
        /// Gets or sets value of DataFileName.
        /// </summary>
        /// <value>The value of DataFileName.</value>
        public string DataFileName
        {
            get { return _dataFileName; }
            set
            {
                _dataFileName = value;
                // Only the .fexp extension switches to database-copy mode. EndsWith(string) is
                // case-sensitive, so ".FEXP" leaves the mode off.
                if (_dataFileName.EndsWith(".fexp"))
                {
                    // Setting IsFromDbCopy can itself clear HostName. When neither file flag is
                    // on, it can also reset DataFileName to empty through this same setter before
                    // the lines below run.
                    IsFromDbCopy = true;
                }
                else
                {
                    IsFromDbCopy = false;
                }

                // The check reads the property rather than the value argument, so it sees any
                // reset made through IsFromDbCopy above.
                if (DataFileName.EndsWith(".jaltenia.bin.gz"))
                {
                    // The backing fields are written directly, so the mutual-exclusion logic in
                    // the UseNrbf and UseJalteNiaFormat setters is bypassed. The two notifications
                    // at the end of the setter keep the view in step.
                    _useNrbf = false;
                    _useJalteNiaFormat = true;
                }
                else
                {
                    _useNrbf = true;
                    _useJalteNiaFormat = false;
                }

                // Rebuilds the harmonic masks for the serial number in the new path before the
                // view is told about the change.
                LookupMeter();
                // Both guards depend on the file name and on IsFromDbCopy, which may just have
                // changed.
                NotifyOfPropertyChange(() => CanImport);
                NotifyOfPropertyChange(() => CanImportMeterPoints);
                NotifyOfPropertyChange(() => DataFileName);
                // Needed because the format fields above were written without going through their
                // setters.
                NotifyOfPropertyChange(() => UseNrbf);
                NotifyOfPropertyChange(() => UseJalteNiaFormat);
            }
        }
        
        /// <summary>
        /// Gets or sets value of UseNrbf.
        /// </summary>
        /// <value>The value of UseNrbf.</value>
        public bool UseNrbf
        {
            get { return _useNrbf; }
            set
            {
                // Only a true value clears the other flag. Setting false leaves UseJalteNiaFormat
                // untouched, so both flags can end up false.
                _useNrbf = value;
                if (value)
                {
                    _useJalteNiaFormat = false;
                    NotifyOfPropertyChange(() => UseJalteNiaFormat);
                }
                NotifyOfPropertyChange(() => UseNrbf);
            }
        }
        
        /// <summary>
        /// Gets or sets value of UseJalteNiaFormat.
        /// </summary>
        /// <value>The value of UseJalteNiaFormat.</value>
        public bool UseJalteNiaFormat
        {
            get { return _useJalteNiaFormat; }
            set
            {
                // Same rule from the other side: true clears UseNrbf, while false changes nothing
                // else.
                _useJalteNiaFormat = value;
                if (value)
                {
                    _useNrbf = false;
                    NotifyOfPropertyChange(() => UseNrbf);
                }
                NotifyOfPropertyChange(() => UseJalteNiaFormat);
            }
        }

        #endregion

        #region Private Methods       

        /// <summary>
        /// LookupMeter // () => 
        /// </summary>
        private void LookupMeter()
        {
            // Clearing first means a missing serial number or a failed lookup leaves no masks from
            // a previous file.
            string sn = string.Empty;
            HarmonicMasks.Clear();
            // Any exception from parsing the path or from the registry is swallowed. The list then
            // keeps whatever entries were added before it.
            try
            {
                sn = GetSerialNumber();
                if (!string.IsNullOrEmpty(sn))
                {
                    PopulateHarmonics(_meterPointRegistry.FindMeterBySerialNumber(sn));
                }
            }
            catch
            {
            }


            // ShowHarmonics is computed, so it has to be announced after every rebuild.
            NotifyOfPropertyChange(() => ShowHarmonics);
        }

        /// <summary>
        /// True when at least one meter point mask is listed.
        /// </summary>
        public bool ShowHarmonics => HarmonicMasks.Any();

        #endregion;

        #region Public Properties
        /// <summary>
        /// Gets or sets value of Hostname.
        /// </summary>
        /// <value>The value of Hostname.</value>
        public string HostName
        {
            get { return _hostName; }
            set
            {
                // In host mode CanImport depends on this value, so both guards are re-announced.
                _hostName = value;
                NotifyOfPropertyChange(() => CanImport);
                NotifyOfPropertyChange(() => CanImportMeterPoints);
                NotifyOfPropertyChange(() => HostName);
            }
        }
        /// <summary>
        /// Gets or sets value of IsFromDbCopy.
        /// </summary>
        /// <value>The value of IsFromDbCopy.</value>
        public bool IsFromDbCopy
        {
            get { return _isFromDbCopy; }
            set
            {
                // The equality check stops the mutual calls with DataFileName from looping.
                // Clearing DataFileName sets this flag to false again, which is then a no-op.
                if (_isFromDbCopy != value)
                {
                    _isFromDbCopy = value;
                    
                    // The targeted date window is only used for database copies, so leaving that
                    // mode turns it off.
                    if (!_isFromDbCopy)
                    {
                        IsTargetedImport = false;
                    }

                    // Clears the input of the source not in use: either file flag clears HostName,
                    // and host mode with both flags false clears DataFileName.
                    if (_isFromDbCopy || _isFromFile)
                    {
                        HostName = string.Empty;
                    }
                    else
                    {
                        DataFileName = string.Empty;
                    }

                    NotifyOfPropertyChange(() => IsFromDbCopy);
                    NotifyOfPropertyChange(() => CanImport);
                    NotifyOfPropertyChange(() => CanImportMeterPoints);
                }
            }
        }
        /// <summary>
        /// Gets or sets value of IsFromFile.
        /// </summary>
        /// <value>The value of IsFromFile.</value>
        public bool IsFromFile
        {
            get { return _isFromFile; }
            set
            {
                // The equality check makes repeated writes of the same value do nothing, including
                // the clearing below.
                if (_isFromFile != value)
                {
                    _isFromFile = value;
                    // Leaving file mode also leaves database-copy mode, so host mode always ends
                    // with both flags false.
                    if (!_isFromFile)
                    {
                        IsFromDbCopy = false;
                    }
                    // Both inputs are cleared on any switch. Clearing DataFileName also resets
                    // IsFromDbCopy to false and empties HarmonicMasks through LookupMeter.
                    HostName = string.Empty;
                    DataFileName = string.Empty;

                    NotifyOfPropertyChange(() => IsFromFile);
                    NotifyOfPropertyChange(() => CanImport);
                    NotifyOfPropertyChange(() => CanImportMeterPoints);
                }
            }
        }
        /// <summary>
        /// Gets or sets value of BusyWatcher.
        /// </summary>
        /// <value>The value of BusyWatcher.</value>
        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set
            {
                _busyWatcher = value;
                NotifyOfPropertyChange(() => BusyWatcher);
            }
        }
        /// <summary>
        /// Gets or sets value of BusyMessage.
        /// </summary>
        /// <value>The value of BusyMessage.</value>
        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }
        /// <summary>
        /// Gets or sets value of IsTargetedImport.
        /// </summary>
        /// <value>The value of IsTargetedImport.</value>
        public bool IsTargetedImport
        {
            get { return _isTargetedImport; }
            set
            {
                _isTargetedImport = value;
                NotifyOfPropertyChange(() => IsTargetedImport);
            }
        }
        /// <summary>
        /// Gets or sets value of IsAllDataTypesSelected.
        /// </summary>
        /// <value>The value of IsAllDataTypesSelected.</value>
        public bool IsAllDataTypesSelected
        {
            get { return _isAllDataTypesSelected; }
            set
            {
                // The check matters because each per-type setter calls back into this setter
                // through SetAllDataTypeSelection.
                if (_isAllDataTypesSelected != value)
                {
                    _isAllDataTypesSelected = value;
                    
                    if (!_isAllDataTypesSelected)
                    {
                        // Turning all-types off with no type chosen selects all eight, so at least
                        // one type stays selected. Each of these setters then calls
                        // SetAllDataTypeSelection, which finds the all-types flag already false
                        // and does nothing.
                        if (!IsTrendsSelected && !IsEventsSelected && !IsSynchroPhasorsSelected && !IsOscillationPhasorsSelected && !IsBillingSelected && !IsFrequencySelected && !IsLogsSelected && !IsContWavesSelected)
                        {
                            //If nothing is selected we need to make default selections
                            IsContWavesSelected = true;
                            IsTrendsSelected = true;
                            IsEventsSelected = true;
                            IsLogsSelected = true;
                            IsSynchroPhasorsSelected = true;
                            IsOscillationPhasorsSelected = true;
                            IsFrequencySelected = true;
                            IsBillingSelected = true;
                        }

                        AllDataTypes = false;
                    }
                    else
                    {
                        // Clearing the first type while others are still on makes
                        // SetAllDataTypeSelection set all-types false through a nested call.
                        // Clearing the last one sets it true again. The equality checks leave
                        // all-types true with all eight types false.
                        IsContWavesSelected = false;
                        IsTrendsSelected = false;
                        IsEventsSelected = false;
                        IsLogsSelected = false;
                        IsSynchroPhasorsSelected = false;
                        IsOscillationPhasorsSelected = false;
                        IsFrequencySelected = false;
                        IsBillingSelected = false;
    
                        AllDataTypes = true;
                    }

                    // The ten-minute-only option is dropped once neither trends nor all types are
                    // chosen. When the types were just defaulted above, trends is on and the
                    // option is kept.
                    if (!IsTrendsSelected && !IsAllDataTypesSelected)
                    {
                        IsImportTenMinuteTrendsOnly = false;
                    }

                    NotifyOfPropertyChange(() => IsAllDataTypesSelected);
                }
            }
        }

        public bool AllDataTypes
        {
            get { return _allDataTypes; }
            set
            {
                _allDataTypes = value;
                NotifyOfPropertyChange(() => AllDataTypes);
            }
        }
        /// <summary>
        /// Gets or sets value of IsEventsSelected.
        /// </summary>
        /// <value>The value of IsEventsSelected.</value>
        public bool IsEventsSelected
        {
            get { return _isEventsSelected; }
            set
            {
                // Each per-type setter acts only on a real change and then recomputes the
                // all-types flag, so clearing the last chosen type switches all-types back on.
                if (_isEventsSelected != value)
                {
                    _isEventsSelected = value;
                    SetAllDataTypeSelection();
                    NotifyOfPropertyChange(() => IsEventsSelected);
                }
            }
        }
        /// <summary>
        /// Gets or sets value of IsTrendsSelected.
        /// </summary>
        /// <value>The value of IsTrendsSelected.</value>
        public bool IsTrendsSelected
        {
            get { return _isTrendsSelected; }
            set
            {
                if (_isTrendsSelected != value)
                {
                    _isTrendsSelected = value;
                    SetAllDataTypeSelection();
                    // Clearing trends while other types remain also clears the ten-minute option.
                    // If trends was the last type, all-types is already true after the call above,
                    // and the option is kept.
                    if (!_isTrendsSelected && !IsAllDataTypesSelected)
                    {
                        IsImportTenMinuteTrendsOnly = false;
                    }
                    NotifyOfPropertyChange(() => IsTrendsSelected);
                }
            }
        }
        /// <summary>
        /// Gets or sets value of IsSynchroPhasorsSelected.
        /// </summary>
        /// <value>The value of IsSynchroPhasorsSelected.</value>
        public bool IsSynchroPhasorsSelected
        {
            get { return _isSynchroPhasorsSelected; }
            set
            {
                if (_isSynchroPhasorsSelected != value)
                {
                    _isSynchroPhasorsSelected = value;
                    SetAllDataTypeSelection();
                    NotifyOfPropertyChange(() => IsSynchroPhasorsSelected);
                }
            }
        }
        /// <summary>
        /// Gets or sets value of IsOscillationPhasorsSelected.
        /// </summary>
        /// <value>The value of IsOscillationPhasorsSelected.</value>
        public bool IsOscillationPhasorsSelected
        {
            get { return _isOscillationPhasorsSelected; }
            set
            {
                if (_isOscillationPhasorsSelected != value)
                {
                    _isOscillationPhasorsSelected = value;
                    SetAllDataTypeSelection();
                    NotifyOfPropertyChange(() => IsOscillationPhasorsSelected);
                }
            }
        }
        /// <summary>
        /// Gets or sets value of IsContWavesSelected.
        /// </summary>
        /// <value>The value of IsContWavesSelected.</value>
        public bool IsContWavesSelected
        {
            get { return _isContWavesSelected; }
            set
            {
                if (_isContWavesSelected != value)
                {
                    _isContWavesSelected = value;
                    SetAllDataTypeSelection();
                    NotifyOfPropertyChange(() => IsContWavesSelected);
                }
            }
        }
        /// <summary>
        /// Gets or sets value of IsFrequencySelected.
        /// </summary>
        /// <value>The value of IsFrequencySelected.</value>
        public bool IsFrequencySelected
        {
            get { return _isFrequencySelected; }
            set
            {
                if (_isFrequencySelected != value)
                {
                    _isFrequencySelected = value;
                    SetAllDataTypeSelection();
                    NotifyOfPropertyChange(() => IsFrequencySelected);
                }
            }
        }
        /// <summary>
        /// Gets or sets value of IsBillingSelected.
        /// </summary>
        /// <value>The value of IsBillingSelected.</value>
        public bool IsBillingSelected
        {
            get { return _isBillingSelected; }
            set
            {
                if (_isBillingSelected != value)
                {
                    _isBillingSelected = value;
                    SetAllDataTypeSelection();
                    NotifyOfPropertyChange(() => IsBillingSelected);
                }
            }
        }
        /// <summary>
        /// Gets or sets value of IsLogsSelected.
        /// </summary>
        /// <value>The value of IsLogsSelected.</value>
        public bool IsLogsSelected
        {
            get { return _isLogsSelected; }
            set
            {
                if (_isLogsSelected != value)
                {
                    _isLogsSelected = value;
                    SetAllDataTypeSelection();
                    NotifyOfPropertyChange(() => IsLogsSelected);
                }
            }
        }


        /// <summary>
        /// SetAllDataTypeSelection // () => 
        /// </summary>
        private void SetAllDataTypeSelection()
        {
            // Reads the fields directly, not the properties. For example, with only Billing on,
            // clearing Billing leaves all eight false, so IsAllDataTypesSelected becomes true.
            if (!_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected && !_isSynchroPhasorsSelected && !_isOscillationPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
            {
                IsAllDataTypesSelected = true;
            }
            else
            {
                IsAllDataTypesSelected = false;
            }

        }

        /// <summary>
        /// Gets or sets value of IsImportTenMinuteTrendsOnly.
        /// </summary>
        /// <value>The value of IsImportTenMinuteTrendsOnly.</value>
        public bool IsImportTenMinuteTrendsOnly
        {
            get { return _isImportTenMinuteTrendsOnly; }
            set
            {
                // Sent as DisableHFTrends in database-copy imports, whether all types or single
                // types are chosen.
                _isImportTenMinuteTrendsOnly = value;
                NotifyOfPropertyChange(() => IsImportTenMinuteTrendsOnly);
            }
        }
        /// <summary>
        /// Gets or sets value of IsImportAll.
        /// </summary>
        /// <value>The value of IsImportAll.</value>
        public bool IsImportAll
        {
            get { return _isImportAll; }
            set
            {
                // Not read by any import path in this class.
                _isImportAll = value;
                NotifyOfPropertyChange(() => IsImportAll);
            }
        }
        /// <summary>
        /// Gets or sets value of IsImportOnlyRMS.
        /// </summary>
        /// <value>The value of IsImportOnlyRMS.</value>
        public bool IsImportOnlyRMS
        {
            get { return _isImportOnlyRMS; }
            set
            {
                // Sent as DisableHarmonics. When types are picked individually, it also turns off
                // GetFreqBands.
                _isImportOnlyRMS = value;
                NotifyOfPropertyChange(() => IsImportOnlyRMS);
            }
        }
        /// <summary>
        /// Gets or sets value of IsImportOnlyHarmonics.
        /// </summary>
        /// <value>The value of IsImportOnlyHarmonics.</value>
        public bool IsImportOnlyHarmonics
        {
            get { return _isImportOnlyHarmonics; }
            set
            {
                // Sent as GetHarmonicsOnly in database-copy imports.
                _isImportOnlyHarmonics = value;
                NotifyOfPropertyChange(() => IsImportOnlyHarmonics);
            }
        }
        /// <summary>
        /// Gets or sets value of StartDate.
        /// </summary>
        /// <value>The value of StartDate.</value>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // Local time. ImportFromFile converts it with ToUniversalTime, but only when
                // IsTargetedImport is on.
                _startDate = value;
                NotifyOfPropertyChange(() => StartDate);
            }
        }
        /// <summary>
        /// Gets or sets value of EndDate.
        /// </summary>
        /// <value>The value of EndDate.</value>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                // Local time. It is converted to UTC and sent as the upper bound only for a
                // targeted database-copy import.
                _endDate = value;
                NotifyOfPropertyChange(() => EndDate);
            }
        }

        /// <summary>
        /// Gets or sets value of _harmonicMasks.
        /// </summary>
        /// <value>The value of _harmonicMasks.</value>
        public BindableCollection<MeterPointSelectedHarmonicsViewModel> HarmonicMasks
        {
            get { return _harmonicMasks; }
            set
            {
                // LookupMeter and PopulateHarmonics work on whatever collection this property
                // holds at the time of the call.
                _harmonicMasks = value;
                NotifyOfPropertyChange(() => HarmonicMasks);
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Browse // () => 
        /// </summary>
        public void Browse()
        {
            try
            {
                // The dialog does not list .jaltenia specifically, but .jaltenia.bin.gz files
                // match *.bin.gz.
                var fileOpen = new OpenFileDialog
                {
                    Filter = "Exported Files (.exp.gz;.bin.gz;.exp;.bin;.fexp)|*.exp.gz;*.bin.gz;*.exp;*.bin;*.fexp",
                    FilterIndex = 1
                };

                // ShowDialog returns a nullable bool. Null or false, as on cancel, leaves the
                // current file name unchanged.
                if (fileOpen.ShowDialog().GetValueOrDefault())
                {
                    // Assigning through the property sets the mode, the format flags and the
                    // harmonic list from the chosen name.
                    DataFileName = fileOpen.FileName;
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog are shown to the user instead of being propagated.
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Import // () => 
        /// </summary>
        public void Import()
        {
            // File and database-copy modes both go through ImportFromFile, which does its own busy
            // handling and its own checks.
            if (IsFromFile || IsFromDbCopy)
            {
                ImportFromFile();
                return;
            }

            // The watch is removed in ImportCompleted, which every host request is routed to.
            BusyWatcher.AddWatch(false, 20000);
            BusyMessage = ApplicationStrings.Meter_ImportData_BusyMessage;

            // The lambda reads HostName and the two format fields when the request runs. The
            // result goes to ImportCompleted.
            var service = new WebServiceResult(
                s => s.ImportFromDBLink(HostName, _useNrbf, _useJalteNiaFormat),
                ImportCompleted);

            service.BeginExecute(null, null);
        }
        /// <summary>
        /// ImportMeterPoints // () => 
        /// </summary>
        public void ImportMeterPoints()
        {
            // An empty serial number falls through to the not-found alert at the end of the
            // method.
            var serialNumber = GetSerialNumber();
            if (!string.IsNullOrEmpty(serialNumber))
            {
                var meter = _meterPointRegistry.FindMeterBySerialNumber(serialNumber);

                if (meter != null)
                {
                    // The scan covers the folder that contains the chosen file, not just the file.
                    var fileInfo = new FileInfo(DataFileName);
                    string pathtoScan = fileInfo.DirectoryName;

                    BusyWatcher.AddWatch(false, 20000);
                    BusyMessage = string.Format(ApplicationStrings.Meter_ImportData_ImportMeterPointsBusy_Message, serialNumber);

                    var service = new WebServiceResult(
                        s => s.ImportMeterPoints(Guid.NewGuid().ToString(), meter, pathtoScan),
                        r =>
                            {
                                // This request uses its own callback so the success message can
                                // name the serial number. The watch is removed before the result
                                // is checked, so the busy state ends on failure as well.
                                BusyWatcher.RemoveWatch();
                                if (ErrorHelper.EnsureExecuteOK(r))
                                {
                                    TelerikWindowManager.Alert(ApplicationStrings.Information, string.Format(ApplicationStrings.Meter_ImportData_ImportMeterPointsSuccess_Message, serialNumber), ApplicationStrings.OkButton);
                                }
                            });

                    service.BeginExecute(null, null);
                    return;
                }

                // Reached when a serial number was parsed but the registry has no meter for it.
                TelerikWindowManager.Alert(ApplicationStrings.Error, string.Format(ApplicationStrings.Meter_ImportData_Import_InstrumentNotRegistered_Message, serialNumber), ApplicationStrings.OkButton);
                return;
            }

            TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.Meter_ImportData_Import_SerialNumberNotFound_Message, ApplicationStrings.OkButton);
        }

        /// <summary>
        /// PopulateHarmonics // (meter) => 
        /// </summary>
        /// <param name="meter">meter</param>
        private void PopulateHarmonics(Meter meter)
        {
            // A null meter or a meter with no points leaves the list empty.
            if (meter != null)
            {
                var mps = _meterPointRegistry.FindMeterPointsForMeter(meter);
                if (mps != null && mps.Any())
                {
                    // Clears before adding, so the list holds exactly this meter's points even
                    // when called without LookupMeter's own clear.
                    HarmonicMasks.Clear();
                    foreach (var mp in mps)
                    {
                        var mpShm = new MeterPointSelectedHarmonicsViewModel();
                        mpShm.MeterPoint = mp;
                        HarmonicMasks.Add(mpShm);
                    }
                }
                else
                {
                    HarmonicMasks.Clear();
                }
            }
            else
            {
                HarmonicMasks.Clear();
            }
        }

        /// <summary>
        /// Gets or sets value of CustomDBExportFormat.
        /// </summary>
        /// <value>The value of CustomDBExportFormat.</value>
        public bool CustomDBExportFormat
        {
            get { return _customDBExportFormat; }
            set
            {
                _customDBExportFormat = value;
                NotifyOfPropertyChange(() => CustomDBExportFormat);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// ImportFromFile // () => 
        /// </summary>
        private void ImportFromFile()
        {
            // Dispatches on the extension in order: binary transfer files first, then exported
            // files and database copies. A name matching neither, with IsFromDbCopy false, does
            // nothing.
            if (DataFileName.EndsWith(".bin.gz") ||
                DataFileName.EndsWith(".bin"))
            {
                // The watch is removed in ImportCompleted.
                BusyWatcher.AddWatch(false, 20000);
                BusyMessage = ApplicationStrings.Meter_ImportData_BusyMessage;

                // A name that ends in .bin.gz and contains .jaltenia anywhere also selects this
                // format. Any other .bin or .bin.gz file is imported as NRBF, whatever the format
                // toggles were set to.
                if (DataFileName.EndsWith(".jaltenia.bin.gz") ||
                    (DataFileName.EndsWith(".bin.gz") &&
                     DataFileName.Contains(".jaltenia")))
                {
                    _useNrbf = false;
                    _useJalteNiaFormat = true;
                }
                else
                {
                    _useNrbf = true;
                    _useJalteNiaFormat = false;
                }

                // No serial number or registered meter is needed on this path; the file name is
                // sent as it stands.
                var service = new WebServiceResult(
                    a => a.ImportMeterPointDataFromDbTransfer(DataFileName, Guid.NewGuid().ToString(), _useNrbf, _useJalteNiaFormat),
                    ImportCompleted);

                service.BeginExecute(null, null);
                return;
            }

            // A .fexp file reaches this branch through IsFromDbCopy, since its extension matches
            // neither test.
            if (DataFileName.EndsWith(".exp.gz") ||
                DataFileName.EndsWith(".exp") ||
                IsFromDbCopy)
            {
                var serialNumber = GetSerialNumber();
                Meter meter = null;

                if (!string.IsNullOrEmpty(serialNumber))
                {
                    meter = _meterPointRegistry.FindMeterBySerialNumber(serialNumber);

                    if (meter != null)
                    {
                        DateTime? dateFrom = null;
                        DateTime? dateTo = null;

                        // Stays null for .exp and .exp.gz files, so those imports send no settings
                        // and no dates.
                        DataDownloadSettings importSettings = null;
                        var pathToScan = string.Empty;

                        if (IsFromDbCopy)
                        {
                            if (IsAllDataTypesSelected)
                            {
                                // The all-types flag is passed to the constructor, and the
                                // individual type flags are not touched.
                                importSettings = new DataDownloadSettings(true);
                            }
                            else
                            {
                                importSettings = new DataDownloadSettings(false);
                                // Events also drive the block download here and the hyperwave
                                // download below.
                                importSettings.GetPQEvents = importSettings.GetBlocks = IsEventsSelected;
                                importSettings.GetTrends = IsTrendsSelected;
                                // For example, with trends on and IsImportOnlyRMS on, GetTrends is
                                // true and GetFreqBands is false, and DisableHarmonics becomes
                                // true below.
                                importSettings.GetFreqBands = IsTrendsSelected && !IsImportOnlyRMS;
                                importSettings.GetSysLogEvents = IsLogsSelected;
                                importSettings.GetSynchroPhasors = IsSynchroPhasorsSelected;
                                importSettings.GetOscillationPhasors = IsOscillationPhasorsSelected;
                                importSettings.GetContWaves = IsContWavesSelected;
                                importSettings.GetHyperWaves = IsEventsSelected;
                                importSettings.GetFrequencies = IsFrequencySelected;
                                importSettings.GetBilling = IsBillingSelected;
                            }

                            // These options apply in both branches above, including all-types.
                            importSettings.DisableHFTrends = IsImportTenMinuteTrendsOnly;
                            importSettings.DisableHarmonics = IsImportOnlyRMS;
                            importSettings.GetHarmonicsOnly = IsImportOnlyHarmonics;
                            importSettings.IsBruteForceDownload = false;

                            // Without a targeted import, both dates stay null.
                            if (IsTargetedImport)
                            {
                                dateFrom = StartDate.ToUniversalTime();
                                dateTo = EndDate.ToUniversalTime();
                            }

                            // A database copy is scanned by the directory that holds the .fexp
                            // file.
                            var fileInfo = new FileInfo(DataFileName);
                            pathToScan = fileInfo.DirectoryName;
                        }
                        else
                        {
                            // Exported files are sent by their full path.
                            pathToScan = DataFileName;
                        }

                        var service = new WebServiceResult(
                            a =>
                            a.ImportMeterData(Guid.NewGuid().ToString(), meter, pathToScan, importSettings, dateFrom, dateTo),
                            ImportCompleted);

                        service.BeginExecute(null, null);
                        return;
                    }

                    // Reached when the path yields a serial number that no registered meter has.
                    TelerikWindowManager.Alert(ApplicationStrings.Error, string.Format(ApplicationStrings.Meter_ImportData_Import_InstrumentNotRegistered_Message, serialNumber), ApplicationStrings.OkButton);
                    return;
                }

                TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.Meter_ImportData_Import_SerialNumberNotFound_Message, ApplicationStrings.OkButton);
            }
        }

        /// <summary>
        /// GetSerialNumber // () => 
        /// </summary>
        /// <returns></returns>
        private string GetSerialNumber()
        {
            var serialNumber = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(DataFileName))
                {
                    if (IsFromDbCopy)
                    {
                        // A database-copy path takes the third segment from the end, with only
                        // backslash as a separator. For example, "D:\exports\ABC\run1\data.fexp"
                        // splits into five parts, and index 2 gives "ABC".
                        string[] folderStructure = DataFileName.Split(new char[] { '\\' });
                        serialNumber = folderStructure[folderStructure.Length - 3];
                    }
                    else
                    {
                        // An exported file takes the first 12 characters of its file name. Fewer
                        // than 12 characters, or fewer than three path segments above, throw an
                        // exception, which the catch below swallows.
                        serialNumber = Path.GetFileName(DataFileName).Substring(0, 12);
                    }
                }
            }
            catch
            { }

            // An empty result means either no file name was set or parsing failed. Callers report
            // it as a serial number that was not found.
            return serialNumber;
        }

        /// <summary>
        /// ImportCompleted // (e) => 
        /// </summary>
        /// <param name="e">The event data.</param>
        private void ImportCompleted(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Removes the watch for every import that used this callback, on success or failure.
            BusyWatcher.RemoveWatch();

            // The message is picked by IsFromFile alone, not by IsFromDbCopy.
            if (ErrorHelper.EnsureExecuteOK(e))
            {
                // import requested task has been received import has not yet begun
                TelerikWindowManager.Alert(ApplicationStrings.Information, IsFromFile ? ApplicationStrings.Meter_ImportData_File_SuccessMessage : ApplicationStrings.Meter_ImportData_Host_SuccessMessage, ApplicationStrings.OkButton);
            }
        }

        #endregion

        /// <summary>
        /// Because the instance is shared, each activation re-reads the registry for the current
        /// DataFileName. Mode, selections and dates from earlier visits stay as they were.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            LookupMeter();
        }
    }
}
