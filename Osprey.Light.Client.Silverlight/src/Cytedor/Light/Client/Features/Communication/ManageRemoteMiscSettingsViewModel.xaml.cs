/*
 * View model for a dialog that reads one meter's miscellaneous settings from the meter web service
 * and lets the user edit them: space-reclaimer limits, time source, custom network time server,
 * Modbus password and log level. On first initialization it shows a busy indicator, requests the
 * settings by meter Id, stores the returned object as OriginalMiscSettings and copies each value
 * into a property. The integer and string properties go through Validate and the static validators
 * named in their CustomValidation attributes. CanSave compares every editable property with
 * OriginalMiscSettings. Save and Cancel only close the screen; Save also sets IsSuccess so the
 * values can be read afterwards.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;

namespace Osprey.Light.Client.Features.Communication
{
    public class ManageRemoteMiscSettingsViewModel : DataErrorInfo
    {
        #region Local Variables
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        private Meter _meter;
        private int _maxUsagePercentage;
        private int _minFreeSpaceMegabytes;
        private int _checkPeriodSeconds;
        private string _customServer;
        private string _modbusPassword;
        /// <summary>
        /// Starts with four fixed choices; OnActivate appends three more for meters whose serial
        /// number starts with "Mon".
        /// </summary>
        private List<string> _timeSources = new List<string> { "Auto", "NTP", "GPS", "RTC"};
        private string _selectedTimeSource;
        /// <summary>
        /// Empty here; the constructor fills it.
        /// </summary>
        private List<LogLevelEnum> _logLevels = new List<LogLevelEnum>();
        private LogLevelEnum _selectedLogLevel;
        #endregion

        #region Constructors
        /// <summary>
        /// Needs a non-null meter, because SerialNumber is read at once for the title and again in
        /// OnActivate, and Id is read when the settings are loaded.
        /// </summary>
        public ManageRemoteMiscSettingsViewModel(Meter meter)
        {
            _meter = meter;
            BusyWatcher = IoC.Get<IBusyWatcher>();
            DisplayName = string.Format(ApplicationStrings.ManageRemoteMiscSettings_Title, _meter.SerialNumber);

            // The order of these seven Add calls is the order in which the log levels appear in
            // the list.
            LogLevels.Add(LogLevelEnum.Critical);
            LogLevels.Add(LogLevelEnum.Debug);
            LogLevels.Add(LogLevelEnum.Error);
            LogLevels.Add(LogLevelEnum.Info);
            LogLevels.Add(LogLevelEnum.Warn);
            LogLevels.Add(LogLevelEnum.Trace);
            LogLevels.Add(LogLevelEnum.Security);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the MaxUsagePercentage property.
        /// </summary>
        [CustomValidation(typeof(ManageRemoteMiscSettingsViewModel), "ValidateMaxUsagePercentage")]
        public int MaxUsagePercentage
        {
            get
            {
                return _maxUsagePercentage;
            }
            set
            {
                // A value that Validate rejects is never stored, so the property keeps its
                // previous value.
                if (Validate(value, () => MaxUsagePercentage))
                {
                    // Skipping equal values avoids extra change notifications when a value is
                    // assigned again.
                    if (_maxUsagePercentage != value)
                    {
                        _maxUsagePercentage = value;
                        NotifyOfPropertyChange(() => MaxUsagePercentage);
                        // Caliburn.Micro ties CanSave to the Save action, so raising this
                        // notification re-evaluates whether Save is enabled after each edit.
                        NotifyOfPropertyChange(() => CanSave);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the MinFreeSpaceMegabytes property.
        /// </summary>
        [CustomValidation(typeof(ManageRemoteMiscSettingsViewModel), "ValidateMinFreeSpaceMegabytes")]
        public int MinFreeSpaceMegabytes
        {
            get
            {
                return _minFreeSpaceMegabytes;
            }
            set
            {
                if (Validate(value, () => MinFreeSpaceMegabytes))
                {
                    if (_minFreeSpaceMegabytes != value)
                    {
                        _minFreeSpaceMegabytes = value;
                        NotifyOfPropertyChange(() => MinFreeSpaceMegabytes);
                        NotifyOfPropertyChange(() => CanSave);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the CheckPeriodSeconds property.
        /// </summary>
        [CustomValidation(typeof(ManageRemoteMiscSettingsViewModel), "ValidateCheckPeriodSeconds")]
        public int CheckPeriodSeconds
        {
            get
            {
                return _checkPeriodSeconds;
            }
            set
            {
                if (Validate(value, () => CheckPeriodSeconds))
                {
                    if (_checkPeriodSeconds != value)
                    {
                        _checkPeriodSeconds = value;
                        NotifyOfPropertyChange(() => CheckPeriodSeconds);
                        NotifyOfPropertyChange(() => CanSave);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the CustomServer property.
        /// </summary>
        [CustomValidation(typeof(ManageRemoteMiscSettingsViewModel), "ValidateCustomServer")]
        public string CustomServer
        {
            get
            {
                return _customServer;
            }
            set
            {
                if (Validate(value, () => CustomServer))
                {
                    // C# string inequality compares by value, so null and an empty string count as
                    // different.
                    if (_customServer != value)
                    {
                        _customServer = value;
                        NotifyOfPropertyChange(() => CustomServer);
                        NotifyOfPropertyChange(() => CanSave);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ModbusPassword property.
        /// </summary>
        [CustomValidation(typeof(ManageRemoteMiscSettingsViewModel), "ValidateModbusPassword")]
        public string ModbusPassword
        {
            // Follows the same validate-then-compare pattern as CustomServer, with a shorter
            // length limit in ValidateModbusPassword.
            get { return _modbusPassword; }
            set
            {
                if (Validate(value, () => ModbusPassword))
                {
                    if (_modbusPassword != value)
                    {
                        _modbusPassword = value;
                        NotifyOfPropertyChange(() => ModbusPassword);
                        NotifyOfPropertyChange(() => CanSave);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the TimeSources property.
        /// </summary>
        public List<string> TimeSources
        {
            get
            {
                return _timeSources;
            }
            set
            {
                _timeSources = value;
                NotifyOfPropertyChange(() => TimeSources);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedTimeSource property.
        /// </summary>
        public string SelectedTimeSource
        {
            get
            {
                return _selectedTimeSource;
            }
            set
            {
                // Unlike the validated properties, this setter has no equality check and raises
                // both notifications on every assignment.
                _selectedTimeSource = value;
                NotifyOfPropertyChange(() => SelectedTimeSource);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        /// <summary>
        /// Gets or sets the BusyWatcher property.
        /// </summary>
        public IBusyWatcher BusyWatcher
        {
            get
            {
                return _busyWatcher;
            }
            set
            {
                _busyWatcher = value;
            }
        }

        /// <summary>
        /// Bound to the text of the busy indicator and set before the settings are requested.
        /// </summary>
        public string BusyMessage
        {
            get
            {
                return _busyMessage;
            }
            set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LogLevels property.
        /// </summary>
        public List<LogLevelEnum> LogLevels
        {
            get
            {
                return _logLevels;
            }
            set
            {
                _logLevels = value;
                NotifyOfPropertyChange(() => LogLevels);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedLogLevel property.
        /// </summary>
        public LogLevelEnum SelectedLogLevel
        {
            get
            {
                return _selectedLogLevel;
            }
            set
            {
                // Not validated; any LogLevelEnum value is stored and compared against
                // OriginalMiscSettings.LogLevel in CanSave.
                _selectedLogLevel = value;
                NotifyOfPropertyChange(() => SelectedLogLevel);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        /// <summary>
        /// Indicates if the Save button can be clicked.
        /// </summary>
        public bool CanSave
        {
            get
            {
                // Stays false until the load succeeds and OriginalMiscSettings is set, so Save is
                // disabled while loading or after a failed read.
                if (OriginalMiscSettings != null)
                {
                    // True as soon as any one of the seven values differs. For example, a load of
                    // MaxUsagePercentage 80 followed by an edit to 75 gives true, and setting it
                    // back to 80 gives false again if nothing else changed.
                    if (MaxUsagePercentage != OriginalMiscSettings.SpaceReclaimerSettings.MaxUsagePercentage
                        || MinFreeSpaceMegabytes != OriginalMiscSettings.SpaceReclaimerSettings.MinFreeMegaBytes
                        || CheckPeriodSeconds != OriginalMiscSettings.SpaceReclaimerSettings.CheckPeriodSeconds
                        || SelectedTimeSource != OriginalMiscSettings.TimeSource
                        || CustomServer != OriginalMiscSettings.NetworkTimeCustomServer
                        || ModbusPassword != OriginalMiscSettings.ModbusPassword
                        || SelectedLogLevel != OriginalMiscSettings.LogLevel)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Holds the original misc settings.
        /// </summary>
        public MiscellaneousSettings OriginalMiscSettings { get; set; }

        /// <summary>
        /// Indicates true if the misc settings changes were successful, otherwise false.
        /// </summary>
        public bool IsSuccess { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Called when save button is clicked.
        /// </summary>
        public void Save()
        {
            // No settings are sent from here; IsSuccess and the edited properties stay on the
            // object for whoever opened the dialog.
            IsSuccess = true;
            TryClose();
        }

        /// <summary>
        /// Called when cancel button is clicked.
        /// </summary>
        public void Cancel()
        {
            // Leaves IsSuccess at its default of false.
            TryClose();
        }

        /// <summary>
        /// Called to validate the MaxUsagePercentage provided.
        /// </summary>
        /// <param name="value">The MaxUsagePercentage to check.</param>
        /// <param name="context">The context of the validation operation.</param>
        /// <returns>A ValidationResult instance based on the value's validity.</returns>
        public static ValidationResult ValidateMaxUsagePercentage(int value, ValidationContext context)
        {
            // Static, with a value and a ValidationContext, to match the method signature
            // CustomValidationAttribute requires. The context's ObjectInstance is cast back to
            // this view model so that its instance checks can run. The bounds 0 and 100 go to the
            // exclusive range check.
            return RunValidators(
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsRequired(value, context.MemberName),
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsExclusiveInRange(value, 0f, 100f, context.MemberName));
        }

        /// <summary>
        /// Called to validate the MinFreeSpaceMegabytes provided.
        /// </summary>
        /// <param name="value">The MinFreeSpaceMegabytes to check.</param>
        /// <param name="context">The context of the validation operation.</param>
        /// <returns>A ValidationResult instance based on the value's validity.</returns>
        public static ValidationResult ValidateMinFreeSpaceMegabytes(int value, ValidationContext context)
        {
            // Same pattern as ValidateMaxUsagePercentage, but the bounds 0 and 1024 go to the
            // inclusive range check.
            return RunValidators(
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsRequired(value, context.MemberName),
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsInclusiveInRange(value, 0f, 1024f, context.MemberName));
        }

        /// <summary>
        /// Called to validate the CheckPeriodSeconds provided.
        /// </summary>
        /// <param name="value">The CheckPeriodSeconds to check.</param>
        /// <param name="context">The context of the validation operation.</param>
        /// <returns>A ValidationResult instance based on the value's validity.</returns>
        public static ValidationResult ValidateCheckPeriodSeconds(int value, ValidationContext context)
        {
            // Same pattern with inclusive bounds 0 and 60.
            return RunValidators(
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsRequired(value, context.MemberName),
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsInclusiveInRange(value, 0f, 60f, context.MemberName));
        }

        /// <summary>
        /// Called to validate the CustomServer provided.
        /// </summary>
        /// <param name="value">The CustomServer to check.</param>
        /// <param name="context">The context of the validation operation.</param>
        /// <returns>A ValidationResult instance based on the value's validity.</returns>
        public static ValidationResult ValidateCustomServer(string value, ValidationContext context)
        {
            // No required check, only a length limit of 100 passed to the exclusive shorter-than
            // check.
            return RunValidators(
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsExclusiveShorterThan(value, 100, context.MemberName));
        }

        /// <summary>
        /// Called to validate the ModbusPassword provided.
        /// </summary>
        /// <param name="value">The ModbusPassword to check.</param>
        /// <param name="context">The context of the validation operation.</param>
        /// <returns>A ValidationResult instance based on the value's validity.</returns>
        public static ValidationResult ValidateModbusPassword(string value, ValidationContext context)
        {
            // Same as ValidateCustomServer, with a length limit of 20.
            return RunValidators(
                () => (context.ObjectInstance as ManageRemoteMiscSettingsViewModel).ValidateValueIsExclusiveShorterThan(value, 20, context.MemberName));
        }

        /// <summary>
        /// Caliburn.Micro calls OnInitialize once, on first activation, so the settings are read
        /// once per instance.
        /// </summary>
        protected override void OnInitialize()
        {
            BusyMessage = ApplicationStrings.ManageRemoteMiscSettings_Read_BusyMessage;
            // Paired with RemoveWatch in the completion callback below, which runs whether or not
            // the call succeeded.
            BusyWatcher.AddWatch(false);

            // Wraps an asynchronous GetMiscellaneousSettings call for this meter's Id. The first
            // lambda starts the request on the client, and the second handles the completed event.
            // Nothing happens until BeginExecute.
            new WebServiceResult<Common.Services.Silverlight.OspreyLightServiceReference.MeterServiceClient, Common.Services.Silverlight.OspreyLightServiceReference.GetMiscellaneousSettingsCompletedEventArgs>
                (client => client.GetMiscellaneousSettingsAsync(_meter.Id),
                e =>
                    {
                        // Removed before the result is checked, so the indicator clears on failure
                        // too.
                        BusyWatcher.RemoveWatch();

                        // When this returns false, no property changes and OriginalMiscSettings
                        // stays null, which keeps CanSave false.
                        if (ErrorHelper.EnsureExecuteOK(e))
                        {
                            // Set before the properties so that each setter's CanSave notification
                            // compares against the loaded values. Once all seven are copied and
                            // accepted, CanSave evaluates to false. A value that Validate rejects
                            // leaves the property at its old value, which can then differ from
                            // OriginalMiscSettings.
                            OriginalMiscSettings = e.Result;
                            MaxUsagePercentage = e.Result.SpaceReclaimerSettings.MaxUsagePercentage;
                            MinFreeSpaceMegabytes = e.Result.SpaceReclaimerSettings.MinFreeMegaBytes;
		                    CheckPeriodSeconds = e.Result.SpaceReclaimerSettings.CheckPeriodSeconds;
                            SelectedTimeSource = e.Result.TimeSource;
		                    CustomServer = e.Result.NetworkTimeCustomServer;
		                    ModbusPassword = e.Result.ModbusPassword;
                            SelectedLogLevel = e.Result.LogLevel;
                        }  
                    }
                 ).BeginExecute();
        }

        /// <summary>
        /// Unlike OnInitialize, this runs on every activation.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            // A serial number with the prefix "Mon" adds three PTP time source choices to the
            // list.
            if (_meter.SerialNumber.StartsWith("Mon"))
            {
                _timeSources.Add("PTP_1588");
                _timeSources.Add("PTP_4");
                _timeSources.Add("PTP_6");
            }
        }
        #endregion
    }
}
