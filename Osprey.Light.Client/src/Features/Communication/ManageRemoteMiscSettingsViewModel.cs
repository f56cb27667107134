/*
 * Lets a user edit a meter's miscellaneous remote settings in a dialog: disk space reclaiming
 * limits, time source, custom network time server, Modbus password and log level. The constructor
 * builds the time source and log level choices from the instrument abilities. OnInitialize then
 * fetches the current settings by meter id, keeps them as OriginalMiscSettings and copies them
 * into the bound properties. The validated setters check values through the static
 * CustomValidation methods below and refresh CanSave, which compares the edits with the originals.
 * Save and Cancel only close the dialog, and Save also sets IsSuccess.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using DataErrorInfo = Osprey.Light.Client.Framework.UI.DataErrorInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Osprey.Light.Client.Features.Communication
{
    public class ManageRemoteMiscSettingsViewModel : DataErrorInfo
    {
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        private Meter _meter;
        private int _maxUsagePercentage;
        private int _minFreeSpaceMegabytes;
        private int _checkPeriodSeconds;
        private string _customServer;
        private string _modbusPassword;
        private string _selectedTimeSource;
        private LogLevelEnum _selectedLogLevel;

        private InstrumentAbilities _insAbilities;
        public InstrumentAbilities InsAbilities
        {
            get
            {
                // The field is null only if the setter is given null, because the constructor
                // always stores a non-null instance. In that case each read returns a new
                // all-enabled instance that is not stored, so changes made to it are lost.
                if (_insAbilities == null)
                {
                    InstrumentAbilities InitializedInsAbilities = new InstrumentAbilities();
                    InitializedInsAbilities.EnableAll();
                    return InitializedInsAbilities;
                }
                else
                {
                    return _insAbilities;
                }
            }
            set
            {
                _insAbilities = value;
                NotifyOfPropertyChange(() => InsAbilities);
            }
        }

        /// <summary>
        /// Built once by the constructor from the fixed groups below; later changes to InsAbilities
        /// do not rebuild it.
        /// </summary>
        private List<string> _timeSources = new List<string>();
        private List<string> _timeSourcesAuto = new List<string>(){ "Auto" };
        private List<string> _timeSourcesNtp = new List<string>(){ "NTP" };
        private List<string> _timeSourcesGps = new List<string>(){ "GPS" };
        private List<string> _timeSourcesRtc = new List<string>(){ "RTC" };
        /// <summary>
        /// The three entries are added together as one group, so a meter with PTP offers all of
        /// them.
        /// </summary>
        private List<string> _timeSourcesPtp = new List<string>(){ "PTP_1588", "PTP_4", "PTP_6" };

        public ManageRemoteMiscSettingsViewModel(Meter meter, InstrumentAbilities instrumentAbilities)
        {
            _meter = meter;
            // Resolved here because OnInitialize relies on it: a watch is added before the
            // settings request, and the response callback removes it.
            BusyWatcher = IoC.Get<IBusyWatcher>();
            DisplayName = string.Format(ApplicationStrings.ManageRemoteMiscSettings_Title, _meter.SerialNumber);
            // A null argument is treated as an instrument with every ability enabled, which puts
            // GPS among the time sources. PTP still depends on MeterHelper.HasPtp, which also
            // receives the serial number.
            if (instrumentAbilities == null)
            {
                instrumentAbilities = new InstrumentAbilities();
                instrumentAbilities.EnableAll();
            }
            _insAbilities = instrumentAbilities;
            NotifyOfPropertyChange(() => InsAbilities);
            // The list order is Auto, NTP, GPS, RTC, PTP. Example: a meter with no GPS but with
            // PTP gives Auto, NTP, RTC, PTP_1588, PTP_4, PTP_6; GPS without PTP gives Auto, NTP,
            // GPS, RTC.
            _timeSources.AddRange(_timeSourcesAuto);
            _timeSources.AddRange(_timeSourcesNtp);
            if (InsAbilities.HasGps)
            {
                _timeSources.AddRange(_timeSourcesGps);
            }
            _timeSources.AddRange(_timeSourcesRtc);
            if (MeterHelper.HasPtp(_meter.SerialNumber, InsAbilities))
            {
                _timeSources.AddRange(_timeSourcesPtp);
            }
            NotifyOfPropertyChange(() => TimeSources);
            // Seven levels from Trace to Off are appended to the list created by the field
            // initializer.
            LogLevels.Add(LogLevelEnum.Trace);
            LogLevels.Add(LogLevelEnum.Debug);
            LogLevels.Add(LogLevelEnum.Info);
            LogLevels.Add(LogLevelEnum.Warn);
            LogLevels.Add(LogLevelEnum.Error);
            LogLevels.Add(LogLevelEnum.Fatal);
            LogLevels.Add(LogLevelEnum.Off);
        }

        /// <summary>
        /// The string names the static ValidateMaxUsagePercentage method below, so renaming that
        /// method means changing this argument too; the same holds for each CustomValidation
        /// attribute in this class.
        /// </summary>
        [CustomValidation(typeof (ManageRemoteMiscSettingsViewModel), "ValidateMaxUsagePercentage")]
        public int MaxUsagePercentage
        {
            get { return _maxUsagePercentage; }
            set
            {
                // A value is stored only when Validate returns true and the value differs from the
                // current one, so a rejected value leaves the old one in place. CanSave is
                // re-raised because it compares against this value.
                if (Validate(value, () => MaxUsagePercentage)
                    && _maxUsagePercentage != value)
                {
                    _maxUsagePercentage = value;
                    NotifyOfPropertyChange(() => MaxUsagePercentage);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        [CustomValidation(typeof (ManageRemoteMiscSettingsViewModel), "ValidateMinFreeSpaceMegabytes")]
        public int MinFreeSpaceMegabytes
        {
            get { return _minFreeSpaceMegabytes; }
            set
            {
                if (Validate(value, () => MinFreeSpaceMegabytes)
                    && _minFreeSpaceMegabytes != value)
                {
                    _minFreeSpaceMegabytes = value;
                    NotifyOfPropertyChange(() => MinFreeSpaceMegabytes);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        [CustomValidation(typeof (ManageRemoteMiscSettingsViewModel), "ValidateCheckPeriodSeconds")]
        public int CheckPeriodSeconds
        {
            get { return _checkPeriodSeconds; }
            set
            {
                if (Validate(value, () => CheckPeriodSeconds)
                    && _checkPeriodSeconds != value)
                {
                    _checkPeriodSeconds = value;
                    NotifyOfPropertyChange(() => CheckPeriodSeconds);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        [CustomValidation(typeof (ManageRemoteMiscSettingsViewModel), "ValidateCustomServer")]
        public string CustomServer
        {
            get { return _customServer; }
            set
            {
                if (Validate(value, () => CustomServer)
                    && _customServer != value)
                {
                    _customServer = value;
                    NotifyOfPropertyChange(() => CustomServer);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        [CustomValidation(typeof (ManageRemoteMiscSettingsViewModel), "ValidateModbusPassword")]
        public string ModbusPassword
        {
            get { return _modbusPassword; }
            set
            {
                if (Validate(value, () => ModbusPassword)
                    && _modbusPassword != value)
                {
                    _modbusPassword = value;
                    NotifyOfPropertyChange(() => ModbusPassword);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public List<string> TimeSources
        {
            get { return _timeSources; }
            set
            {
                _timeSources = value;
                NotifyOfPropertyChange(() => TimeSources);
            }
        }

        public string SelectedTimeSource
        {
            get { return _selectedTimeSource; }
            set
            {
                // Unlike the validated properties, this setter neither compares nor validates, so
                // both notifications are raised on every assignment.
                _selectedTimeSource = value;
                NotifyOfPropertyChange(() => SelectedTimeSource);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set { _busyWatcher = value; }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }

        private List<LogLevelEnum> _logLevels = new List<LogLevelEnum>();

        public List<LogLevelEnum> LogLevels
        {
            get { return _logLevels; }
            set
            {
                _logLevels = value;
                NotifyOfPropertyChange(() => LogLevels);
            }
        }

        public LogLevelEnum SelectedLogLevel
        {
            get { return _selectedLogLevel; }
            set
            {
                _selectedLogLevel = value;
                NotifyOfPropertyChange(() => SelectedLogLevel);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public bool CanSave
        {
            get
            {
                // Stays false until OnInitialize has loaded OriginalMiscSettings, then becomes
                // true as soon as any of the seven edited values differs from the loaded one.
                // Example: loaded MaxUsagePercentage 80 and the user enters 90 gives true;
                // entering 80 again gives false if nothing else changed. String comparison uses
                // ordinal equality, so null and an empty string count as different.
                if (OriginalMiscSettings != null
                    && (MaxUsagePercentage != OriginalMiscSettings.SpaceReclaimerSettings.MaxUsagePercentage
                        || MinFreeSpaceMegabytes != OriginalMiscSettings.SpaceReclaimerSettings.MinFreeMegaBytes
                        || CheckPeriodSeconds != OriginalMiscSettings.SpaceReclaimerSettings.CheckPeriodSeconds
                        || SelectedTimeSource != OriginalMiscSettings.TimeSource
                        || CustomServer != OriginalMiscSettings.NetworkTimeCustomServer
                        || ModbusPassword != OriginalMiscSettings.ModbusPassword
                        || SelectedLogLevel != OriginalMiscSettings.LogLevel))
                {
                    return true;
                }
                return false;
            }
        }

        public MiscellaneousSettings OriginalMiscSettings { get; set; }

        public bool IsSuccess { get; set; }

        /// <summary>
        /// IsSuccess is set before closing, so afterwards it distinguishes Save from Cancel, which
        /// leaves it at its default false. Nothing is sent to the meter here.
        /// </summary>
        public void Save()
        {
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }

        /// <summary>
        /// Runs the required check and then a range check with bounds 0 and 100 through
        /// RunValidators. The checks are called on context.ObjectInstance, cast with as to this
        /// view model.
        /// </summary>
        public static ValidationResult ValidateMaxUsagePercentage(int value, ValidationContext context)
        {
            return RunValidators(
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsRequired(value, context.MemberName),
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsExclusiveInRange(value, 0, 100, context.MemberName)
            );
        }

        /// <summary>
        /// Same pattern as above, with bounds 0 and 1024 for the megabyte value.
        /// </summary>
        public static ValidationResult ValidateMinFreeSpaceMegabytes(int value, ValidationContext context)
        {
            return RunValidators(
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsRequired(value, context.MemberName),
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsInclusiveInRange(value, 0, 1024, context.MemberName)
            );
        }

        /// <summary>
        /// Same pattern as above, with bounds 0 and 60 for the period in seconds.
        /// </summary>
        public static ValidationResult ValidateCheckPeriodSeconds(int value, ValidationContext context)
        {
            return RunValidators(
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsRequired(value, context.MemberName),
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsInclusiveInRange(value, 0, 60, context.MemberName)
            );
        }

        /// <summary>
        /// String settings get only a length check, here with limit 100, and no required check.
        /// </summary>
        public static ValidationResult ValidateCustomServer(string value, ValidationContext context)
        {
            return RunValidators(
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsExclusiveShorterThan(value, 100, context.MemberName)
            );
        }

        /// <summary>
        /// Same length check pattern as above, with limit 20.
        /// </summary>
        public static ValidationResult ValidateModbusPassword(string value, ValidationContext context)
        {
            return RunValidators(
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsExclusiveShorterThan(value, 20, context.MemberName)
            );
        }

        #region Boilerplate
        protected override void OnInitialize()
        {
            BusyMessage = ApplicationStrings.ManageRemoteMiscSettings_Read_BusyMessage;
            // The watch limit is 20 seconds, converted to 20000 milliseconds, and it is added
            // before the request starts.
            BusyWatcher.AddWatch(false, (int)System.TimeSpan.FromSeconds(20).TotalMilliseconds);
            // BeginExecute starts the request. The callback removes the watch first, whatever the
            // outcome, and copies values only when EnsureExecuteOK passes.
            new WebServiceResult<MiscellaneousSettings>(s => s.GetMiscellaneousSettings(_meter.Id), e =>
            {
                BusyWatcher.RemoveWatch();
                if (e.EnsureExecuteOK())
                {
                    // OriginalMiscSettings is set before the properties so that each CanSave
                    // notification raised by the setters compares against the loaded values. If
                    // every copied value passes the setter's Validate check, CanSave is false once
                    // all seven are copied.
                    OriginalMiscSettings = e.Result;
                    MaxUsagePercentage = e.Result.SpaceReclaimerSettings.MaxUsagePercentage;
                    MinFreeSpaceMegabytes = e.Result.SpaceReclaimerSettings.MinFreeMegaBytes;
                    CheckPeriodSeconds = e.Result.SpaceReclaimerSettings.CheckPeriodSeconds;
                    SelectedTimeSource = e.Result.TimeSource;
                    CustomServer = e.Result.NetworkTimeCustomServer;
                    ModbusPassword = e.Result.ModbusPassword;
                    SelectedLogLevel = e.Result.LogLevel;
                }
            }).BeginExecute();
        }

        /// <summary>
        /// Only forwards to the base class; no extra work is done on activation.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
        }
        #endregion
    }
}
