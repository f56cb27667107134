#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Services;
using System.ComponentModel.DataAnnotations;

#endregion

#if !HOSTED
namespace Osprey.Light.Client.Features.Preferences
{
    [Export("Preferences.Detail", typeof (PreferencesConfigViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PreferencesConfigViewModel : DataErrorInfo
    {
        #region Private Members

        private OspreyCulture _selectedCulture = new OspreyCulture();
        private bool _hideFleetPassword;
        private bool _ldapAuthentication;
        private bool _elvolioExportEnabled;
        private bool _elvolioExportSecondary;
        private string _elvolioExportPath;
        private string _bruteForceDownloadFolder;
        private Int32? _elvolioExportMinutes;
        private Int32? _elvolioExportEventDelayMinutes;
        private bool _saveDOCXReportGraphsAsImages;
        private OspreyConfig _config;
        private bool _autoRetrieveData;
        private bool? _syncLegacyInstrumentClockOnDownload;
        private int _graphDataWindow;
        private string _busyMessage;
        private int _requestingInterval;
        private int _legacyTimeSyncMargin;
        private bool _legacyTimeSyncMarginChanged;
        private int _billingPeriodMinutes;
        private int _graphDataLimit;
        private bool _graphDataLimitChanged;
        private bool _isInit = false;
        private bool _autoRetrieveDataChanged;
        private bool _saveDOCXReportGraphsAsImagesChanged;
        private bool _syncLegacyInstrumentClockOnDownloadChanged;
        private bool _graphDataWindowChanged;
        private bool _bruteForceDownloadFolderChanged;
        private bool _elvolioExportEventDelayMinutesChanged;
        private bool _elvolioExportMinutesChanged;
        private bool _elvolioExportPathChanged;
        private bool _elvolioExportSecondaryChanged;
        private bool _configChanged;
        private bool _requestingIntervalChanged;
        private bool _isCSVDelimiter;
        private bool _isCSVDelimiterChanged;
        private bool _billingPeriodMinutesChanged;
        private bool _ldapAuthenticationChanged;

        private readonly OspreyAuthenticationService _authenticationService;
        private bool _isAdminUser;

        private BindableCollection<LogLevelEnum> _logLevels;
        private LogLevelEnum _selectedLogLevel;
        private bool _logLevelChanged;
        #endregion

        #region Constructors & Destructors

        [ImportingConstructor]
        public PreferencesConfigViewModel(IBusyWatcher busy, OspreyAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;
            Busy = busy;
            Cultures = new List<OspreyCulture>();
            base.DisplayName = "Application Preferences";

            _logLevels = new BindableCollection<LogLevelEnum>();
            var v = Enum.GetValues(typeof(LogLevelEnum));
            _logLevels.AddRange(v.Cast<LogLevelEnum>().Where(x => x != LogLevelEnum.Perf));
        }

        #endregion

        #region Logic

        public void Apply()
        {
            this.Run(ApplyRunner());
        }

        public void Cancel()
        {
            this.Run(InitRunner());
        }

        private IEnumerable<IResult> ApplyRunner()
        {
            BusyMessage = ApplicationStrings.PreferencesConfig_Saving;
            Busy.AddWatch(false, 20000);

            if (_configChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                        s => s.UpdateConfigAsync(Config),
                        e => e.EnsureExecuteOK());
            }

            if (_graphDataWindowChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>
                    (
                        s => s.SetGraphDataWindowAsync(GraphDataWindow),
                        e => e.EnsureExecuteOK()
                    );
            }

            if (_bruteForceDownloadFolderChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                        s => s.SetEnvironmentVariableAsync("ElveTec.BruteForceDownloadFolder", BruteForceDownloadFolder),
                        e => e.EnsureExecuteOK());
            }

            if (_elvolioExportSecondaryChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                        s => s.SetElvolioExportSecondaryAsync(ElvolioExportSecondary),
                        e => e.EnsureExecuteOK());
            }

            if (_elvolioExportPathChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                        s => s.SetElvolioExportPathAsync(ElvolioExportPath),
                        e => e.EnsureExecuteOK());
            }

            if (_elvolioExportMinutesChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                        s => s.SetElvolioExportMinutesAsync(ElvolioExportMinutes),
                        e => e.EnsureExecuteOK());
            }

            if (_elvolioExportEventDelayMinutesChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                        s => s.SetElvolioExportEventDelayMinutesAsync(ElvolioExportEventDelayMinutes),
                        e => e.EnsureExecuteOK());
            }

            if (_syncLegacyInstrumentClockOnDownloadChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                        s => s.SetSyncLegacyInstrumentClockOnDownloadAsync(SyncLegacyInstrumentClockOnDownload),
                        e => e.EnsureExecuteOK());
            }

            if (_saveDOCXReportGraphsAsImagesChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                        s => s.SetSaveDOCXReportGraphsAsImagesAsync(SaveDOCXReportGraphsAsImages),
                        e => e.EnsureExecuteOK());
            }

            if (_autoRetrieveDataChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                        s => s.SetAutoRetrieveDataAsync(AutoRetrieveData),
                        e => e.EnsureExecuteOK());
            }

            if (_requestingIntervalChanged)
            {
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.AutoRetrievalPeriod",
                    RequestingInverval, e => e.EnsureExecuteOK());
            }

            if (_legacyTimeSyncMarginChanged)
            {
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.SyncLegacyInstrumentClockOnDownloadLag",
                    LegacyTimeSyncMargin, e => e.EnsureExecuteOK());
            }

            if (_isCSVDelimiterChanged)
            {
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.CsvSeparator",
                    IsCSVDelimiter ? "," : "\t", e => e.EnsureExecuteOK());
            }

            if (_billingPeriodMinutesChanged)
            {
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.BillingIntervalMinutes",
                    BillingPeriodMinutes, e => e.EnsureExecuteOK());
            }

            // The main window is closed after a logout only once every later setting has been sent.
            var loggedOut = false;
            if(_ldapAuthenticationChanged)
            {
                var isOk = true;
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.LDAPAuthenticationEnabled",
                    LDAPAuthentication, e =>
                    {
                        isOk = e.EnsureExecuteOK();
                    });
                if(isOk)
                {
                    yield return
                        new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                            s => s.LogoutOspreyAndMeterUsersAsync(),
                            e =>
                            {
                                loggedOut = e.EnsureExecuteOK();
                            });
                }

            }

            if (_graphDataLimitChanged)
            {
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.GraphDataLimited",
                    GraphDataLimit, e => e.EnsureExecuteOK());
            }

            if (_logLevelChanged)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, AsyncCompletedEventArgs>(
                        s => s.SetCurrentLogLevelAsync(_selectedLogLevel),
                        e => e.EnsureExecuteOK());
            }

            Busy.RemoveWatch();
            CancelAllChanges();

            if (loggedOut)
            {
                Application.Current.MainWindow.Close();
            }
        }

        private void CancelAllChanges()
        {
            _autoRetrieveDataChanged = false;
            _saveDOCXReportGraphsAsImagesChanged = false;
            _syncLegacyInstrumentClockOnDownloadChanged = false;
            _elvolioExportEventDelayMinutesChanged = false;
            _elvolioExportMinutesChanged = false;
            _requestingIntervalChanged = false;
            _graphDataWindowChanged = false;
            _graphDataLimitChanged = false;
            _legacyTimeSyncMarginChanged = false;
            _elvolioExportPathChanged = false;
            _elvolioExportSecondaryChanged = false;
            _configChanged = false;
            _billingPeriodMinutesChanged = false;
            _isCSVDelimiterChanged = false;
            _ldapAuthenticationChanged = false;
            _logLevelChanged = false;
            _bruteForceDownloadFolderChanged = false;
            this.NotifyOfPropertyChange(() => CanApply);
        }

        private IEnumerable<IResult> InitRunner()
        {
            _isInit = true;
            CancelAllChanges();
            BusyMessage = ApplicationStrings.PreferencesConfig_Initialising;
            Busy.AddWatch(false, 20000);
            var isOK = false;

            yield return
                new WebServiceResult<OspreyConfigServiceClient, ListCulturesCompletedEventArgs>(
                    s => s.ListCulturesAsync(),
                    e =>
                    {
                        isOK = e.EnsureExecuteOK();
                        if (isOK)
                        {
                            Cultures = e.Result;
                            this.NotifyOfPropertyChange(() => Cultures);
                            this.NotifyOfPropertyChange(() => SelectedCulture);
                        }
                    });

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, ListConfigCompletedEventArgs>(
                        s => s.ListConfigAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                Config = e.Result;
                                Config.PropertyChanged += Config_PropertyChanged;
                                SelectedCulture = e.Result != null
                                    ? Cultures.FirstOrDefault(c => c.Id == e.Result.CultureId)
                                    : null;
                            }
                        });
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetAutoRetrieveDataCompletedEventArgs>(
                        s => s.GetAutoRetrieveDataAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                AutoRetrieveData = e.Result;
                            }
                        });
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetSyncLegacyInstrumentClockOnDownloadCompletedEventArgs>(
                        s => s.GetSyncLegacyInstrumentClockOnDownloadAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                SyncLegacyInstrumentClockOnDownload = e.Result;
                            }
                        });
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetSaveDOCXReportGraphsAsImagesCompletedEventArgs>(
                        s => s.GetSaveDOCXReportGraphsAsImagesAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                SaveDOCXReportGraphsAsImages = e.Result;
                            }
                        });
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetElvolioExportEnabledCompletedEventArgs>(
                        s => s.GetElvolioExportEnabledAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                ElvolioExportEnabled = e.Result;
                            }
                        });
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetElvolioExportSecondaryCompletedEventArgs>(
                        s => s.GetElvolioExportSecondaryAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                ElvolioExportSecondary = e.Result;
                            }
                        });
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetElvolioExportPathCompletedEventArgs>(
                        s => s.GetElvolioExportPathAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                ElvolioExportPath = e.Result;
                            }
                        });
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetEnvironmentVariableCompletedEventArgs>(
                        s => s.GetEnvironmentVariableAsync("ElveTec.BruteForceDownloadFolder", null),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                BruteForceDownloadFolder = (string)e.Result;
                            }
                        });
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetElvolioExportMinutesCompletedEventArgs>(
                        s => s.GetElvolioExportMinutesAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                ElvolioExportMinutes = e.Result;
                            }
                        });
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetElvolioExportEventDelayMinutesCompletedEventArgs>(
                        s => s.GetElvolioExportEventDelayMinutesAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                ElvolioExportEventDelayMinutes = e.Result;
                            }
                        });
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetGraphDataWindowCompletedEventArgs>(
                        s => s.GetGraphDataWindowAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                GraphDataWindow = e.Result;
                            }
                        });
            }

            if (isOK)
            {
                yield return SilverLightConfig.GetEnvironmentVariable("Osprey.AutoRetrievalPeriod", 600, e => RequestingInverval = e, e => isOK = e.EnsureExecuteOK());
            }

            if (isOK)
            {
                yield return SilverLightConfig.GetEnvironmentVariable("Osprey.SyncLegacyInstrumentClockOnDownloadLag",
                    60, e => LegacyTimeSyncMargin = e, e => isOK = e.EnsureExecuteOK());
            }

            if (isOK)
            {
                yield return SilverLightConfig.GetEnvironmentVariable("Osprey.CsvSeparator",
                    ",", e => IsCSVDelimiter = (e == ","), e => isOK = e.EnsureExecuteOK());
            }

            if (isOK)
            {
                yield return SilverLightConfig.GetEnvironmentVariable("Osprey.BillingIntervalMinutes",
                    5, e => BillingPeriodMinutes = e, e => isOK = e.EnsureExecuteOK());
            }

            if (isOK)
            {
                yield return SilverLightConfig.GetEnvironmentVariable("Osprey.LDAPAuthenticationEnabled",
                    false, e => LDAPAuthentication = e, e => e.EnsureExecuteOK());
            }

            if (isOK && LDAPAuthentication && !string.IsNullOrEmpty(_authenticationService.DomainUserName) && !string.IsNullOrEmpty(_authenticationService.DomainPassword) && !string.IsNullOrEmpty(_authenticationService.Domain))
            {
                var user = new UserAuthentication()
                               {
                                   DomainUserName = _authenticationService.DomainUserName,
                                   DomainPassword = _authenticationService.DomainPassword,
                                   Domain = _authenticationService.Domain
                               };
                yield return
                 new WebServiceResult<OspreyConfigServiceClient, IsOspreyUserAdministratorCompletedEventArgs>(
                     s => s.IsOspreyUserAdministratorAsync(user),
                     e =>
                     {
                         isOK = e.EnsureExecuteOK();
                         if (isOK)
                         {
                             IsAdminUser = e.Result;
                         }
                     });
            }
            else
            {
                IsAdminUser = true;
            }

            if (isOK)
            {
                yield return SilverLightConfig.GetEnvironmentVariable("Osprey.GraphDataLimited", 100000, e => GraphDataLimit = e, e => isOK = e.EnsureExecuteOK());
            }

            if (isOK)
            {
                yield return
                    new WebServiceResult<OspreyConfigServiceClient, GetCurrentLogLevelCompletedEventArgs>(
                        s => s.GetCurrentLogLevelAsync(),
                        e =>
                        {
                            isOK = e.EnsureExecuteOK();
                            if (isOK)
                            {
                                SelectedLogLevel = e.Result;
                            }
                        });
            }

            Busy.RemoveWatch();
            _isInit = false;
        }

        void Config_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            _configChanged = true;
            this.NotifyOfPropertyChange(() => CanApply);
        }

        #endregion

        #region Public Properties

        public BindableCollection<LogLevelEnum> LogLevels
        {
            get { return _logLevels; }
            set
            {
                _logLevels = value;
                this.NotifyOfPropertyChange(() => LogLevels);
            }
        }

        public LogLevelEnum SelectedLogLevel
        {
            get { return _selectedLogLevel; }
            set
            {
                if (value != _selectedLogLevel)
                {
                    if (!_isInit)
                    {
                        _logLevelChanged = true;
                    }
                    _selectedLogLevel = value;
                    this.NotifyOfPropertyChange(() => SelectedLogLevel);
                    this.NotifyOfPropertyChange(() => CanApply);
                }
            }
        }

        public OspreyConfig Config
        {
            get { return _config; }
            set
            {
                _config = value;
                this.NotifyOfPropertyChange(() => Config);
            }
        }



        [CustomValidation(typeof(PreferencesConfigViewModel), "ValidateRequestingInverval")]
        public Int32 RequestingInverval
        {
            get { return _requestingInterval; }
            set
            {
                if (!_isInit)
                {
                    _requestingIntervalChanged = true;
                }

                if (this.Validate(value, () => RequestingInverval))
                {
                    if (_requestingInterval != value)
                    {
                        _requestingInterval = value;
                        this.NotifyOfPropertyChange(() => RequestingInverval);
                    }
                }
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public Int32 LegacyTimeSyncMargin
        {
            get { return _legacyTimeSyncMargin; }
            set
            {
                if (!_isInit)
                {
                    _legacyTimeSyncMarginChanged = true;
                }

                if (this.Validate(value, () => LegacyTimeSyncMargin))
                {
                    if (_legacyTimeSyncMargin != value)
                    {
                        _legacyTimeSyncMargin = value;
                        this.NotifyOfPropertyChange(() => LegacyTimeSyncMargin);
                    }
                }
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public string BruteForceDownloadFolder
        {
            get { return _bruteForceDownloadFolder; }
            set
            {
                if (!_isInit)
                {
                    _bruteForceDownloadFolderChanged = true;
                }
                _bruteForceDownloadFolder = value;
                this.NotifyOfPropertyChange(() => BruteForceDownloadFolder);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public Boolean ElvolioExportEnabled
        {
            get { return _elvolioExportEnabled; }
            set
            {
                if (value != _elvolioExportEnabled)
                {
                    _elvolioExportEnabled = value;
                    this.NotifyOfPropertyChange(() => ElvolioExportEnabled);
                }
            }
        }

        public Boolean ElvolioExportSecondary
        {
            get { return _elvolioExportSecondary; }
            set
            {
                if (!_isInit)
                {
                    _elvolioExportSecondaryChanged = true;
                }
                _elvolioExportSecondary = value;
                this.NotifyOfPropertyChange(() => ElvolioExportSecondary);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public string ElvolioExportPath
        {
            get { return _elvolioExportPath; }
            set
            {
                if (!_isInit)
                {
                    _elvolioExportPathChanged = true;
                }
                _elvolioExportPath = value;
                this.NotifyOfPropertyChange(() => ElvolioExportPath);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public Int32 ElvolioExportMinutes
        {
            get { return _elvolioExportMinutes ?? 0; }
            set
            {
                if (!_isInit)
                {
                    _elvolioExportMinutesChanged = true;
                }
                _elvolioExportMinutes = value;
                this.NotifyOfPropertyChange(() => ElvolioExportMinutes);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public Int32 ElvolioExportEventDelayMinutes
        {
            get { return _elvolioExportEventDelayMinutes ?? 0; }
            set
            {
                if (!_isInit)
                {
                    _elvolioExportEventDelayMinutesChanged = true;
                }
                _elvolioExportEventDelayMinutes = value;
                this.NotifyOfPropertyChange(() => ElvolioExportEventDelayMinutes);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public Int32 GraphDataWindow
        {
            get { return _graphDataWindow; }
            set
            {
                if (!_isInit)
                {
                    _graphDataWindowChanged = true;
                }
                _graphDataWindow = value;
                this.NotifyOfPropertyChange(() => GraphDataWindow);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public IList<OspreyCulture> Cultures { get; private set; }

        public OspreyCulture SelectedCulture
        {
            get { return _selectedCulture; }
            set
            {
                _selectedCulture = value;
                if (_selectedCulture != null)
                {
                    Config.CultureId = _selectedCulture.Id;
                }
                this.NotifyOfPropertyChange(() => SelectedCulture);
            }
        }

        public Boolean HideFleetPassword
        {
            get { return _hideFleetPassword; }
            set
            {
                _hideFleetPassword = value;
                this.NotifyOfPropertyChange(() => HideFleetPassword);
                this.NotifyOfPropertyChange(() => ShowFleetPassword);
            }
        }

        public Boolean LDAPAuthentication
        {
            get { return _ldapAuthentication; }
            set
            {
                if (!_isInit)
                {
                    if (value)
                    {
                        TelerikWindowManager.Confirm(
                            Assets.Resources.ApplicationStrings.Confirm, ApplicationStrings.PreferencesConfig_ConfirmLDAPAuth_Message,
                            () =>
                            {
                                _ldapAuthenticationChanged = true;
                                _ldapAuthentication = true; //order changed is important.
                                this.NotifyOfPropertyChange(() => LDAPAuthentication);
                                this.NotifyOfPropertyChange(() => CanApply);
                            }, () =>
                            {
                                _ldapAuthentication = false; //order changed is important.
                                this.NotifyOfPropertyChange(() => LDAPAuthentication);
                                this.NotifyOfPropertyChange(() => CanApply);
                            });
                    }
                    else
                    {
                        _ldapAuthenticationChanged = true;
                        _ldapAuthentication = false; //order changed is important.
                    }
                }
                else
                {
                    _ldapAuthentication = value;
                }

                this.NotifyOfPropertyChange(() => LDAPAuthentication);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public Boolean ShowFleetPassword
        {
            get { return !HideFleetPassword; }
        }

        public Boolean AutoRetrieveData
        {
            get { return _autoRetrieveData; }
            set
            {
                if (!_isInit)
                {
                    _autoRetrieveDataChanged = true;
                }

                _autoRetrieveData = value;
                this.NotifyOfPropertyChange(() => AutoRetrieveData);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public Int32 BillingPeriodMinutes
        {
            get { return _billingPeriodMinutes; }
            set
            {
                //is there a change in state, the set it.
                if (value != _billingPeriodMinutes)
                {
                    if (!_isInit)
                    {
                        _billingPeriodMinutesChanged = true;
                    }

                    _billingPeriodMinutes = value;
                    this.NotifyOfPropertyChange(() => BillingPeriodMinutes);
                    this.NotifyOfPropertyChange(() => IsBilling5Mins);
                    this.NotifyOfPropertyChange(() => IsBilling15Mins);
                    this.NotifyOfPropertyChange(() => IsBilling30Mins);
                    this.NotifyOfPropertyChange(() => IsBilling60Mins);
                    this.NotifyOfPropertyChange(() => CanApply);
                }
            }
        }

        public bool IsBilling5Mins
        {
            get { return _billingPeriodMinutes == 5; }
            set
            {
                //Only change value if it actually changes (no "unchecking" if it's already checked)
                if (_billingPeriodMinutes != 5)
                {
                    BillingPeriodMinutes = 5;
                }
            }
        }
        public bool IsBilling15Mins
        {
            get { return _billingPeriodMinutes == 15; }
            set
            {
                //Only change value if it actually changes (no "unchecking" if it's already checked)
                if (_billingPeriodMinutes != 15)
                {
                    BillingPeriodMinutes = 15;
                }
            }
        }
        public bool IsBilling30Mins
        {
            get { return _billingPeriodMinutes == 30; }
            set
            {
                //Only change value if it actually changes (no "unchecking" if it's already checked)
                if (_billingPeriodMinutes != 30)
                {
                    BillingPeriodMinutes = 30;
                }
            }
        }
        public bool IsBilling60Mins
        {
            get { return _billingPeriodMinutes == 60; }
            set
            {
                //Only change value if it actually changes (no "unchecking" if it's already checked)
                if (_billingPeriodMinutes != 60)
                {
                    BillingPeriodMinutes = 60;
                }
            }
        }

        public bool SyncLegacyInstrumentClockOnDownload
        {
            get { return _syncLegacyInstrumentClockOnDownload ?? false; }
            set
            {
                if (!_isInit)
                {
                    _syncLegacyInstrumentClockOnDownloadChanged = true;
                }

                _syncLegacyInstrumentClockOnDownload = value;
                this.NotifyOfPropertyChange(() => SyncLegacyInstrumentClockOnDownload);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public bool SaveDOCXReportGraphsAsImages
        {
            get { return _saveDOCXReportGraphsAsImages; }
            set
            {
                if (!_isInit)
                {
                    _saveDOCXReportGraphsAsImagesChanged = true;
                }

                _saveDOCXReportGraphsAsImages = value;
                this.NotifyOfPropertyChange(() => SaveDOCXReportGraphsAsImages);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public Boolean IsCSVDelimiter
        {
            get
            {
                return _isCSVDelimiter;
            }
            set
            {
                if (_isCSVDelimiter != value)
                {
                    _isCSVDelimiter = value;
                    if (!_isInit)
                    {
                        _isCSVDelimiterChanged = true;
                    }
                    this.NotifyOfPropertyChange(() => IsCSVDelimiter);
                    this.NotifyOfPropertyChange(() => CanApply);
                }
            }
        }

        public IBusyWatcher Busy { get; set; }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value; this.NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        public bool CanApply
        {
            get
            {
                return (_configChanged
                        || _graphDataWindowChanged
                        || _bruteForceDownloadFolderChanged
                        || _elvolioExportSecondaryChanged
                        || _elvolioExportPathChanged
                        || _elvolioExportMinutesChanged
                        || _elvolioExportEventDelayMinutesChanged
                        || _syncLegacyInstrumentClockOnDownloadChanged
                        || _saveDOCXReportGraphsAsImagesChanged
                        || _autoRetrieveDataChanged
                        || _requestingIntervalChanged
                        || _legacyTimeSyncMarginChanged
                        || _billingPeriodMinutesChanged
                        || _isCSVDelimiterChanged
                        || _ldapAuthenticationChanged
                        || _graphDataLimitChanged
                        || _logLevelChanged);
            }
        }

        public bool IsAdminUser
        {
            get { return _isAdminUser; }
            set
            {
                _isAdminUser = value;
                this.NotifyOfPropertyChange(() => IsAdminUser);
            }
        }
        #endregion

        [CustomValidation(typeof(PreferencesConfigViewModel), "ValidateGraphDataLimit")]
        public Int32 GraphDataLimit
        {
            get { return _graphDataLimit; }
            set
            {
                if (!_isInit)
                {
                    _graphDataLimitChanged = true;
                }

                if (this.Validate(value, () => GraphDataLimit))
                {
                    if (_graphDataLimit != value)
                    {
                        _graphDataLimit = value;
                    }
                }
                this.NotifyOfPropertyChange(() => GraphDataLimit);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        public static ValidationResult ValidateRequestingInverval(int value, ValidationContext context)
        {
            var instance = context.ObjectInstance as PreferencesConfigViewModel;

            return instance.ValidateRequestingInverval(value, context.MemberName);
        }

        public static ValidationResult ValidateGraphDataLimit(int value, ValidationContext context)
        {
            var instance = context.ObjectInstance as PreferencesConfigViewModel;

            return instance.ValidateGraphDataLimit(value, context.MemberName);
        }

        private ValidationResult ValidateRequestingInverval(int value, string propertyName)
        {
            return ValidateValueIsGreaterThan(value, 2, propertyName);
        }

        private ValidationResult ValidateGraphDataLimit(int value, string propertyName)
        {
            return ValidateValueIsGreaterThan(value, 10000, propertyName);
        }

        #region overriden methods
        #region Initialization
        protected override void OnInitialize()
        {
            base.OnInitialize();
            this.Run(InitRunner());
         }
        #endregion

        protected override void OnActivate()
        {
            base.OnActivate();
            HideFleetPassword = true;
        }
        #endregion
    }
}
#endif
