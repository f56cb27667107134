/*
 * Backs the application preferences screen. It loads the service configuration, service flags and
 * environment variables into bindable properties, tracks which of them the user edits, and writes
 * back only the edited ones. InitRunner and ApplyRunner are iterator coroutines that yield one
 * web-service or environment-variable request after another. InitRunner holds _isInit true so that
 * the setters it drives raise no change flags. CanApply combines the per-setting change flags with
 * three validation flags. Passwords are kept as SecureString, mirrored as plain text for display,
 * scored for strength by colour and stored encrypted in Config.
 */
using Caliburn.Micro;
using Microsoft.Win32;
using Newtonsoft.Json;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using DataErrorInfo = Osprey.Light.Client.Framework.UI.DataErrorInfo;
using Osprey.Light.Client.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Osprey.Light.Client.Features.Preferences
{
    /// <summary>
    /// MEF exports this under the contract name Preferences.Detail with a Shared policy, so one
    /// instance per container is reused. Loaded values and pending edits therefore stay on the
    /// object between activations until Cancel reloads them or Apply clears the flags.
    /// </summary>
    [Export("Preferences.Detail", typeof(PreferencesConfigViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PreferencesConfigViewModel : DataErrorInfo
    {
        private bool _hideFleetPassword;
        private bool _ldapAuthentication;
        private bool _elvolioExportEnabled;
        private bool _elvolioExportSecondary;
        private string _bruteForceDownloadFolder;
        private bool _saveDOCXReportGraphsAsImages;
        private OspreyConfig _config;
        private bool _autoRetrieveData;
        private bool? _syncLegacyInstrumentClockOnDownload;
        private int _graphDataWindow;
        private string _busyMessage;
        private int _requestingInterval;
        private int _legacyTimeSyncMargin;
        /// <summary>
        /// Each field ending in Changed is set by its property setter only when _isInit is false.
        /// CanApply and ApplyRunner read these flags, and CancelAllChanges clears all of them
        /// together.
        /// </summary>
        private bool _legacyTimeSyncMarginChanged;
        private int _billingPeriodMinutes;
        private int _graphDataLimit;
        private bool _graphDataLimitChanged;
        /// <summary>
        /// True while InitRunner is loading. Setters then store values without flagging a change,
        /// and LDAPAuthentication copies its value without asking for confirmation.
        /// </summary>
        private bool _isInit;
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
        private OspreyAuthenticationService _authenticationService;
        private bool _ldapAuthenticationChanged;
        private bool _logLevelChanged;
        private bool _useWritePassword;
        private BindableCollection<LogLevelEnum> _logLevels;
        private LogLevelEnum _selectedLogLevel;
        private string _elvolioExportPath = null;
        /// <summary>
        /// The two export minute fields are nullable, so their getters can report 0 before any
        /// value has been loaded or typed.
        /// </summary>
        private int? _elvolioExportMinutes = null;
        private int? _elvolioExportEventDelayMinutes = null;
        private OspreyCulture _selectedCulture = new OspreyCulture();
        private bool _isAdminUser = false;
        private OpenFileDialog _openFileDialog = null;
        /// <summary>
        /// The three invalid flags start true, so CanApply stays false until each matching setter
        /// has validated a value. If InitRunner stops before it reaches those settings, saving
        /// stays disabled.
        /// </summary>
        private bool invalidRequestingInverval = true;
        private bool invalidGraphDataLimit = true;
        private bool invalidLegacyTimeSyncMargin = true;
        private bool _isSystemAdminUser = false;

        /// <summary>
        /// MEF supplies the shared busy indicator and the authentication service. The
        /// authentication service is kept only for the admin-role lookup in InitRunner.
        /// </summary>
        [ImportingConstructor]
        public PreferencesConfigViewModel(IBusyWatcher busy, OspreyAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;

            Busy = busy;
            Cultures = new List<OspreyCulture>();

            DisplayName = "Application Preferences";
            _logLevels = new BindableCollection<LogLevelEnum>();

            var values = Enum.GetValues(typeof(LogLevelEnum));

            // Every LogLevelEnum value except Off is offered, so Off cannot be chosen from this
            // list.
            _logLevels.AddRange(values.Cast<LogLevelEnum>().Where(x => x != LogLevelEnum.Off));
        }

        public BindableCollection<LogLevelEnum> LogLevels
        {
            get { return _logLevels; }
            set
            {
                _logLevels = value;
                this.NotifyOfPropertyChange(() => LogLevels);
            }
        }

        /// <summary>
        /// Assigning the current level again does nothing. A real change outside loading sets the
        /// log-level flag, and ApplyRunner then sends the level with SetCurrentLogLevel.
        /// </summary>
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

        /// <summary>
        /// Stores the selected culture's Name under the key lang in the local client JSON file,
        /// then starts ApplyRunner for the service-side settings. The file is handled as a flat
        /// string-to-string dictionary, so any other keys already in it are written back unchanged
        /// and only lang is replaced.
        /// </summary>
        public void Apply()
        {
            try
            {
                // A missing file starts an empty dictionary. Content that is not a JSON object of
                // string values makes deserialization throw, and the catch below absorbs that.
                var configFile = File.Exists(Osprey.Common.DataContracts.Constants.LocalClientConfigPath)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Osprey.Common.DataContracts.Constants.LocalClientConfigPath))
                    : new Dictionary<string, string>();

                configFile["lang"] = _selectedCulture.Name;

                // CreateDirectory does nothing when the folder already exists; on first use it
                // creates the folder so that WriteAllText has somewhere to write.
                Directory.CreateDirectory(Osprey.Common.DataContracts.Constants.LocalClientConfigDir);
                File.WriteAllText(Osprey.Common.DataContracts.Constants.LocalClientConfigPath, JsonConvert.SerializeObject(configFile));
            }
            catch
            {

            }

            // Runs whether or not the local file step succeeded, because the catch above discards
            // any exception from it.
            ApplyRunner().Run();
        }

        /// <summary>
        /// Replaced by InitRunner after ListConfig. The culture, write-password and password
        /// setters write straight into this object, so it must be loaded before any of them is
        /// used.
        /// </summary>
        public OspreyConfig Config
        {
            get
            {
                return _config;
            }
            set
            {
                _config = value;
                this.NotifyOfPropertyChange(() => Config);
            }
        }

        /// <summary>
        /// Discards edits by rerunning InitRunner. InitRunner clears every change flag first and
        /// then reloads each value from the service and the environment variables.
        /// </summary>
        public void Cancel()
        {
            InitRunner().Run();
        }

        /// <summary>
        /// CustomValidation needs a public static method that takes the value and a
        /// ValidationContext. This one forwards to the private instance overload on the object
        /// being validated, so context.ObjectInstance must be a PreferencesConfigViewModel or the
        /// as-cast yields null and the call throws.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidateRequestingInverval(int value, ValidationContext context)
        {
            return (context.ObjectInstance as PreferencesConfigViewModel).ValidateRequestingInverval(value, context.MemberName);
        }

        /// <summary>
        /// Same forwarding pattern as above, used by the CustomValidation attribute on
        /// GraphDataLimit.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidateGraphDataLimit(int value, ValidationContext context)
        {
            return (context.ObjectInstance as PreferencesConfigViewModel).ValidateGraphDataLimit(value, context.MemberName);
        }

        /// <summary>
        /// Flags a change even when the same value is assigned again. The incoming value is
        /// validated before it is stored, and it is stored even when invalid, so the box keeps what
        /// the user typed while the invalid flag blocks CanApply.
        /// </summary>
        [CustomValidation(typeof(PreferencesConfigViewModel), "ValidateRequestingInverval")]
        public int RequestingInverval
        {
            get { return _requestingInterval; }
            set
            {
                if (!_isInit)
                {
                    _requestingIntervalChanged = true;
                }

                // Validate reports a valid value as true, so its negation feeds the invalid flag.
                // It runs before the equality check, so validity is refreshed on every assignment
                // and not only on a change.
                this.InValidRequestingInverval = !this.Validate(value, () => this.RequestingInverval);

                if (_requestingInterval != value)
                {
                    _requestingInterval = value;
                    this.NotifyOfPropertyChange(() => RequestingInverval);
                }

                // Notified even when the value is unchanged, because the change flag or the
                // invalid flag may have moved.
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        /// <summary>
        /// Bindable for the view and read by CanApply. Each of the three invalid flags is assigned
        /// only from its own property's setter.
        /// </summary>
        public bool InValidRequestingInverval
        {
            get { return invalidRequestingInverval; }
            set
            {
                invalidRequestingInverval = value;
                this.NotifyOfPropertyChange(() => InValidRequestingInverval);
            }
        }

        public bool InValidGraphDataLimit
        {
            get { return invalidGraphDataLimit; }
            set
            {
                invalidGraphDataLimit = value;
                this.NotifyOfPropertyChange(() => InValidGraphDataLimit);
            }
        }

        public bool InValidLegacyTimeSyncMargin
        {
            get { return invalidLegacyTimeSyncMargin; }
            set
            {
                invalidLegacyTimeSyncMargin = value;
                this.NotifyOfPropertyChange(() => InValidLegacyTimeSyncMargin);
            }
        }

        /// <summary>
        /// Follows the RequestingInverval pattern: a change flag outside loading, validity from
        /// Validate, then the store and a CanApply refresh. ApplyRunner saves it as
        /// Osprey.SyncLegacyInstrumentClockOnDownloadLag.
        /// </summary>
        public int LegacyTimeSyncMargin
        {
            get { return _legacyTimeSyncMargin; }
            set
            {
                if (!_isInit)
                {
                    _legacyTimeSyncMarginChanged = true;
                }

                this.InValidLegacyTimeSyncMargin = !this.Validate(value, () => this.LegacyTimeSyncMargin);

                if (_legacyTimeSyncMargin != value)
                {
                    _legacyTimeSyncMargin = value;
                    this.NotifyOfPropertyChange(() => LegacyTimeSyncMargin);
                }

                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        /// <summary>
        /// Every assignment outside loading flags a change and notifies, even when it matches the
        /// current text. ApplyRunner sends it through SetEnvironmentVariable under
        /// ElveTec.BruteForceDownloadFolder.
        /// </summary>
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

        /// <summary>
        /// Only repeated values are skipped. Unlike the neighbouring export settings, it neither
        /// checks _isInit nor refreshes CanApply, so changing it does not enable Apply.
        /// </summary>
        public bool ElvolioExportEnabled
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

        /// <summary>
        /// Like the other export settings, any assignment outside loading flags a change, even one
        /// that restores the loaded value. Toggling it and back therefore still leaves Apply
        /// enabled until a save or Cancel.
        /// </summary>
        public bool ElvolioExportSecondary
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


        /// <summary>
        /// Stored as given, null included. ApplyRunner sends it with SetElvolioExportPath when
        /// flagged.
        /// </summary>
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

        /// <summary>
        /// Returns 0 while the nullable field is unset. Any assignment replaces null with a real
        /// number, and outside loading it also flags the setting for SetElvolioExportMinutes.
        /// </summary>
        public int ElvolioExportMinutes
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

        /// <summary>
        /// Same unset-reads-0 rule as ElvolioExportMinutes. When flagged, the value is saved with
        /// SetElvolioExportEventDelayMinutes.
        /// </summary>
        public int ElvolioExportEventDelayMinutes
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

        /// <summary>
        /// ApplyRunner sends it with SetGraphDataWindow, and InitRunner loads it from
        /// GetGraphDataWindow.
        /// </summary>
        public int GraphDataWindow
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

        /// <summary>
        /// Starts empty and is replaced as a whole when ListCultures succeeds. Before that,
        /// InitRunner's culture lookup finds no match and the default OspreyCulture stays selected.
        /// </summary>
        public IList<OspreyCulture> Cultures { get; private set; }

        /// <summary>
        /// Does not consult _isInit. It flags Config as changed whenever the chosen culture's Id
        /// differs from Config.CultureId, and both branches copy the Id into Config so that
        /// UpdateConfig carries it. It needs Config loaded and a non-null value. During loading,
        /// InitRunner passes the culture whose Id already matches, so no flag is raised.
        /// </summary>
        public OspreyCulture SelectedCulture
        {
            get
            {
                return _selectedCulture;
            }
            set
            {
                _selectedCulture = value;
                if (_config.CultureId != value.Id)
                {
                    _configChanged = true;
                    this.NotifyOfPropertyChange(() => Config);
                    _config.CultureId = value.Id;
                    this.NotifyOfPropertyChange(() => CanApply);
                }
                else
                {
                    _config.CultureId = value.Id;
                }
                this.NotifyOfPropertyChange(() => SelectedCulture);
            }
        }

        /// <summary>
        /// Drives the show/hide pair for the fleet password. ShowFleetPassword is its negation, so
        /// both are notified together.
        /// </summary>
        public bool HideFleetPassword
        {
            get { return _hideFleetPassword; }
            set
            {
                _hideFleetPassword = value;
                this.NotifyOfPropertyChange(() => HideFleetPassword);
                this.NotifyOfPropertyChange(() => ShowFleetPassword);
            }
        }

        /// <summary>
        /// Negation of HideWritePassword, notified from that setter.
        /// </summary>
        public bool ShowWritePassword
        {
            get
            {
                return !HideWritePassword;
            }
        }

        private bool _hideWritePassword;
        /// <summary>
        /// OnActivate sets this back to true on every activation, whatever the user chose before.
        /// </summary>
        public bool HideWritePassword
        {
            get { return _hideWritePassword; }
            set
            {
                _hideWritePassword = value;
                this.NotifyOfPropertyChange(() => HideWritePassword);
                this.NotifyOfPropertyChange(() => ShowWritePassword);
            }
        }

        /// <summary>
        /// Outside loading, switching on goes through a confirmation dialog. The field becomes true
        /// and the flag is set only in the confirm callback, while the decline callback writes
        /// false without flagging. Switching off is flagged at once with no prompt. During loading
        /// the value is copied unchanged. The two notifications after the branch refresh the view
        /// with whatever the field holds when they run.
        /// </summary>
        public bool LDAPAuthentication
        {
            get { return _ldapAuthentication; }
            set
            {
                if (!_isInit)
                {
                    if (value)
                    {
                        TelerikWindowManager.Confirm(ApplicationStrings.Confirm, ApplicationStrings.PreferencesConfig_ConfirmLDAPAuth_Message,
                            () =>
                            {
                                _ldapAuthenticationChanged = true;
                                _ldapAuthentication = true;
                                this.NotifyOfPropertyChange(() => LDAPAuthentication);
                                this.NotifyOfPropertyChange(() => CanApply);
                            },
                            () =>
                            {
                                _ldapAuthentication = false;
                                this.NotifyOfPropertyChange(() => LDAPAuthentication);
                                this.NotifyOfPropertyChange(() => CanApply);
                            });
                    }
                    else
                    {
                        // No notification inside this branch, because the two calls after the if
                        // cover this path.
                        _ldapAuthenticationChanged = true;
                        _ldapAuthentication = false;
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



        public bool ShowFleetPassword
        {
            get
            {
                return !HideFleetPassword;
            }
        }

        /// <summary>
        /// Loaded from GetAutoRetrieveData and saved with SetAutoRetrieveData when flagged.
        /// </summary>
        public bool AutoRetrieveData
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

        /// <summary>
        /// Repeated values are skipped. A change notifies all four IsBilling properties, so only
        /// the matching option reads true. For example, moving from 5 to 15 makes IsBilling5Mins
        /// false and IsBilling15Mins true. A loaded value outside 5, 15, 30 and 60 leaves all four
        /// false.
        /// </summary>
        public int BillingPeriodMinutes
        {
            get { return _billingPeriodMinutes; }
            set
            {
                if (value != _billingPeriodMinutes)
                {
                    if (!_isInit) { _billingPeriodMinutesChanged = true; }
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

        /// <summary>
        /// The incoming bool is not read. Any assignment selects 5 minutes unless 5 is already
        /// selected, and the change goes through BillingPeriodMinutes for flagging and
        /// notification.
        /// </summary>
        public bool IsBilling5Mins
        {
            get { return _billingPeriodMinutes == 5; }
            set
            {
                if (_billingPeriodMinutes != 5)
                {
                    BillingPeriodMinutes = 5;
                }
            }
        }

        /// <summary>
        /// Same pattern as IsBilling5Mins, selecting 15 minutes.
        /// </summary>
        public bool IsBilling15Mins
        {
            get { return _billingPeriodMinutes == 15; }
            set
            {
                if (_billingPeriodMinutes != 15)
                {
                    BillingPeriodMinutes = 15;
                }
            }
        }

        /// <summary>
        /// Same pattern, selecting 30 minutes.
        /// </summary>
        public bool IsBilling30Mins
        {
            get { return _billingPeriodMinutes == 30; }
            set
            {
                if (_billingPeriodMinutes != 30)
                {
                    BillingPeriodMinutes = 30;
                }
            }
        }

        /// <summary>
        /// Same pattern, selecting 60 minutes.
        /// </summary>
        public bool IsBilling60Mins
        {
            get { return _billingPeriodMinutes == 60; }
            set
            {
                if (_billingPeriodMinutes != 60)
                {
                    BillingPeriodMinutes = 60;
                }
            }
        }

        /// <summary>
        /// The backing field is a nullable bool, so the getter reads false until a value is loaded
        /// or set.
        /// </summary>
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


        /// <summary>
        /// True stands for comma. ApplyRunner writes a comma for true and a tab for false, and
        /// InitRunner maps only an exact comma to true. A stored separator such as ';' therefore
        /// loads as false, and it is saved back as a tab once this setting is flagged.
        /// </summary>
        public bool IsCSVDelimiter
        {
            get { return _isCSVDelimiter; }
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

        /// <summary>
        /// Shared busy indicator. Each runner adds one watch at its start and removes it after its
        /// last request.
        /// </summary>
        public IBusyWatcher Busy { get; set; }

        /// <summary>
        /// Set to the saving or initialising text just before the matching runner adds its busy
        /// watch.
        /// </summary>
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
        /// True when at least one change flag is set and none of the three invalid flags is. For
        /// example, if the user edits only the requesting interval to a value Validate rejects,
        /// _requestingIntervalChanged and InValidRequestingInverval are both true, so the result is
        /// false. By Caliburn.Micro's naming convention this property guards the Apply action.
        /// </summary>
        public bool CanApply
        {
            get
            {
                return ((_configChanged || _graphDataWindowChanged || _bruteForceDownloadFolderChanged || _elvolioExportSecondaryChanged
                || _elvolioExportPathChanged || _elvolioExportMinutesChanged || _elvolioExportEventDelayMinutesChanged
                || _syncLegacyInstrumentClockOnDownloadChanged || _saveDOCXReportGraphsAsImagesChanged || _autoRetrieveDataChanged
                || _requestingIntervalChanged || _legacyTimeSyncMarginChanged || _billingPeriodMinutesChanged || _isCSVDelimiterChanged
                || _ldapAuthenticationChanged || _graphDataLimitChanged || _logLevelChanged)
                && !InValidLegacyTimeSyncMargin && !InValidRequestingInverval && !InValidGraphDataLimit);
            }
        }

        /// <summary>
        /// Also notifies EitherSystemOrAdminUser and WritePassColor, because both depend on the
        /// role flags.
        /// </summary>
        public bool IsAdminUser
        {
            get { return _isAdminUser; }
            set
            {
                _isAdminUser = value;
                this.NotifyOfPropertyChange(() => IsAdminUser);
                this.NotifyOfPropertyChange(() => EitherSystemOrAdminUser);
                this.NotifyOfPropertyChange(() => WritePassColor);
            }
        }

        /// <summary>
        /// Set alongside IsAdminUser by InitRunner, from IsOspreyUserSystemAdministrator or as true
        /// when no role lookup is made.
        /// </summary>
        public bool IsSystemAdminUser
        {
            get { return _isSystemAdminUser; }
            set
            {
                _isSystemAdminUser = value;
                this.NotifyOfPropertyChange(() => IsSystemAdminUser);
                this.NotifyOfPropertyChange(() => EitherSystemOrAdminUser);
                this.NotifyOfPropertyChange(() => WritePassColor);
            }
        }

        /// <summary>
        /// Either role unlocks the strength colour for the write password; without one it stays
        /// white.
        /// </summary>
        public bool EitherSystemOrAdminUser
        {
            get { return _isSystemAdminUser || _isAdminUser; }
        }

        /// <summary>
        /// Unlike RequestingInverval, this setter notifies GraphDataLimit on every assignment, not
        /// only when the value changes. Validity is still computed before the value is stored.
        /// </summary>
        [CustomValidation(typeof(PreferencesConfigViewModel), "ValidateGraphDataLimit")]
        public int GraphDataLimit
        {
            get { return _graphDataLimit; }
            set
            {
                if (!_isInit)
                {
                    _graphDataLimitChanged = true;
                }

                this.InValidGraphDataLimit = !this.Validate(value, () => this.GraphDataLimit);

                if (_graphDataLimit != value)
                {
                    _graphDataLimit = value;
                }

                this.NotifyOfPropertyChange(() => GraphDataLimit);
                this.NotifyOfPropertyChange(() => CanApply);
            }
        }

        /// <summary>
        /// Copies straight into Config and marks Config changed on every assignment, without
        /// checking _isInit. InitRunner writes _useWritePassword directly so that loading does not
        /// do this. Config must already be loaded.
        /// </summary>
        public bool UseWritePassword
        {
            get { return _useWritePassword; }
            set
            {
                _useWritePassword = value;
                Config.UseWritePassword = _useWritePassword;
                this.NotifyOfPropertyChange(() => UseWritePassword);
                _configChanged = true;
            }
        }

        SecureString _updatedWritePassword;
        /// <summary>
        /// A null value is stored but otherwise ignored. For any other value, the text is unwrapped
        /// through NetworkCredential, scored for colour only for admin roles (white otherwise),
        /// encrypted into Config.EncryptedWritePassword, and Config is flagged as changed.
        /// </summary>
        public SecureString UpdatedWritePassword
        {
            get
            {
                return _updatedWritePassword;
            }
            set
            {
                _updatedWritePassword = value;

                if (_updatedWritePassword != null)
                {
                    _writePassColor = EitherSystemOrAdminUser ? GetPassBoxColor(new NetworkCredential("", _updatedWritePassword).Password) : Brushes.White;
                    Config.EncryptedWritePassword = StringEncryption.EncryptString(new NetworkCredential("", _updatedWritePassword).Password);
                    NotifyOfPropertyChange(() => UpdatedWritePassword);
                    NotifyOfPropertyChange(() => VisibleWritePassword);
                    NotifyOfPropertyChange(() => WritePassColor);
                    _configChanged = true;
                }
            }
        }

        SecureString _updatedFleetPassword;
        /// <summary>
        /// Same unwrap, encrypt and flag path as the write password, except that the strength
        /// colour is computed for every user.
        /// </summary>
        public SecureString UpdatedFleetPassword
        {
            get
            {
                return _updatedFleetPassword;
            }
            set
            {
                _updatedFleetPassword = value;

                if (_updatedFleetPassword != null)
                {
                    _fleetPassColor = GetPassBoxColor(new NetworkCredential("", _updatedFleetPassword).Password);
                    Config.EncryptedFleetPassword = StringEncryption.EncryptString(new NetworkCredential("", _updatedFleetPassword).Password);
                    NotifyOfPropertyChange(() => UpdatedFleetPassword);
                    NotifyOfPropertyChange(() => VisibleFleetPassword);
                    NotifyOfPropertyChange(() => FleetPassColor);
                    _configChanged = true;
                }
            }
        }

        /// <summary>
        /// Plain-text view of the same secret, for the shown-password box. The getter unwraps the
        /// SecureString. The setter rebuilds it from the typed string and runs the same
        /// encrypt-and-flag steps, notifying both forms so the password box and the text box stay
        /// in step.
        /// </summary>
        public string VisibleFleetPassword
        {
            get
            {
                return new NetworkCredential("", _updatedFleetPassword).Password;
            }
            set
            {
                _updatedFleetPassword = new NetworkCredential("", value).SecurePassword;

                if (_updatedFleetPassword != null)
                {
                    _fleetPassColor = GetPassBoxColor(new NetworkCredential("", _updatedFleetPassword).Password);
                    Config.EncryptedFleetPassword = StringEncryption.EncryptString(new NetworkCredential("", _updatedFleetPassword).Password);
                    NotifyOfPropertyChange(() => UpdatedFleetPassword);
                    NotifyOfPropertyChange(() => VisibleFleetPassword);
                    NotifyOfPropertyChange(() => FleetPassColor);
                    _configChanged = true;
                }
            }
        }

        /// <summary>
        /// Plain-text counterpart of UpdatedWritePassword. Its setter repeats that property's
        /// steps, including the admin-only strength colour.
        /// </summary>
        public string VisibleWritePassword
        {
            get
            {
                return new NetworkCredential("", _updatedWritePassword).Password;
            }
            set
            {
                _updatedWritePassword = new NetworkCredential("", value).SecurePassword;

                if (_updatedWritePassword != null)
                {
                    _writePassColor = EitherSystemOrAdminUser ? GetPassBoxColor(new NetworkCredential("", _updatedWritePassword).Password) : Brushes.White;
                    Config.EncryptedWritePassword = StringEncryption.EncryptString(new NetworkCredential("", _updatedWritePassword).Password);
                    NotifyOfPropertyChange(() => UpdatedWritePassword);
                    NotifyOfPropertyChange(() => VisibleWritePassword);
                    NotifyOfPropertyChange(() => WritePassColor);
                    _configChanged = true;
                }
            }
        }

        SolidColorBrush _writePassColor;
        /// <summary>
        /// The getter checks the roles again, so a user with neither role sees white even if a
        /// colour was stored earlier. A null assignment is stored without any notification.
        /// </summary>
        public SolidColorBrush WritePassColor
        {
            get
            {
                return EitherSystemOrAdminUser ? _writePassColor : Brushes.White;
            }
            set
            {
                _writePassColor = value;

                if (_writePassColor != null)
                {
                    NotifyOfPropertyChange(() => WritePassColor);
                }
            }
        }

        SolidColorBrush _fleetPassColor;
        /// <summary>
        /// Holds the last strength colour for the fleet password. A null assignment is stored
        /// without any notification.
        /// </summary>
        public SolidColorBrush FleetPassColor
        {
            get
            {
                return _fleetPassColor;
            }
            set
            {
                _fleetPassColor = value;

                if (_fleetPassColor != null)
                {
                    NotifyOfPropertyChange(() => FleetPassColor);
                }
            }
        }

        /// <summary>
        /// PasswordBox does not offer its password as a bindable property, so the view calls this
        /// handler on each PasswordChanged. The secure copy is then pushed through the
        /// UpdatedWritePassword setter.
        /// </summary>
        public void UpdatedWritePasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            UpdatedWritePassword = ((PasswordBox)sender).SecurePassword;
        }

        /// <summary>
        /// Same handler for the fleet password box, routed through UpdatedFleetPassword.
        /// </summary>
        public void UpdatedFleetPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            UpdatedFleetPassword = ((PasswordBox)sender).SecurePassword;
        }

        /// <summary>
        /// Scores a password as red, orange or green. Null, or fewer than 8 characters, is red.
        /// Green needs an uppercase and a lowercase letter (so neither case conversion leaves the
        /// text unchanged) plus a character that is neither a letter nor a digit. Anything else of
        /// 8 or more characters is orange. For example, abc is red, Abcdefg1 is orange because
        /// every character is a letter or digit, and Abcdef1! is green.
        /// </summary>
        private SolidColorBrush GetPassBoxColor(string pass)
        {
            if (pass == null)
            {
                return Brushes.Red;
            }

            if (pass.Length < 8)
            {
                return Brushes.Red;
            }

            if (pass.ToLower() != pass && pass.ToUpper() != pass && !pass.All(char.IsLetter) && !pass.All(char.IsLetterOrDigit))
            {
                return Brushes.Green;
            }

            return Brushes.Orange;
        }

        /// <summary>
        /// Caliburn.Micro calls this once per instance, before the first activation, so the first
        /// load happens here. Later reloads come only from Cancel.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            InitRunner().Run();
        }

        /// <summary>
        /// Masks both passwords again on each activation.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            HideFleetPassword = true;
            HideWritePassword = true;
        }

        /// <summary>
        /// Starts the coroutine below; the file dialog and the upload both happen inside it.
        /// </summary>
        public void LoadTransducers()
        {
            LoadTransducersAsync().Run();
        }

        /// <summary>
        /// Lets the user pick a file and sends its whole text to the service's LoadTransducers. The
        /// first non-blank character decides: '[' sends the text as a list, '{' shows a warning
        /// that a list is required, and any other start does nothing. The success message appears
        /// only when EnsureExecuteOK returns true.
        /// </summary>
        private IEnumerable<IResult> LoadTransducersAsync()
        {
            _openFileDialog = new OpenFileDialog()
            {
                Filter = "JSON Files (.json)|*.json|All Files (*.*)|*.*",
                FilterIndex = 1,
                Multiselect = false
            };

            var result = _openFileDialog.ShowDialog();

            // ShowDialog returns a nullable bool; both false and null end the coroutine without
            // reading anything.
            if (result != true)
            {
                yield break;
            }

            if (File.Exists(_openFileDialog.FileName))
            {
                var contents = File.ReadAllText(_openFileDialog.FileName);

                // On an empty or all-blank file, FirstOrDefault yields the null character, which
                // matches neither branch, so nothing is sent or shown.
                if (contents.Trim().FirstOrDefault() == '[')
                {
                    yield return new WebServiceResult(a => a.LoadTransducers(contents), (e) =>
                    {
                        if (ErrorHelper.EnsureExecuteOK(e))
                        {
                            MessageBox.Show(ApplicationStrings.Success, ApplicationStrings.LoadTransducers, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    });
                }
                else if (contents.Trim().FirstOrDefault() == '{')
                {
                    MessageBox.Show(ApplicationStrings.Failed, ApplicationStrings.LoadTransducersShouldUseJsonFormattedList, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Starts the coroutine below, which handles a single transducer definition.
        /// </summary>
        public void AddOrUpdateTransducer()
        {
            AddOrUpdateTransducerAsync().Run();
        }

        /// <summary>
        /// Mirror image of LoadTransducersAsync. A single object starting with '{' is sent to
        /// AddOrUpdateTransducer with null as the second argument, and a list starting with '[' is
        /// refused with a warning.
        /// </summary>
        private IEnumerable<IResult> AddOrUpdateTransducerAsync()
        {
            _openFileDialog = new OpenFileDialog()
            {
                Filter = "JSON Files (.json)|*.json|All Files (*.*)|*.*",
                FilterIndex = 1,
                Multiselect = false
            };

            var result = _openFileDialog.ShowDialog();

            if (result != true)
            {
                yield break;
            }

            if (File.Exists(_openFileDialog.FileName))
            {
                var contents = File.ReadAllText(_openFileDialog.FileName);

                if (contents.Trim().FirstOrDefault() == '{')
                {
                    yield return new WebServiceResult(a => a.AddOrUpdateTransducer(contents, null), (e) =>
                    {
                        if (ErrorHelper.EnsureExecuteOK(e))
                        {
                            MessageBox.Show(ApplicationStrings.Success, ApplicationStrings.AddOrUpdateTransducer, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    });
                }
                else if (contents.Trim().FirstOrDefault() == '[')
                {
                    MessageBox.Show(ApplicationStrings.Failed, ApplicationStrings.AddOrUpdateTransducerShouldUseASingleJsonFormattedTransducerDefinition, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Sends only the settings whose change flag is set, one request after another, then clears
        /// every flag. The order is fixed by the yields. After a directory sign-in change the main
        /// window is closed only once the graph limit and log level have been sent too.
        /// </summary>
        private IEnumerable<IResult> ApplyRunner()
        {
            // The watch added here is removed only after the last request, so the busy indicator
            // covers the whole save.
            BusyMessage = ApplicationStrings.PreferencesConfig_Saving;
            Busy.AddWatch();

            // Culture, write-password use and both encrypted passwords all travel inside Config,
            // so every edit made on it goes out in this single UpdateConfig call.
            if (_configChanged)
            {
                yield return new WebServiceResult(s => s.UpdateConfig(Config), (e) =>
                {
                    ErrorHelper.EnsureExecuteOK(e);
                });
            }

            if (_graphDataWindowChanged)
            {
                yield return new WebServiceResult(s => s.SetGraphDataWindow(GraphDataWindow), e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_bruteForceDownloadFolderChanged)
            {
                yield return new WebServiceResult(s => s.SetEnvironmentVariable("ElveTec.BruteForceDownloadFolder", BruteForceDownloadFolder), e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_elvolioExportSecondaryChanged)
            {
                yield return new WebServiceResult(s => s.SetElvolioExportSecondary(ElvolioExportSecondary), e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_elvolioExportPathChanged)
            {
                yield return new WebServiceResult(s => s.SetElvolioExportPath(ElvolioExportPath), e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_elvolioExportMinutesChanged)
            {
                yield return new WebServiceResult(s => s.SetElvolioExportMinutes(ElvolioExportMinutes), e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_elvolioExportEventDelayMinutesChanged)
            {
                yield return new WebServiceResult(s => s.SetElvolioExportEventDelayMinutes(ElvolioExportEventDelayMinutes), e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_syncLegacyInstrumentClockOnDownloadChanged)
            {
                yield return new WebServiceResult(s => s.SetSyncLegacyInstrumentClockOnDownload(SyncLegacyInstrumentClockOnDownload), e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_saveDOCXReportGraphsAsImagesChanged)
            {
                yield return new WebServiceResult(s => s.SetSaveDOCXReportGraphsAsImages(SaveDOCXReportGraphsAsImages), e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_autoRetrieveDataChanged)
            {
                yield return new WebServiceResult(s => s.SetAutoRetrieveData(AutoRetrieveData), e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_requestingIntervalChanged)
            {
                // From here on, settings go through SilverLightConfig.SetEnvironmentVariable under
                // the same keys InitRunner reads back.
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.AutoRetrievalPeriod", RequestingInverval, e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_legacyTimeSyncMarginChanged)
            {
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.SyncLegacyInstrumentClockOnDownloadLag", LegacyTimeSyncMargin, e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_isCSVDelimiterChanged)
            {
                // A comma when IsCSVDelimiter is true, otherwise a tab character.
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.CsvSeparator", this.IsCSVDelimiter ? "," : "\t", e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_billingPeriodMinutesChanged)
            {
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.BillingIntervalMinutes", this.BillingPeriodMinutes, e => ErrorHelper.EnsureExecuteOK(e));
            }

            // Stays false unless the logout request below succeeds, and that is the only path that
            // closes the main window.
            var loggedOut = false;
            if (_ldapAuthenticationChanged)
            {
                // Starts true and is overwritten by the callback, so a failed write of the
                // directory sign-in flag skips the logout request.
                bool isOk = true;
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.LDAPAuthenticationEnabled", this.LDAPAuthentication, e =>
                {
                    isOk = ErrorHelper.EnsureExecuteOK(e);
                });

                if (isOk)
                {
                    // Changing directory sign-in logs out all users on the service side. On
                    // success this client's main window is closed at the end.
                    yield return new WebServiceResult(s => s.LogoutOspreyAndMeterUsers(), (e) =>
                    {
                        loggedOut = ErrorHelper.EnsureExecuteOK(e);
                    });
                }
            }

            // The graph limit and the log level are sent after the logout, before the window can
            // close.
            if (_graphDataLimitChanged)
            {
                yield return SilverLightConfig.SetEnvironmentVariable("Osprey.GraphDataLimited", this.GraphDataLimit, e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (_logLevelChanged)
            {
                yield return new WebServiceResult(s => s.SetCurrentLogLevel(_selectedLogLevel), e =>
                {
                    ErrorHelper.EnsureExecuteOK(e);
                });
            }


            // Reached on every path through the flags, so the watch added at the start is always
            // removed.
            Busy.RemoveWatch();

            // Flags are cleared whether or not each request succeeded; apart from isOk and
            // loggedOut, the callback results are not consulted here. Apply then stays disabled
            // until the next edit.
            CancelAllChanges();

            if (loggedOut)
            {
                // Runs last, after the busy watch is removed and the flags are reset.
                Application.Current.MainWindow.Close();
            }
        }

        /// <summary>
        /// Resets all change flags and re-evaluates Apply. ElvolioExportEnabled has no flag because
        /// it is only ever loaded, never saved.
        /// </summary>
        private void CancelAllChanges()
        {
            this._autoRetrieveDataChanged = false;
            this._saveDOCXReportGraphsAsImagesChanged = false;
            this._syncLegacyInstrumentClockOnDownloadChanged = false;
            this._elvolioExportEventDelayMinutesChanged = false;
            this._elvolioExportMinutesChanged = false;
            this._requestingIntervalChanged = false;
            this._graphDataWindowChanged = false;
            this._graphDataLimitChanged = false;
            this._legacyTimeSyncMarginChanged = false;
            this._elvolioExportPathChanged = false;
            this._elvolioExportSecondaryChanged = false;
            this._configChanged = false;
            this._billingPeriodMinutesChanged = false;
            this._isCSVDelimiterChanged = false;
            this._ldapAuthenticationChanged = false;
            this._logLevelChanged = false;
            this._bruteForceDownloadFolderChanged = false;
            // Notified once, after every flag has been cleared.
            this.NotifyOfPropertyChange(() => CanApply);
        }

        /// <summary>
        /// Loads every setting in a fixed order: cultures, the directory sign-in flag, admin roles,
        /// Config and passwords, the service flags and paths, then environment variables and the
        /// log level. It uses the property setters so the view is notified, while _isInit keeps
        /// those setters from raising change flags.
        /// </summary>
        private IEnumerable<IResult> InitRunner()
        {
            _isInit = true;

            // Flags are cleared first, so any flag this runner sets itself, such as the password
            // re-encryption below, is still set when loading finishes.
            CancelAllChanges();

            BusyMessage = ApplicationStrings.PreferencesConfig_Initialising;
            Busy.AddWatch();
            // Holds the outcome of the last request that assigns it. Once false, every later
            // if-block is skipped and the remaining properties keep whatever they already held.
            bool isOK = false;

            yield return new WebServiceResult<List<OspreyCulture>>(s => s.ListCultures(), e =>
            {
                isOK = ErrorHelper.EnsureExecuteOK(e);

                if (isOK)
                {
                    Cultures = e.Result;
                    NotifyOfPropertyChange(() => Cultures);
                    NotifyOfPropertyChange(() => SelectedCulture);
                }
            });


            // This callback does not assign isOK, so a failure here does not stop the chain. The
            // same variable is read again near the end.
            yield return SilverLightConfig.GetEnvironmentVariable<bool>("Osprey.LDAPAuthenticationEnabled", false, result => this.LDAPAuthentication = result, e => ErrorHelper.EnsureExecuteOK(e));

            // The service is asked about roles only when directory sign-in is on, the culture list
            // loaded, and the authentication service holds a user name, an encrypted password and
            // a domain. Otherwise the user is treated as both admin and system admin.
            if (isOK && LDAPAuthentication && !string.IsNullOrEmpty(this._authenticationService.DomainUserName)
                && !string.IsNullOrEmpty(this._authenticationService.EncryptedDomainPassword) && !string.IsNullOrEmpty(this._authenticationService.Domain))
            {
                var user = new UserAuthentication();
                user.DomainUserName = this._authenticationService.DomainUserName;
                // Only the encrypted password is sent; the plain field is left null.
                user.DomainPassword = null;
                user.EncryptedDomainPassword = this._authenticationService.EncryptedDomainPassword;
                user.Domain = this._authenticationService.Domain;
                

                yield return new WebServiceResult<bool>(s => s.IsOspreyUserAdministrator(user), e =>
                {
                    // A failed role lookup leaves isOK false, which skips loading Config and every
                    // later setting.
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        IsAdminUser = e.Result;
                    }
                });

                yield return new WebServiceResult<bool>(s => s.IsOspreyUserSystemAdministrator(user), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        IsSystemAdminUser = e.Result;
                    }
                });
            }
            else
            {
                IsAdminUser = true;
                IsSystemAdminUser = true;
            }

            if (isOK)
            {
                yield return new WebServiceResult<OspreyConfig>(s => s.ListConfig(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        // The handler attached here marks Config as changed whenever Config
                        // reports a property change.
                        Config = e.Result;
                        Config.PropertyChanged += Config_PropertyChanged;
                        // Written to the field and not the property, because the UseWritePassword
                        // setter would write back into Config and flag it.
                        _useWritePassword = e.Result != null ? e.Result.UseWritePassword : false;
                        this.NotifyOfPropertyChange(() => UseWritePassword);

                        byte[] writePasswordBytes;
                        // If decryption fails, the write password stays null; decrypted bytes are
                        // read as UTF-8 text.
                        _updatedWritePassword = StringEncryption.DecryptString(e.Result.EncryptedWritePassword, out writePasswordBytes)
                                            ? new NetworkCredential("", Encoding.UTF8.GetString(writePasswordBytes)).SecurePassword
                                            : null;

                        byte[] fleetPasswordBytes;
                        var fleetPass = StringEncryption.DecryptString(e.Result.EncryptedFleetPassword, out fleetPasswordBytes)
                                        ? new NetworkCredential("", Encoding.UTF8.GetString(fleetPasswordBytes)).SecurePassword
                                        : null;

                        // passTemp is the plain FleetPassword from the service, and fleetPass is
                        // the decrypted encrypted copy. Plain abc with no usable encrypted copy
                        // adopts abc and encrypts it into Config. Plain empty with none stored
                        // encrypts an empty string. A non-empty decrypted copy wins and is
                        // re-encrypted. For a non-null FleetPassword one of these branches always
                        // runs, so a completed load leaves Config flagged as changed.
                        var passTemp = e.Result.FleetPassword;

                        if (passTemp.Length > 0 && ((fleetPass?.Length ?? 0) == 0))
                        {
                            _updatedFleetPassword = new NetworkCredential("", passTemp).SecurePassword;
                            Config.EncryptedFleetPassword = StringEncryption.EncryptString(passTemp);
                            _configChanged = true;
                        }
                        else if (passTemp.Length == 0 && ((fleetPass?.Length ?? 0) == 0))
                        {
                            Config.EncryptedFleetPassword = StringEncryption.EncryptString("");
                            _configChanged = true;
                        }
                        else if (_updatedFleetPassword == null && ((fleetPass?.Length ?? 0) == 0))
                        {
                            Config.EncryptedFleetPassword = StringEncryption.EncryptString("");
                            _configChanged = true;
                        }
                        else if (fleetPass?.Length > 0)
                        {
                            _updatedFleetPassword = fleetPass;
                            Config.EncryptedFleetPassword = StringEncryption.EncryptString(new NetworkCredential("", _updatedFleetPassword).Password);
                            _configChanged = true;
                        }

                        NotifyOfPropertyChange(() => UpdatedFleetPassword);
                        NotifyOfPropertyChange(() => VisibleFleetPassword);

                        // If the write password could not be decrypted, it is rebuilt through
                        // NetworkCredential and its encrypted text is written to Config, which
                        // again flags Config.
                        if (_updatedWritePassword == null)
                        {
                            _updatedWritePassword = new NetworkCredential("", _updatedWritePassword).SecurePassword;
                            Config.EncryptedWritePassword = StringEncryption.EncryptString(new NetworkCredential("", _updatedWritePassword).Password);
                            _configChanged = true;
                        }

                        NotifyOfPropertyChange(() => UpdatedWritePassword);
                        NotifyOfPropertyChange(() => VisibleWritePassword);
                        // The colour is computed from the plain text. Users with neither role get
                        // white, matching the WritePassColor getter.
                        _writePassColor = EitherSystemOrAdminUser ? GetPassBoxColor(VisibleWritePassword) : Brushes.White;
                        NotifyOfPropertyChange(() => WritePassColor);

                        // The fleet strength colour is computed for every user, with no role
                        // check.
                        _fleetPassColor = GetPassBoxColor(VisibleFleetPassword);
                        NotifyOfPropertyChange(() => FleetPassColor);


                        // The culture is looked up by the id in Config. If no culture has that id,
                        // the current selection is kept.
                        var matchedCulture = e.Result != null ? Cultures.FirstOrDefault(c => c.Id == e.Result.CultureId) : null;
                        if (matchedCulture != null)
                        {
                            SelectedCulture = matchedCulture;
                        }
                        NotifyOfPropertyChange(() => SelectedCulture);
                    }
                });
            }

            if (isOK)
            {
                // This setter and the ones below run with _isInit still true, so the loaded values
                // raise no change flags.
                yield return new WebServiceResult<bool>(s => s.GetAutoRetrieveData(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        AutoRetrieveData = e.Result;
                    }
                });
            }

            if (isOK)
            {
                yield return new WebServiceResult<bool>(s => s.GetSyncLegacyInstrumentClockOnDownload(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        SyncLegacyInstrumentClockOnDownload = e.Result;
                    }
                });
            }

            if (isOK)
            {
                yield return new WebServiceResult<bool>(s => s.GetSaveDOCXReportGraphsAsImages(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        SaveDOCXReportGraphsAsImages = e.Result;
                    }
                });
            }

            if (isOK)
            {
                yield return new WebServiceResult<bool>(s => s.GetElvolioExportEnabled(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        // Loaded like the others, but ApplyRunner has no save step for it.
                        ElvolioExportEnabled = e.Result;
                    }
                });
            }

            if (isOK)
            {
                yield return new WebServiceResult<bool>(s => s.GetElvolioExportSecondary(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        ElvolioExportSecondary = e.Result;
                    }
                });
            }

            if (isOK)
            {
                yield return new WebServiceResult<string>(s => s.GetElvolioExportPath(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        ElvolioExportPath = e.Result;
                    }
                });
            }

            if (isOK)
            {
                yield return new WebServiceResult<string>(s => s.GetEnvironmentVariable("ElveTec.BruteForceDownloadFolder", null), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        // A null result is stored as is.
                        BruteForceDownloadFolder = e.Result;
                    }
                });
            }

            if (isOK)
            {
                yield return new WebServiceResult<int>(s => s.GetElvolioExportMinutes(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        ElvolioExportMinutes = e.Result;
                    }
                });
            }

            if (isOK)
            {
                yield return new WebServiceResult<int>(s => s.GetElvolioExportEventDelayMinutes(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        ElvolioExportEventDelayMinutes = e.Result;
                    }
                });
            }

            if (isOK)
            {
                yield return new WebServiceResult<int>(s => s.GetGraphDataWindow(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        GraphDataWindow = e.Result;
                    }
                });
            }

            if (isOK)
            {
                // 600 is passed as the default argument. Setting RequestingInverval runs
                // validation, which is the first point at which InValidRequestingInverval can turn
                // false.
                yield return SilverLightConfig.GetEnvironmentVariable<int>("Osprey.AutoRetrievalPeriod", 600, x => this.RequestingInverval = x, e => isOK = ErrorHelper.EnsureExecuteOK(e));
            }

            if (isOK)
            {
                // 60 is passed as the default. The setter validates the value, updating
                // InValidLegacyTimeSyncMargin.
                yield return SilverLightConfig.GetEnvironmentVariable<int>("Osprey.SyncLegacyInstrumentClockOnDownloadLag", 60, x => this.LegacyTimeSyncMargin = x, e => isOK = ErrorHelper.EnsureExecuteOK(e));
            }

            if (isOK)
            {
                // Only an exact comma maps to true; any other stored text loads as false.
                yield return SilverLightConfig.GetEnvironmentVariable<string>("Osprey.CsvSeparator", ",", x => this.IsCSVDelimiter = x == "," ? true : false, e => isOK = ErrorHelper.EnsureExecuteOK(e));
            }

            if (isOK)
            {
                // 5 is passed as the default. A loaded value other than 5, 15, 30 or 60 selects
                // none of the billing options.
                yield return SilverLightConfig.GetEnvironmentVariable<int>("Osprey.BillingIntervalMinutes", 5, x => this.BillingPeriodMinutes = x, e => isOK = ErrorHelper.EnsureExecuteOK(e));
            }

            if (isOK)
            {
                // Second read of the directory sign-in flag; like the first, it leaves isOK
                // unchanged.
                yield return SilverLightConfig.GetEnvironmentVariable<bool>("Osprey.LDAPAuthenticationEnabled", false, x => this.LDAPAuthentication = x, e => ErrorHelper.EnsureExecuteOK(e));
            }

            if (isOK)
            {
                // 100000 is passed as the default. The setter validates the value, which is the
                // first point at which InValidGraphDataLimit can turn false.
                yield return SilverLightConfig.GetEnvironmentVariable<int>("Osprey.GraphDataLimited", 100000, r => this.GraphDataLimit = r, e => isOK = ErrorHelper.EnsureExecuteOK(e));
            }

            if (isOK)
            {
                yield return new WebServiceResult<LogLevelEnum>(s => s.GetCurrentLogLevel(), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);

                    if (isOK)
                    {
                        SelectedLogLevel = e.Result;
                    }
                });
            }

            // Reached whether the chain finishes or stops at a failed isOK, so the busy watch is
            // removed either way.
            Busy.RemoveWatch();
            // Cleared last, so only edits made after loading ends raise change flags.
            _isInit = false;
        }

        /// <summary>
        /// Subscribed in InitRunner to each Config object it loads. Any property change that Config
        /// reports enables Apply through _configChanged.
        /// </summary>
        void Config_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _configChanged = true;
            this.NotifyOfPropertyChange(() => CanApply);
        }

        /// <summary>
        /// Passes 2 as the bound to ValidateValueIsGreaterThan, together with the property name.
        /// </summary>
        private System.ComponentModel.DataAnnotations.ValidationResult ValidateRequestingInverval(int value, string propertyName)
        {
            return ValidateValueIsGreaterThan(value, 2, propertyName);
        }

        private System.ComponentModel.DataAnnotations.ValidationResult ValidateGraphDataLimit(int value, string propertyName)
        {
            // Same check with 9999 as the bound, against the 100000 default that InitRunner
            // passes.
            return ValidateValueIsGreaterThan(value, 9999, propertyName);
        }
    }
}
